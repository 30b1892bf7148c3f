/*
 * Declares the editor option element enum TRTEditorOption (ordinals 0 to 2) and its set type
 * TRTEditorOptions. Each set bit is 1 shifted by the element's ordinal, for example
 * eoSaveWorksAsClose 2 → 4.
 */
namespace siLangRT
{
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using Borland.Vcl;
    using Borland.Vcl.Units;
    using raltaLia;
    using raltaLia.Units;
    using siConsts.Units;
    using siLangRT.Units;
    using System;

    [TUnitName("siLangRT")]
    public enum TRTEditorOption : byte
    {
        eoDisableLoad = 0,
        eoDisableSave = 1,
        eoSaveWorksAsClose = 2
    }

    [Serializable, TUnitName("siLangRT"), TSetElementType(typeof(TRTEditorOption)), Flags]
    public enum TRTEditorOptions : byte
    {
        eoDisableLoad = 1,
        eoDisableSave = 2,
        eoSaveWorksAsClose = 4
    }
}
