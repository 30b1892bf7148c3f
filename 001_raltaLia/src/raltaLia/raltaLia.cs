/*
 * Declares the enumerations, a comparison delegate and several structs that each wrap one or a few
 * fields. Every enum marked with Flags is a set type: each member's value is 1 shifted left by the
 * ordinal of the matching member in its element enum. For example, TStringsType.stCharSets is 10,
 * so StringsTypeSet.stCharSets is 1 << 10 = 0x400. Likewise, TsiLangOption.loUseExtCommonStrings
 * is 1, so TsiLangOptions.loUseExtCommonStrings is 2. Each set member therefore holds a single
 * bit, and members can be combined with OR and tested with AND.
 */
namespace raltaLia
{
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using Borland.Vcl;
    using Borland.Vcl.Units;
    using dntcedit.Units;
    using siLangRT;
    using siLangRT.Units;
    using siTransEditor;
    using siTransEditor.Units;
    using System;
    using System.Reflection;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Auto)]
    internal struct FilerHolder
    {
        public TFiler Filer;
    }

    /// <summary>
    /// There are eighteen single-bit values, from 1 (bit 0) to 0x20000 (bit 17). The underlying
    /// type is uint because the top bits do not fit in 16 bits.
    /// </summary>
    [Serializable, TSetElementType(typeof(TTypeKind)), Flags]
    public enum TypeKindSet : uint
    {
        tkArray = 0x2000,
        tkChar = 4,
        tkClass = 0x80,
        tkDynArray = 0x20000,
        tkEnumeration = 8,
        tkFloat = 0x10,
        tkInt64 = 0x10000,
        tkInteger = 2,
        tkInterface = 0x8000,
        tkLString = 0x400,
        tkMethod = 0x100,
        tkRecord = 0x4000,
        tkSet = 0x40,
        tkString = 0x20,
        tkUnknown = 1,
        tkVariant = 0x1000,
        tkWChar = 0x200,
        tkWString = 0x800
    }

    /// <summary>
    /// Every bit matches a TStringsType ordinal, for example stStrings 6 → 0x40 and
    /// stListView_TreeView_Items 11 → 0x800. The twelve bits fit in a ushort.
    /// </summary>
    [Serializable, TSetElementType(typeof(TStringsType)), Flags]
    internal enum StringsTypeSet : ushort
    {
        stCaptions = 1,
        stCharSets = 0x400,
        stCollections = 0x200,
        stDisplayLabels = 4,
        stDlgsCaptions = 0x20,
        stFonts = 8,
        stHints = 2,
        stListView_TreeView_Items = 0x800,
        stLocales = 0x100,
        stMultiLines = 0x10,
        stOtherStrings = 0x80,
        stStrings = 0x40
    }

    [StructLayout(LayoutKind.Auto)]
    internal struct ReturnLanguage
    {
        public int RetLang;
    }

    [StructLayout(LayoutKind.Auto)]
    internal struct FilerState
    {
        public TFiler Filer;
    }

    [StructLayout(LayoutKind.Auto)]
    internal struct MemberHolder
    {
        public MemberInfo Member;
    }

    [StructLayout(LayoutKind.Auto)]
    internal struct TestModeHolder
    {
        public bool TestMode;
    }

    /// <summary>
    /// Groups a strings list with an old name and a new name.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct StringRename
    {
        public TStrings AStrings;
        public string OldName;
        public string NewName;
    }

    /// <summary>
    /// The values are set explicitly to ordinals 0 to 5, so reordering the declarations does not
    /// change what any member stores.
    /// </summary>
    [TUnitName("raltaLia")]
    public enum TMyHKeyType : byte
    {
        siHKEY_CLASSES_ROOT = 1,
        siHKEY_CURRENT_CONFIG = 4,
        siHKEY_CURRENT_USER = 0,
        siHKEY_DYN_DATA = 5,
        siHKEY_LOCAL_MACHINE = 2,
        siHKEY_USERS = 3
    }

    /// <summary>
    /// The ordinal here is the bit position used in StringsTypeSet. A new member needs a matching 1
    /// &lt;&lt; ordinal value added there.
    /// </summary>
    [TUnitName("raltaLia")]
    public enum TStringsType : byte
    {
        stCaptions = 0,
        stCharSets = 10,
        stCollections = 9,
        stDisplayLabels = 2,
        stDlgsCaptions = 5,
        stFonts = 3,
        stHints = 1,
        stListView_TreeView_Items = 11,
        stLocales = 8,
        stMultiLines = 4,
        stOtherStrings = 7,
        stStrings = 6
    }

    [TUnitName("raltaLia")]
    public enum TTestModeKind : byte
    {
        tmkExpandChars = 2,
        tmkExpandWidth = 0,
        tmkFlipCase = 1
    }

    [TUnitName("raltaLia")]
    public enum TTextStyle : byte
    {
        tsNone = 0,
        tsRaised = 1,
        tsRecessed = 2,
        tsShadow = 3
    }

    [TUnitName("raltaLia")]
    public enum TTranslateType : byte
    {
        /// <summary>
        /// ttNoChange is 0, so it is the value that a zero-initialized field takes.
        /// </summary>
        ttGetDefault = 1,
        ttNoChange = 0
    }

    [TUnitName("raltaLia")]
    public delegate int TsiItemSortCompare(TCollectionItem Item1, TCollectionItem Item2);

    [TUnitName("raltaLia")]
    public enum TsiLangOption : byte
    {
        loUseExtCommonStrings = 1,
        loUseExtUDStrings = 0
    }

    /// <summary>
    /// Each bit is 1 shifted by the TsiLangOption ordinal: loUseExtUDStrings 0 → 1,
    /// loUseExtCommonStrings 1 → 2.
    /// </summary>
    [Serializable, TSetElementType(typeof(TsiLangOption)), Flags, TUnitName("raltaLia")]
    public enum TsiLangOptions : byte
    {
        loUseExtCommonStrings = 2,
        loUseExtUDStrings = 1
    }
}
