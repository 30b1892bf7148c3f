/*
 * Declares two event delegates, one for a language change and one for intercepting string property
 * values, plus the abstract base of the INI classes. TsiCustomIniFile leaves string storage and
 * section handling abstract. It builds integer, bool, float, date and time access on top of
 * ReadString and WriteString, so a subclass such as TMemIniFile implements only the string
 * members. Typed reads return the caller's default when the stored text is empty or cannot be
 * converted. The remaining instance and static members forward to TObjectHelper, and the nested
 * Meta class serves as this type's class reference.
 */
using System.ComponentModel;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using System;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using System.Drawing.Design;
using MemIni;
namespace raltaLia
{
  /// <summary>
  /// AllowChange is passed by reference so a handler can write its decision back to the caller.
  /// </summary>
  [TUnitNameAttribute("raltaLia")]
  public delegate void TLanguageChangingEvent(object Sender, int NewLanguage, ref bool AllowChange);
  /// <summary>
  /// APropValue is passed by reference so a handler can replace the value being set on the member
  /// described by PInfo.
  /// </summary>
  [TUnitNameAttribute("raltaLia")]
  public delegate void TsiInterceptStringChange(object AObject, System.Reflection.MemberInfo PInfo, ref string APropValue);
} // raltaLia
namespace MemIni
{
  [TUnitNameAttribute("MemIni")]
  public abstract partial class TsiCustomIniFile
  {
    /// <summary>
    /// Set by the constructor and also written directly by TMemIniFile.Rename.
    /// </summary>
    internal string FFileName;
    /// <summary>The texts WriteBool stores for false and true; ReadBool reads them back as integers.</summary>
    internal static class BoolStrings { internal static readonly string[] Values = { "0", "1" }; }
    public abstract string ReadString([In] string Section, [In] string Ident, [In] string Default);
    public abstract void WriteString([In] string Section, [In] string Ident, [In] string Value);
    public abstract void ReadSection([In] string Section, TStrings Strings);
    public abstract void ReadSections(TStrings Strings);
    public abstract void ReadSectionValues([In] string Section, TStrings Strings);
    public abstract void EraseSection([In] string Section);
    public abstract void DeleteKey([In] string Section, [In] string Ident);
    public abstract void UpdateFile();
    public TsiCustomIniFile([In] string FileName)
    {
      FFileName = FileName;
    } // Create
    /// <summary>
    /// Reports true only when ReadSection returns at least one item, so a section that exists but
    /// holds nothing reports false.
    /// </summary>
    public bool SectionExists([In] string Section)
    {
      bool result;
      TStringList Strings;
      Strings = new TStringList();
      Strings.Sorted = true;
      Strings.Duplicates = TDuplicates.dupAccept;
      try {
        ReadSection(Section, Strings);
        result = Strings.Count > 0;
        return result;
      } // try
      finally
      {
        Strings.Free();
      }
    } // SectionExists
    public virtual int ReadInteger([In] string Section, [In] string Ident, int Default)
    {
      int result;
      string IntStr;
      result = 0;
      IntStr = ReadString(Section, Ident, "");
      // A value such as "0x1F" becomes "$1F", the hex prefix StrToIntDef accepts, and reads as 31.
      // Length must exceed 2, so "0x" alone is left as is and falls back to Default.
      if ((IntStr != null) && (IntStr.Length > 2) && (IntStr[0] == '0'))
      {
        if ((IntStr[1] == 'X') || (IntStr[1] == 'x'))
          IntStr = "$" + global::Borland.Vcl.Units.StrUtils.MidStr(IntStr, 3, int.MaxValue);
      }
      // A missing key gives "", which StrToIntDef turns into Default.
      result = SysUtils.StrToIntDef(IntStr, Default);
      return result;
    } // ReadInteger
    public virtual void WriteInteger([In] string Section, [In] string Ident, int Value)
    {
      WriteString(Section, Ident, SysUtils.IntToStr(Value));
    } // WriteInteger
    public virtual bool ReadBool([In] string Section, [In] string Ident, bool Default)
    {
      bool result;
      // Any non-zero integer counts as true, so "2" reads as true. Text that fails to convert
      // yields Default mapped to 1 or 0, which gives back Default itself.
      result = (ReadInteger(Section, Ident, Default ? 1 : 0) != 0) ? true : false;
      return result;
    } // ReadBool
    public virtual void WriteBool([In] string Section, [In] string Ident, bool Value)
    {
      // Stores "0" or "1", which ReadBool reads back through ReadInteger.
      WriteString(Section, Ident, BoolStrings.Values[Value ? 1 : 0]);
    } // WriteBool
    public virtual TDateTime ReadDate([In] string Section, [In] string Name, TDateTime Default)
    {
      TDateTime result;
      string DateStr;
      DateStr = ReadString(Section, Name, "");
      result = Default;
      // An empty or missing value returns Default without trying to parse it.
      if (DateStr != "")
      {
        try {
          // Parsing follows the current SysUtils format settings, so a value written under other
          // settings may fail. EConvertError falls back to Default, and any other exception
          // propagates.
          result = SysUtils.StrToDate(DateStr);
        }
        catch(EConvertError _)
        {}
        catch
        {
          throw;
        } // try
      }
      return result;
    } // ReadDate
    public virtual TDateTime ReadDateTime([In] string Section, [In] string Name, TDateTime Default)
    {
      TDateTime result;
      string DateStr;
      DateStr = ReadString(Section, Name, "");
      result = Default;
      if (DateStr != "")
      {
        try {
          result = SysUtils.StrToDateTime(DateStr);
        }
        catch(EConvertError _)
        {}
        catch
        {
          throw;
        } // try
      }
      return result;
    } // ReadDateTime
    public virtual double ReadFloat([In] string Section, [In] string Name, double Default)
    {
      double result;
      string FloatStr;
      result = 0;
      FloatStr = ReadString(Section, Name, "");
      // The earlier 0 is overwritten here; Default is what an empty or unparsable value returns.
      result = Default;
      if (FloatStr != "")
      {
        try {
          result = SysUtils.StrToFloat(FloatStr);
        }
        catch(EConvertError _)
        {}
        catch
        {
          throw;
        } // try
      }
      return result;
    } // ReadFloat
    public virtual TDateTime ReadTime([In] string Section, [In] string Name, TDateTime Default)
    {
      TDateTime result;
      string TimeStr;
      TimeStr = ReadString(Section, Name, "");
      result = Default;
      if (TimeStr != "")
      {
        try {
          result = SysUtils.StrToTime(TimeStr);
        }
        catch(EConvertError _)
        {}
        catch
        {
          throw;
        } // try
      }
      return result;
    } // ReadTime
    public virtual void WriteDate([In] string Section, [In] string Name, TDateTime Value)
    {
      // Formats with the current settings; the matching Read method must parse with the same
      // settings for the value to round-trip.
      WriteString(Section, Name, SysUtils.DateToStr(Value));
    } // WriteDate
    public virtual void WriteDateTime([In] string Section, [In] string Name, TDateTime Value)
    {
      WriteString(Section, Name, SysUtils.DateTimeToStr(Value));
    } // WriteDateTime
    public virtual void WriteFloat([In] string Section, [In] string Name, double Value)
    {
      WriteString(Section, Name, SysUtils.FloatToStr(Value));
    } // WriteFloat
    public virtual void WriteTime([In] string Section, [In] string Name, TDateTime Value)
    {
      WriteString(Section, Name, SysUtils.TimeToStr(Value));
    } // WriteTime
    public bool ValueExists([In] string Section, [In] string Ident)
    {
      bool result;
      TStringList Strings;
      Strings = new TStringList();
      // Sorted must be set before ReadSection fills the list so that Find can binary-search for
      // Ident.
      Strings.Sorted = true;
      Strings.Duplicates = TDuplicates.dupAccept;
      int aIndex = 0;
      try {
        ReadSection(Section, Strings);
        result = Strings.Find(Ident, ref aIndex);
        return result;
      } // try
      finally
      {
        Strings.Free();
      }
    } // ValueExists
    [global::System.ComponentModel.BrowsableAttribute(false)]
    public string FileName
    {
      get
      {
        string result;
        result = FFileName;
        return result;
      }
    } // FileName
    public void Free()
    {
      // This and the members below forward to TObjectHelper, passing either this instance or the
      // Meta class reference.
      TObjectHelper.Free(this);
    } // Free
    [return: TAliasTypeAttribute(typeof(ClassReference))]
    public ClassReference ClassType()
    {
      ClassReference result;
      result = TObjectHelper.ClassType(this);
      return result;
    } // ClassType
    [TMethodAttribute(4)]
    public static string ClassName(Meta Self)
    {
      string result;
      result = TObjectHelper.ClassName(Self);
      return result;
    } // ClassName
    [TMethodAttribute(4)]
    public static bool ClassNameIs(Meta Self, [In] string Name)
    {
      bool result;
      result = TObjectHelper.ClassNameIs(Self, Name);
      return result;
    } // ClassNameIs
    [TMethodAttribute(4)]
    [return: TAliasTypeAttribute(typeof(ClassReference))]
    public static ClassReference ClassParent(Meta Self)
    {
      ClassReference result;
      result = TObjectHelper.ClassParent(Self);
      return result;
    } // ClassParent
    [TMethodAttribute(4)]
    public static global::System.Type ClassInfo(Meta Self)
    {
      global::System.Type result;
      result = TObjectHelper.ClassInfo(Self);
      return result;
    } // ClassInfo
    [TMethodAttribute(4)]
    public static bool InheritsFrom(Meta Self, ClassReference AClass)
    {
      bool result;
      result = TObjectHelper.InheritsFrom(Self, AClass);
      return result;
    } // InheritsFrom
    [TMethodAttribute(4)]
    public static global::System.Reflection.MemberInfo MethodAddress(Meta Self, [In] string AName)
    {
      global::System.Reflection.MemberInfo result;
      result = TObjectHelper.MethodAddress(Self, AName);
      return result;
    } // MethodAddress
    [TMethodAttribute(4)]
    public static string MethodName(Meta Self, global::System.Reflection.MemberInfo ACode)
    {
      string result;
      result = TObjectHelper.MethodName(Self, ACode);
      return result;
    } // MethodName
    public object FieldAddress([In] string AName)
    {
      object result;
      result = TObjectHelper.FieldAddress(this, AName);
      return result;
    } // FieldAddress
    public void Dispatch(ref object Message)
    {
      TObjectHelper.Dispatch(this, ref Message);
    } // Dispatch
    [CLSCompliant(false)]
    [ComVisible(false)]
    public partial class Meta : ClassReference
    {
      /// <summary>
      /// The shared class reference, created by the static constructor below.
      /// </summary>
      public static Meta Instance;

      static Meta()
      {
        // Creates the shared class-reference instance first, then runs the TsiCustomIniFile class
        // constructor, so that type's static state is ready before the reference is used.
        TsiCustomIniFile.Meta.Instance = new TsiCustomIniFile.Meta();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (TsiCustomIniFile).TypeHandle);
      }

      public Meta()
      {
        // Binds this class reference to TsiCustomIniFile.
        this.FInstanceTypeHandle = typeof (TsiCustomIniFile).TypeHandle;
      }

      public virtual object CreateIniFile([In] string FileName)
      {
        object obj = Activator.CreateInstance(typeof (TsiCustomIniFile), FileName);
        return obj;
      }
    }
    static TsiCustomIniFile()
    {
      // Runs the class constructor of the type named "MemIni.Units.MemIni", looked up by name in
      // the executing assembly.
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(System.Reflection.Assembly.GetExecutingAssembly().GetType("MemIni.Units.MemIni").TypeHandle);
    }
  } // TsiCustomIniFile
} // MemIni
