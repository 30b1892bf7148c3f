/*
 * Registers eleven dialog component class references on the "siDialogs" component page through
 * RegisterComponents. Its static constructor first runs the class constructors of the System,
 * SysUtils, Classes and siDialog units, then calls InitializeUnit, which is empty.
 */
using Borland.Vcl.Units;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;

namespace siDialog_reg.Units
{
  public sealed class siDialog_reg
  {
    static siDialog_reg()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siDialog.Units.siDialog).TypeHandle);
      InitializeUnit();
    }
    public static void Register()
    {
      string StringData = "siDialogs";
      // The length, 11, must match the number of slots filled below; a slot left unfilled would be
      // null.
      global::Borland.Delphi.ClassReference[] RecData = new Borland.Delphi.ClassReference[11];
      RecData[0] = siDialog.TsiOpenDialog.OpenDialogFactory.Instance;
		RecData[1] = siDialog.TsiSaveDialog.SaveDialogFactory.Instance;
		RecData[2] = siDialog.TsiOpenPictureDialog.OpenPictureDialogFactory.Instance;
		RecData[3] = siDialog.TsiSavePictureDialog.SavePictureDialogFactory.Instance;
		RecData[4] = siDialog.TsiFontDialog.FontDialogFactory.Instance;
		RecData[5] = siDialog.TsiColorDialog.ColorDialogFactory.Instance;
		RecData[6] = siDialog.TsiPrintDialog.PrintDialogFactory.Instance;
		RecData[7] = siDialog.TsiPrinterSetupDialog.PrinterSetupDialogFactory.Instance;
		RecData[8] = siDialog.TsiFindDialog.FindDialogFactory.Instance;
		RecData[9] = siDialog.TsiReplaceDialog.ReplaceDialogFactory.Instance;
		RecData[10] = siDialog.TsiBrowseForFolder.BrowseForFolderClass.Instance;
      Borland.Vcl.Units.Classes.RegisterComponents(StringData, RecData);
    } // Register
    public static void InitializeUnit()
    {}
  } // siDialog_reg
}
