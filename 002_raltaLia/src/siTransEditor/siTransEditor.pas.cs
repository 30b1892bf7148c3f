/*
 * Declares the siTransEditor unit's types: two delegates, enums for exclusion results, memo text
 * form and show options with their flag set, and small structs that group parameters.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;
namespace siTransEditor
{
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using raltaLia;
    using Borland.Vcl;
    using System;
    using System.Runtime.InteropServices;
    using raltaLia.Units;
    using Borland.Vcl.Units;
    using siTransEditor;
    using System.Runtime;

    /// <summary>
    /// AToID is passed by ref, so a handler can replace the target ID, and the caller gets whatever
    /// value it holds on return.
    /// </summary>
    public delegate void TChangeStrIDEvent(string AOwnerName, string AFromID, ref string AToID);

    [Serializable]
    public enum TExclActionResult : byte
    {
        eaUndefined = 0,
        eaOnlyProperty = 1,
        eaNotTranslate = 2,
        eaAll = 3
    }

    /// <summary>
    /// Two output forms: comma text (0) or plain text (1).
    /// </summary>
    [Serializable]
    public enum TMemoReturnText : byte
    {
        mrtCommaText = 0,
        mrtText = 1
    }

    /// <summary>
    /// The handler gets a string ID and whether to show the editor, and returns a bool to the
    /// caller.
    /// </summary>
    public delegate bool TNavigateToSource(String StringID, bool ShowEditor);

    [Serializable]
    public enum TShowFlag : byte
    {
        sfFull = 0,
        sfSelected = 1,
        sfDesignTime = 2,
        sfRunTime = 3,
        sfDisableLoad = 4,
        sfDisableSave = 5,
        sfSaveAsClose = 6,
        sfExtended = 7,
        sfHideExtended = 8
    }

    /// <summary>
    /// One bit per TShowFlag ordinal: sfFull (0) is 1, sfDisableSave (5) is 32 and sfHideExtended
    /// (8) is 256, so the nine flags need a ushort.
    /// </summary>
    [Borland.Delphi.TSetElementType(typeof(TShowFlag))]
    [Serializable]
    [Flags]
    public enum TShowFlags : ushort
    {
        sfFull = 1,
        sfSelected = 2,
        sfDesignTime = 4,
        sfRunTime = 8,
        sfDisableLoad = 16,
        sfDisableSave = 32,
        sfSaveAsClose = 64,
        sfExtended = 128,
        sfHideExtended = 256
    }

    /// <summary>
    /// Pairs a string list kind with whether it is the extended variant.
    /// </summary>
    [StructLayout(LayoutKind.Auto)]
    internal struct PropertyFilter
    {
        public TStringsType AProperty;
        public bool IsExtended;
    }

    [StructLayout(LayoutKind.Auto)]
    internal struct ComponentDelimiter
    {
        public string ACompName;
        public char delim;
    }

    [StructLayout(LayoutKind.Auto)]
    internal struct DelimiterSet
    {
        public byte[] Delims;
    }

    [StructLayout(LayoutKind.Auto)]
    internal struct PropertySkipList
    {
        public TStrings SkipProps;
    }
}
