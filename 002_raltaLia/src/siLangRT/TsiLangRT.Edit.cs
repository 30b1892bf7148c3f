// TsiLangRT's editing members (cut unchanged from TsiLangRT.cs): they open the run-time translation
// editor and join the build with it.
using System;
using System.ComponentModel;
using Borland.Vcl;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace siLangRT
{
    public partial class TsiLangRT
    {
        public bool EditProperty(raltaLia.TStringsType PropType)
        {
            siTransEditor.TShowFlags showFlags = siTransEditor.TShowFlags.sfSelected | siTransEditor.TShowFlags.sfRunTime;
            if ((FRTEditorOptions & TRTEditorOptions.eoDisableLoad) != 0)
            {
                showFlags |= siTransEditor.TShowFlags.sfDisableLoad;
            }
            if ((FRTEditorOptions & TRTEditorOptions.eoDisableSave) != 0)
            {
                showFlags |= siTransEditor.TShowFlags.sfDisableSave;
            }
            if ((FRTEditorOptions & TRTEditorOptions.eoSaveWorksAsClose) != 0)
            {
                showFlags |= siTransEditor.TShowFlags.sfSaveAsClose;
            }
            bool result = siTransEditor.Units.siTransEditor.TransEditorDlg(this, PropType, 0, showFlags, null);
            if (result)
            {
                if (SysUtils.AnsiCompareText(SysUtils.ExtractFileExt(FStorageFile), ".SIB") == 0)
                {
                    this.SaveAllToBinaryFile(FStorageFile);
                }
                else
                {
                    this.SaveAllToFile(FStorageFile, FStorageDelimiter);
                }
            }
            return result;
        }

        public bool EditAll()
        {
            siTransEditor.TShowFlags showFlags = siTransEditor.TShowFlags.sfFull | siTransEditor.TShowFlags.sfRunTime;
            if ((FRTEditorOptions & TRTEditorOptions.eoDisableLoad) != 0)
            {
                showFlags |= siTransEditor.TShowFlags.sfDisableLoad;
            }
            if ((FRTEditorOptions & TRTEditorOptions.eoDisableSave) != 0)
            {
                showFlags |= siTransEditor.TShowFlags.sfDisableSave;
            }
            if ((FRTEditorOptions & TRTEditorOptions.eoSaveWorksAsClose) != 0)
            {
                showFlags |= siTransEditor.TShowFlags.sfSaveAsClose;
            }
            bool result = siTransEditor.Units.siTransEditor.TransEditorDlg(this, raltaLia.TStringsType.stCaptions, 0, showFlags, null);
            if (result)
            {
                if (SysUtils.AnsiCompareText(SysUtils.ExtractFileExt(FStorageFile), ".SIB") == 0)
                {
                    this.SaveAllToBinaryFile(FStorageFile);
                }
                else
                {
                    this.SaveAllToFile(FStorageFile, FStorageDelimiter);
                }
            }
            return result;
        }

        public bool EditExtended()
        {
            siTransEditor.TShowFlags showFlags = siTransEditor.TShowFlags.sfSelected | siTransEditor.TShowFlags.sfRunTime | siTransEditor.TShowFlags.sfExtended;
            if ((FRTEditorOptions & TRTEditorOptions.eoDisableLoad) != 0)
            {
                showFlags |= siTransEditor.TShowFlags.sfDisableLoad;
            }
            if ((FRTEditorOptions & TRTEditorOptions.eoDisableSave) != 0)
            {
                showFlags |= siTransEditor.TShowFlags.sfDisableSave;
            }
            if ((FRTEditorOptions & TRTEditorOptions.eoSaveWorksAsClose) != 0)
            {
                showFlags |= siTransEditor.TShowFlags.sfSaveAsClose;
            }
            bool result = siTransEditor.Units.siTransEditor.TransEditorDlg(this, raltaLia.TStringsType.stCaptions, 0, showFlags, null);
            if (result)
            {
                if (SysUtils.AnsiCompareText(SysUtils.ExtractFileExt(FStorageFile), ".SIB") == 0)
                {
                    this.SaveAllToBinaryFile(FStorageFile);
                }
                else
                {
                    this.SaveExtendedToFile(FStorageFile, FStorageDelimiter);
                }
            }
            return result;
        }
    }
}
