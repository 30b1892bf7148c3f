// New project file (no file declared it): the raltaLia unit class, its functions and tables, written from their
// callers.
namespace raltaLia.Units
{
  using Borland.Delphi;
  using Borland.Delphi.Units;
  using Borland.Vcl;
  using Borland.Vcl.Units;
  using System;
  using System.Reflection;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Text;

  /// <summary>
  /// Unit class of raltaLia: the routines and tables shared by the language components, their
  /// dispatcher and the editors. Strings are 1-based where the routines take positions, as in
  /// Delphi. A translation line is "Key D Lang1 D Lang2 D ... LangN D" with D the language
  /// delimiter.
  /// </summary>
  public sealed class @raltaLia
  {
    /// <summary>
    /// Set of the string type kinds (bit n is the TTypeKind with ordinal n). Only properties of
    /// these kinds are read and written as translatable text.
    /// </summary>
    public const global::raltaLia.TypeKindSet tkStrings = global::raltaLia.TypeKindSet.tkString | global::raltaLia.TypeKindSet.tkLString | global::raltaLia.TypeKindSet.tkWString;

    /// <summary>
    /// Property name per list kind, indexed by TStringsType. stMultiLines holds the type name of
    /// the string-list properties, since those lists take every TStrings property of a
    /// component; stCharSets reads the font, as stFonts does. Lists whose keys carry their own
    /// property path, or that hold no component property, have no entry.
    /// </summary>
    public static string[] PropNames = new string[12] {
      "Caption", "Hint", "DisplayLabel", "Font", "TStrings", "", "", "", "", "", "Font", "" };

    /// <summary>
    /// Name of each list kind, indexed by TStringsType: the published list property of the
    /// language component and the section of that list in a translation file.
    /// </summary>
    public static string[] IniNames = new string[12] {
      "Captions", "Hints", "DisplayLabels", "Fonts", "MultiLines", "DlgsCaptions", "Strings",
      "OtherStrings", "Locales", "Collections", "CharSets", "ListView_TreeView_Items" };

    /// <summary>
    /// Keys of the Locales list, in the order in which they are applied to the format settings.
    /// The last four hold comma lists of names. Lists stored with the first 11 only are extended
    /// with entries 12 to 15.
    /// </summary>
    public static string[] LocalesNames = new string[15] {
      "CurrencyString", "ThousandSeparator", "DecimalSeparator", "DateSeparator", "ShortDateFormat",
      "LongDateFormat", "TimeSeparator", "TimeAMString", "TimePMString", "ShortTimeFormat",
      "LongTimeFormat", "ShortMonthNames", "LongMonthNames", "ShortDayNames", "LongDayNames" };

    /// <summary>
    /// Identifiers of the 19 font character sets, as stored in the CharSets list. CHARSETVALS
    /// holds the value of each at the same index.
    /// </summary>
    public static string[] CHARSETSTR = new string[19] {
      "ANSI_CHARSET", "DEFAULT_CHARSET", "SYMBOL_CHARSET", "MAC_CHARSET", "SHIFTJIS_CHARSET",
      "HANGEUL_CHARSET", "JOHAB_CHARSET", "GB2312_CHARSET", "CHINESEBIG5_CHARSET", "GREEK_CHARSET",
      "TURKISH_CHARSET", "VIETNAMESE_CHARSET", "HEBREW_CHARSET", "ARABIC_CHARSET", "BALTIC_CHARSET",
      "RUSSIAN_CHARSET", "THAI_CHARSET", "EASTEUROPE_CHARSET", "OEM_CHARSET" };

    public static byte[] CHARSETVALS = new byte[19] {
      0, 1, 2, 77, 128, 129, 130, 134, 136, 161, 162, 163, 177, 178, 186, 204, 222, 238, 255 };

    /// <summary>
    /// Dialog captions. The first 15 are the message dialog titles (by TMsgDlgType) and the
    /// button captions (by TMsgDlgBtn); without "&amp;" they are the keys of the DlgsCaptions
    /// list, and the button keys are DelphiButtonNames with "_" read as a space. The entries
    /// from 16 on are added to DlgsCaptions when all dialogs are wanted, keyed by their own
    /// text: the folder dialog's "New Folder" and "Folder:", then one numbered caption per
    /// further slot.
    /// </summary>
    public static string[] DelphiCaptions = MakeDelphiCaptions();

    /// <summary>
    /// Language 1 text of the first 15 dialog captions.
    /// </summary>
    public static string[] DelphiCaptions1 = new string[15] {
      "Warning", "Error", "Information", "Confirm", "&Yes", "&No", "OK", "Cancel", "&Abort",
      "&Retry", "&Ignore", "&All", "N&o to All", "Yes to &All", "&Help" };

    /// <summary>
    /// Component name of each message dialog button, by TMsgDlgBtn.
    /// </summary>
    public static string[] DelphiButtonNames = new string[11] {
      "Yes", "No", "OK", "Cancel", "Abort", "Retry", "Ignore", "All", "No_to_All", "Yes_to_All", "Help" };

    /// <summary>
    /// Modal result of each message dialog button, by TMsgDlgBtn. Help closes nothing.
    /// </summary>
    public static int[] DelphiModalResults = new int[11] { 6, 7, 1, 2, 3, 4, 5, 8, 9, 10, 0 };

    /// <summary>
    /// System icon of each message dialog type, by TMsgDlgType; 0 is no icon.
    /// </summary>
    public static int[] IconIDs = new int[5] { 32515, 32513, 32516, 32514, 0 };

    /// <summary>
    /// DrawText alignment flag of each TAlignment (left, right, center).
    /// </summary>
    public static ushort[] TextAlignments = new ushort[3] { 0, 2, 1 };

    /// <summary>
    /// Class names of the string-list property types handled as multi-line lists besides
    /// TStrings itself: the first contents of a language component's StringsTypes.
    /// </summary>
    public static AnsiString[] AdditionalNames = new AnsiString[2] { new AnsiString("TStringList"), new AnsiString("TWideStrings") };

    /// <summary>
    /// The properties that have a list kind of their own (Caption, Hint, DisplayLabel), as short
    /// strings (length byte first).
    /// </summary>
    public static byte[][] HookedProps = new byte[3][] { ShortStringOf("Caption"), ShortStringOf("Hint"), ShortStringOf("DisplayLabel") };

    /// <summary>
    /// Called before a translated string is assigned to a property; the handler may change the
    /// value.
    /// </summary>
    public static global::raltaLia.TsiInterceptStringChange siInterceptStringChange;

    /// <summary>
    /// Default of UsedInCPP for new language components.
    /// </summary>
    public static bool siLang_Def_UsedInCpp = false;

    /// <summary>
    /// Classes that the translated message and input dialogs are built from; an application
    /// may replace them.
    /// </summary>
    public static Borland.Vcl.TControl.TControlClass MsgDlgFormClass;
    public static Borland.Vcl.TControl.TControlClass MsgDlgLabelClass;
    public static Borland.Vcl.TControl.TControlClass MsgDlgButtonClass;
    public static Borland.Vcl.TControl.TControlClass MsgDlgEditClass;

    // Resource strings, formatted with the text ID and the class name that was not found.
    public static string SStringNotFound = "String %s not found";
    public static string SUnableToFindClass = "Unable to find class %s";

    static @raltaLia()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.@System).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Windows).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Messages).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@SysUtils).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Classes).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Graphics).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Controls).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Forms).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Dialogs).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@StdCtrls).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@TypInfo).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(MemIni.Units.@MemIni).TypeHandle);
      Initialize();
    }

    /// <summary>
    /// Registers the language component and the dispatcher for streaming, so that forms and SIB
    /// files can create them by class name, and sets the dialog classes.
    /// </summary>
    public static void Initialize()
    {
      if (Borland.Vcl.Units.@Classes.GetClass("TsiLang") == null)
      {
        Borland.Vcl.Units.@Classes.RegisterClass(global::raltaLia.TsiLang.LangFactory.Instance);
      }
      if (Borland.Vcl.Units.@Classes.GetClass("TsiLangDispatcher") == null)
      {
        Borland.Vcl.Units.@Classes.RegisterClass(global::raltaLia.TsiLangDispatcher.DispatcherFactory.Instance);
      }
      MsgDlgFormClass = (Borland.Vcl.TControl.TControlClass)ClassReference.Of(typeof(Borland.Vcl.TForm));
      MsgDlgLabelClass = (Borland.Vcl.TControl.TControlClass)ClassReference.Of(typeof(Borland.Vcl.TLabel));
      MsgDlgButtonClass = (Borland.Vcl.TControl.TControlClass)ClassReference.Of(typeof(Borland.Vcl.TButton));
      MsgDlgEditClass = (Borland.Vcl.TControl.TControlClass)ClassReference.Of(typeof(Borland.Vcl.TEdit));
    }

    private static string[] MakeDelphiCaptions()
    {
      string[] Result = new string[86];
      Array.Copy(new string[15] {
        "Warning", "Error", "Information", "Confirm", "&Yes", "&No", "OK", "Cancel", "&Abort",
        "&Retry", "&Ignore", "&All", "N&o to All", "Yes to &All", "&Help" }, Result, 15);
      Result[15] = "New Folder";
      Result[16] = "Folder:";
      for (int I = 18; I <= 86; I++)
      {
        Result[I - 1] = "DlgCaption" + I.ToString();
      }
      return Result;
    }

    private static byte[] ShortStringOf(string S)
    {
      byte[] Chars = Borland.Delphi.Units.@System.BytesOf(S);
      byte[] Result = new byte[Chars.Length + 1];
      Result[0] = (byte)Chars.Length;
      Array.Copy(Chars, 0, Result, 1, Chars.Length);
      return Result;
    }

    // ---------------------------------------------------------------------------------------
    // Properties

    /// <summary>
    /// The object held by a class-typed property, or null when there is none or it cannot be
    /// read (no instance, no property).
    /// </summary>
    public static object siGetObjectProp(object Instance, MemberInfo PropInfo)
    {
      object Result = null;
      if (Instance != null && PropInfo != null)
      {
        try
        {
          Result = TypInfo.GetObjectProp(Instance, PropInfo, null);
        }
        catch (Exception)
        {
          Result = null;
        }
      }
      return Result;
    }

    /// <summary>
    /// Fills Items with the value names of the property's enumerated type.
    /// </summary>
    public static void GetEnumMembers(MemberInfo PropInfo, TStrings Items)
    {
      Items.BeginUpdate();
      try
      {
        Items.Clear();
        Type T = PropTypeOf(PropInfo);
        if (T == typeof(bool))
        {
          Items.Add(TypInfo.GetEnumName(T, 0));
          Items.Add(TypInfo.GetEnumName(T, 1));
        }
        else if (T != null && T.IsEnum)
        {
          foreach (string Name in Enum.GetNames(T))
          {
            Items.Add(Name);
          }
        }
      }
      finally
      {
        Items.EndUpdate();
      }
    }

    /// <summary>
    /// Fills Items with the element names of the property's set type: the names of its element
    /// type where the set names one, else its single-bit members in bit order.
    /// </summary>
    public static void GetSetMembers(MemberInfo PropInfo, TStrings Items)
    {
      Items.BeginUpdate();
      try
      {
        Items.Clear();
        Type T = PropTypeOf(PropInfo);
        if (T != null && T.IsEnum)
        {
          TSetElementTypeAttribute Element = (TSetElementTypeAttribute)Attribute.GetCustomAttribute(T, typeof(TSetElementTypeAttribute));
          if (Element != null && Element.ElementType != null && Element.ElementType.IsEnum)
          {
            foreach (string Name in Enum.GetNames(Element.ElementType))
            {
              Items.Add(Name);
            }
          }
          else
          {
            for (int Bit = 0; Bit < 64; Bit++)
            {
              ulong Mask = 1UL << Bit;
              foreach (string Name in Enum.GetNames(T))
              {
                if (Convert.ToUInt64(Enum.Parse(T, Name)) == Mask)
                {
                  Items.Add(Name);
                  break;
                }
              }
            }
          }
        }
      }
      finally
      {
        Items.EndUpdate();
      }
    }

    private static Type PropTypeOf(MemberInfo PropInfo)
    {
      if (PropInfo is PropertyInfo)
      {
        return (PropInfo as PropertyInfo).PropertyType;
      }
      if (PropInfo is FieldInfo)
      {
        return (PropInfo as FieldInfo).FieldType;
      }
      return null;
    }

    // ---------------------------------------------------------------------------------------
    // Strings

    /// <summary>
    /// Replaces OldPattern in S with NewPattern: every occurrence when ReplaceAll is set, else
    /// the first one. Case-sensitive; an empty OldPattern changes nothing.
    /// </summary>
    public static string ReplaceStr(string S, string OldPattern, string NewPattern, bool ReplaceAll)
    {
      if (S == null)
      {
        return "";
      }
      if (string.IsNullOrEmpty(OldPattern))
      {
        return S;
      }
      if (NewPattern == null)
      {
        NewPattern = "";
      }
      if (ReplaceAll)
      {
        return S.Replace(OldPattern, NewPattern, StringComparison.Ordinal);
      }
      int P = S.IndexOf(OldPattern, StringComparison.Ordinal);
      if (P < 0)
      {
        return S;
      }
      return S.Substring(0, P) + NewPattern + S.Substring(P + OldPattern.Length);
    }

    /// <summary>
    /// 1-based start of word N of S, 0 when S has fewer words. Words are separated by runs of
    /// the delimiter characters.
    /// </summary>
    public static int WordPosition(int N, string S, string WordDelims)
    {
      return WordStart(N, S, SetOf(WordDelims));
    }

    /// <summary>
    /// Word N (1-based) of S, "" when S has fewer words. Words are separated by runs of the
    /// delimiter characters.
    /// </summary>
    public static string ExtractWord(int N, string S, string WordDelims)
    {
      return WordAt(N, S, SetOf(WordDelims));
    }

    public static string ExtractWord(int N, string S, char WordDelim)
    {
      return WordAt(N, S, SetOf(WordDelim.ToString()));
    }

    /// <summary>
    /// The delimiters are a 32-byte character set: character c is at bit c % 8 of byte c / 8.
    /// </summary>
    public static string ExtractWord(int N, string S, byte[] WordDelims)
    {
      return WordAt(N, S, WordDelims);
    }

    /// <summary>
    /// How many characters of S are among Chars.
    /// </summary>
    public static int siCharCount(string S, string Chars)
    {
      return CharCount(S, SetOf(Chars));
    }

    /// <summary>
    /// How many characters of S are in the 32-byte character set.
    /// </summary>
    public static int CharCount(string S, byte[] Chars)
    {
      int Result = 0;
      if (S != null)
      {
        for (int I = 0; I < S.Length; I++)
        {
          if (InSet(Chars, S[I]))
          {
            Result++;
          }
        }
      }
      return Result;
    }

    private static byte[] SetOf(string Chars)
    {
      byte[] Result = new byte[32];
      if (Chars != null)
      {
        foreach (char C in Chars)
        {
          if (C < 256)
          {
            Result[C >> 3] |= (byte)(1 << (C & 7));
          }
        }
      }
      return Result;
    }

    private static bool InSet(byte[] CharSet, char C)
    {
      return Borland.Delphi.Units.@System.ElementInSet(CharSet, C, 32);
    }

    private static int WordStart(int N, string S, byte[] WordDelims)
    {
      int Len = S?.Length ?? 0;
      int Count = 0;
      int I = 1;
      while (I <= Len && Count != N)
      {
        while (I <= Len && InSet(WordDelims, S[I - 1]))
        {
          I++;
        }
        if (I <= Len)
        {
          Count++;
          if (Count == N)
          {
            return I;
          }
        }
        while (I <= Len && !InSet(WordDelims, S[I - 1]))
        {
          I++;
        }
      }
      return 0;
    }

    private static string WordAt(int N, string S, byte[] WordDelims)
    {
      int I = WordStart(N, S, WordDelims);
      if (I == 0)
      {
        return "";
      }
      int Start = I;
      while (I <= S.Length && !InSet(WordDelims, S[I - 1]))
      {
        I++;
      }
      return Borland.Delphi.Units.@System.Copy(S, Start, I - Start);
    }

    /// <summary>
    /// Case-insensitive comparison, as AnsiCompareText.
    /// </summary>
    public static int siCompareText(string S1, string S2)
    {
      return SysUtils.AnsiCompareText(S1, S2);
    }

    /// <summary>
    /// Case-sensitive comparison, as AnsiCompareStr.
    /// </summary>
    public static int siCompareStr(string S1, string S2)
    {
      return SysUtils.AnsiCompareStr(S1, S2);
    }

    public static int Max(int A, int B)
    {
      return A > B ? A : B;
    }

    /// <summary>
    /// Decodes the C/C++ escape sequences of S: \n \r \t \v \b \f \a \\ \' \" \?, octal \ooo
    /// and hexadecimal \xhh. A backslash before any other character is dropped.
    /// </summary>
    public static string StrEscapedToString(string S)
    {
      if (S == null || S.IndexOf('\\') < 0)
      {
        return S ?? "";
      }
      StringBuilder Result = new StringBuilder(S.Length);
      int I = 0;
      while (I < S.Length)
      {
        char C = S[I++];
        if (C != '\\' || I >= S.Length)
        {
          Result.Append(C);
          continue;
        }
        C = S[I++];
        switch (C)
        {
          case 'n': Result.Append('\n'); break;
          case 'r': Result.Append('\r'); break;
          case 't': Result.Append('\t'); break;
          case 'v': Result.Append('\v'); break;
          case 'b': Result.Append('\b'); break;
          case 'f': Result.Append('\f'); break;
          case 'a': Result.Append('\a'); break;
          case 'x':
          case 'X':
            {
              int Code = 0;
              int Digits = 0;
              while (I < S.Length && Uri.IsHexDigit(S[I]) && Digits < 4)
              {
                Code = Code * 16 + Convert.ToInt32(S[I].ToString(), 16);
                I++;
                Digits++;
              }
              if (Digits == 0)
              {
                Result.Append(C);
              }
              else
              {
                Result.Append((char)Code);
              }
              break;
            }
          default:
            if (C >= '0' && C <= '7')
            {
              int Code = C - '0';
              int Digits = 1;
              while (I < S.Length && S[I] >= '0' && S[I] <= '7' && Digits < 3)
              {
                Code = Code * 8 + (S[I] - '0');
                I++;
                Digits++;
              }
              Result.Append((char)Code);
            }
            else
            {
              Result.Append(C);
            }
            break;
        }
      }
      return Result.ToString();
    }

    // ---------------------------------------------------------------------------------------
    // Code pages

    /// <summary>
    /// The Windows code page of a font character set. DEFAULT_CHARSET is the system ANSI code
    /// page; SYMBOL_CHARSET has none (42).
    /// </summary>
    private static int CodePageOfCharset(byte Charset)
    {
      switch (Charset)
      {
        case 0: return 1252;
        case 2: return 42;
        case 77: return 10000;
        case 128: return 932;
        case 129: return 949;
        case 130: return 1361;
        case 134: return 936;
        case 136: return 950;
        case 161: return 1253;
        case 162: return 1254;
        case 163: return 1258;
        case 177: return 1255;
        case 178: return 1256;
        case 186: return 1257;
        case 204: return 1251;
        case 222: return 874;
        case 238: return 1250;
        case 255: return 437;
        default: return global::Borland.Delphi.Ansi.Default.CodePage;
      }
    }

    /// <summary>
    /// Unicode text of bytes in the code page of Charset. The symbol character set maps byte b
    /// to U+F000 + b, as Windows does.
    /// </summary>
    private static string DecodeCharset(byte[] Data, byte Charset)
    {
      if (Data == null)
      {
        return "";
      }
      int CodePage = CodePageOfCharset(Charset);
      if (CodePage == 42)
      {
        char[] Chars = new char[Data.Length];
        for (int I = 0; I < Data.Length; I++)
        {
          Chars[I] = (char)(0xF000 + Data[I]);
        }
        return new string(Chars);
      }
      return Encoding.GetEncoding(CodePage).GetString(Data);
    }

    private static byte[] EncodeCharset(string S, byte Charset)
    {
      if (S == null)
      {
        return new byte[0];
      }
      int CodePage = CodePageOfCharset(Charset);
      if (CodePage == 42)
      {
        byte[] Bytes = new byte[S.Length];
        for (int I = 0; I < S.Length; I++)
        {
          char C = S[I];
          Bytes[I] = C >= 0xF000 && C <= 0xF0FF ? (byte)(C - 0xF000) : C < 0x100 ? (byte)C : (byte)'?';
        }
        return Bytes;
      }
      return Encoding.GetEncoding(CodePage).GetBytes(S);
    }

    /// <summary>
    /// Widens ANSI bytes with the code page of Charset.
    /// </summary>
    public static string AnsiStringToWideStringCP(AnsiString S, TFontCharset Charset)
    {
      return DecodeCharset(S.Data, (byte)Charset);
    }

    /// <summary>
    /// Narrows Unicode text to bytes in the code page of Charset; characters that it lacks
    /// become "?".
    /// </summary>
    public static AnsiString WideStringToAnsiStringCP(string WS, byte Charset)
    {
      AnsiString Result = new AnsiString();
      Result.Data = EncodeCharset(WS, Charset);
      return Result;
    }

    /// <summary>
    /// ANSI text in the code page of Charset, as UTF-8: the result holds the UTF-8 bytes, one
    /// character each, as an AnsiString of them reads as a string.
    /// </summary>
    public static string siAnsiToUTF8(AnsiString S, byte Charset)
    {
      byte[] UTF8 = Encoding.UTF8.GetBytes(DecodeCharset(S.Data, Charset));
      return Borland.Delphi.Units.@System.StringOf(UTF8);
    }

    /// <summary>
    /// The reverse of siAnsiToUTF8: UTF-8 held as a string, to ANSI bytes in the code page of
    /// Charset.
    /// </summary>
    public static AnsiString siUTF8ToAnsi(string UTF8, byte Charset)
    {
      AnsiString Result = new AnsiString();
      Result.Data = EncodeCharset(Encoding.UTF8.GetString(Borland.Delphi.Units.@System.BytesOf(UTF8)), Charset);
      return Result;
    }

    public static AnsiString siUTF8ToAnsi(string UTF8, TFontCharset Charset)
    {
      return siUTF8ToAnsi(UTF8, (byte)Charset);
    }

    /// <summary>
    /// Unicode text of UTF-8 bytes.
    /// </summary>
    public static string siUTF8Decode(AnsiString S)
    {
      return S.Data == null ? "" : Encoding.UTF8.GetString(S.Data);
    }

    // ---------------------------------------------------------------------------------------
    // Test mode

    /// <summary>
    /// Upper case letters become lower case and lower case ones upper case.
    /// </summary>
    public static string siFlipCase(string S)
    {
      if (S == null)
      {
        return "";
      }
      char[] Chars = S.ToCharArray();
      for (int I = 0; I < Chars.Length; I++)
      {
        if (char.IsUpper(Chars[I]))
        {
          Chars[I] = char.ToLower(Chars[I]);
        }
        else if (char.IsLower(Chars[I]))
        {
          Chars[I] = char.ToUpper(Chars[I]);
        }
      }
      return new string(Chars);
    }

    /// <summary>
    /// Lengthens S by Percent percent of its length with PadChar. The padding is spread through
    /// the text from the end towards the start, one character every second position, as the
    /// width test does.
    /// </summary>
    public static string siExpandStringByChars(string S, int Percent, char PadChar)
    {
      string Result = S ?? "";
      int Target = Result.Length + Result.Length * Percent / 100;
      int Index = Result.Length;
      while (Result.Length < Target)
      {
        Result = Result.Insert(global::System.Math.Max(0, global::System.Math.Min(Index - 1, Result.Length)), PadChar.ToString());
        Index -= 2;
        if (Index <= 1)
        {
          Index = Result.Length - 1;
        }
      }
      return Result;
    }

    // ---------------------------------------------------------------------------------------
    // Files and translation lines

    /// <summary>
    /// True when the file starts with the header of a SIB binary translation file.
    /// </summary>
    public static bool siIsBinaryFile(string FileName)
    {
      if (!SysUtils.FileExists(FileName))
      {
        return false;
      }
      string Header;
      global::raltaLia.TSIBFileManager Manager = new global::raltaLia.TSIBFileManager();
      try
      {
        Header = Manager.SIBHeader;
      }
      finally
      {
        Manager.Free();
      }
      TFileStream Stream = new TFileStream(FileName, TFileStream.fmOpenRead | TFileStream.fmShareDenyNone);
      try
      {
        byte[] Bytes = new byte[Header.Length];
        int Count = Stream.Read(Bytes, 0, Bytes.Length);
        return Count == Bytes.Length && string.CompareOrdinal(Borland.Delphi.Units.@System.StringOf(Bytes), Header) == 0;
      }
      finally
      {
        Stream.Free();
      }
    }

    /// <summary>
    /// The key of a translation line: the text before the first delimiter, or the whole line.
    /// </summary>
    private static string KeyOf(string Line, string Delim)
    {
      int P = SysUtils.AnsiPos(Delim, Line);
      return P > 0 ? Borland.Delphi.Units.@System.Copy(Line, 1, P - 1) : (Line ?? "");
    }

    /// <summary>
    /// The language fields of a translation line, after its key. The delimiter that ends the
    /// last field ends no further field.
    /// </summary>
    private static global::System.Collections.Generic.List<string> FieldsOf(string Line, string Delim)
    {
      global::System.Collections.Generic.List<string> Result = new global::System.Collections.Generic.List<string>();
      string[] Parts = (Line ?? "").Split(new string[] { Delim }, StringSplitOptions.None);
      int Last = Parts.Length - 1;
      if (Last > 0 && Parts[Last].Length == 0)
      {
        Last--;
      }
      for (int I = 1; I <= Last; I++)
      {
        Result.Add(Parts[I]);
      }
      return Result;
    }

    private static string LineOf(string Key, global::System.Collections.Generic.List<string> Fields, string Delim)
    {
      StringBuilder Result = new StringBuilder(Key);
      foreach (string Field in Fields)
      {
        Result.Append(Delim).Append(Field);
      }
      return Result.Append(Delim).ToString();
    }

    /// <summary>
    /// Index of the line of List whose key equals the key of Entry (case-insensitive), -1 when
    /// there is none.
    /// </summary>
    public static int IndexOfExistingTranslation(TStrings List, string Entry, string Delim)
    {
      string Key = KeyOf(Entry, Delim);
      for (int I = 0; I < List.Count; I++)
      {
        if (siCompareText(KeyOf(List.get_Strings(I), Delim), Key) == 0)
        {
          return I;
        }
      }
      return -1;
    }

    /// <summary>
    /// Merges two lines with the same key: each language takes the field of NewTr, or the field
    /// of Existing where NewTr's is empty.
    /// </summary>
    public static string MergeTranslation(string Existing, string NewTr, string Delim)
    {
      global::System.Collections.Generic.List<string> Old = FieldsOf(Existing, Delim);
      global::System.Collections.Generic.List<string> New = FieldsOf(NewTr, Delim);
      global::System.Collections.Generic.List<string> Merged = new global::System.Collections.Generic.List<string>();
      for (int I = 0; I < global::System.Math.Max(Old.Count, New.Count); I++)
      {
        string Field = I < New.Count ? New[I] : "";
        if (Field.Length == 0 && I < Old.Count)
        {
          Field = Old[I];
        }
        Merged.Add(Field);
      }
      return LineOf(KeyOf(Existing, Delim), Merged, Delim);
    }

    /// <summary>
    /// Moves language FromIndex to position ToIndex (both 1-based) in every line of AStrings;
    /// the languages between shift by one, as LangNames.Move does.
    /// </summary>
    public static void siMoveLanguageInList(TStrings AStrings, int FromIndex, int ToIndex, byte Delim)
    {
      if (FromIndex == ToIndex || FromIndex < 1 || ToIndex < 1)
      {
        return;
      }
      string D = ((char)Delim).ToString();
      AStrings.BeginUpdate();
      try
      {
        for (int I = 0; I < AStrings.Count; I++)
        {
          string Line = AStrings.get_Strings(I);
          global::System.Collections.Generic.List<string> Fields = FieldsOf(Line, D);
          while (Fields.Count < global::System.Math.Max(FromIndex, ToIndex))
          {
            Fields.Add("");
          }
          string Field = Fields[FromIndex - 1];
          Fields.RemoveAt(FromIndex - 1);
          Fields.Insert(ToIndex - 1, Field);
          AStrings.set_Strings(I, LineOf(KeyOf(Line, D), Fields, D));
        }
      }
      finally
      {
        AStrings.EndUpdate();
      }
    }

    /// <summary>
    /// Deletes language Index (1-based) from every line of AStrings.
    /// </summary>
    public static void siRemoveLanguageInList(TStrings AStrings, int Index, byte Delim)
    {
      if (Index < 1)
      {
        return;
      }
      string D = ((char)Delim).ToString();
      AStrings.BeginUpdate();
      try
      {
        for (int I = 0; I < AStrings.Count; I++)
        {
          string Line = AStrings.get_Strings(I);
          global::System.Collections.Generic.List<string> Fields = FieldsOf(Line, D);
          if (Index <= Fields.Count)
          {
            Fields.RemoveAt(Index - 1);
            AStrings.set_Strings(I, LineOf(KeyOf(Line, D), Fields, D));
          }
        }
      }
      finally
      {
        AStrings.EndUpdate();
      }
    }

    /// <summary>
    /// True when a translation uses the same format arguments as its source: every argument is
    /// taken by the same kind of specifier (integer d/u/x, float e/f/g/n/m, string s, pointer p),
    /// whatever the order or explicit indexes ("%1:s"). "%%" is no argument. An empty
    /// translation is not checked.
    /// </summary>
    public static bool siMatchFmtStrings(string Src, string Trans)
    {
      if (string.IsNullOrEmpty(Trans))
      {
        return true;
      }
      global::System.Collections.Generic.SortedSet<string> A = FormatArgs(Src);
      global::System.Collections.Generic.SortedSet<string> B = FormatArgs(Trans);
      return A != null && B != null && A.SetEquals(B);
    }

    /// <summary>
    /// The arguments of a Delphi format string as "index:kind", null when a specifier is
    /// malformed.
    /// </summary>
    private static global::System.Collections.Generic.SortedSet<string> FormatArgs(string S)
    {
      global::System.Collections.Generic.SortedSet<string> Result = new global::System.Collections.Generic.SortedSet<string>();
      string F = S ?? "";
      int Arg = 0;
      int I = 0;
      while (I < F.Length)
      {
        if (F[I++] != '%')
        {
          continue;
        }
        if (I < F.Length && F[I] == '%')
        {
          I++;
          continue;
        }
        // [index ":"] ["-"] [width] ["." prec] type; "*" takes the width or precision from an
        // integer argument.
        int Start = I;
        while (I < F.Length && char.IsDigit(F[I]))
        {
          I++;
        }
        if (I < F.Length && F[I] == ':' && I > Start)
        {
          Arg = int.Parse(F.Substring(Start, I - Start));
          I++;
        }
        else
        {
          I = Start;
        }
        if (I < F.Length && F[I] == '-')
        {
          I++;
        }
        if (I < F.Length && F[I] == '*')
        {
          Result.Add(Arg++ + ":d");
          I++;
        }
        else
        {
          while (I < F.Length && char.IsDigit(F[I]))
          {
            I++;
          }
        }
        if (I < F.Length && F[I] == '.')
        {
          I++;
          if (I < F.Length && F[I] == '*')
          {
            Result.Add(Arg++ + ":d");
            I++;
          }
          else
          {
            while (I < F.Length && char.IsDigit(F[I]))
            {
              I++;
            }
          }
        }
        if (I >= F.Length)
        {
          return null;
        }
        string Kind;
        switch (char.ToLowerInvariant(F[I]))
        {
          case 'd': case 'u': case 'x': Kind = "d"; break;
          case 'e': case 'f': case 'g': case 'n': case 'm': Kind = "f"; break;
          case 's': Kind = "s"; break;
          case 'p': Kind = "p"; break;
          default: return null;
        }
        I++;
        Result.Add(Arg++ + ":" + Kind);
      }
      return Result;
    }

    // ---------------------------------------------------------------------------------------
    // Dialogs

    /// <summary>
    /// Average character width (X) and height (Y) of the canvas font, in pixels: the extent of
    /// the 52 letters, the width divided by 52.
    /// </summary>
    public static TPoint SiGetAveCharSize(TCanvas Canvas)
    {
      StringBuilder Buffer = new StringBuilder(52);
      for (int I = 0; I < 26; I++)
      {
        Buffer.Append((char)('A' + I));
      }
      for (int I = 0; I < 26; I++)
      {
        Buffer.Append((char)('a' + I));
      }
      TPoint Result = default(TPoint);
      Result.X = Canvas.TextWidth(Buffer.ToString()) / 52;
      Result.Y = Canvas.TextHeight(Buffer.ToString());
      return Result;
    }

    /// <summary>
    /// Shows the help topic HelpContext of the application's help file for the window Handle.
    /// </summary>
    public static void DisplayHelpTopic([HWND] uint Handle, int HelpContext)
    {
      const uint HELP_CONTEXT = 1;
      Borland.Vcl.Units.Windows.WinHelp(Handle, Borland.Vcl.Units.Forms.Application.HelpFile, HELP_CONTEXT, (uint)HelpContext);
    }
  }
}
