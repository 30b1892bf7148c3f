// Stand-in for VCL.NET: the Windows record types, the Win32 BOOL and the handle marker attributes that the
// project's own unit classes (002_raltaLia/src/Borland/Vcl/Units) declare their imports with, and the Types
// unit routines its callers use. Layouts match the Win32 structures, since they are passed to the Windows
// stand-in (stubs/win32).
using System;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
  /// <summary>Win32 BOOL: 4 bytes, zero is false and any other value true.</summary>
  public struct LongBool
  {
    private int Value;
    public static implicit operator LongBool(bool B) { return new LongBool { Value = B ? -1 : 0 }; }
    public static explicit operator LongBool(int I) { return new LongBool { Value = I }; }
    public static implicit operator int(LongBool B) { return B.Value; }
    public static bool operator ==(LongBool A, LongBool B) { return (A.Value != 0) == (B.Value != 0); }
    public static bool operator !=(LongBool A, LongBool B) { return !(A == B); }
  }

  [StructLayout(LayoutKind.Sequential)]
  public struct TRect { public int Left, Top, Right, Bottom; }

  [StructLayout(LayoutKind.Sequential)]
  public struct TPoint { public int X, Y; }

  [StructLayout(LayoutKind.Sequential)]
  public struct TSize { public int cx, cy; }

  [StructLayout(LayoutKind.Sequential)]
  public struct tagFONTSIGNATURE
  {
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public uint[] fsUsb;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public uint[] fsCsb;
  }

  [StructLayout(LayoutKind.Sequential)]
  public struct tagCHARSETINFO { public uint ciCharset, ciACP; public tagFONTSIGNATURE fs; }

  [StructLayout(LayoutKind.Sequential)]
  public struct tagMINMAXINFO { public TPoint ptReserved, ptMaxSize, ptMaxPosition, ptMinTrackSize, ptMaxTrackSize; }

  // Markers on handle-typed parameters and results (the handles themselves are passed as integers).
  [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)] public sealed class HWNDAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)] public sealed class HDCAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)] public sealed class HINSTAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)] public sealed class HICONAttribute : Attribute { }
  [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)] public sealed class HRESULTAttribute : Attribute { }
}

namespace Borland.Vcl.Units
{
  /// <summary>The Types unit: rectangle helpers.</summary>
  public sealed class Types
  {
    public static Borland.Vcl.TRect Rect(int Left, int Top, int Right, int Bottom)
    {
      return new Borland.Vcl.TRect { Left = Left, Top = Top, Right = Right, Bottom = Bottom };
    }

    /// <summary>Moves the rectangle by DX, DY.</summary>
    public static bool OffsetRect(ref Borland.Vcl.TRect Rect, int DX, int DY)
    {
      Rect.Left += DX; Rect.Right += DX; Rect.Top += DY; Rect.Bottom += DY;
      return true;
    }
  }
}
