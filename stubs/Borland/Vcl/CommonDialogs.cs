// Stand-in for VCL.NET's common dialogs (Borland.Vcl, Dialogs unit): open, save, find and colour dialogs,
// written from what the translation editor calls. Each shows as a plain form under the stand-in's modal rule:
// the user acts through Screen.OnActiveFormChange on its named controls (the file name edit "FileName", the
// file type combo "FileType", "FindWhat", "MatchCase", "Down", "Color") and its buttons ("OK", "Cancel",
// "FindNext"). Brought in with the editor: another branch brings the common dialogs too; keep one at merge.
using System;
using System.ComponentModel;

namespace Borland.Vcl
{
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

  public class TCommonDialog : TComponent
  {
    public TCommonDialog(Component AOwner) : base(AOwner) { }
    public string Title { get; set; } = "";
    public int HelpContext { get; set; }

    protected TForm NewDialog(string Caption)
    {
      TForm F = new TForm(Units.Forms.Application, 0, 0) { Caption = Caption, BorderStyle = TFormBorderStyle.bsDialog };
      return F;
    }

    protected static void Buttons(TForm F, string OKName = "OK")
    {
      new TButton(F) { Name = OKName, Caption = OKName, ModalResult = OKName == "OK" ? TModalResult.mrOk : 0, Default = true, Parent = F };
      new TButton(F) { Name = "Cancel", Caption = "Cancel", ModalResult = TModalResult.mrCancel, Cancel = true, Parent = F };
    }
  }

  /// <summary>Picks a file: on OK, FileName and FilterIndex take the dialog's file name and file type (the
  /// filter index stays where the filter lists no type).</summary>
  public class TOpenDialog : TCommonDialog
  {
    public TOpenDialog(Component AOwner) : base(AOwner) { }
    public string FileName { get; set; } = "";
    public string Filter { get; set; } = "";
    public int FilterIndex { get; set; } = 1;
    public string InitialDir { get; set; } = "";
    public string DefaultExt { get; set; } = "";

    public virtual bool Execute()
    {
      TForm F = NewDialog(Title);
      try
      {
        TEdit E = new TEdit(F) { Name = "FileName", Text = FileName, Parent = F };
        TComboBox T = new TComboBox(F) { Name = "FileType", Parent = F };
        string[] Parts = Filter.Split('|');
        for (int I = 0; I + 1 < Parts.Length; I += 2) T.Items.Add(Parts[I]);
        T.ItemIndex = FilterIndex - 1;
        Buttons(F);
        if (F.ShowModal() != (int)TModalResult.mrOk) return false;
        FileName = E.Text;
        if (T.ItemIndex >= 0) FilterIndex = T.ItemIndex + 1;
        return true;
      }
      finally { F.Free(); }
    }
  }

  public class TSaveDialog : TOpenDialog { public TSaveDialog(Component AOwner) : base(AOwner) { } }

  /// <summary>A find dialog stays open: each click on "FindNext" takes its text and options and raises OnFind.</summary>
  public class TFindDialog : TCommonDialog
  {
    TForm FForm;
    public TFindDialog(Component AOwner) : base(AOwner) { }
    public string FindText { get; set; } = "";
    public TFindOptions Options { get; set; } = TFindOptions.frDown;
    public TNotifyEvent OnFind { get; set; }

    public bool Execute()
    {
      if (FForm == null)
      {
        FForm = NewDialog(Title);
        TEdit E = new TEdit(FForm) { Name = "FindWhat", Parent = FForm };
        TCheckBox M = new TCheckBox(FForm) { Name = "MatchCase", Parent = FForm };
        TCheckBox D = new TCheckBox(FForm) { Name = "Down", Parent = FForm };
        Buttons(FForm, "FindNext");
        ((TButton)FForm.FindComponent("FindNext")).OnClick = S =>
        {
          FindText = E.Text;
          Options = (Options & ~(TFindOptions.frMatchCase | TFindOptions.frDown)) | TFindOptions.frFindNext
            | (M.Checked ? TFindOptions.frMatchCase : 0) | (D.Checked ? TFindOptions.frDown : 0);
          OnFind?.Invoke(this);
        };
      }
      ((TEdit)FForm.FindComponent("FindWhat")).Text = FindText;
      ((TCheckBox)FForm.FindComponent("MatchCase")).Checked = (Options & TFindOptions.frMatchCase) != 0;
      ((TCheckBox)FForm.FindComponent("Down")).Checked = (Options & TFindOptions.frDown) != 0;
      FForm.Show();
      return true;
    }

    public void CloseDialog() => FForm?.Close();
    public override void Destroy() { FForm?.Free(); base.Destroy(); }
  }

  /// <summary>Picks a colour: on OK, Color takes the dialog's "Color" (a number or a colour name).</summary>
  public class TColorDialog : TCommonDialog
  {
    public TColorDialog(Component AOwner) : base(AOwner) { }
    public TColor Color { get; set; }

    public bool Execute()
    {
      TForm F = NewDialog(Title);
      try
      {
        TEdit E = new TEdit(F) { Name = "Color", Text = Units.Graphics.ColorToString(Color), Parent = F };
        Buttons(F);
        if (F.ShowModal() != (int)TModalResult.mrOk) return false;
        Color = Units.Graphics.StringToColor(E.Text);
        return true;
      }
      finally { F.Free(); }
    }
  }
}

