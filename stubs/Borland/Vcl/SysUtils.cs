// Stand-in for VCL.NET's SysUtils and StrUtils units (Borland.Vcl.Units), written from what this project
// calls. Dates and numbers use the current culture, as SysUtils uses the locale's format settings.
using System;
using System.Globalization;
using System.IO;
using Borland.Delphi;

namespace Borland.Vcl
{
  /// <summary>Marks a string as a file name (TFileName).</summary>
  [AttributeUsage(AttributeTargets.All)] public sealed class TFileNameAttribute : Attribute { }

  public class EConvertError : Exception { public EConvertError(string Msg) : base(Msg) { } }
}

namespace Borland.Vcl.Units
{
  public sealed class SysUtils
  {
    static readonly DateTimeFormatInfo DF = CultureInfo.CurrentCulture.DateTimeFormat;
    static readonly NumberFormatInfo NF = CultureInfo.CurrentCulture.NumberFormat;

    /// <summary>The locale's format settings, which a language component's Locales list may change.</summary>
    public static string CurrencyString = NF.CurrencySymbol, ThousandSeparator = NF.NumberGroupSeparator,
      DecimalSeparator = NF.NumberDecimalSeparator, DateSeparator = DF.DateSeparator, ShortDateFormat = DF.ShortDatePattern,
      LongDateFormat = DF.LongDatePattern, TimeSeparator = DF.TimeSeparator, TimeAMString = DF.AMDesignator,
      TimePMString = DF.PMDesignator, ShortTimeFormat = DF.ShortTimePattern, LongTimeFormat = DF.LongTimePattern;
    public static string[] ShortMonthNames = DF.AbbreviatedMonthNames[..12], LongMonthNames = DF.MonthNames[..12],
      ShortDayNames = DF.AbbreviatedDayNames, LongDayNames = DF.DayNames;

    public static readonly string EmptyStr = "";

    /// <summary>
    /// Upper-cases every letter, not only a to z as the VCL's UpperCase does, so accented letters
    /// change here but not there.
    /// </summary>
    public static string UpperCase(string S) => (S ?? "").ToUpperInvariant();
    /// <summary>
    /// Uses the invariant culture, where the VCL's AnsiUpperCase and AnsiLowerCase follow the
    /// user's locale.
    /// </summary>
    public static string AnsiUpperCase(string S) => (S ?? "").ToUpper(CultureInfo.InvariantCulture);
    public static string AnsiLowerCase(string S) => (S ?? "").ToLower(CultureInfo.InvariantCulture);
    /// <summary>
    /// Only these five characters are trimmed; the VCL's Trim strips every character up to and
    /// including the space at both ends, other control characters too.
    /// </summary>
    public static string Trim(string S) => (S ?? "").Trim(' ', '\t', '\r', '\n', '\0');
    public static int CompareText(string S1, string S2) => string.Compare(S1 ?? "", S2 ?? "", StringComparison.OrdinalIgnoreCase);
    public static bool SameText(string S1, string S2) => CompareText(S1, S2) == 0;
    public static string ExpandFileName(string FileName) => Path.GetFullPath(FileName);
    public static string ExtractFileExt(string FileName) => Path.GetExtension(FileName ?? "");
    public static string IntToStr(long Value) => Value.ToString(CultureInfo.InvariantCulture);

    public static int StrToInt(string S)
    {
      int R = StrToIntDef(S, 0);
      if (R == 0 && StrToIntDef(S, 1) == 1) throw new EConvertError($"'{S}' is not a valid integer value");
      return R;
    }

    public static long StrToInt64(string S)
    {
      string T = (S ?? "").Trim();
      if (T.StartsWith("$") && long.TryParse(T.Substring(1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out long H)) return H;
      if (long.TryParse(T, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out long V)) return V;
      throw new EConvertError($"'{S}' is not a valid integer value");
    }

    /// <summary>Delphi's Format: %[index:][-][width][.precision]type with the types d u e f g n m p s x, and %%.</summary>
    public static string Format(string Fmt, params object[] Args)
    {
      System.Text.StringBuilder B = new System.Text.StringBuilder();
      int ArgIndex = 0, P = 0;
      while (P < Fmt.Length)
      {
        char C = Fmt[P++];
        if (C != '%') { B.Append(C); continue; }
        if (P < Fmt.Length && Fmt[P] == '%') { B.Append('%'); P++; continue; }
        int Start = P;
        string Num() { int S0 = P; if (P < Fmt.Length && Fmt[P] == '*') { P++; return Convert.ToString(Args[ArgIndex++]); } while (P < Fmt.Length && char.IsDigit(Fmt[P])) P++; return Fmt.Substring(S0, P - S0); }
        string First = Num();
        if (P < Fmt.Length && Fmt[P] == ':') { P++; ArgIndex = int.Parse(First == "" ? "0" : First); First = null; }
        bool Left = false;
        if (First == null || First == "") { if (P < Fmt.Length && Fmt[P] == '-') { Left = true; P++; } First = Num(); }
        int Width = First == "" ? 0 : int.Parse(First);
        int Prec = -1;
        if (P < Fmt.Length && Fmt[P] == '.') { P++; Prec = int.Parse(Num()); }
        if (P >= Fmt.Length) throw new EConvertError($"Format '{Fmt}' invalid or incompatible with argument");
        char Type = char.ToLowerInvariant(Fmt[P++]);
        object A = ArgIndex < Args.Length ? Args[ArgIndex++] : throw new EConvertError($"Format '{Fmt}' invalid or incompatible with argument");
        string R = Type switch
        {
          'd' => Prec >= 0 ? Convert.ToInt64(A).ToString("D" + Prec, CultureInfo.InvariantCulture) : Convert.ToInt64(A).ToString(CultureInfo.InvariantCulture),
          'u' => Convert.ToUInt64(A).ToString(CultureInfo.InvariantCulture),
          'x' => Convert.ToInt64(A).ToString(Prec >= 0 ? "X" + Prec : "X"),
          'f' => Convert.ToDouble(A).ToString("F" + (Prec >= 0 ? Prec : 2), CultureInfo.CurrentCulture),
          'n' => Convert.ToDouble(A).ToString("N" + (Prec >= 0 ? Prec : 2), CultureInfo.CurrentCulture),
          'm' => Convert.ToDouble(A).ToString("C" + (Prec >= 0 ? Prec : 2), CultureInfo.CurrentCulture),
          'e' => Convert.ToDouble(A).ToString("E" + (Prec >= 0 ? Prec - 1 : 14), CultureInfo.CurrentCulture),
          'g' => Convert.ToDouble(A).ToString("G" + (Prec >= 0 ? Prec : 15), CultureInfo.CurrentCulture),
          'p' => Convert.ToInt64(A).ToString("X8"),
          's' => Prec >= 0 && Convert.ToString(A).Length > Prec ? Convert.ToString(A).Substring(0, Prec) : Convert.ToString(A),
          _ => throw new EConvertError($"Format '{Fmt}' invalid or incompatible with argument")
        };
        B.Append(Left ? R.PadRight(Width) : R.PadLeft(Width));
      }
      return B.ToString();
    }
    /// <summary>1-based position of Substr in S, 0 when absent.</summary>
    public static int AnsiPos(string Substr, string S) =>
      string.IsNullOrEmpty(Substr) || S == null ? 0 : S.IndexOf(Substr, StringComparison.Ordinal) + 1;

    /// <summary>
    /// Compares by the invariant culture; the VCL's AnsiCompareText and AnsiCompareStr use the
    /// user's locale, so orders may differ, and AnsiIndexText inherits this.
    /// </summary>
    public static int AnsiCompareText(string S1, string S2) =>
      string.Compare(S1, S2, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase);

    public static int AnsiCompareStr(string S1, string S2) =>
      string.Compare(S1, S2, CultureInfo.InvariantCulture, CompareOptions.None);

    public static bool FileExists(string FileName) => File.Exists(FileName);

    /// <summary>Whether the object implements the interface (given by its type handle); Intf is the object when it does.</summary>
    public static bool Supports(object Instance, RuntimeTypeHandle IID, out object Intf)
    {
      Intf = Instance != null && Type.GetTypeFromHandle(IID).IsInstanceOfType(Instance) ? Instance : null;
      return Intf != null;
    }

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
      // Reads with the current culture's separators; in the VCL, assigning DecimalSeparator
      // changes what StrToFloat, FloatToStr and Format read and write, but these methods do not
      // read that field.
      if (double.TryParse(S, NumberStyles.Float, CultureInfo.CurrentCulture, out double V)) return V;
      throw new EConvertError($"'{S}' is not a valid floating point value");
    }

    public static string FloatToStr(double Value) => Value.ToString("G15", CultureInfo.CurrentCulture);

    static TDateTime ParseDate(string S, string Kind, DateTimeStyles Style)
    {
      // Dates are parsed by .NET's rules for the current culture, not by ShortDateFormat and
      // DateSeparator as in the VCL, so assigning those fields does not change what is accepted
      // here.
      if (DateTime.TryParse(S, CultureInfo.CurrentCulture, Style, out DateTime D)) return D;
      throw new EConvertError($"'{S}' is not a valid {Kind}");
    }

    public static TDateTime StrToDate(string S) => ((DateTime)ParseDate(S, "date", DateTimeStyles.None)).Date;
    public static TDateTime StrToDateTime(string S) => ParseDate(S, "date and time", DateTimeStyles.None);
    public static TDateTime StrToTime(string S) => new TDateTime(((DateTime)ParseDate(S, "time", DateTimeStyles.NoCurrentDateDefault)).TimeOfDay.TotalDays);

    public static TDateTime Now() => DateTime.Now;
    public static string DateToStr(TDateTime D) => ((DateTime)D).ToString("d", CultureInfo.CurrentCulture);
    public static string TimeToStr(TDateTime D) => ((DateTime)D).ToString("T", CultureInfo.CurrentCulture);
    public static string DateTimeToStr(TDateTime D) => ((DateTime)D).ToString("G", CultureInfo.CurrentCulture);
  }

  public sealed class StrUtils
  {
    public static string ReverseString(string AText)
    {
      char[] A = (AText ?? "").ToCharArray();
      System.Array.Reverse(A);
      return new string(A);
    }

    /// <summary>Count characters from the 1-based Start, clipped to the string.</summary>
    public static string MidStr(string AText, int AStart, int ACount) =>
      Borland.Delphi.Units.System.Copy(AText, AStart, ACount);

    /// <summary>The index of the first of the values equal to AText without regard to case, -1 when none is.</summary>
    public static int AnsiIndexText(string AText, string[] AValues) => Array.FindIndex(AValues, V => SysUtils.AnsiCompareText(V, AText) == 0);
  }
}
