using System.Reflection;
using Borland.Vcl;
using Xunit;

namespace raltaLia.Tests
{
  // The Windows stand-in (stubs/win32) through the project's own import class Borland.Vcl.Units.Windows,
  // which is internal: reached by reflection.
  public class Win32Tests
  {
    static object[] Args;
    static object Call(string Name, params object[] A) => typeof(TRect).Assembly.GetType("Borland.Vcl.Units.Windows", true)
      .GetMethod(Name, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, Args = A);

    // The shareware check looks for the design package's atom: it stays until its last reference is deleted.
    [Fact]
    public void AtomsAreReferenceCountedAndFoundCaseInsensitively()
    {
      ushort A = (ushort)Call("GlobalAddAtom", "raltaLia.Tests.Atom");
      Assert.InRange(A, 0xC000, 0xFFFF);
      Assert.Equal(A, (ushort)Call("GlobalAddAtom", "RALTALIA.tests.atom"));
      Assert.Equal(0, (ushort)Call("GlobalDeleteAtom", A));
      Assert.Equal(A, (ushort)Call("GlobalFindAtom", "raltaLia.Tests.Atom"));
      Assert.Equal(0, (ushort)Call("GlobalDeleteAtom", A));
      Assert.Equal(0, (ushort)Call("GlobalFindAtom", "raltaLia.Tests.Atom"));
      Assert.Equal(A, (ushort)Call("GlobalDeleteAtom", A));
    }

    // The message dialogs size their text with DT_CALCRECT: 8 px per character, 16 px per line, words wrapped.
    [Fact]
    public void DrawTextMeasuresWithTheFixedMetrics()
    {
      Call("DrawText", 0u, "Hello world, wrap\tme", -1, new TRect { Left = 4, Right = 104 }, (uint)(0x400 | 0x40 | 0x10));
      TRect R = (TRect)Args[3];
      Assert.Equal((4, 100, 32), (R.Left, R.Right, R.Bottom));
      Assert.Equal(8, (int)Call("MulDiv", 10, 3, 4));
    }
  }
}
