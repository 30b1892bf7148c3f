// Stand-in for VCL.NET: unit classes the translation editor's units initialise before their own (their types
// are in the other stand-in files), and WinUtils's module handle.
namespace Borland.Vcl.Units
{
  public sealed class Variants { }
  public sealed class ComObj { }

  public sealed class WinUtils
  {
    /// <summary>The module handle of the program (Windows's usual image base).</summary>
    public static uint HInstance() => 0x400000;
  }
}
