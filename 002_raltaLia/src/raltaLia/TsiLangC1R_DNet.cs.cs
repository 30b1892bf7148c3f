/*
 * Shows message and input dialogs for the language component and exposes its translation string
 * lists. MessageDlg and MessageDlgPos pass into MessageDlgPosHelp, which creates a dialog with
 * CreateMessageDialog, moves it only for non-negative coordinates, shows it modally and releases
 * it. ShowMessage, ShowMessageFmt and ShowMessagePos end in an OK-only custom dialog. InputBox
 * wraps InputQuery, which builds its form from the configured form, label, edit and button classes
 * and sizes it from the average character size and the translated OK and Cancel captions. The list
 * properties read their backing fields directly and assign through the matching Set methods.
 */
namespace raltaLia
{
  using System;
  using System.ComponentModel;
  using System.Reflection;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using Borland.Delphi;
  using MemIni;
  using Borland.Vcl;

  [Borland.Delphi.TUnitName("raltaLia")]
  public partial class TsiCustomLang : Component, System.IDisposable
  {
    public int MessageDlg([In] string Msg, Borland.Vcl.TMsgDlgType DlgType, Borland.Vcl.TMsgDlgButtons Buttons, int HelpCtx, [In, DefaultParameterValue(Borland.Vcl.TMsgDlgBtn.mbOK)] Borland.Vcl.TMsgDlgBtn DefaultBtn, [In, DefaultParameterValue(Borland.Vcl.TMsgDlgBtn.mbCancel)] Borland.Vcl.TMsgDlgBtn CancelBtn)
    {
      // A coordinate of -1 leaves the dialog where it was created, and the help file name is
      // empty.
      int result = this.MessageDlgPosHelp(Msg, DlgType, Buttons, HelpCtx, (-1), (-1), "", DefaultBtn, CancelBtn);
      return result;
    }
    public int MessageDlgPos([In] string Msg, Borland.Vcl.TMsgDlgType DlgType, Borland.Vcl.TMsgDlgButtons Buttons, int HelpCtx, int X, int Y, [In, DefaultParameterValue(Borland.Vcl.TMsgDlgBtn.mbOK)] Borland.Vcl.TMsgDlgBtn DefaultBtn, [In, DefaultParameterValue(Borland.Vcl.TMsgDlgBtn.mbCancel)] Borland.Vcl.TMsgDlgBtn CancelBtn)
    {
      int result = this.MessageDlgPosHelp(Msg, DlgType, Buttons, HelpCtx, X, Y, "", DefaultBtn, CancelBtn);
      return result;
    }
    public int MessageDlgPosHelp([In] string Msg, Borland.Vcl.TMsgDlgType DlgType, Borland.Vcl.TMsgDlgButtons Buttons, int HelpCtx, int X, int Y, [In] string HelpFileName, [In, DefaultParameterValue(Borland.Vcl.TMsgDlgBtn.mbOK)] Borland.Vcl.TMsgDlgBtn DefaultBtn, [In, DefaultParameterValue(Borland.Vcl.TMsgDlgBtn.mbCancel)] Borland.Vcl.TMsgDlgBtn CancelBtn)
    {
      // The dialog is created before the try block, so Release runs only for a dialog that was
      // actually created.
      Borland.Vcl.TForm dialog = this.CreateMessageDialog(Msg, DlgType, Buttons, DefaultBtn, CancelBtn);
      try
      {
        dialog.HelpContext = (Borland.Vcl.THelpContext)HelpCtx;
        dialog.HelpFile = HelpFileName;
        // Each coordinate is checked on its own: 0 is a valid position, and only a negative value
        // keeps the default placement for that axis.
        if (X >= 0)
        {
          dialog.Left = X;
        }
        if (Y >= 0)
        {
          dialog.Top = Y;
        }
        return dialog.ShowModal();
      }
      finally
      {
        // Release frees the form only after pending messages are handled, so the dialog is not
        // destroyed while its own events are still running.
        dialog.Release();
      }
    }
    public void ShowMessage([In] string Msg)
    {
      this.ShowMessagePos(Msg, (-1), (-1));
    }
    public void ShowMessageFmt([In] string Msg, params object[] Params)
    {
      this.ShowMessage(Borland.Vcl.Units.SysUtils.Format(Msg, Params));
    }
    public void ShowMessagePos([In] string Msg, int X, int Y)
    {
      // The button set is a bit mask in which bit n stands for the button with ordinal n, so this
      // set holds only OK.
      this.MessageDlgPos(Msg, Borland.Vcl.TMsgDlgType.mtCustom, (Borland.Vcl.TMsgDlgButtons)(1 << (int)Borland.Vcl.TMsgDlgBtn.mbOK), 0, X, Y, Borland.Vcl.TMsgDlgBtn.mbOK, Borland.Vcl.TMsgDlgBtn.mbCancel);
    }
    public string InputBox([In] string ACaption, [In] string APrompt, [In] string ADefault, [In, DefaultParameterValue('\0')] char APasswordChar)
    {
      // InputBox ignores InputQuery's result: on Cancel, Value is left unchanged, so the caller
      // gets ADefault back.
      string result = ADefault;
      this.InputQuery(ACaption, APrompt, ref result, APasswordChar);
      return result;
    }
    public bool InputQuery([In] string ACaption, [In] string APrompt, ref string Value, [In, DefaultParameterValue('\0')] char APasswordChar)
    {
      Borland.Vcl.TForm form;
      System.Reflection.MemberInfo propInfo;
      Borland.Vcl.TControl edit, button;
      bool result = false;
      // The form is owned by Application but freed explicitly in the finally block.
      form = raltaLia.Units.raltaLia.MsgDlgFormClass.CreateInstance(Borland.Vcl.Units.Forms.Application) as Borland.Vcl.TForm;
      try
      {
        // The canvas font is set first so that every DrawText measurement below uses the form's
        // font.
        form.Canvas.Font = form.Font;
        Borland.Vcl.TControl promptLabel;
        Borland.Vcl.TPoint charSize = raltaLia.Units.raltaLia.SiGetAveCharSize(form.Canvas);
        form.BorderStyle = Borland.Vcl.TFormBorderStyle.bsDialog;
        this.IntSetStringProp(form, "Caption", ACaption);
        // Widths use 4 horizontal units per average character width: with charSize.X = 7, 180
        // units give 315 px. Later steps overwrite this width.
        form.ClientWidth = Borland.Vcl.Units.Windows.MulDiv(180, charSize.X, 4);
        form.Position = Borland.Vcl.TPosition.poScreenCenter;
        // Sets the minimum button width: 50 units, or 87 px when charSize.X = 7.
        int buttonWidth = Borland.Vcl.Units.Windows.MulDiv(50, charSize.X, 4);
        int buttonTop;
        int textWidth = 0;
        int buttonHeight;
        Borland.Vcl.TMsgDlgButtons buttons = (Borland.Vcl.TMsgDlgButtons)((1 << (int)Borland.Vcl.TMsgDlgBtn.mbOK) | (1 << (int)Borland.Vcl.TMsgDlgBtn.mbCancel));
        Borland.Vcl.TMsgDlgBtn dlgButton = Borland.Vcl.TMsgDlgBtn.mbYes;
        string caption;
        Borland.Vcl.TRect textRect;
        // Walks the button kinds from mbYes up to, but not including, mbClose, and measures only
        // the kinds in the set (OK and Cancel). When the loop ends, buttonWidth is the largest of
        // the minimum and the measured captions.
        do
        {
          if (((int)buttons & (1 << (int)dlgButton)) != 0)
          {
            // The measured caption is the button's name with underscores turned into spaces, then
            // translated through FDlgsCaptions, so the width fits the translated text.
            caption = raltaLia.Units.raltaLia.DelphiButtonNames[(int)dlgButton];
            caption = raltaLia.Units.raltaLia.ReplaceStr(caption, "_", " ", true);
            caption = this.GetTextFrom(FDlgsCaptions, caption, true);
            textRect = Borland.Vcl.Units.Types.Rect(0, 0, 0, 0);
            Borland.Vcl.Units.Windows.DrawText(form.Canvas.Handle, caption, (-1), ref textRect, (uint)(1056 | form.DrawTextBiDiModeFlagsReadingOnly()));
            // Adds 8 px of padding: a caption 60 px wide needs a 68 px button.
            textWidth = ((textRect.Right - textRect.Left) + 8);
          }
          if (textWidth > buttonWidth)
          {
            buttonWidth = textWidth;
          }
          dlgButton = (Borland.Vcl.TMsgDlgBtn)(((int)dlgButton + 1));
        } while (!(dlgButton == Borland.Vcl.TMsgDlgBtn.mbClose));
        textWidth = buttonWidth;
        // Fits two buttons plus 36 px of margin and gap: with 87 px buttons the client area is 210
        // px wide.
        form.ClientWidth = (textWidth * 2) + 36;
        Borland.Vcl.Units.Windows.SetRect(out textRect, 0, 0, Borland.Vcl.Units.Forms.Screen.Width / 2, 0);
        Borland.Vcl.Units.Windows.DrawText(form.Canvas.Handle, APrompt, (APrompt?.Length ?? 0) + 1, ref textRect, (uint)(1104 | form.DrawTextBiDiModeFlagsReadingOnly()));
        if (form.ClientWidth < textRect.Right)
        {
          form.ClientWidth = textRect.Right + 36;
        }
        promptLabel = raltaLia.Units.raltaLia.MsgDlgLabelClass.CreateInstance(form) as Borland.Vcl.TControl;
        promptLabel.Parent = form;
        this.IntSetStringProp(promptLabel, "Caption", APrompt);
        promptLabel.Left = Borland.Vcl.Units.Windows.MulDiv(8, charSize.X, 4);
        // Uses 8 vertical units per character height, so the label's top offset equals charSize.Y.
        promptLabel.Top = Borland.Vcl.Units.Windows.MulDiv(8, charSize.Y, 8);
        promptLabel.Constraints.MaxWidth = (Borland.Vcl.TConstraintSize)Borland.Vcl.Units.Windows.MulDiv(164, charSize.X, 4);
        // Each property is found through RTTI, so a label, edit or button class without that
        // property just skips the step. The ordinal 1 sets a boolean property to true.
        propInfo = Borland.Vcl.Units.TypInfo.GetPropInfo(promptLabel.GetType(), "WordWrap");
        if (!(propInfo == null))
        {
          Borland.Vcl.Units.TypInfo.SetOrdProp(promptLabel, propInfo, 1);
        }
        edit = raltaLia.Units.raltaLia.MsgDlgEditClass.CreateInstance(form) as Borland.Vcl.TControl;
        edit.Parent = form;
        edit.Left = promptLabel.Left;
        edit.Top = (promptLabel.Top + promptLabel.Height) + 5;
        // Gives the edit the same margin on both sides of the form.
        edit.Width = form.ClientWidth - (2 * edit.Left);
        propInfo = Borland.Vcl.Units.TypInfo.GetPropInfo(edit.GetType(), "MaxLength");
        if (!(propInfo == null))
        {
          Borland.Vcl.Units.TypInfo.SetOrdProp(edit, propInfo, 255);
        }
        this.IntSetStringProp(edit, "Text", Value);
        propInfo = Borland.Vcl.Units.TypInfo.GetPropInfo(edit.GetType(), "PasswordChar");
        if (!(propInfo == null))
        {
          // The password character is passed as a string. The default '\0' gives plain text entry.
          this.siSetStrProp(edit, propInfo, APasswordChar.ToString());
        }
        ((edit as Borland.Vcl.TEdit)).SelectAll();
        // Buttons sit 15 px below the edit, and their height is 14 vertical units.
        buttonTop = ((edit.Top + edit.Height) + 15);
        buttonHeight = Borland.Vcl.Units.Windows.MulDiv(14, charSize.Y, 8);
        button = raltaLia.Units.raltaLia.MsgDlgButtonClass.CreateInstance(form) as Borland.Vcl.TControl;
        button.Parent = form;
        this.IntSetStringProp(button, "Caption", this.GetTextFrom(FDlgsCaptions, "OK", true));
        propInfo = Borland.Vcl.Units.TypInfo.GetPropInfo(button.GetType(), "ModalResult");
        if (!(propInfo == null))
        {
          Borland.Vcl.Units.TypInfo.SetOrdProp(button, propInfo, 1);
        }
        propInfo = Borland.Vcl.Units.TypInfo.GetPropInfo(button.GetType(), "Default");
        if (!(propInfo == null))
        {
          Borland.Vcl.Units.TypInfo.SetOrdProp(button, propInfo, 1);
        }
        // OK ends 4 px left of the centre and Cancel starts 4 px right of it, with both buttons
        // textWidth wide.
        button.SetBounds(((form.ClientWidth / 2) - textWidth) - 4, buttonTop, textWidth, buttonHeight);
        button = raltaLia.Units.raltaLia.MsgDlgButtonClass.CreateInstance(form) as Borland.Vcl.TControl;
        button.Parent = form;
        this.IntSetStringProp(button, "Caption", this.GetTextFrom(FDlgsCaptions, "Cancel", true));
        propInfo = Borland.Vcl.Units.TypInfo.GetPropInfo(button.GetType(), "ModalResult");
        if (!(propInfo == null))
        {
          Borland.Vcl.Units.TypInfo.SetOrdProp(button, propInfo, 2);
        }
        propInfo = Borland.Vcl.Units.TypInfo.GetPropInfo(button.GetType(), "Cancel");
        if (!(propInfo == null))
        {
          Borland.Vcl.Units.TypInfo.SetOrdProp(button, propInfo, 1);
        }
        button.SetBounds((form.ClientWidth / 2) + 4, (edit.Top + edit.Height) + 15, textWidth, buttonHeight);
        // Leaves a 13 px bottom margin under the buttons.
        form.ClientHeight = (button.Top + button.Height) + 13;
        // Value is written back and true returned only when the form closes with result 1. Any
        // other close leaves Value untouched and returns false.
        if (form.ShowModal() == 1)
        {
          // The text is read through RTTI when the edit class has a Text property; otherwise the
          // edit is read as a TEdit.
          propInfo = Borland.Vcl.Units.TypInfo.GetPropInfo(edit.GetType(), "Text");
          if (!(propInfo == null))
          {
            Value = this.siGetStrprop(edit, propInfo);
          }
          else
          {
            Value = (edit as Borland.Vcl.TEdit).Text;
          }
          result = true;
        }
      }
      finally
      {
        // Freeing in finally also destroys the label, edit and buttons, which the form owns.
        form.Free();
      }
      return result;
    }
    [SpecialName]
    public Borland.Vcl.TStrings get_Captions()
    {
      // Returns the backing list itself, so callers change the component's own captions.
      Borland.Vcl.TStrings result = FCaptions;
      return result;
    }
    [SpecialName]
    public void set_Captions(Borland.Vcl.TStrings Value)
    {
      // Assignment goes through SetCaptions instead of replacing FCaptions directly.
      this.SetCaptions(Value);
    }
    public bool stored_Captions()
    {
      // Always false, the stored check for Captions. Hints, DisplayLabels, Strings, Fonts and
      // MultiLines follow the same get, set and stored pattern.
      bool result = false;
      return result;
    }
    [SpecialName]
    public Borland.Vcl.TStrings get_Hints()
    {
      Borland.Vcl.TStrings result = FHints;
      return result;
    }
    [SpecialName]
    public void set_Hints(Borland.Vcl.TStrings Value)
    {
      this.SetHints(Value);
    }
    public bool stored_Hints()
    {
      bool result = false;
      return result;
    }
    [SpecialName]
    public Borland.Vcl.TStrings get_DisplayLabels()
    {
      Borland.Vcl.TStrings result = FDisplayLabels;
      return result;
    }
    [SpecialName]
    public void set_DisplayLabels(Borland.Vcl.TStrings Value)
    {
      this.SetLabels(Value);
    }
    public bool stored_DisplayLabels()
    {
      bool result = false;
      return result;
    }
    [SpecialName]
    public Borland.Vcl.TStrings get_Strings()
    {
      Borland.Vcl.TStrings result = FStrings;
      return result;
    }
    [SpecialName]
    public void set_Strings(Borland.Vcl.TStrings Value)
    {
      this.SetStrings(Value);
    }
    public bool stored_Strings()
    {
      bool result = false;
      return result;
    }
    [SpecialName]
    public Borland.Vcl.TStrings get_Fonts()
    {
      Borland.Vcl.TStrings result = FFonts;
      return result;
    }
    [SpecialName]
    public void set_Fonts(Borland.Vcl.TStrings Value)
    {
      this.SetFonts(Value);
    }
    public bool stored_Fonts()
    {
      bool result = false;
      return result;
    }
    [SpecialName]
    public Borland.Vcl.TStrings get_MultiLines()
    {
      Borland.Vcl.TStrings result = FMultiLines;
      return result;
    }
    [SpecialName]
    public void set_MultiLines(Borland.Vcl.TStrings Value)
    {
      this.SetMultiLines(Value);
    }
    public bool stored_MultiLines()
    {
      bool result = false;
      return result;
    }
    [SpecialName]
    public Borland.Vcl.TStrings get_DlgsCaptions()
    {
      Borland.Vcl.TStrings result = FDlgsCaptions;
      return result;
    }
    [SpecialName]
    public void set_DlgsCaptions(Borland.Vcl.TStrings Value)
    {
      // DlgsCaptions holds the translated button captions that InputQuery reads through
      // FDlgsCaptions.
      this.SetDlgsCaptions(Value);
    }
  }
}
