// Stand-in for VCL.NET's common dialogs (Borland.Vcl: Dialogs and ExtDlgs): each dialog shows as a form
// with named controls, by the modal rule (see Forms.cs): the user acts through Screen.OnActiveFormChange, and
// Execute returns true on OK (the find and replace dialogs, modeless in VCL, return true once shown; their
// "Find Next" and "Replace" buttons raise OnFind and OnReplace). A control that Windows' dialog has with an
// item id carries that id as its Tag; its text goes through the Windows stand-in (stubs/win32) while the
// dialog shows, so that what DoShow (OnShow) sets with SetDlgItemText on Handle is what the user sees.
// The shell's folder browser (stubs/win32 SHBrowseForFolder) is shown the same way, as a form.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using Borland.Delphi;

namespace Borland.Vcl
{
  public class TCheckBox : TButtonControl
  {
    public TCheckBox(Component AOwner) : base(AOwner) { }
    public bool Checked { get; set; }
  }

  public class TCommonDialog : TComponent
  {
    public TCommonDialog(Component AOwner) : base(AOwner) { }

    /// <summary>"class of TCommonDialog".</summary>
    public class TCommonDialogClass : ClassReference
    {
      public static TCommonDialogClass Metadata = new TCommonDialogClass(typeof(TCommonDialog));
      public TCommonDialogClass() { }
      public TCommonDialogClass(Type InstanceType) : base(InstanceType) { }
    }

    /// <summary>The dialog's window while it shows, else 0.</summary>
    public uint Handle { get; private set; }
    public int HelpContext { get; set; }
    public bool Ctl3D { get; set; } = true;
    public TNotifyEvent OnShow { get; set; }
    public TNotifyEvent OnClose { get; set; }

    protected internal virtual void DoShow() => OnShow?.Invoke(this);
    protected internal virtual void DoClose() => OnClose?.Invoke(this);

    public virtual bool Execute() => false;

    [DllImport("user32.dll", EntryPoint = "SetDlgItemText", CharSet = CharSet.Auto)]
    internal static extern int SetDlgItemText(uint hDlg, int nIDDlgItem, string lpString);
    [DllImport("user32.dll", EntryPoint = "GetDlgItemText", CharSet = CharSet.Auto)]
    static extern int GetDlgItemText(uint hDlg, int nIDDlgItem, byte[] lpString, int nMaxCount);
    [DllImport("user32.dll", EntryPoint = "EndDialog")]
    internal static extern int EndDialog(uint hDlg, IntPtr nResult);
    [DllImport("user32.dll", EntryPoint = "StandInNewDialog")]
    static extern uint NewDialog();

    internal static string GetItemText(uint Dlg, int Id)
    {
      byte[] B = new byte[1024];
      return Encoding.UTF8.GetString(B, 0, GetDlgItemText(Dlg, Id, B, B.Length));
    }

    /// <summary>A dialog form with the caption.</summary>
    internal static TForm NewForm(string Caption) =>
      new TForm(Units.Forms.Application, 0, 0) { Caption = Caption, BorderStyle = TFormBorderStyle.bsDialog };

    /// <summary>Adds a control: its name, its dialog item id (0: none) and its text.</summary>
    internal static T Add<T>(TForm Form, string Name, int Id, string Text) where T : TControl
    {
      T C = (T)Activator.CreateInstance(typeof(T), Form);
      C.Name = Name;
      C.Tag = Id;
      C.Parent = Form;
      if (C is TCustomEdit E) E.Text = Text; else C.Caption = Text;
      return C;
    }

    internal static TButton AddButton(TForm Form, string Name, int Id, string Text, int ModalResult)
    {
      TButton B = Add<TButton>(Form, Name, Id, Text);
      B.ModalResult = ModalResult;
      return B;
    }

    /// <summary>The standard buttons: OK (IDOK), Cancel (IDCANCEL) and Help (pshHelp).</summary>
    internal static void AddButtons(TForm Form, string OkText)
    {
      AddButton(Form, "OK", 1, OkText, Units.Controls.mrOk).Default = true;
      AddButton(Form, "Cancel", 2, "Cancel", Units.Controls.mrCancel).Cancel = true;
      AddButton(Form, "Help", 1038, "&Help", 0);
    }

    /// <summary>Copies the texts of the controls with an item id (and the caption) to the dialog's window.</summary>
    internal static void PutTexts(uint Dlg, TForm Form)
    {
      SetDlgItemText(Dlg, 0, Form.Caption);
      for (int I = 0; I < Form.ControlCount; I++)
        if (Form.get_Controls(I).Tag is int Id && Id != 0) SetDlgItemText(Dlg, Id, Form.get_Controls(I).Caption);
    }

    /// <summary>Takes the texts of the dialog's window back into the caption and the controls with an item id.</summary>
    internal static void TakeTexts(uint Dlg, TForm Form)
    {
      Form.Caption = GetItemText(Dlg, 0);
      for (int I = 0; I < Form.ControlCount; I++)
        if (Form.get_Controls(I).Tag is int Id && Id != 0) Form.get_Controls(I).Caption = GetItemText(Dlg, Id);
    }

    /// <summary>Shows the dialog's form: its texts go to the dialog's window, DoShow runs, the texts come back,
    /// then the modal rule; DoClose follows. Returns the modal result.</summary>
    protected int ShowDialog(TForm Form)
    {
      Handle = NewDialog();
      try
      {
        PutTexts(Handle, Form);
        DoShow();
        TakeTexts(Handle, Form);
        return Form.ShowModal();
      }
      finally
      {
        EndDialog(Handle, IntPtr.Zero);
        Handle = 0;
        DoClose();
      }
    }

    /// <summary>Runs the dialog: OK applies the form's values.</summary>
    protected bool Run(TForm Form, Action<TForm> Apply)
    {
      try
      {
        if (ShowDialog(Form) != Units.Controls.mrOk) return false;
        Apply(Form);
        return true;
      }
      finally { Form.Free(); }
    }

    internal static T Find<T>(TForm Form, string Name) where T : Component => (T)TComponentHelper.FindComponent(Form, Name);
  }

  public class TOpenDialog : TCommonDialog
  {
    public TOpenDialog(Component AOwner) : base(AOwner) { }
    public string FileName { get; set; } = "";
    public string Filter { get; set; } = "";
    public int FilterIndex { get; set; } = 1;
    public string InitialDir { get; set; } = "";
    public string DefaultExt { get; set; } = "";

    protected virtual string DefaultTitle => "Open";
    protected virtual string OkText => "&Open";

    /// <summary>The file dialog: labels Look in (stc4), File name (stc3) and Files of type (stc2), the edit
    /// FileName, the combo FileType, the check box ReadOnly (chx1) and the buttons; OK takes the file name.</summary>
    public override bool Execute()
    {
      TForm F = NewForm(DefaultTitle);
      Add<TLabel>(F, "LookInLabel", 1091, "Look &in:");
      Add<TLabel>(F, "FileNameLabel", 1090, "File &name:");
      Add<TEdit>(F, "FileName", 0, FileName);
      Add<TLabel>(F, "FileTypeLabel", 1089, "Files of &type:");
      TComboBox T = Add<TComboBox>(F, "FileType", 0, "");
      string[] Parts = Filter.Split('|');
      for (int I = 0; I + 1 < Parts.Length; I += 2) T.Items.Add(Parts[I]);
      T.ItemIndex = FilterIndex - 1;
      Add<TCheckBox>(F, "ReadOnly", 1040, "Open as &read-only");
      AddButtons(F, OkText);
      // on OK the file type picked is the filter index (it stays where the filter lists no type)
      return Run(F, D => { FileName = Find<TEdit>(D, "FileName").Text; if (T.ItemIndex >= 0) FilterIndex = T.ItemIndex + 1; });
    }
  }

  public class TSaveDialog : TOpenDialog
  {
    public TSaveDialog(Component AOwner) : base(AOwner) { }
    protected override string DefaultTitle => "Save As";
    protected override string OkText => "&Save";
  }

  public class TOpenPictureDialog : TOpenDialog { public TOpenPictureDialog(Component AOwner) : base(AOwner) { } }
  public class TSavePictureDialog : TSaveDialog { public TSavePictureDialog(Component AOwner) : base(AOwner) { } }

  public class TFontDialog : TCommonDialog
  {
    TFont FFont = new TFont();
    public TFontDialog(Component AOwner) : base(AOwner) { }
    public TFont Font { get => FFont; set => FFont.Assign(value); }

    /// <summary>The font dialog: labels Font (stc1), Font style (stc2) and Size (stc3), the combo FontName
    /// (the screen's fonts), the edit FontSize, the check boxes Strikeout (chx1) and Underline (chx2).</summary>
    public override bool Execute()
    {
      TForm F = NewForm("Font");
      Add<TLabel>(F, "FontLabel", 1088, "&Font:");
      TComboBox N = Add<TComboBox>(F, "FontName", 0, "");
      N.Items = Units.Forms.Screen.Fonts;
      N.Text = Font.Name;
      Add<TLabel>(F, "StyleLabel", 1089, "Font st&yle:");
      Add<TLabel>(F, "SizeLabel", 1090, "&Size:");
      Add<TEdit>(F, "FontSize", 0, Font.Size.ToString());
      Add<TCheckBox>(F, "Strikeout", 1040, "Stri&keout").Checked = (Font.Style & TFontStyles.fsStrikeOut) != 0;
      Add<TCheckBox>(F, "Underline", 1041, "&Underline").Checked = (Font.Style & TFontStyles.fsUnderline) != 0;
      AddButtons(F, "OK");
      return Run(F, D =>
      {
        if (Find<TComboBox>(D, "FontName").ItemIndex >= 0) Font.Name = Find<TComboBox>(D, "FontName").Text;
        Font.Size = Units.SysUtils.StrToInt(Find<TEdit>(D, "FontSize").Text);
        TFontStyles S = Font.Style & ~(TFontStyles.fsStrikeOut | TFontStyles.fsUnderline);
        if (Find<TCheckBox>(D, "Strikeout").Checked) S |= TFontStyles.fsStrikeOut;
        if (Find<TCheckBox>(D, "Underline").Checked) S |= TFontStyles.fsUnderline;
        Font.Style = S;
      });
    }
  }

  public class TColorDialog : TCommonDialog
  {
    public TColorDialog(Component AOwner) : base(AOwner) { }
    public TColor Color { get; set; } = TColor.clBlack;

    /// <summary>The color dialog: the edit Color (the colour as a number) and the buttons.</summary>
    public override bool Execute()
    {
      TForm F = NewForm("Color");
      Add<TEdit>(F, "Color", 0, ((int)Color).ToString());
      AddButtons(F, "OK");
      return Run(F, D => Color = (TColor)Units.SysUtils.StrToInt(Find<TEdit>(D, "Color").Text));
    }
  }

  public class TPrintDialog : TCommonDialog
  {
    public TPrintDialog(Component AOwner) : base(AOwner) { }

    /// <summary>The print dialog: the check boxes PrintToFile (chx1) and Collate (chx2) and the buttons.</summary>
    public override bool Execute()
    {
      TForm F = NewForm("Print");
      Add<TCheckBox>(F, "PrintToFile", 1040, "Print to fi&le");
      Add<TCheckBox>(F, "Collate", 1041, "C&ollate");
      AddButtons(F, "OK");
      return Run(F, D => { });
    }
  }

  public class TPrinterSetupDialog : TCommonDialog
  {
    public TPrinterSetupDialog(Component AOwner) : base(AOwner) { }

    /// <summary>The print setup dialog: its buttons.</summary>
    public override bool Execute()
    {
      TForm F = NewForm("Print Setup");
      AddButtons(F, "OK");
      return Run(F, D => { });
    }
  }

  public enum TFindOption
  {
    frDown, frFindNext, frHideMatchCase, frHideWholeWord, frHideUpDown, frMatchCase, frDisableMatchCase,
    frDisableUpDown, frDisableWholeWord, frReplace, frReplaceAll, frWholeWord, frShowHelp
  }

  [Flags]
  public enum TFindOptions
  {
    frDown = 1 << 0, frFindNext = 1 << 1, frHideMatchCase = 1 << 2, frHideWholeWord = 1 << 3, frHideUpDown = 1 << 4,
    frMatchCase = 1 << 5, frDisableMatchCase = 1 << 6, frDisableUpDown = 1 << 7, frDisableWholeWord = 1 << 8,
    frReplace = 1 << 9, frReplaceAll = 1 << 10, frWholeWord = 1 << 11, frShowHelp = 1 << 12
  }

  public class TFindDialog : TCommonDialog
  {
    TForm FShown;
    public TFindDialog(Component AOwner) : base(AOwner) { }
    public string FindText { get; set; } = "";
    public TFindOptions Options { get; set; } = TFindOptions.frDown;
    public TNotifyEvent OnFind { get; set; }

    /// <summary>The label Find what (stc1), the edit FindText, the check boxes WholeWord (chx1) and MatchCase
    /// (chx2), and the buttons FindNext (IDOK), Cancel and Help.</summary>
    protected TForm CreateFindForm(string Caption)
    {
      TForm F = NewForm(Caption);
      Add<TLabel>(F, "FindLabel", 1088, "Fi&nd what:");
      Add<TEdit>(F, "FindText", 0, FindText);
      Add<TCheckBox>(F, "WholeWord", 1040, "Match &whole word only").Checked = (Options & TFindOptions.frWholeWord) != 0;
      Add<TCheckBox>(F, "MatchCase", 1041, "Match &case").Checked = (Options & TFindOptions.frMatchCase) != 0;
      Add<TCheckBox>(F, "Down", 1057, "&Down").Checked = (Options & TFindOptions.frDown) != 0;
      AddButton(F, "FindNext", 1, "&Find Next", 0).OnClick = S => Act(F, OnFind);
      AddButton(F, "Cancel", 2, "Cancel", Units.Controls.mrCancel).Cancel = true;
      AddButton(F, "Help", 1038, "&Help", 0);
      return F;
    }

    /// <summary>A button of the dialog: the form's texts are taken and its event raised.</summary>
    protected void Act(TForm F, TNotifyEvent Event)
    {
      FindText = Find<TEdit>(F, "FindText").Text;
      TFindOptions O = Options & ~(TFindOptions.frWholeWord | TFindOptions.frMatchCase | TFindOptions.frDown);
      if (Find<TCheckBox>(F, "WholeWord").Checked) O |= TFindOptions.frWholeWord;
      if (Find<TCheckBox>(F, "MatchCase").Checked) O |= TFindOptions.frMatchCase;
      if (Find<TCheckBox>(F, "Down").Checked) O |= TFindOptions.frDown;
      Options = O | TFindOptions.frFindNext;
      Take(F);
      Event?.Invoke(this);
    }

    protected virtual void Take(TForm F) { }

    public override bool Execute()
    {
      TForm F = FShown = CreateFindForm("Find");
      try { ShowDialog(F); return true; }
      finally { FShown = null; F.Free(); }
    }
  }

  public class TReplaceDialog : TFindDialog
  {
    public TReplaceDialog(Component AOwner) : base(AOwner) { }
    public string ReplaceText { get; set; } = "";
    public TNotifyEvent OnReplace { get; set; }

    protected override void Take(TForm F) => ReplaceText = Find<TEdit>(F, "ReplaceText").Text;

    /// <summary>The find dialog's controls, the label Replace with (stc2), the edit ReplaceText and the buttons
    /// Replace (psh1) and ReplaceAll (psh2).</summary>
    public override bool Execute()
    {
      TForm F = CreateFindForm("Replace");
      try
      {
        Add<TLabel>(F, "ReplaceLabel", 1089, "Re&place with:");
        Add<TEdit>(F, "ReplaceText", 0, ReplaceText);
        AddButton(F, "Replace", 1024, "&Replace", 0).OnClick = S => Act(F, OnReplace);
        AddButton(F, "ReplaceAll", 1025, "Replace &All", 0).OnClick = S => Act(F, OnReplace);
        ShowDialog(F);
        return true;
      }
      finally { F.Free(); }
    }
  }

  /// <summary>Shows the native stand-in's folder browser (stubs/win32 SHBrowseForFolder) as a form: its caption,
  /// the label Title, the buttons OK, Cancel and NewFolder, the label FolderLabel and the edit Folder (the
  /// selection), with the texts the dialog's window holds; OK gives the edit's text back as the selection.</summary>
  internal static class TShellDialogs
  {
    delegate int DialogUI(uint Dlg);
    [DllImport("shell32.dll", EntryPoint = "StandInSetDialogUI")]
    static extern void SetDialogUI(DialogUI UI);
    static readonly DialogUI Show = ShowFolderBrowser;

    internal static void Attach() => SetDialogUI(Show);

    static int ShowFolderBrowser(uint Dlg)
    {
      TForm F = TCommonDialog.NewForm("");
      try
      {
        TCommonDialog.Add<TLabel>(F, "Title", 14146, "");
        TCommonDialog.AddButton(F, "OK", 1, "", Units.Controls.mrOk).Default = true;
        TCommonDialog.AddButton(F, "Cancel", 2, "", Units.Controls.mrCancel).Cancel = true;
        TCommonDialog.AddButton(F, "NewFolder", 14150, "", 0);
        TCommonDialog.Add<TLabel>(F, "FolderLabel", 14152, "");
        TEdit E = TCommonDialog.Add<TEdit>(F, "Folder", 0, TCommonDialog.GetItemText(Dlg, 14148));
        TCommonDialog.TakeTexts(Dlg, F);
        if (F.ShowModal() != Units.Controls.mrOk) return 0;
        TCommonDialog.SetDlgItemText(Dlg, 14148, E.Text);
        return 1;
      }
      finally { F.Free(); }
    }
  }
}

namespace Borland.Vcl.Units
{
  public sealed class ExtDlgs { }
}
