// Stand-in for VCL.NET's SysUtils and StrUtils units (Borland.Vcl.Units), written from what this project
// calls. Dates and numbers use the current culture, as SysUtils uses the locale's format settings.
using System;
using System.Globalization;
using System.IO;
using Borland.Delphi;

namespace Borland.Vcl
{
  public class EConvertError : Exception { public EConvertError(string Msg) : base(Msg) { } }
}

namespace Borland.Vcl.Units
{
  public sealed class SysUtils
  {
    /// <summary>1-based position of Substr in S, 0 when absent.</summary>
    public static int AnsiPos(string Substr, string S) =>
      string.IsNullOrEmpty(Substr) || S == null ? 0 : S.IndexOf(Substr, StringComparison.Ordinal) + 1;

    public static int AnsiCompareText(string S1, string S2) =>
      string.Compare(S1, S2, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase);

    public static int AnsiCompareStr(string S1, string S2) =>
      string.Compare(S1, S2, CultureInfo.InvariantCulture, CompareOptions.None);

    public static bool FileExists(string FileName) => File.Exists(FileName);

    public static string IntToStr(int Value) => Value.ToString(CultureInfo.InvariantCulture);

    /// <summary>Decimal, or hexadecimal after "$" or "0x"; leading blanks and a sign are allowed. Anything else gives Default.</summary>
    public static int StrToIntDef(string S, int Default)
    {
      string T = (S ?? "").TrimStart(' ');
      bool Neg = T.StartsWith("-");
      if (Neg || T.StartsWith("+")) T = T.Substring(1);
      long V;
      bool Ok;
      if (T.StartsWith("$")) Ok = long.TryParse(T.Substring(1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out V);
      else if (T.StartsWith("0x") || T.StartsWith("0X")) Ok = long.TryParse(T.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out V);
      else Ok = long.TryParse(T, NumberStyles.None, CultureInfo.InvariantCulture, out V);
      if (!Ok) return Default;
      if (Neg) V = -V;
      return V < int.MinValue || V > uint.MaxValue ? Default : unchecked((int)V);
    }

    public static double StrToFloat(string S)
    {
      if (double.TryParse(S, NumberStyles.Float, CultureInfo.CurrentCulture, out double V)) return V;
      throw new EConvertError($"'{S}' is not a valid floating point value");
    }

    public static string FloatToStr(double Value) => Value.ToString("G15", CultureInfo.CurrentCulture);

    static TDateTime ParseDate(string S, string Kind, DateTimeStyles Style)
    {
      if (DateTime.TryParse(S, CultureInfo.CurrentCulture, Style, out DateTime D)) return D;
      throw new EConvertError($"'{S}' is not a valid {Kind}");
    }

    public static TDateTime StrToDate(string S) => ((DateTime)ParseDate(S, "date", DateTimeStyles.None)).Date;
    public static TDateTime StrToDateTime(string S) => ParseDate(S, "date and time", DateTimeStyles.None);
    public static TDateTime StrToTime(string S) => new TDateTime(((DateTime)ParseDate(S, "time", DateTimeStyles.NoCurrentDateDefault)).TimeOfDay.TotalDays);

    public static string DateToStr(TDateTime D) => ((DateTime)D).ToString("d", CultureInfo.CurrentCulture);
    public static string TimeToStr(TDateTime D) => ((DateTime)D).ToString("T", CultureInfo.CurrentCulture);
    public static string DateTimeToStr(TDateTime D) => ((DateTime)D).ToString("G", CultureInfo.CurrentCulture);
  }

  public sealed class StrUtils
  {
    /// <summary>Count characters from the 1-based Start, clipped to the string.</summary>
    public static string MidStr(string AText, int AStart, int ACount) =>
      Borland.Delphi.Units.System.__n96faef23f3f411bd0cf79c45(AText, AStart, ACount);
  }
}
