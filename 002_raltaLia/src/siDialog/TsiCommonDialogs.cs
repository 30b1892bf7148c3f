// The ten translated common dialogs that the siDialog unit registers (declared nowhere in either part):
// each is the VCL dialog of the same name with a language component, siLang, whose dialog captions
// (DlgsCaptions) translate the dialog's controls when it shows, as TsiBrowseForFolder does for the folder
// browser. The controls are those of the unit's ControlsArray: each one's text, without '&', is looked up in
// DlgsCaptions, and a translation found replaces it.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using Borland.Delphi;
using Borland.Vcl;
using raltaLia;
using Units = siDialog.Units;

namespace siDialog
{
  /// <summary>
  /// What the ten dialogs share: the link to the language component and the translation of the shown
  /// dialog's controls.
  /// </summary>
  internal static class TsiDialogTranslator
  {
    /// <summary>
    /// Win32 GetDlgItemText copies the text of the dialog's control with the given ID into
    /// lpString. It copies at most nMaxCount - 1 characters plus a terminating null and returns the
    /// number of characters copied. The result is 0 when the dialog has no such control or the
    /// control's text is empty.
    /// </summary>
    [DllImport("user32.dll", EntryPoint = "GetDlgItemText", CharSet = CharSet.Auto)]
    static extern int GetDlgItemText([HWND] uint hDlg, int nIDDlgItem, StringBuilder lpString, int nMaxCount);

    /// <summary>
    /// Links the language component: it then keeps all dialog captions (NeedAllDlgs), and its removal is
    /// notified to the dialog.
    /// </summary>
    internal static TsiCustomLang Link(Component Dialog, TsiCustomLang Value)
    {
      // A null Value links nothing: Link returns null, and the setter stores it, which unlinks the
      // dialog.
      if (Value != null)
      {
        // Every component linked through here has NeedAllDlgs set; Translate later reads the
        // captions from its DlgsCaptions.
        Value.NeedAllDlgs = true;
        // FreeNotification makes the language component call this dialog's Notification with
        // opRemove when it is freed. Each dialog class overrides Notification to clear its FsiLang
        // then, so DoShow never hands a freed component to Translate.
        Value.FreeNotification(Dialog);
      }
      // The same object is returned so that the setter can store it in one expression: after
      // siLang = x, the field holds x itself.
      return Value;
    }

    /// <summary>
    /// Replaces the text of each control of ControlsArray that the dialog has by its translation in the
    /// active language; a control without a translation keeps its text.
    /// </summary>
    internal static void Translate(uint Handle, TsiCustomLang Lang)
    {
      // With no language linked, or no window yet (Handle 0), the dialog shows its own texts
      // unchanged.
      if (Lang == null || Handle == 0)
        return;
      // ControlsArray lists control IDs for all the common dialogs together. A given dialog has
      // only some of them, and the rest are skipped by the zero result below.
      foreach (ushort Id in Units.siDialog.ControlsArray)
      {
        // Each control gets a fresh 256-character buffer. GetDlgItemText fills at most 255
        // characters, so a longer text is cut before it is looked up.
        StringBuilder Text = new StringBuilder(256);
        // A result of 0 means the dialog has no control with this ID or its text is empty; either
        // way the control is left alone.
        if (GetDlgItemText(Handle, Id, Text, Text.Capacity) == 0)
          continue;
        // The key is the control text with every '&' removed, so a button shown as "&Open" is
        // looked up as "Open". The translation found replaces the whole text, so any accelerator
        // comes from the translated string itself.
        string S = Lang.GetTextFrom(Lang.DlgsCaptions, raltaLia.Units.raltaLia.ReplaceStr(Text.ToString(), "&", "", true), true);
        // An empty result counts as no translation, and the control keeps its text, '&' included.
        if (S != "")
          Borland.Vcl.Units.Windows.SetDlgItemText(Handle, Id, S);
      }
    }
  }

  /// <summary>
  /// TsiOpenDialog and the nine dialog classes below are built the same way: a private FsiLang
  /// field, a siLang property that links through TsiDialogTranslator.Link, a Notification override
  /// that drops the link, a DoShow override that translates, and a nested class reference.
  /// </summary>
  [TUnitName("siDialog")]
  public class TsiOpenDialog : TOpenDialog
  {
    /// <summary>
    /// Holds the linked language component, or null; it is set only through siLang and cleared by
    /// Notification.
    /// </summary>
    private TsiCustomLang FsiLang;

    /// <summary>
    /// Adds nothing to the inherited constructor; no language is linked until siLang is set.
    /// </summary>
    public TsiOpenDialog(Component AOwner) : base(AOwner) { }

    /// <summary>
    /// Browsable(true) shows siLang in the Object Inspector. The setter stores what Link returns,
    /// so assigning a component also sets its NeedAllDlgs and registers this dialog for its free
    /// notification.
    /// </summary>
    [Browsable(true)]
    public TsiCustomLang siLang { get => FsiLang; set => FsiLang = TsiDialogTranslator.Link(this, value); }

    /// <summary>
    /// The inherited handling runs first. Then, when the removed component is the linked one, the
    /// link is dropped, so DoShow passes null and Translate does nothing.
    /// </summary>
    protected internal override void Notification(Component AComponent, TOperation Operation)
    {
      base.Notification(AComponent, Operation);
      if (Operation == TOperation.opRemove && object.Equals(AComponent, FsiLang))
        FsiLang = null;
    }

    /// <summary>
    /// Translation runs before the inherited DoShow, which raises OnShow, so an OnShow handler
    /// already sees the translated texts.
    /// </summary>
    protected internal override void DoShow()
    {
      TsiDialogTranslator.Translate(Handle, FsiLang);
      base.DoShow();
    }

    /// <summary>
    /// This is the class reference for TsiOpenDialog, the class value that VCL registration takes.
    /// Instance is one shared object, its type handle names TsiOpenDialog, and CreateInstance
    /// builds a new dialog for the given owner.
    /// </summary>
    [ComVisible(false), CLSCompliant(false)]
    public class OpenDialogFactory : ClassReference
    {
      public static OpenDialogFactory Instance = new OpenDialogFactory();
      public OpenDialogFactory() { FInstanceTypeHandle = typeof(TsiOpenDialog).TypeHandle; }
      public virtual object CreateInstance(Component AOwner) => new TsiOpenDialog(AOwner);
    }
  }

  /// <summary>
  /// The save dialog is identical to TsiOpenDialog apart from its base class and factory, so each
  /// comment there holds here too.
  /// </summary>
  [TUnitName("siDialog")]
  public class TsiSaveDialog : TSaveDialog
  {
    /// <summary>
    /// Null until siLang is set, and null again after the linked component is freed.
    /// </summary>
    private TsiCustomLang FsiLang;

    public TsiSaveDialog(Component AOwner) : base(AOwner) { }

    [Browsable(true)]
    public TsiCustomLang siLang { get => FsiLang; set => FsiLang = TsiDialogTranslator.Link(this, value); }

    /// <summary>
    /// Clears FsiLang when the linked component is removed, after the inherited handling.
    /// </summary>
    protected internal override void Notification(Component AComponent, TOperation Operation)
    {
      base.Notification(AComponent, Operation);
      if (Operation == TOperation.opRemove && object.Equals(AComponent, FsiLang))
        FsiLang = null;
    }

    protected internal override void DoShow()
    {
      // Handle is the shown dialog's window, and translation runs before the inherited DoShow.
      TsiDialogTranslator.Translate(Handle, FsiLang);
      base.DoShow();
    }

    [ComVisible(false), CLSCompliant(false)]
    public class SaveDialogFactory : ClassReference
    {
      /// <summary>
      /// One shared class reference whose CreateInstance builds a TsiSaveDialog for the owner.
      /// </summary>
      public static SaveDialogFactory Instance = new SaveDialogFactory();
      public SaveDialogFactory() { FInstanceTypeHandle = typeof(TsiSaveDialog).TypeHandle; }
      public virtual object CreateInstance(Component AOwner) => new TsiSaveDialog(AOwner);
    }
  }

  /// <summary>
  /// The picture-open dialog is linked and translated in the same way.
  /// </summary>
  [TUnitName("siDialog")]
  public class TsiOpenPictureDialog : TOpenPictureDialog
  {
    private TsiCustomLang FsiLang;

    public TsiOpenPictureDialog(Component AOwner) : base(AOwner) { }

    /// <summary>
    /// Link sets NeedAllDlgs on the assigned component and asks for its free notification.
    /// </summary>
    [Browsable(true)]
    public TsiCustomLang siLang { get => FsiLang; set => FsiLang = TsiDialogTranslator.Link(this, value); }

    protected internal override void Notification(Component AComponent, TOperation Operation)
    {
      base.Notification(AComponent, Operation);
      if (Operation == TOperation.opRemove && object.Equals(AComponent, FsiLang))
        FsiLang = null;
    }

    protected internal override void DoShow()
    {
      // Looks up the controls of ControlsArray in the linked component's DlgsCaptions.
      TsiDialogTranslator.Translate(Handle, FsiLang);
      base.DoShow();
    }

    [ComVisible(false), CLSCompliant(false)]
    public class OpenPictureDialogFactory : ClassReference
    {
      public static OpenPictureDialogFactory Instance = new OpenPictureDialogFactory();
      /// <summary>
      /// The type handle ties this class reference to TsiOpenPictureDialog.
      /// </summary>
      public OpenPictureDialogFactory() { FInstanceTypeHandle = typeof(TsiOpenPictureDialog).TypeHandle; }
      public virtual object CreateInstance(Component AOwner) => new TsiOpenPictureDialog(AOwner);
    }
  }

  /// <summary>
  /// The picture-save dialog follows the same pattern.
  /// </summary>
  [TUnitName("siDialog")]
  public class TsiSavePictureDialog : TSavePictureDialog
  {
    private TsiCustomLang FsiLang;

    public TsiSavePictureDialog(Component AOwner) : base(AOwner) { }

    [Browsable(true)]
    public TsiCustomLang siLang { get => FsiLang; set => FsiLang = TsiDialogTranslator.Link(this, value); }

    /// <summary>
    /// Without this, the field would keep pointing at a freed component.
    /// </summary>
    protected internal override void Notification(Component AComponent, TOperation Operation)
    {
      base.Notification(AComponent, Operation);
      if (Operation == TOperation.opRemove && object.Equals(AComponent, FsiLang))
        FsiLang = null;
    }

    protected internal override void DoShow()
    {
      // Translation first, then the inherited DoShow and its OnShow.
      TsiDialogTranslator.Translate(Handle, FsiLang);
      base.DoShow();
    }

    [ComVisible(false), CLSCompliant(false)]
    public class SavePictureDialogFactory : ClassReference
    {
      public static SavePictureDialogFactory Instance = new SavePictureDialogFactory();
      public SavePictureDialogFactory() { FInstanceTypeHandle = typeof(TsiSavePictureDialog).TypeHandle; }
      public virtual object CreateInstance(Component AOwner) => new TsiSavePictureDialog(AOwner);
    }
  }

  /// <summary>
  /// The font dialog follows the same pattern; its controls are looked up by the same ControlsArray
  /// IDs.
  /// </summary>
  [TUnitName("siDialog")]
  public class TsiFontDialog : TFontDialog
  {
    private TsiCustomLang FsiLang;

    public TsiFontDialog(Component AOwner) : base(AOwner) { }

    [Browsable(true)]
    public TsiCustomLang siLang { get => FsiLang; set => FsiLang = TsiDialogTranslator.Link(this, value); }

    protected internal override void Notification(Component AComponent, TOperation Operation)
    {
      base.Notification(AComponent, Operation);
      if (Operation == TOperation.opRemove && object.Equals(AComponent, FsiLang))
        FsiLang = null;
    }

    protected internal override void DoShow()
    {
      // Translate skips any control ID this dialog lacks.
      TsiDialogTranslator.Translate(Handle, FsiLang);
      base.DoShow();
    }

    [ComVisible(false), CLSCompliant(false)]
    public class FontDialogFactory : ClassReference
    {
      public static FontDialogFactory Instance = new FontDialogFactory();
      public FontDialogFactory() { FInstanceTypeHandle = typeof(TsiFontDialog).TypeHandle; }
      public virtual object CreateInstance(Component AOwner) => new TsiFontDialog(AOwner);
    }
  }

  /// <summary>
  /// The colour dialog follows the same pattern.
  /// </summary>
  [TUnitName("siDialog")]
  public class TsiColorDialog : TColorDialog
  {
    private TsiCustomLang FsiLang;

    public TsiColorDialog(Component AOwner) : base(AOwner) { }

    [Browsable(true)]
    public TsiCustomLang siLang { get => FsiLang; set => FsiLang = TsiDialogTranslator.Link(this, value); }

    protected internal override void Notification(Component AComponent, TOperation Operation)
    {
      base.Notification(AComponent, Operation);
      if (Operation == TOperation.opRemove && object.Equals(AComponent, FsiLang))
        FsiLang = null;
    }

    protected internal override void DoShow()
    {
      // The colour dialog's controls are translated before OnShow.
      TsiDialogTranslator.Translate(Handle, FsiLang);
      base.DoShow();
    }

    [ComVisible(false), CLSCompliant(false)]
    public class ColorDialogFactory : ClassReference
    {
      public static ColorDialogFactory Instance = new ColorDialogFactory();
      public ColorDialogFactory() { FInstanceTypeHandle = typeof(TsiColorDialog).TypeHandle; }
      public virtual object CreateInstance(Component AOwner) => new TsiColorDialog(AOwner);
    }
  }

  /// <summary>
  /// The print dialog follows the same pattern.
  /// </summary>
  [TUnitName("siDialog")]
  public class TsiPrintDialog : TPrintDialog
  {
    private TsiCustomLang FsiLang;

    public TsiPrintDialog(Component AOwner) : base(AOwner) { }

    [Browsable(true)]
    public TsiCustomLang siLang { get => FsiLang; set => FsiLang = TsiDialogTranslator.Link(this, value); }

    protected internal override void Notification(Component AComponent, TOperation Operation)
    {
      base.Notification(AComponent, Operation);
      if (Operation == TOperation.opRemove && object.Equals(AComponent, FsiLang))
        FsiLang = null;
    }

    protected internal override void DoShow()
    {
      // Translate uses the linked component, or does nothing when FsiLang is null.
      TsiDialogTranslator.Translate(Handle, FsiLang);
      base.DoShow();
    }

    [ComVisible(false), CLSCompliant(false)]
    public class PrintDialogFactory : ClassReference
    {
      public static PrintDialogFactory Instance = new PrintDialogFactory();
      public PrintDialogFactory() { FInstanceTypeHandle = typeof(TsiPrintDialog).TypeHandle; }
      public virtual object CreateInstance(Component AOwner) => new TsiPrintDialog(AOwner);
    }
  }

  /// <summary>
  /// The printer setup dialog follows the same pattern.
  /// </summary>
  [TUnitName("siDialog")]
  public class TsiPrinterSetupDialog : TPrinterSetupDialog
  {
    private TsiCustomLang FsiLang;

    public TsiPrinterSetupDialog(Component AOwner) : base(AOwner) { }

    [Browsable(true)]
    public TsiCustomLang siLang { get => FsiLang; set => FsiLang = TsiDialogTranslator.Link(this, value); }

    protected internal override void Notification(Component AComponent, TOperation Operation)
    {
      base.Notification(AComponent, Operation);
      if (Operation == TOperation.opRemove && object.Equals(AComponent, FsiLang))
        FsiLang = null;
    }

    protected internal override void DoShow()
    {
      // Translation runs before the inherited DoShow.
      TsiDialogTranslator.Translate(Handle, FsiLang);
      base.DoShow();
    }

    [ComVisible(false), CLSCompliant(false)]
    public class PrinterSetupDialogFactory : ClassReference
    {
      public static PrinterSetupDialogFactory Instance = new PrinterSetupDialogFactory();
      public PrinterSetupDialogFactory() { FInstanceTypeHandle = typeof(TsiPrinterSetupDialog).TypeHandle; }
      public virtual object CreateInstance(Component AOwner) => new TsiPrinterSetupDialog(AOwner);
    }
  }

  /// <summary>
  /// The find dialog follows the same pattern.
  /// </summary>
  [TUnitName("siDialog")]
  public class TsiFindDialog : TFindDialog
  {
    private TsiCustomLang FsiLang;

    public TsiFindDialog(Component AOwner) : base(AOwner) { }

    [Browsable(true)]
    public TsiCustomLang siLang { get => FsiLang; set => FsiLang = TsiDialogTranslator.Link(this, value); }

    protected internal override void Notification(Component AComponent, TOperation Operation)
    {
      base.Notification(AComponent, Operation);
      if (Operation == TOperation.opRemove && object.Equals(AComponent, FsiLang))
        FsiLang = null;
    }

    protected internal override void DoShow()
    {
      // Translates the controls before the inherited DoShow.
      TsiDialogTranslator.Translate(Handle, FsiLang);
      base.DoShow();
    }

    [ComVisible(false), CLSCompliant(false)]
    public class FindDialogFactory : ClassReference
    {
      public static FindDialogFactory Instance = new FindDialogFactory();
      public FindDialogFactory() { FInstanceTypeHandle = typeof(TsiFindDialog).TypeHandle; }
      public virtual object CreateInstance(Component AOwner) => new TsiFindDialog(AOwner);
    }
  }

  /// <summary>
  /// The replace dialog is the tenth and last of the same pattern.
  /// </summary>
  [TUnitName("siDialog")]
  public class TsiReplaceDialog : TReplaceDialog
  {
    private TsiCustomLang FsiLang;

    public TsiReplaceDialog(Component AOwner) : base(AOwner) { }

    [Browsable(true)]
    public TsiCustomLang siLang { get => FsiLang; set => FsiLang = TsiDialogTranslator.Link(this, value); }

    protected internal override void Notification(Component AComponent, TOperation Operation)
    {
      base.Notification(AComponent, Operation);
      if (Operation == TOperation.opRemove && object.Equals(AComponent, FsiLang))
        FsiLang = null;
    }

    protected internal override void DoShow()
    {
      // Translation runs before the inherited DoShow, as in every dialog here.
      TsiDialogTranslator.Translate(Handle, FsiLang);
      base.DoShow();
    }

    [ComVisible(false), CLSCompliant(false)]
    public class ReplaceDialogFactory : ClassReference
    {
      public static ReplaceDialogFactory Instance = new ReplaceDialogFactory();
      public ReplaceDialogFactory() { FInstanceTypeHandle = typeof(TsiReplaceDialog).TypeHandle; }
      /// <summary>
      /// CreateInstance builds a TsiReplaceDialog owned by AOwner.
      /// </summary>
      public virtual object CreateInstance(Component AOwner) => new TsiReplaceDialog(AOwner);
    }
  }
}
