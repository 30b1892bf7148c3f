/*
 * Declares the raltaLia unit's types only, with no executable code. Several flag enums store a set
 * of another enum as one bit per ordinal, with a bit value of 1 shifted left by that ordinal. Most
 * of the structs wrap a single field; RenameRequest has three and TReadPropsFrame five.
 */
using System.Runtime.InteropServices;
namespace raltaLia
{
    using Borland.Delphi;
    using Borland.Vcl;
    using raltaLia.Units;
    using System;
    using System.Runtime.InteropServices;
    using raltaLia;

    [Serializable]
    public enum EditMode : byte
    {
        Default = 0
    }

    /// <summary>
    /// Bits run from 1 for tkUnknown to 131072 for tkDynArray, doubling at each member, so the
    /// eighteen members use bits 0 to 17 of the uint.
    /// </summary>
    [Borland.Delphi.TSetElementType(typeof(Borland.Vcl.TTypeKind))]
    [Serializable]
    [Flags]
    public enum TypeKindSet : uint
    {
        tkUnknown = 1u,
        tkInteger = 2u,
        tkChar = 4u,
        tkEnumeration = 8u,
        tkFloat = 16u,
        tkString = 32u,
        tkSet = 64u,
        tkClass = 128u,
        tkMethod = 256u,
        tkWChar = 512u,
        tkLString = 1024u,
        tkWString = 2048u,
        tkVariant = 4096u,
        tkArray = 8192u,
        tkRecord = 16384u,
        tkInterface = 32768u,
        tkInt64 = 65536u,
        tkDynArray = 131072u
    }

    /// <summary>
    /// Has the same bit layout as TypeKindSet, member for member, so a value converts between the
    /// two by a plain cast.
    /// </summary>
    [Borland.Delphi.TSetElementType(typeof(Borland.Vcl.TTypeKind))]
    [Serializable]
    [Flags]
    public enum TypeKindFlags : uint
    {
        tkUnknown = 1u,
        tkInteger = 2u,
        tkChar = 4u,
        tkEnumeration = 8u,
        tkFloat = 16u,
        tkString = 32u,
        tkSet = 64u,
        tkClass = 128u,
        tkMethod = 256u,
        tkWChar = 512u,
        tkLString = 1024u,
        tkWString = 2048u,
        tkVariant = 4096u,
        tkArray = 8192u,
        tkRecord = 16384u,
        tkInterface = 32768u,
        tkInt64 = 65536u,
        tkDynArray = 131072u
    }

    /// <summary>
    /// Bit k matches TStringsType ordinal k. For example, stCaptions (0) is 1, stMultiLines (4) is
    /// 16 and stListView_TreeView_Items (11) is 2048; ssMassEnd has no bit.
    /// </summary>
    [Borland.Delphi.TSetElementType(typeof(TStringsType))]
    [Serializable]
    [Flags]
    internal enum StringKindFlags : ushort
    {
        stCaptions = 1,
        stHints = 2,
        stDisplayLabels = 4,
        stFonts = 8,
        stMultiLines = 16,
        stDlgsCaptions = 32,
        stStrings = 64,
        stOtherStrings = 128,
        stLocales = 256,
        stCollections = 512,
        stCharSets = 1024,
        stListView_TreeView_Items = 2048
    }

    [StructLayout(LayoutKind.Auto)]
    internal struct FilerState
    {
        public TFiler Filer;
    }

    [StructLayout(LayoutKind.Auto)]
    internal struct LanguageResult
    {
        public int RetLang;
    }

    [StructLayout(LayoutKind.Auto)]
    internal struct FilerContext
    {
        public TFiler Filer;
    }

    [StructLayout(LayoutKind.Auto)]
    internal struct MemberHolder
    {
        public System.Reflection.MemberInfo PP;
    }

    /// <summary>
    /// The state ReadOurStrProps shares with FindStoredString: the stream's lines, the plain and
    /// "_Unicode" section names, the current line and whether a Unicode section was met.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct TReadPropsFrame
    {
        public TStrings Lst;
        public TStrings STList;
        public TStrings STList_U;
        public int I;
        public bool UnicodeDFM;
    }
    [StructLayout(LayoutKind.Auto)]
    internal struct TestModeState
    {
        public bool TestMode;
    }

    [StructLayout(LayoutKind.Auto)]
    internal struct RenameRequest
    {
        /// <summary>
        /// Carries the list to work on together with the old and the new name as one value.
        /// </summary>
        public TStrings AStrings;
        public string OldName;
        public string NewName;
    }

    [Serializable]
    public enum TMyHKeyType : byte
    {
        siHKEY_CURRENT_USER = 0,
        siHKEY_CLASSES_ROOT = 1,
        siHKEY_LOCAL_MACHINE = 2,
        siHKEY_USERS = 3,
        siHKEY_CURRENT_CONFIG = 4,
        siHKEY_DYN_DATA = 5
    }

    /// <summary>
    /// Ordinals 0 to 11 name the list kinds, and StringKindFlags uses these same ordinals as bit
    /// positions.
    /// </summary>
    [Serializable]
    public enum TStringsType : byte
    {
        stCaptions = 0,
        stHints = 1,
        stDisplayLabels = 2,
        stFonts = 3,
        stMultiLines = 4,
        stDlgsCaptions = 5,
        stStrings = 6,
        stOtherStrings = 7,
        stLocales = 8,
        stCollections = 9,
        stCharSets = 10,
        stListView_TreeView_Items = 11,
        /// <summary>Not a list: the bound one past the last list kind, where loops over all kinds stop.</summary>
        ssMassEnd = 12
    }

    [Serializable]
    public enum TTestModeKind : byte
    {
        tmkExpandWidth = 0,
        tmkFlipCase = 1,
        tmkExpandChars = 2
    }

    [Serializable]
    public enum TTextStyle : byte
    {
        tsNone = 0,
        tsRaised = 1,
        tsRecessed = 2,
        tsShadow = 3
    }

    [Serializable]
    public enum TTranslateType : byte
    {
        ttNoChange = 0,
        ttGetDefault = 1
    }

    /// <summary>
    /// Comparison callback over two collection items that returns an int.
    /// </summary>
    public delegate int TsiItemSortCompare(TCollectionItem Item1, TCollectionItem Item2);

    [Serializable]
    public enum TsiLangOption : byte
    {
        loUseExtUDStrings = 0,
        loUseExtCommonStrings = 1
    }

    /// <summary>
    /// loUseExtUDStrings (ordinal 0) is bit 1 and loUseExtCommonStrings (ordinal 1) is bit 2, so
    /// both options together are 3.
    /// </summary>
    [Borland.Delphi.TSetElementType(typeof(TsiLangOption))]
    [Serializable]
    [Flags]
    public enum TsiLangOptions : byte
    {
        loUseExtUDStrings = 1,
        loUseExtCommonStrings = 2
    }
}
