/*
 * Registers a set of dialog components and handles the folder browser's callback. Register puts
 * eleven class references on the "siDialogs" palette. The static constructor runs the class
 * constructors of the units this one uses and then RegisterGroup, which groups TsiBrowseForFolder
 * with the TCommonDialog descendants. BrowseCallbackProc receives the shell browse dialog's
 * messages and routes them, through a GCHandle passed as lpData, to a TsiBrowseForFolder: first
 * the dialog handle and DoShow on initialization, then selection changes and failed validations.
 * The static ushort tables are named after controls, TBIFlag and TCSIDL.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace siDialog
{
  /// <summary>
  /// Each member is an ordinal. TBIFlags keeps a set of them with bit 1 shifted left by the
  /// ordinal; for example, ReturnOnlyFSDirs (8) is 256.
  /// </summary>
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

  [Serializable]
  [Borland.Delphi.TSetElementType(typeof(TBIFlag))]
  [Flags]
  public enum TBIFlags : ushort
  {
    BrowseForComputer = 1,
    BrowseForPrinter = 2,
    BrowseIncludeFiles = 4,
    BrowseIncludeURLs = 8,
    DontGoBelowDomain = 16,
    EditBox = 32,
    NewDialogStyle = 64,
    ReturnFSAncestors = 128,
    ReturnOnlyFSDirs = 256,
    Shareable = 512,
    StatusText = 1024,
    Validate = 2048
  }

  /// <summary>
  /// Has 42 members, ordinals 0 to 41, which matches the 42 entries of CSIDLArray.
  /// </summary>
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
  /// Handler that is given a path string and a pointer when the selection changes.
  /// </summary>
  public delegate void TSelectionChangedEvent(object Sender, string Path, IntPtr PIDL);

  public delegate void TValidateFailedEvent(object Sender, string Path);
}

namespace siDialog.Units
{
  public sealed class siDialog
  {
    internal static ushort    [] ControlsArray =  new ushort     []{1089, 1090, 1091, 1040, 1038, 65535, 1136, 1, 2};
    /// <summary>
    /// The folder browser's controls that DoShow translates: OK, Cancel, New Folder and the "Folder:" label.
    /// </summary>
    internal static ushort    [] FolderControlsArray =  new ushort     []{1, 2, 14150, 14152};
    /// <summary>
    /// Has twelve entries, the same count as the TBIFlag members.
    /// </summary>
    internal static ushort    [] BIFlagsArray =  new ushort     []{4096, 8192, 16384, 128, 2, 16, 64, 8, 1, 32768, 4, 32};
    /// <summary>
    /// Each value appears under only one TCSIDL ordinal, so mapping back from a value
    /// to a TCSIDL is one-to-one.
    /// </summary>
    internal static ushort    [] CSIDLArray =  new ushort     []{48, 29, 26, 10, 47, 35, 25, 46, 31, 23, 22, 24, 45, 3, 33, 0, 16, 17, 6, 20, 34, 1, 32, 28, 13, 39, 19, 18, 5, 4, 27, 40, 38, 43, 2, 8, 9, 11, 7, 37, 21, 36};

    /// <summary>
    /// Message codes the shell browse dialog sends to BrowseCallbackProc; the switch below compares
    /// uMsg against them.
    /// </summary>
    private const uint BFFM_INITIALIZED = 1;
    private const uint BFFM_SELCHANGED = 2;
    private const uint BFFM_VALIDATEFAILED = 3;

    private sealed class DialogTypeRefs
    {
      private TsiOpenDialog TsiOpenDialog;

      private TsiSaveDialog TsiSaveDialog;

      private TsiColorDialog TsiColorDialog;

      private TsiFontDialog TsiFontDialog;

      private TsiPrinterSetupDialog TsiPrinterSetupDialog;

      private TsiPrintDialog TsiPrintDialog;

      private TsiFindDialog TsiFindDialog;

      private TsiReplaceDialog TsiReplaceDialog;

      private TsiOpenPictureDialog TsiOpenPictureDialog;

      private TsiSavePictureDialog TsiSavePictureDialog;

      private IntPtr PItemIDList;

      private TBIFlag TBIFlag;

      private TBIFlags TBIFlags;

      private TCSIDL TCSIDL;
      private TSelectionChangedEvent TSelectionChangedEvent;

      private TValidateFailedEvent TValidateFailedEvent;
    }

    /// <summary>
    /// Builds an array of eleven class references at indexes 0 to 10 and registers all of them
    /// under one palette name. Adding a dialog means enlarging the array as well as filling the new
    /// slot.
    /// </summary>
    public static void Register(  )
    {
      string PaletteName;
      ClassReference [] ComponentClasses;

      PaletteName = "siDialogs";
      ComponentClasses = new ClassReference [11];

      ComponentClasses [0] = TsiOpenDialog.OpenDialogFactory.Instance;
      ComponentClasses [1] = TsiSaveDialog.SaveDialogFactory.Instance;
      ComponentClasses [2] = TsiOpenPictureDialog.OpenPictureDialogFactory.Instance;
      ComponentClasses [3] = TsiSavePictureDialog.SavePictureDialogFactory.Instance;
      ComponentClasses [4] = TsiFontDialog.FontDialogFactory.Instance;
      ComponentClasses [5] = TsiColorDialog.ColorDialogFactory.Instance;
      ComponentClasses [6] = TsiPrintDialog.PrintDialogFactory.Instance;
      ComponentClasses [7] = TsiPrinterSetupDialog.PrinterSetupDialogFactory.Instance;
      ComponentClasses [8] = TsiFindDialog.FindDialogFactory.Instance;
      ComponentClasses [9] = TsiReplaceDialog.ReplaceDialogFactory.Instance;
      ComponentClasses [10] = TsiBrowseForFolder.BrowseForFolderClass.Instance;
      Classes.RegisterComponents( PaletteName, ComponentClasses );
    }

    /// <summary>
    /// Callback for the shell folder browser. lpData is a GCHandle, converted to an IntPtr, whose
    /// target is cast to TsiBrowseForFolder. A zero lpData makes every message return 0 without
    /// touching any object.
    /// </summary>
    internal static int BrowseCallbackProc( [Borland.Vcl.HWND] uint hDlg, uint uMsg, IntPtr lParam, IntPtr lpData)
    {
      int Result;
      TsiBrowseForFolder Browser;

      Result = 0;
      if (lpData != 0)
      {
        Browser = GCHandle.FromIntPtr(lpData).Target as TsiBrowseForFolder;
        switch (uMsg)
        {
          case BFFM_INITIALIZED:
            // FHandle is set before DoShow, so the dialog's window handle is already stored when
            // DoShow runs.
            Browser.FHandle = hDlg;
            Browser.DoShow();
            break;
          case BFFM_SELCHANGED:
            Browser.DoSelectionChanged(lParam);
            break;
          case BFFM_VALIDATEFAILED:
            // For this message lParam points to the ANSI text that failed validation. Returning 1
            // keeps the dialog open, while 0 would close it.
            Browser.DoValidateFailed(Marshal.PtrToStringAnsi(lParam));
            Result = 1;
            break;
        }
      }

      // Messages other than the three handled ones return 0.
      return Result;
    }

    public static void RegisterGroup(  )
    {
      Classes.GroupDescendentsWith(TsiBrowseForFolder.BrowseForFolderClass.Instance, TCommonDialog.TCommonDialogClass.Metadata);
    }

    /// <summary>
    /// Runs the class constructors of the units this one uses, in this order and before
    /// RegisterGroup, so those units are initialized before the grouping call.
    /// </summary>
    static siDialog()
    {
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Dialogs).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.raltaLia).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.CommDlg).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ExtDlgs).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Buttons).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ShellAPI).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ShlObj).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ActiveX).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ExtCtrls).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Variants).TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
      RegisterGroup();
    }
  }
}
