// Stand-in for VCL.NET (Borland.Delphi): the ANSI character type and the base of the compiler's unique type
// modifiers ("type X = type Y"), which the project's declarations name.
namespace Borland.Delphi
{
  /// <summary>A character of the ANSI code page: one byte.</summary>
  public struct AnsiChar
  {
    public byte Value;
    public static implicit operator AnsiChar(byte B) => new AnsiChar { Value = B };
    public static implicit operator byte(AnsiChar C) => C.Value;
  }

  public class TUniqueTypeModifier { }
}
