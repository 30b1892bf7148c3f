/*
 * Registers the dialog components and groups the browse-for-folder component with the common
 * dialogs. It also holds numeric lookup tables and the callback that sends browse-dialog messages
 * to a TsiBrowseForFolder instance. The static constructor calls RegisterGroup, so the grouping
 * happens when the class is first used. Register puts eleven class references on the "siDialogs"
 * page. BrowseCallbackProc gets the component back from a GCHandle passed in lpData and calls its
 * show, selection-change or validation handler, chosen by the message number.
 */
namespace siDialog.Units
{
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using Borland.Vcl;
    using Borland.Vcl.Design.DesignEditors;
    using Borland.Vcl.Design.DesignIntf;
    using Borland.Vcl.Design.VCLEditors;
    using Borland.Vcl.Units;
    using raltaLia;
    using raltaLia.Units;
    using siConsts.Units;
    using System;
    using System.Runtime.InteropServices;

    public sealed class siDialog
    {
        internal static ushort[] ControlsArray = { 0x441, 0x442, 0x443, 0x410, 0x40e, 0xffff, 0x470, 1, 2 };
        /// <summary>
        /// There are twelve values, the same as the number of TBIFlag members. Each is a distinct
        /// single bit (bits 0–7 and 12–15), so OR-ing any selection of them can be split back
        /// apart.
        /// </summary>
        internal static ushort[] BIFlagsArray = { 0x1000, 0x2000, 0x4000, 0x80, 2, 0x10, 0x40, 8, 1, 0x8000, 4, 0x20 };
        /// <summary>
        /// One value per TCSIDL, indexed by the enum's ordinal: 42 entries for ordinals 0..41. No
        /// value repeats, so each enum member maps to a folder of its own.
        /// </summary>
        internal static ushort[] CSIDLArray = { 
            0x30, 0x1d, 0x1a, 10, 0x2f, 0x23, 0x19, 0x2e, 0x1f, 0x17, 0x16, 0x18, 0x2d, 3, 0x21, 0, 
            0x10, 0x11, 6, 20, 0x22, 1, 0x20, 0x1c, 13, 0x27, 0x13, 0x12, 5, 4, 0x1b, 40, 
            0x26, 0x2b, 2, 8, 9, 0x0b, 7, 0x25, 0x15, 0x24
         };

        static siDialog()
        {
            RegisterGroup();
        }

        /// <summary>
        /// The array order sets the order in which the eleven classes are passed to
        /// RegisterComponents.
        /// </summary>
        public static void Register()
        {
            Classes.RegisterComponents(
                "siDialogs", 
                new ClassReference[] { 
                    TsiOpenDialog.OpenDialogFactory.Instance, 
                    TsiSaveDialog.SaveDialogFactory.Instance, 
                    TsiOpenPictureDialog.OpenPictureDialogFactory.Instance, 
                    TsiSavePictureDialog.SavePictureDialogFactory.Instance, 
                    TsiFontDialog.FontDialogFactory.Instance, 
                    TsiColorDialog.ColorDialogFactory.Instance, 
                    TsiPrintDialog.PrintDialogFactory.Instance, 
                    TsiPrinterSetupDialog.PrinterSetupDialogFactory.Instance, 
                    TsiFindDialog.FindDialogFactory.Instance, 
                    TsiReplaceDialog.ReplaceDialogFactory.Instance, 
                    TsiBrowseForFolder.BrowseForFolderClass.Instance
                });
        }

        /// <summary>
        /// lpData must be a live GCHandle to a TsiBrowseForFolder for as long as the dialog runs,
        /// because GCHandle.FromIntPtr turns it back into the component. If lpData is zero, nothing
        /// is called and 0 is returned.
        /// </summary>
        internal static int BrowseCallbackProc([HWND] uint hDlg, uint uMsg, IntPtr lParam, IntPtr lpData)
        {
            int num = 0;
            if (lpData != 0)
            {
                TsiBrowseForFolder folder = GCHandle.FromIntPtr(lpData).Target as TsiBrowseForFolder;
                if (uMsg != 2)
                {
                    // Message 3 passes lParam to DoValidateFailed as an ANSI string and is the
                    // only case that returns 1. Every other message returns 0.
                    if (uMsg == 3)
                    {
                        folder.DoValidateFailed(Marshal.PtrToStringAnsi(lParam));
                        num = 1;
                    }
                    else
                    {
                        if (uMsg == 1)
                        {
                            // The dialog handle is stored before DoShow, so the show handler can
                            // already use FHandle.
                            folder.FHandle = hDlg;
                            folder.DoShow();
                        }
                    }
                }
                else
                {
                    // Message 2 passes lParam to DoSelectionChanged without reading it.
                    folder.DoSelectionChanged(lParam);
                }
            }
            return num;
        }

        /// <summary>
        /// Public as well as called by the static constructor, so it can be run again.
        /// </summary>
        public static void RegisterGroup()
        {
            Classes.GroupDescendentsWith(TsiBrowseForFolder.BrowseForFolderClass.Instance, TCommonDialog.TCommonDialogClass.Metadata);
        }

        private static class DialogComponents
        {
            private static TsiOpenDialog TsiOpenDialog;
            private static TsiSaveDialog TsiSaveDialog;
            private static TsiColorDialog TsiColorDialog;
            private static TsiFontDialog TsiFontDialog;
            private static TsiPrinterSetupDialog TsiPrinterSetupDialog;
            private static TsiPrintDialog TsiPrintDialog;
            private static TsiFindDialog TsiFindDialog;
            private static TsiReplaceDialog TsiReplaceDialog;
            private static TsiOpenPictureDialog TsiOpenPictureDialog;
            private static TsiSavePictureDialog TsiSavePictureDialog;
            private static IntPtr PItemIDList;
            private static TBIFlag TBIFlag;
            private static TBIFlags TBIFlags;
            private static TCSIDL TCSIDL;
            private static TSelectionChangedEvent TSelectionChangedEvent;
            private static TValidateFailedEvent TValidateFailedEvent;
        }
    }
}

namespace siDialog
{
    using Borland.Delphi;
    using System;

    /// <summary>
    /// The ordinals run from 0 to 11 with no gaps, one for each of the twelve entries in
    /// BIFlagsArray.
    /// </summary>
    [TUnitName("siDialog")]
    public enum TBIFlag : byte
    {
        BrowseForComputer = 0,
        BrowseForPrinter = 1,
        BrowseIncludeFiles = 2,
        BrowseIncludeURLs = 3,
        DontGoBelowDomain = 4,
        EditBox = 5,
        NewDialogStyle = 6,
        ReturnFSAncestors = 7,
        ReturnOnlyFSDirs = 8,
        Shareable = 9,
        StatusText = 10,
        Validate = 11
    }

    /// <summary>
    /// The ordinals run from 0 to 41 with no gaps, so each one can index CSIDLArray directly.
    /// Adding a member shifts every later ordinal, and the table needs an entry inserted at the
    /// same position.
    /// </summary>
    [TUnitName("siDialog")]
    public enum TCSIDL : byte
    {
        csAdminTools = 0,
        csAltStartUp = 1,
        csAppData = 2,
        csBitBucket = 3,
        csCommon_AdminTools = 4,
        csCommon_AppData = 5,
        csCommon_DesktopDirectory = 6,
        csCommon_Documents = 7,
        csCommon_Favorites = 8,
        csCommon_Programs = 9,
        csCommon_StartMenu = 10,
        csCommon_Startup = 11,
        csCommon_Templates = 12,
        csControls = 13,
        csCookies = 14,
        csDesktop = 15,
        csDesktopDirectory = 16,
        csDrives = 17,
        csFavories = 18,
        csFonts = 19,
        csHistory = 20,
        csInternet = 21,
        csInernet_Cashe = 22,
        csLocal_AppData = 23,
        csMyMusic = 24,
        csMyPictures = 25,
        csNetHood = 26,
        csNetwork = 27,
        csPersonal = 28,
        csPrinters = 29,
        csPrintHood = 30,
        csProfile = 31,
        csProgram_Files = 32,
        csProgram_Files_Common = 33,
        csPrograms = 34,
        csRecent = 35,
        csSendTo = 36,
        csStartMenu = 37,
        csStartUp = 38,
        csSystemDir = 39,
        csTemplates = 40,
        csWindowsDir = 41
    }

    /// <summary>
    /// Handlers get the sender, a path string and an item-ID pointer for the new selection.
    /// </summary>
    [TUnitName("siDialog")]
    public delegate void TSelectionChangedEvent(object Sender, string Path, IntPtr PIDL);

    /// <summary>
    /// Handlers get the sender and the path text that failed validation.
    /// </summary>
    [TUnitName("siDialog")]
    public delegate void TValidateFailedEvent(object Sender, string Path);
}
