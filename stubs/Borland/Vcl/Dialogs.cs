// Stand-in for VCL.NET's Dialogs unit (Borland.Vcl): message and input dialogs built as plain forms and shown
// with the stand-in's modal rule (see Forms.cs): the user acts through Screen.OnActiveFormChange.
using System;
using System.ComponentModel;

namespace Borland.Vcl
{
  public enum TMsgDlgType { mtWarning, mtError, mtInformation, mtConfirmation, mtCustom }
  public enum TMsgDlgBtn { mbYes, mbNo, mbOK, mbCancel, mbAbort, mbRetry, mbIgnore, mbAll, mbNoToAll, mbYesToAll, mbHelp }

  [Flags]
  public enum TMsgDlgButtons
  {
    mbYes = 1 << 0, mbNo = 1 << 1, mbOK = 1 << 2, mbCancel = 1 << 3, mbAbort = 1 << 4, mbRetry = 1 << 5,
    mbIgnore = 1 << 6, mbAll = 1 << 7, mbNoToAll = 1 << 8, mbYesToAll = 1 << 9, mbHelp = 1 << 10
  }
}

namespace Borland.Vcl.Units
{
  public sealed class Dialogs
  {
    public const TMsgDlgButtons mbYesNoCancel = TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo | TMsgDlgButtons.mbCancel;
    static readonly string[] Captions = { "Warning", "Error", "Information", "Confirm", "" };
    static readonly string[] ButtonNames = { "Yes", "No", "OK", "Cancel", "Abort", "Retry", "Ignore", "All", "NoToAll", "YesToAll", "Help" };
    static readonly int[] Results = { Controls.mrYes, Controls.mrNo, Controls.mrOk, Controls.mrCancel, Controls.mrAbort,
      Controls.mrRetry, Controls.mrIgnore, Controls.mrAll, Controls.mrNoToAll, Controls.mrYesToAll, 0 };

    /// <summary>A dialog form: its label "Message" and a button per button asked for, named after it.</summary>
    public static TForm CreateMessageDialog(string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons)
    {
      TForm F = new TForm(Forms.Application, 0, 0) { Caption = Captions[(int)DlgType], BorderStyle = TFormBorderStyle.bsDialog };
      new TLabel(F) { Name = "Message", Caption = Msg, Parent = F };
      for (int B = 0; B < ButtonNames.Length; B++)
        if (((int)Buttons & (1 << B)) != 0)
          new TButton(F) { Name = ButtonNames[B], Caption = ButtonNames[B], ModalResult = (TModalResult)Results[B], Parent = F };
      return F;
    }

    public static int MessageDlg(string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons, int HelpCtx)
    {
      TForm F = CreateMessageDialog(Msg, DlgType, Buttons);
      try { F.HelpContext = HelpCtx; return F.ShowModal(); }
      finally { F.Free(); }
    }

    public static void ShowMessage(string Msg) => MessageDlg(Msg, TMsgDlgType.mtCustom, TMsgDlgButtons.mbOK, 0);

    /// <summary>A dialog with the label "Prompt", the edit "Edit" and the buttons "OK" and "Cancel": on OK, Value takes the edit's text.</summary>
    public static bool InputQuery(string ACaption, string APrompt, ref string Value)
    {
      TForm F = new TForm(Forms.Application, 0, 0) { Caption = ACaption, BorderStyle = TFormBorderStyle.bsDialog };
      try
      {
        new TLabel(F) { Name = "Prompt", Caption = APrompt, Parent = F };
        TEdit E = new TEdit(F) { Name = "Edit", Text = Value, Parent = F };
        new TButton(F) { Name = "OK", Caption = "OK", ModalResult = TModalResult.mrOk, Default = true, Parent = F };
        new TButton(F) { Name = "Cancel", Caption = "Cancel", ModalResult = TModalResult.mrCancel, Cancel = true, Parent = F };
        if (F.ShowModal() != Controls.mrOk) return false;
        Value = E.Text;
        return true;
      }
      finally { F.Free(); }
    }

    public static string InputBox(string ACaption, string APrompt, string ADefault)
    {
      string Value = ADefault;
      return InputQuery(ACaption, APrompt, ref Value) ? Value : ADefault;
    }
  }
}
