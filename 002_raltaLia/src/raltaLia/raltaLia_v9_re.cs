/*
 * Keeps extended property items in collections, lists and filters an object's properties, and
 * draws a label whose caption has raised, recessed or shadow effects. TsiExtendedItem stores an
 * identifier, a text value and a type kind. It saves its value as a binary property named
 * "ValuesEx", skips it when it matches an inherited ancestor, and rewrites the identifier's prefix
 * through a related component. TsiPropInfoList holds a reflection property list that can be
 * searched by name and narrowed by intersecting it with another list. TsiLabel paints offset
 * copies of its caption in effect colours before the normal caption. The item, list, exception and
 * label classes each run the unit class constructor from their own static constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Borland.Delphi.Units;

namespace raltaLia {
/// <remarks>
/// <para>Delphi type: TsiExtendedItem</para>
/// <para>Delphi type kind: Class</para>
/// </remarks>
[Borland.Delphi.TUnitName("raltaLia")]
public class TsiExtendedItem : Borland.Vcl.TCollectionItem {
  /// <summary>
  /// Raw dotted identifier; when RelComponent is set, reading it through Identifier replaces the
  /// part before the first dot.
  /// </summary>
  internal String FIdentifier;
  /// <summary>
  /// Text payload, saved only through the binary "ValuesEx" property set up in DefineProperties; an
  /// empty value writes nothing.
  /// </summary>
  internal String FValues;
  internal Borland.Vcl.TTypeKind FPropertyType;
  internal Boolean FIsRoot;
  /// <summary>
  /// Component whose Name or class name supplies the identifier prefix; AssignTo does not copy it.
  /// </summary>
  internal System.ComponentModel.Component FRelComponent;
  internal void SetIdentifier(string Value) {
      FIdentifier = Value;
  }
  internal void SetPropertyType(Borland.Vcl.TTypeKind Value) {
      FPropertyType = Value;
  }
  internal void SetValues(string Value) {
      FValues = Value;
  }
  internal void SetRelComponent(System.ComponentModel.Component Value) {
      FRelComponent = Value;
  }
  /// <summary>
  /// With no RelComponent the stored text is returned unchanged. Otherwise the text from the first
  /// dot onward is kept and given a new prefix. If RelComponent is the owner of the collection's
  /// owner, the prefix is that owner's class name; otherwise it is RelComponent's Name. Example:
  /// "Button1.Caption" with a RelComponent named "OkButton" that is not that owner gives
  /// "OkButton.Caption". The lookup casts Collection to TsiExtendedItems, so the item must belong
  /// to such a collection when RelComponent is set.
  /// </summary>
  internal String GetIdentifier() {
      String Result;
      if (FRelComponent != null) {
      if (Borland.Vcl.TComponentHelper.get_Owner((this.Collection as raltaLia.TsiExtendedItems).GetOwner() as
       System.ComponentModel.Component) == FRelComponent) Result =
      Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetClassReference(Borland.Vcl.TComponentHelper.get_Owner
      ((this.Collection as raltaLia.TsiExtendedItems).GetOwner() as System.ComponentModel.Component))) +
    Borland.Delphi.Units.System.Copy(FIdentifier, Borland.Delphi.Units.System.Pos(".", FIdentifier), int.MaxValue);
      else Result = Borland.Vcl.TComponentHelper.get_Name(FRelComponent) +
      Borland.Delphi.Units.System.Copy(FIdentifier, Borland.Delphi.Units.System.Pos(".", FIdentifier), int.MaxValue);
  }
      else Result = FIdentifier;
      return Result;
  }
  /// <summary>
  /// True when the computed Identifier starts with the class name of the owner of the collection's
  /// FOwner, followed by a dot. Example: "TForm1.Caption" when that owner's class is TForm1.
  /// AnsiPos must return 1, so a match later in the string does not count.
  /// </summary>
  internal Boolean GetIsRoot()
  {
      Boolean Result = Borland.Vcl.Units.SysUtils.AnsiPos(Borland.Delphi.TObjectHelper.ClassName(
      Borland.Delphi.Units.System.GetClassReference(Borland.Vcl.TComponentHelper.get_Owner(
      (this.Collection as raltaLia.TsiExtendedItems).FOwner))) + ".",
      Identifier) == 1;
      return Result;
  }
  /// <summary>
  /// Falls back to the inherited display name when no identifier is stored. It uses the raw
  /// FIdentifier, not the prefixed form from GetIdentifier.
  /// </summary>
  protected internal override string GetDisplayName() {
      String Result = FIdentifier;
      if (string.IsNullOrEmpty(Result)) Result = base.GetDisplayName();
      return Result;
  }
  /// <summary>
  /// Reader for "ValuesEx": reads the whole stream as one block of bytes and turns it back into a
  /// string with StringOf, the inverse of BytesOf in WriteValues. An empty stream gives an empty
  /// string.
  /// </summary>
  protected internal void ReadValues(Borland.Vcl.TStream Stream) {
      Byte[] BufferString = null;
      if (Stream.Size == 0) FValues = "";
      else {
        // Math.Max keeps the array length from going negative after the size is cast to int.
        BufferString = new Byte[Math.Max((int)Stream.Size, 0)];
        Stream.Read(ref BufferString, (int)Stream.Size);
        FValues = Borland.Delphi.Units.System.StringOf(BufferString);
      }
  }
  /// <summary>
  /// Writes the value's bytes with no length prefix; ReadValues takes the stream size as the
  /// value's length. An empty value writes nothing, matching ShouldWriteValues, which skips empty
  /// values.
  /// </summary>
  protected internal void WriteValues(Borland.Vcl.TStream Stream) {
      if (!string.IsNullOrEmpty(FValues))
      {
        Byte[] BufferString = Borland.Delphi.Units.System.BytesOf(FValues);
        Stream.Write(BufferString, BufferString.Length);
      }
  }
  /// <summary>
  /// Registers "ValuesEx" after the inherited properties. The filer calls ReadValues on load and
  /// WriteValues on save, and the last argument decides whether the property is written at all. The
  /// FilerState local carries the filer into the static ShouldWriteValues helper.
  /// </summary>
  protected internal override void DefineProperties(Borland.Vcl.TFiler Filer) {
      raltaLia.FilerState Locals;
      Locals.Filer = Filer;
      base.DefineProperties(Locals.Filer);
      Locals.Filer.DefineBinaryProperty("ValuesEx", new Borland.Vcl.TStreamProc(ReadValues), new Borland.Vcl.TStreamProc(WriteValues), ShouldWriteValues(this, ref Locals));
  }
  /// <summary>
  /// Copies identifier, value and type kind only; RelComponent and FIsRoot keep the target's
  /// values. A destination of any other type is ignored, and the inherited AssignTo is not called.
  /// </summary>
  protected internal override void AssignTo(System.MarshalByRefObject Dest) {
      if (Dest is raltaLia.TsiExtendedItem) {
        raltaLia.TsiExtendedItem Target;
        Target = (raltaLia.TsiExtendedItem)Dest;
        Target.FIdentifier = FIdentifier;
        Target.FValues = FValues;
        Target.FPropertyType = FPropertyType;
      }
  }

/// <summary>
/// Starts with empty strings rather than null, so the display-name and streaming checks see an
/// empty value.
/// </summary>
public TsiExtendedItem(Borland.Vcl.TCollection Collection) : base(Collection) {
  {
    FIsRoot = false;
    FIdentifier = "";
    FValues = "";
    FRelComponent = null;
  }
}
[System.ComponentModel.Browsable(false)]public System.ComponentModel.Component RelComponent { get { System.ComponentModel.Component Result = FRelComponent; return Result; } [param: System.Runtime.InteropServices.In]set { SetRelComponent(value); } }
[System.ComponentModel.Browsable(true)]public Boolean IsRoot { get { Boolean Result = GetIsRoot(); return Result; } }
/// <summary>
/// Reading returns the prefixed form from GetIdentifier, while writing stores the raw text. Writing
/// back a value that was read therefore stores the substituted prefix in FIdentifier.
/// </summary>
[System.ComponentModel.Browsable(true)]public string Identifier { get { String Result = GetIdentifier(); return Result; } [param: System.Runtime.InteropServices.In]set { SetIdentifier(value); } }
[System.ComponentModel.Browsable(true)]public Borland.Vcl.TTypeKind PropertyType { get { Borland.Vcl.TTypeKind Result = FPropertyType; return Result; } [param: System.Runtime.InteropServices.In]set { SetPropertyType(value); } }
public string Values
{
get
{
  string Result;
    Result = FValues;
  return Result;
}
set { SetValues(value); }
}

public bool stored_Values() {
    bool Result = false;
    return Result;
}

/// <summary>
/// Runs the unit class constructor first, so unit-level data is initialised before this type is
/// used.
/// </summary>
static TsiExtendedItem() {
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.raltaLia).TypeHandle);
}

/// <summary>
/// Class reference the collection can use to make items of this type; CreateInstance passes the
/// collection to the item constructor.
/// </summary>
public class ExtendedItemFactory : Borland.Vcl.TCollectionItem.TCollectionItemClass {
  public static ExtendedItemFactory Instance = new ExtendedItemFactory();
  public ExtendedItemFactory() { FInstanceTypeHandle = typeof(TsiExtendedItem).TypeHandle; }
  public override object CreateInstance(Borland.Vcl.TCollection Collection) { return new TsiExtendedItem(Collection); }
}

/// <summary>
/// Decides whether "ValuesEx" is written. With no ancestor, any non-empty value is written. With an
/// ancestor, nothing is written when the collection's owner is a TsiCustomLang with
/// UseInheritedData set. Otherwise the value is written only when it is non-empty and differs,
/// case-sensitively, from the ancestor item's value. Example: ancestor "abc" and own "abc" writes
/// nothing, while own "abd" is written.
/// </summary>
private static bool ShouldWriteValues(raltaLia.TsiExtendedItem Self, ref raltaLia.FilerState Locals) {
    Boolean Result;
    if (Locals.Filer.Ancestor == null) Result = !string.IsNullOrEmpty(Self.FValues);
    else
    {
      Result = false;
      // The three tests short-circuit, so the owner is cast to TsiCustomLang only after both type
      // checks pass.
      if (!(Self.Collection is raltaLia.TsiExtendedItems) ||
      !((Self.Collection as raltaLia.TsiExtendedItems).GetOwner() is raltaLia.TsiCustomLang) ||
      !((raltaLia.TsiCustomLang)(Self.Collection as raltaLia.TsiExtendedItems).GetOwner()).UseInheritedData)
        Result = !string.IsNullOrEmpty(Self.FValues) && Borland.Vcl.Units.SysUtils.AnsiCompareStr(Self.FValues,
        (Locals.Filer.Ancestor as raltaLia.TsiExtendedItem).FValues) != 0;
    }
    return Result;
}
}

/// <remarks>
/// <para>Delphi type: TsiExtendedItemClass</para>
/// <para>Delphi type kind: ClassReference</para>
/// </remarks>
[Borland.Delphi.TClassRef(typeof(raltaLia.TsiExtendedItem))] public class TsiExtendedItemClass : Borland.Delphi.TAliasTypeBase {
  /// <summary>
  /// Returns the item type that this class-reference alias stands for.
  /// </summary>
  public System.Type GetOriginalType() { return typeof(raltaLia.TsiExtendedItem); }
}
/// <remarks>
/// <para>Delphi type: TsiStringsCollectionItem</para>
/// <para>Delphi type kind: Class</para>
/// </remarks>
[Borland.Delphi.TUnitName("raltaLia")]
public class TsiStringsCollectionItem : Borland.Vcl.TCollectionItem {
  /// <summary>
  /// String list owned by the item, created in the constructor and freed in Destroy.
  /// </summary>
  internal Borland.Vcl.TStrings FValues;
  internal System.String FID;
  /// <summary>
  /// Assign copies Value's contents into the existing list instead of replacing the reference. The
  /// list that Destroy frees therefore stays the one the constructor created.
  /// </summary>
  internal void SetValues(Borland.Vcl.TStrings Value) {
      FValues.Assign(Value);
  }

public TsiStringsCollectionItem(Borland.Vcl.TCollection Collection) : base(Collection) {
  {
    FID = "";
    FValues = new Borland.Vcl.TStringList();
  }
}

/// <summary>
/// The Disposed_ flag makes every call after the first do nothing. The owned list is freed before
/// the inherited teardown.
/// </summary>
public override void Destroy() {
    if (!this.Disposed_) {
      FValues.Free();
      base.Destroy();
      this.Disposed_ = true;
    }
}
/// <summary>
/// The getter returns the live list, so changes made through it alter the item directly; the setter
/// copies.
/// </summary>
[System.ComponentModel.Browsable(false)]public Borland.Vcl.TStrings Values { get { Borland.Vcl.TStrings Result = FValues; return Result; } [param: System.Runtime.InteropServices.In]set { SetValues(value); } }
[System.ComponentModel.Browsable(false)]public System.String ID { get { System.String Result = FID; return Result; } set { FID = value; } }

static TsiStringsCollectionItem() {
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.raltaLia).TypeHandle);
}

public class StringsCollectionItemFactory : Borland.Vcl.TCollectionItem.TCollectionItemClass {
  public static StringsCollectionItemFactory Instance = new StringsCollectionItemFactory();
  public StringsCollectionItemFactory() { FInstanceTypeHandle = typeof(TsiStringsCollectionItem).TypeHandle; }
  public override object CreateInstance(Borland.Vcl.TCollection Collection) { return new TsiStringsCollectionItem(Collection); }
}
}

/// <remarks>
/// <para>Delphi type: TsiStringsCollectionClass</para>
/// <para>Delphi type kind: ClassReference</para>
/// </remarks>
[Borland.Delphi.TClassRef(typeof(raltaLia.TsiStringsCollectionItem))] public class TsiStringsCollectionClass : Borland.Delphi.TAliasTypeBase {
  public System.Type GetOriginalType() { return typeof(raltaLia.TsiStringsCollectionItem); }
}
/// <remarks>
/// <para>Delphi type: TsiPropInfoList</para>
/// <para>Delphi type kind: Class</para>
/// </remarks>
[Borland.Delphi.TUnitName("raltaLia")]
public partial class TsiPropInfoList : System.IDisposable {
  /// <summary>
  /// Property members from the type-info list. FCount tracks how many are valid, and Delete keeps
  /// the array length equal to it.
  /// </summary>
  internal System.Reflection.MemberInfo[] FList;
  internal Int32 FCount;
  protected internal Boolean Disposed_;
  internal System.Reflection.MemberInfo Get(Int32 Index) {
      System.Reflection.MemberInfo Result = FList[Index];
      return Result;
  }

/// <summary>
/// Fills the list from the class info of AObject's class, keeping only properties whose kind is in
/// Filter. If GetPropList returns null, FCount becomes zero and Contains and Find then find
/// nothing.
/// </summary>
public TsiPropInfoList(System.Object AObject, Borland.Vcl.TTypeKinds Filter) {
  {
    FList = Borland.Vcl.Units.TypInfo.GetPropList(Borland.Delphi.TObjectHelper.ClassInfo(Borland.Delphi.Units.System.GetClassReference(AObject)), Filter, true);
    FCount = FList != null ? FList.Length : 0;
  }
}
public virtual void Dispose() {
    if (!Disposed_) {
      Disposed_ = true;
    }
}
/// <summary>
/// Matches on both property type and name, with names compared case-insensitively by CompareText.
/// "Caption" and "caption" of the same type match; a same-named property of another type does not.
/// An empty list returns false.
/// </summary>
public Boolean Contains(System.Reflection.MemberInfo P) {
      Int32 I = 0;
      Boolean Result = false;
      while (I <= FCount - 1) {
        if ((Borland.Vcl.TPropInfoHelper.PropType(FList[I]) == Borland.Vcl.TPropInfoHelper.PropType(P)) &&
        Borland.Vcl.Units.SysUtils.CompareText(FList[I].Name, P.Name) == 0) {
          Result = true; break;
        }
    ++I; } return Result;
}
/// <summary>
/// Returns the first member whose name matches AName case-insensitively, or null when none does.
/// </summary>
public System.Reflection.MemberInfo Find(string AName)
{
      Int32 I = 0;
      System.Reflection.MemberInfo Result = null;
      while (I <= FCount - 1) {
        if (Borland.Vcl.Units.SysUtils.CompareText(FList[I].Name, AName) == 0) {
          Result = FList[I]; break;
        }
    ++I; } return Result;
}
/// <summary>
/// Removes one entry by shifting the later entries down one slot and shrinking the array. Example:
/// with three entries, Delete(0) sets FCount to 2, moves entries 1 and 2 into slots 0 and 1, and
/// resizes the array to length 2. Index must lie between 0 and Count-1.
/// </summary>
public void Delete(Int32 Index) {
      FCount--;
      for (var I = Index; I <= FCount - 1; I++) FList[I] = FList[I + 1];
      System.Array.Resize(ref FList, Math.Max(FCount, 0));
}
/// <summary>
/// Keeps only entries that List also contains, matched by type and name. The loop runs from the
/// end, so each Delete shifts only entries already visited. Example: entries A, B, C intersected
/// with a list holding B leaves just B.
/// </summary>
public void Intersect(raltaLia.TsiPropInfoList List) { for (var I = FCount - 1; I >= 0; I--) if (!List.Contains(FList[I])) Delete(I);
}
[System.ComponentModel.Browsable(false)]public Int32 Count { get { Int32 Result = FCount; return Result; } }
/// <summary>
/// Index must lie in 0..Count-1; the array itself throws on any other index.
/// </summary>
[System.Runtime.CompilerServices.IndexerName("Items")] [System.ComponentModel.Browsable(false)] public System.Reflection.MemberInfo this[Int32 Index] { get { return Get(Index); } }

  public void Free() { Borland.Delphi.TObjectHelper.Free(this); }
  public Borland.Delphi.ClassReference ClassType() { return Borland.Delphi.TObjectHelper.ClassType(this); }
  public static System.String ClassName(TsiPropInfoList.PropInfoListFactory Self) { return Borland.Delphi.TObjectHelper.ClassName(Self); }
  public static System.Boolean ClassNameIs(TsiPropInfoList.PropInfoListFactory Self, System.String Name) { return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name); }
  public static Borland.Delphi.ClassReference ClassParent(TsiPropInfoList.PropInfoListFactory Self) { return Borland.Delphi.TObjectHelper.ClassParent(Self); }
  public static System.Type ClassInfo(TsiPropInfoList.PropInfoListFactory Self) { return Borland.Delphi.TObjectHelper.ClassInfo(Self); }
  public static System.Boolean InheritsFrom(TsiPropInfoList.PropInfoListFactory Self, Borland.Delphi.ClassReference AClass) { return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass); }
  public static System.Reflection.MemberInfo MethodAddress(TsiPropInfoList.PropInfoListFactory Self, System.String AName) { return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName); }
  public static System.String MethodName(TsiPropInfoList.PropInfoListFactory Self, System.Reflection.MemberInfo ACode) { return Borland.Delphi.TObjectHelper.MethodName(Self, ACode); }
  public System.Object FieldAddress(System.String AName) { return Borland.Delphi.TObjectHelper.FieldAddress(this, AName); }
  public void Dispatch(ref System.Object Message) { Borland.Delphi.TObjectHelper.Dispatch(this, ref Message); }

static TsiPropInfoList() {
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.raltaLia).TypeHandle);
}

/// <summary>
/// Class reference for TsiPropInfoList; it carries only the type handle and defines no creation
/// method.
/// </summary>
public class PropInfoListFactory : Borland.Delphi.ClassReference {
  public static PropInfoListFactory Instance = new PropInfoListFactory();
  public PropInfoListFactory() { FInstanceTypeHandle = typeof(TsiPropInfoList).TypeHandle; }
}
}

/// <remarks>
/// <para>Delphi type: ELanguageError</para>
/// <para>Delphi type kind: Class</para>
/// </remarks>
[Borland.Delphi.TUnitName("raltaLia")]
public partial class ELanguageError : System.Exception {
  
  /// <summary>
  /// Class-method style constructors: each takes the factory as Self and lets ExceptionHelper build
  /// an exception with a formatted message, a help context, or both.
  /// </summary>
  public static System.Exception CreateFmt(ELanguageError.LanguageErrorFactory Self, System.String Msg, params System.Object[] Args) { return Borland.Vcl.ExceptionHelper.CreateFmt(Self, Msg, Args); }
  public static System.Exception CreateHelp(ELanguageError.LanguageErrorFactory Self, System.String Msg, Int32 AHelpContext) { return Borland.Vcl.ExceptionHelper.CreateHelp(Self, Msg, AHelpContext); }
  public static System.Exception CreateFmtHelp(ELanguageError.LanguageErrorFactory Self, System.String Msg, System.Object[] Args, Int32 AHelpContext) { return Borland.Vcl.ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext); }
  public Int32 HResult() { return Borland.Vcl.ExceptionHelper.HResult(this); }
  public void Free() { Borland.Delphi.TObjectHelper.Free(this); }
  public Borland.Delphi.ClassReference ClassType() { return Borland.Delphi.TObjectHelper.ClassType(this); }
  public static System.String ClassName(ELanguageError.LanguageErrorFactory Self) { return Borland.Delphi.TObjectHelper.ClassName(Self); }
  public static System.Boolean ClassNameIs(ELanguageError.LanguageErrorFactory Self, System.String Name) { return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name); }
  public static Borland.Delphi.ClassReference ClassParent(ELanguageError.LanguageErrorFactory Self) { return Borland.Delphi.TObjectHelper.ClassParent(Self); }
  public static System.Type ClassInfo(ELanguageError.LanguageErrorFactory Self) { return Borland.Delphi.TObjectHelper.ClassInfo(Self); }
  public static System.Boolean InheritsFrom(ELanguageError.LanguageErrorFactory Self, Borland.Delphi.ClassReference AClass) { return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass); }
  public static System.Reflection.MemberInfo MethodAddress(ELanguageError.LanguageErrorFactory Self, System.String AName) { return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName); }
  public static System.String MethodName(ELanguageError.LanguageErrorFactory Self, System.Reflection.MemberInfo ACode) { return Borland.Delphi.TObjectHelper.MethodName(Self, ACode); }
  public System.Object FieldAddress(System.String AName) { return Borland.Delphi.TObjectHelper.FieldAddress(this, AName); }
  public void Dispatch(ref System.Object Message) { Borland.Delphi.TObjectHelper.Dispatch(this, ref Message); }

  static ELanguageError() {
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.raltaLia).TypeHandle);
  }
public ELanguageError() {
}

public class LanguageErrorFactory : Borland.Delphi.ClassReference {
  public static LanguageErrorFactory Instance = new LanguageErrorFactory();
  public LanguageErrorFactory() { FInstanceTypeHandle = typeof(ELanguageError).TypeHandle; }
}
public ELanguageError(string message) : base(message) {
}
public ELanguageError(string message, System.Exception innerException) : base(message, innerException) {
}
}

/// <remarks>
/// <para>Delphi type: TsiLabel</para>
/// <para>Delphi type kind: Class</para>
/// </remarks>
[Borland.Delphi.TUnitName("raltaLia")]
public class TsiLabel : Borland.Vcl.TLabel {
  /// <summary>
  /// Chooses the effect Draw3DText draws: raised, recessed, or shadow. Any other value draws only
  /// the plain caption.
  /// </summary>
  internal raltaLia.TTextStyle FTextStyle;
  internal Borland.Vcl.TColor FShadowColor;
  internal Borland.Vcl.TColor FThreeDColor;
  /// <summary>
  /// Offset in pixels of the first effect copy. WidthDepth is the offset of the second copy in the
  /// raised and recessed styles.
  /// </summary>
  internal Int32 FShadowDepth;
  internal Int32 FWidthDepth;
  internal Boolean FShadowUp;
  internal Boolean FThreeDLeft;
  /// <summary>
  /// Each setter repaints only when the value actually changes.
  /// </summary>
  internal void SetTextStyle(raltaLia.TTextStyle Value) { if (Value != FTextStyle) { FTextStyle = Value; this.Invalidate(); } }
  internal void SetShadowColor(Borland.Vcl.TColor Value) { if (Value != FShadowColor) { FShadowColor = Value; this.Invalidate(); } }
  internal void SetShadowDepth(Int32 Value) { if (Value != FShadowDepth) { FShadowDepth = Value; this.Invalidate(); } }
  internal void SetWidthDepth(Int32 Value) { if (Value != FWidthDepth) { FWidthDepth = Value; this.Invalidate(); } }
  internal void SetShadowUp(System.Boolean Value) { if (Value != FShadowUp) { FShadowUp = Value; this.Invalidate(); } }
  internal void SetThreeDLeft(System.Boolean Value) { if (Value != FThreeDLeft) { FThreeDLeft = Value; this.Invalidate(); } }
  internal void SetThreeDColor(Borland.Vcl.TColor Value) { if (Value != FThreeDColor) { FThreeDColor = Value; this.Invalidate(); } }
  /// <summary>
  /// Draws up to two offset copies of the caption in R, then the normal caption on top, all with
  /// the same DrawText flags. Raised draws ShadowColor first and ThreeDColor second; recessed swaps
  /// the two colours. Shadow draws a single copy in ShadowColor.
  /// </summary>
  internal void Draw3DText(Borland.Vcl.TRect R, UInt16 Flags)
  {
    Borland.Vcl.TCanvas Canvas = this.Canvas;
    // The extra bits are ORed in, so the alignment bits passed in by the caller are kept.
    if (this.WordWrap == true) Flags = (UInt16)(Flags | 16);
    if (this.ShowAccelChar == false) Flags = (UInt16)(Flags | 2048);
    Canvas.Font = this.Font;
    if (FTextStyle == raltaLia.TTextStyle.tsRaised || FTextStyle == raltaLia.TTextStyle.tsRecessed) {
      Borland.Vcl.TColor Color, LightEffect;
      Borland.Vcl.TRect R1;
      if (FTextStyle == raltaLia.TTextStyle.tsRaised) {
        Color = FShadowColor;
        LightEffect = FThreeDColor;
      }
      else {
        Color = FThreeDColor;
        LightEffect = FShadowColor;
      }
      // Example with the constructor defaults (depth 2, ShadowUp false, WidthDepth -1, ThreeDLeft
      // false): the first copy moves by (2, 2) and the second by (1, -1), since -1 times -1 gives
      // 1.
      R1 = R;
      if (FShadowUp == true)
        Borland.Vcl.Units.Types.OffsetRect(ref R1, FShadowDepth, FShadowDepth * -1);
      else
      Borland.Vcl.Units.Types.OffsetRect(ref R1, FShadowDepth, FShadowDepth);
      this.Canvas.Font.Color = Color;
      Borland.Vcl.Units.Windows.DrawText(Canvas.Handle, this.Caption, this.Caption != null ? this.Caption.Length : 0, ref R1, Flags);
      // R1 is reset from R, so the second offset is measured from the original rectangle rather
      // than added to the first.
      R1 = R;
      if (FThreeDLeft == false) Borland.Vcl.Units.Types.OffsetRect(ref R1, -1 * FWidthDepth, FWidthDepth);
      else
      Borland.Vcl.Units.Types.OffsetRect(ref R1, FWidthDepth, FWidthDepth);
      Canvas.Font.Color = LightEffect;
      Borland.Vcl.Units.Windows.DrawText(Canvas.Handle, this.Caption, this.Caption != null ? this.Caption.Length : 0, ref R1, Flags);
    }
    else if (FTextStyle == TTextStyle.tsShadow) {
      Borland.Vcl.TRect R2;
      R2 = R;
      if (FShadowUp == false)
        Borland.Vcl.Units.Types.OffsetRect(ref R2, FShadowDepth, -1 * FShadowDepth);
      else
      Borland.Vcl.Units.Types.OffsetRect(ref R2, FShadowDepth, FShadowDepth);
      Canvas.Font.Color = FShadowColor;
      Borland.Vcl.Units.Windows.DrawText(Canvas.Handle, this.Caption, this.Caption != null ? this.Caption.Length : 0, ref R2, Flags);
    }
    // The effect passes changed the canvas font colour, so it is reset to the control's font
    // colour before the main caption is drawn.
    Canvas.Font.Color = base.Font.Color;
    // A disabled label draws its main caption in a fixed system colour, while the effect copies
    // keep their own colours.
    if (this.Enabled == false) Canvas.Font.Color = (Borland.Vcl.TColor)(-16777199);
    Borland.Vcl.Units.Windows.DrawText(Canvas.Handle, this.Caption, this.Caption != null ? this.Caption.Length : 0, ref R, Flags);
  }
  /// <summary>
  /// Fills the background only when the label is opaque. It then sets a clear brush so that no
  /// DrawText call paints a background box behind its copy.
  /// </summary>
  protected internal override void Paint() {
    Borland.Vcl.TCanvas Canvas = this.Canvas;
    if (this.Transparent == false) {
      Canvas.Brush.Color = this.Color;
      Canvas.Brush.Style = Borland.Vcl.TBrushStyle.bsSolid;
      Canvas.FillRect(this.ClientRect);
    }
    Canvas.Brush.Style = Borland.Vcl.TBrushStyle.bsClear;
    // The flags combine a fixed bit with the entry of the unit's TextAlignments table picked by
    // the Alignment ordinal.
    Draw3DText(this.ClientRect, (UInt16)(0x40 | raltaLia.Units.raltaLia.TextAlignments[(Int32)this.Alignment]));
  }

/// <summary>
/// These defaults match the DefaultValue attributes on ShadowColor, ThreeDColor, ShadowDepth and
/// WidthDepth.
/// </summary>
public TsiLabel(System.ComponentModel.Component AOwner) : base(AOwner) {
  {
    FTextStyle = raltaLia.TTextStyle.tsRecessed;
    FShadowDepth = 2;
    FShadowColor = (Borland.Vcl.TColor)(-16777200);
    FWidthDepth = -1;
    FThreeDColor = (Borland.Vcl.TColor)(-16777196);
  }
}
/// <summary>
/// Disposed_ keeps the inherited teardown from running twice.
/// </summary>
public override void Destroy() {
    if (!this.Disposed_) {
      base.Destroy();
      this.Disposed_ = true;
    }
}
[System.ComponentModel.DefaultValue(-16777200)][System.ComponentModel.Browsable(true)]public Borland.Vcl.TColor ShadowColor { get { Borland.Vcl.TColor Result = FShadowColor; return Result; } set { SetShadowColor(value); } }
[System.ComponentModel.DefaultValue(-16777196)][System.ComponentModel.Browsable(true)]public Borland.Vcl.TColor ThreeDColor { get { Borland.Vcl.TColor Result = FThreeDColor; return Result; } set { SetThreeDColor(value); } }
[System.ComponentModel.DefaultValue(2)][System.ComponentModel.Browsable(true)]public Int32 ShadowDepth { get { Int32 Result = FShadowDepth; return Result; } set { SetShadowDepth(value); } }
[System.ComponentModel.DefaultValue(-1)][System.ComponentModel.Browsable(true)]public Int32 WidthDepth { get { Int32 Result = FWidthDepth; return Result; } set { SetWidthDepth(value); } }
[System.ComponentModel.DefaultValue((Int16)0)][System.ComponentModel.Browsable(true)]public System.Boolean ShadowUp { get { System.Boolean Result = FShadowUp; return Result; } set { SetShadowUp(value); } }
[System.ComponentModel.DefaultValue((Int16)0)][System.ComponentModel.Browsable(true)]public System.Boolean ThreeDLeft { get { System.Boolean Result = FThreeDLeft; return Result; } set { SetThreeDLeft(value); } }
[System.ComponentModel.DefaultValue((Int16)2)][System.ComponentModel.Browsable(true)]public raltaLia.TTextStyle TextStyle { get { raltaLia.TTextStyle Result = FTextStyle; return Result; } set { SetTextStyle(value); } }

static TsiLabel() {
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.raltaLia).TypeHandle);
}

public class LabelFactory : Borland.Delphi.ClassReference {
  public static LabelFactory Instance = new LabelFactory();
  public LabelFactory() { FInstanceTypeHandle = typeof(TsiLabel).TypeHandle; }
  /// <summary>
  /// Creates a label owned by AOwner.
  /// </summary>
  public virtual object CreateInstance(System.ComponentModel.Component AOwner) { return new TsiLabel(AOwner); }
}
}
}
