/*
 * Declares the translation editor's enumerations, its callback delegates and several small
 * structs. TShowFlags is the set type for TShowFlag, and each member's bit is 1 shifted by the
 * element's ordinal, for example sfHideExtended 8 → 0x100. That ninth bit does not fit in a byte,
 * so the set type uses ushort.
 */
namespace siTransEditor
{
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using Borland.Vcl;
    using Borland.Vcl.Units;
    using DataMan;
    using raltaLia;
    using raltaLia.Units;
    using siDBEditor;
    using siTransEditor.Units;
    using System;
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Auto)]
    internal struct DelimiterSettings
    {
        public byte[] Delims;
    }

    [StructLayout(LayoutKind.Auto)]
    internal struct PropertySkipList
    {
        public TStrings SkipProps;
    }

    [StructLayout(LayoutKind.Auto)]
    internal struct PropertyFilter
    {
        public TStringsType AProperty;
        public bool IsExtended;
    }

    [StructLayout(LayoutKind.Auto)]
    internal struct CompDelimiter
    {
        public string ACompName;
        public char delim;
    }

    /// <summary>
    /// AToID is passed by ref, so a handler can replace the target ID. If the handler leaves it
    /// alone, the caller's value stays as it was.
    /// </summary>
    [TUnitName("siTransEditor")]
    public delegate void TChangeStrIDEvent(string AOwnerName, string AFromID, ref string AToID);

    /// <summary>
    /// eaUndefined is 0, so it is the value that a zero-initialized field takes.
    /// </summary>
    [TUnitName("siTransEditor")]
    public enum TExclActionResult : byte
    {
        eaAll = 3,
        eaNotTranslate = 2,
        eaOnlyProperty = 1,
        eaUndefined = 0
    }

    [TUnitName("siTransEditor")]
    public enum TMemoReturnText : byte
    {
        mrtCommaText = 0,
        mrtText = 1
    }

    /// <summary>
    /// Handlers receive a string ID and a flag for showing the editor, and return a bool result.
    /// </summary>
    [TUnitName("siTransEditor")]
    public delegate bool TNavigateToSource(string StringID, bool ShowEditor);

    [TUnitName("siTransEditor")]
    public enum TShowFlag : byte
    {
        sfDesignTime = 2,
        sfDisableLoad = 4,
        sfDisableSave = 5,
        sfExtended = 7,
        sfFull = 0,
        sfHideExtended = 8,
        sfRunTime = 3,
        sfSaveAsClose = 6,
        sfSelected = 1
    }

    /// <summary>
    /// Bits match TShowFlag ordinals 0 to 8: sfFull 0 → 1, sfSelected 1 → 2, and so on up to
    /// sfHideExtended 8 → 0x100.
    /// </summary>
    [Serializable, TSetElementType(typeof(TShowFlag)), TUnitName("siTransEditor"), Flags]
    public enum TShowFlags : ushort
    {
        sfDesignTime = 4,
        sfDisableLoad = 0x10,
        sfDisableSave = 0x20,
        sfExtended = 0x80,
        sfFull = 1,
        sfHideExtended = 0x100,
        sfRunTime = 8,
        sfSaveAsClose = 0x40,
        sfSelected = 2
    }
}
