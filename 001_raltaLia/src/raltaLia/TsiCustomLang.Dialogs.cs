/*
 * Builds localized VCL dialogs for the component and exposes its string-list properties: message
 * boxes with an icon, a wrapped message and a centred button row, and a one-line text input box.
 * CreateMessageDialog builds and sizes a message form but does not show it. MessageDlg,
 * MessageDlgPos, ShowMessage, ShowMessageFmt and ShowMessagePos all pass through to
 * MessageDlgPosHelp, which shows that form modally and then releases it. InputBox wraps
 * InputQuery, which builds, shows and frees its own form. Dialog titles and the input box button
 * texts are looked up in FDlgsCaptions, the list behind DlgsCaptions.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;


namespace raltaLia
{
    [TUnitNameAttribute("raltaLia")]
    public partial class TsiCustomLang : System.ComponentModel.Component, System.IDisposable
    {
        /// <summary>
        /// Creates the message form, sizes it from the text and from the buttons requested in
        /// Buttons, and returns it unshown; the caller must show and release it, as
        /// MessageDlgPosHelp does. DefaultBtn and CancelBtn replace the automatic default and
        /// cancel choices only when they differ from mbOK and mbCancel respectively.
        /// </summary>
        public Borland.Vcl.TForm CreateMessageDialog([In] string Msg, Borland.Vcl.TMsgDlgType DlgType, Borland.Vcl.TMsgDlgButtons Buttons, [In] [DefaultParameterValue(Borland.Vcl.TMsgDlgBtn.mbOK)] Borland.Vcl.TMsgDlgBtn DefaultBtn, [In] [DefaultParameterValue(Borland.Vcl.TMsgDlgBtn.mbCancel)] Borland.Vcl.TMsgDlgBtn CancelBtn)
{
  Borland.Vcl.TMsgDlgBtn mb = new Borland.Vcl.TMsgDlgBtn();
  // The form's class comes from MsgDlgFormClass and Application owns it; properties that the class
  // may not publish are set further down through RTTI lookups that do nothing when the property is
  // absent.
  Borland.Vcl.TForm LResult = raltaLia.Units.raltaLia.MsgDlgFormClass.Create(Borland.Vcl.Units.Forms.Application) as Borland.Vcl.TForm;
  LResult.BiDiMode = Borland.Vcl.Units.Forms.Application.BiDiMode;
  LResult.BorderStyle = Borland.Vcl.TFormBorderStyle.bsDialog;
  // The charset comes from the form that owns this component, or else from the form that owns
  // FFontsInfoHolder; when neither exists, the dialog keeps its own font charset.
  if (Borland.Vcl.TComponentHelper.get_Owner(this) is Borland.Vcl.TCustomForm)
    LResult.Font.Charset = (Borland.Vcl.TComponentHelper.get_Owner(this) as Borland.Vcl.TCustomForm).Font.Charset;
  else
  if (FFontsInfoHolder != null && Borland.Vcl.TComponentHelper.get_Owner(FFontsInfoHolder) is Borland.Vcl.TCustomForm)
    LResult.Font.Charset = (Borland.Vcl.TComponentHelper.get_Owner(FFontsInfoHolder) as Borland.Vcl.TCustomForm).Font.Charset;
  // The canvas must carry the dialog font before any measurement, because the average character
  // size and every DrawText calculation below use this canvas.
  LResult.Canvas.Font = LResult.Font;
  // poDesigned keeps the Left and Top computed further down rather than letting the form position
  // itself.
  LResult.Position = Borland.Vcl.TPosition.poDesigned;
  // The holder supplies the OnClick handler attached to a Help button at the end.
  TMessageForm MessageFormHolder = new TMessageForm(LResult);
  MessageFormHolder.MessageForm = LResult;
 // KeyPreview is set to true only if the form class publishes it.
 System.Reflection.MemberInfo piKeyPreview = Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Vcl.TControl.ClassInfo(Borland.Delphi.Units.System.GetClassReference(LResult) as Borland.Vcl.TControl.TControlClass), "KeyPreview");
  if (piKeyPreview != null)
    Borland.Vcl.Units.TypInfo.SetOrdProp(LResult, piKeyPreview, 1);
  // Layout uses dialog units derived from the average character size: horizontal values scale by
  // ts.X/4 and vertical values by ts.Y/8. With ts = (6, 13), MulDiv rounds to give HorzMargin 12,
  // VertMargin 13, HorzSpacing 15, VertSpacing 16 and ButtonWidth 75.
  Borland.Vcl.TPoint ts = raltaLia.Units.raltaLia.SiGetAveCharSize(LResult.Canvas);
  int HorzMargin = Borland.Vcl.Units.Windows.MulDiv(8, ts.X, 4);
  int VertMargin = Borland.Vcl.Units.Windows.MulDiv(8, ts.Y, 8);
  int HorzSpacing = Borland.Vcl.Units.Windows.MulDiv(10, ts.X, 4);
  int VertSpacing = Borland.Vcl.Units.Windows.MulDiv(10, ts.Y, 8);
  int ButtonWidth = Borland.Vcl.Units.Windows.MulDiv(50, ts.X, 4);
  int ButtonHeight = 0;
  // Widens ButtonWidth to the widest requested caption plus 8 pixels, so a 90-pixel caption makes
  // every button 98 wide. ButtonHeight holds the last measured width, and the comparison runs for
  // every ordinal, including ones not requested.
  for (mb =  Borland.Vcl.TMsgDlgBtn.mbYes; mb <=Borland.Vcl.TMsgDlgBtn.mbHelp; mb++)
    {
      // Buttons is a bit set with one bit per TMsgDlgBtn ordinal. The shift binds tighter than the
      // &, so this tests bit mb.
      if (((int)Buttons & 0x1 << (int) mb) != 0)
      {
        string Caption = GetDlgButtonCaption(mb);
        Borland.Vcl.TRect LRect = Borland.Vcl.Units.Types.Rect(0, 0, 0, 0);

        Borland.Vcl.Units.Windows.DrawText(LResult.Canvas.Handle, Caption, -1, ref LRect, (uint)(Borland.Vcl.Units.Windows.DT_CALCRECT | Borland.Vcl.Units.Windows.DT_SINGLELINE | LResult.DrawTextBiDiModeFlagsReadingOnly()));

        ButtonHeight = LRect.Right - LRect.Left + 8;
      }
      if (ButtonHeight > ButtonWidth)
        ButtonWidth = ButtonHeight;
    }
  ButtonHeight = ButtonWidth ;
  // ButtonSpacing is the button height passed to SetBounds below, and IconTextWidth is the gap
  // between adjacent buttons.
  int ButtonSpacing = Borland.Vcl.Units.Windows.MulDiv(14, ts.Y, 8);
  int IconTextWidth = Borland.Vcl.Units.Windows.MulDiv(4, ts.X, 4);

  Borland.Vcl.TRect TextRect = new Borland.Vcl.TRect();
  // The message is measured with its width capped at half the screen. DT_CALCRECT with
  // DT_WORDBREAK only computes the wrapped size, so TextRect.Right and Bottom become the text
  // width and height.
  Borland.Vcl.Units.Windows.SetRect(out TextRect, 0, 0, Borland.Vcl.Units.Forms.Screen.Width / 2, 0);
  Borland.Vcl.Units.Windows.DrawText(LResult.Canvas.Handle, Msg, (Msg == null ? 0 : Msg.Length) + 1, ref TextRect, (uint)(Borland.Vcl.Units.Windows.DT_EXPANDTABS | Borland.Vcl.Units.Windows.DT_CALCRECT | Borland.Vcl.Units.Windows.DT_WORDBREAK | LResult.DrawTextBiDiModeFlagsReadingOnly()));

  // A nonzero icon ID reserves a 32-pixel icon column plus HorzSpacing beside the text and forces
  // the text block to at least 32 pixels high.
  int IconID = raltaLia.Units.raltaLia.IconIDs[ (int) DlgType];
  int TextWidth = TextRect.Right;
  int TextHeight = TextRect.Bottom;
  if (IconID != 0)
    {
      TextWidth = TextWidth + 32 + HorzSpacing;
      if (TextHeight < 32)
        TextHeight = 32;
    }
  int ButtonCount = 0;
  for (mb =  Borland.Vcl.TMsgDlgBtn.mbYes; mb <=Borland.Vcl.TMsgDlgBtn.mbHelp; mb++)
  {
    if (((int)Buttons & 0x1 << (int) mb) != 0)
      ButtonCount++;
  }
  // With no buttons the group width stays 0; three buttons of 75 with a gap of 6 give 3*75 + 2*6 =
  // 237.
  int ButtonGroupWidth = 0;
  if (ButtonCount != 0)
    ButtonGroupWidth = ButtonWidth * ButtonCount + IconTextWidth * (ButtonCount -1);
  // The width fits the wider of text block and button row plus a margin on each side; the height
  // stacks margin, text, VertSpacing, button height and margin.
  LResult.ClientWidth = raltaLia.Units.raltaLia.Max(TextWidth, ButtonGroupWidth) + (HorzMargin << 1);
  LResult.ClientHeight = TextHeight + ButtonSpacing + VertSpacing + (VertMargin << 1);
  // Uses the active form's monitor; with no active form, the primary monitor, or monitor 0 if none
  // reports Primary.
  Borland.Vcl.TCustomForm AForm = Borland.Vcl.Units.Forms.Screen.ActiveCustomForm;
  Borland.Vcl.TMonitor M;
  if (AForm != null)
    M = AForm.Monitor;
  else
  {
    M = Borland.Vcl.Units.Forms.Screen.get_Monitors(0);
    for (int i = 0; i < Borland.Vcl.Units.Forms.Screen.MonitorCount; i++)
    {
      if (Borland.Vcl.Units.Forms.Screen.get_Monitors(i).Primary)
      {
        M = Borland.Vcl.Units.Forms.Screen.get_Monitors(i);
        break;
      }
    }
  }
  // The position uses only the monitor's Width and Height, halved, minus half the form size;
  // MessageDlgPosHelp may override it.
  LResult.Left = M.Width / 2 - LResult.Width / 2;
  LResult.Top = M.Height / 2 - LResult.Height / 2;
  // Titles come from FDlgsCaptions under fixed keys, while mtCustom uses the application title.
  if (DlgType != Borland.Vcl.TMsgDlgType.mtCustom)
  {
    switch (DlgType)
    {
      case Borland.Vcl.TMsgDlgType.mtWarning:
        IntSetStringProp(LResult, "Caption", GetTextFrom(FDlgsCaptions, "Warning", true));
        break;
      case Borland.Vcl.TMsgDlgType.mtError:
        IntSetStringProp(LResult, "Caption", GetTextFrom(FDlgsCaptions, "Error", true));
        break;
      case Borland.Vcl.TMsgDlgType.mtConfirmation:
        IntSetStringProp(LResult, "Caption", GetTextFrom(FDlgsCaptions, "Confirm", true));
        break;
      case Borland.Vcl.TMsgDlgType.mtInformation:
        IntSetStringProp(LResult, "Caption", GetTextFrom(FDlgsCaptions, "Information", true));
        break;
    }
  }
  else
    IntSetStringProp(LResult, "Caption", Borland.Vcl.Units.Forms.Application.Title);
  if (IconID != 0)
    {
      // The icon is placed at the top-left margins, sized by the system icon metrics, and mirrored
      // to the right edge under right-to-left layout.
      Borland.Vcl.TImage Image = new Borland.Vcl.TImage(LResult);
      Image.Name = "Image";
      Image.Parent = LResult;
      Image.Picture.Icon.Handle = Borland.Vcl.Units.Windows.LoadIcon(0, IconID);
      Image.SetBounds(HorzMargin, VertMargin, Borland.Vcl.Units.Windows.GetSystemMetrics(11), Borland.Vcl.Units.Windows.GetSystemMetrics(12));
      if (Image.UseRightToLeftAlignment())
        Image.Left = LResult.ClientWidth - Image.Left - Image.Width;
    }
  // The message control's class comes from MsgDlgLabelClass; WordWrap, Transparent and Layout are
  // each set only if that class publishes them.
  Borland.Vcl.TControl MessageLabel = raltaLia.Units.raltaLia.MsgDlgLabelClass.Create(LResult) as Borland.Vcl.TControl;
  MessageLabel.Name = "Message";
  MessageLabel.Parent = LResult;
    {
  System.Reflection.MemberInfo pi_WordWrap = Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Vcl.TControl.ClassInfo(Borland.Delphi.Units.System.GetClassReference(MessageLabel) as Borland.Vcl.TControl.TControlClass), "WordWrap");
        if (pi_WordWrap != null)
        Borland.Vcl.Units.TypInfo.SetOrdProp(MessageLabel, pi_WordWrap, 1);
  System.Reflection.MemberInfo pi_Transparent = Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Vcl.TControl.ClassInfo(Borland.Delphi.Units.System.GetClassReference(MessageLabel) as Borland.Vcl.TControl.TControlClass), "Transparent");
        if (pi_Transparent != null)
        Borland.Vcl.Units.TypInfo.SetOrdProp(MessageLabel, pi_Transparent, 1);
  System.Reflection.MemberInfo pi_Layout = Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Vcl.TControl.ClassInfo(Borland.Delphi.Units.System.GetClassReference(MessageLabel) as Borland.Vcl.TControl.TControlClass), "Layout");
        if (pi_Layout != null)
        Borland.Vcl.Units.TypInfo.SetOrdProp(MessageLabel, pi_Layout, 1);
    }
  // Raises the label height to the icon minimum, so the text block and the icon share one height.
  if (TextRect.Bottom < TextHeight)
    TextRect.Bottom = TextHeight;
  IntSetStringProp(MessageLabel, "Caption", Msg);
  MessageLabel.BoundsRect = TextRect;
  // With an icon, TextWidth - TextRect.Right equals 32 + HorzSpacing, so the text starts after the
  // icon column: with HorzMargin 12 and HorzSpacing 15 it starts at 59. Without an icon it starts
  // at HorzMargin.
  int TextLeft = TextWidth - TextRect.Right + HorzMargin;
  MessageLabel.BiDiMode = LResult.BiDiMode;
  // Under right-to-left layout the offset is mirrored against the client width.
  if (MessageLabel.UseRightToLeftAlignment())
    TextLeft = LResult.ClientWidth - TextLeft - MessageLabel.Width;
  MessageLabel.SetBounds(TextLeft,VertMargin,TextRect.Right, TextRect.Bottom);
  // Automatic default is OK, else Yes, else Retry; automatic cancel is Cancel, else No, else OK.
  // If the chosen ordinal is not in Buttons, no button is created for it, so no control gets that
  // flag.
  Borland.Vcl.TMsgDlgBtn DefaultButton;
  if ((Buttons & Borland.Vcl.TMsgDlgButtons.mbOK) != 0)
    DefaultButton = Borland.Vcl.TMsgDlgBtn.mbOK;
  else
  if ((Buttons & Borland.Vcl.TMsgDlgButtons.mbYes) != 0)
    DefaultButton =  Borland.Vcl.TMsgDlgBtn.mbYes;
  else
    DefaultButton =  Borland.Vcl.TMsgDlgBtn.mbRetry;
  Borland.Vcl.TMsgDlgBtn CancelButton;
  if ((Buttons & Borland.Vcl.TMsgDlgButtons.mbCancel) != 0)
    CancelButton =  Borland.Vcl.TMsgDlgBtn.mbCancel;
  else
  if ((Buttons & Borland.Vcl.TMsgDlgButtons.mbNo) != 0)
    CancelButton =  Borland.Vcl.TMsgDlgBtn.mbNo;
  else
    CancelButton =  Borland.Vcl.TMsgDlgBtn.mbOK;
  // The parameter defaults also mean "automatic", so passing mbOK as DefaultBtn or mbCancel as
  // CancelBtn has the same effect as omitting them.
  if (DefaultBtn != Borland.Vcl.TMsgDlgBtn.mbOK)
    DefaultButton = DefaultBtn;
  if (CancelBtn != Borland.Vcl.TMsgDlgBtn.mbCancel)
    CancelButton = CancelBtn;
  // The row is centred by starting at half the width the group leaves free.
  int ButtonLeft = (LResult.ClientWidth - ButtonGroupWidth) / 2;

  for (mb =  Borland.Vcl.TMsgDlgBtn.mbYes; mb <=Borland.Vcl.TMsgDlgBtn.mbHelp; mb++)
  {
    if (((int)Buttons & 0x1 << (int) mb) != 0)
    {
        // Buttons are created in ordinal order. Each is named from DelphiButtonNames and, when the
        // class publishes ModalResult, gets the value from DelphiModalResults for its ordinal,
        // which becomes the dialog's result when clicked.
        Borland.Vcl.TControl NewButton = raltaLia.Units.raltaLia.MsgDlgButtonClass.Create(LResult) as Borland.Vcl.TControl;
        NewButton.Name = raltaLia.Units.raltaLia.DelphiButtonNames[ (int) mb];
        NewButton.Parent = LResult;
        string Caption = GetDlgButtonCaption(mb);
        IntSetStringProp(NewButton, "Caption", Caption);
    {
      System.Reflection.MemberInfo piModalResult = Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Vcl.TControl.ClassInfo(Borland.Delphi.Units.System.GetClassReference(NewButton) as Borland.Vcl.TControl.TControlClass), "ModalResult");
        if (piModalResult != null)
        Borland.Vcl.Units.TypInfo.SetOrdProp(NewButton, piModalResult, raltaLia.Units.raltaLia.DelphiModalResults[ (int) mb]);
      System.Reflection.MemberInfo piDefault = Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Vcl.TControl.ClassInfo(Borland.Delphi.Units.System.GetClassReference(NewButton) as Borland.Vcl.TControl.TControlClass), "Default");
        // The default button also gets the initial focus through ActiveControl.
        if (piDefault != null && mb == DefaultButton)
        {
          Borland.Vcl.Units.TypInfo.SetOrdProp(NewButton, piDefault, 1);
          LResult.ActiveControl = NewButton as Borland.Vcl.TWinControl;
        }
      System.Reflection.MemberInfo piCancel = Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Vcl.TControl.ClassInfo(Borland.Delphi.Units.System.GetClassReference(NewButton) as Borland.Vcl.TControl.TControlClass), "Cancel");
        if (piCancel != null && mb == CancelButton)
        Borland.Vcl.Units.TypInfo.SetOrdProp(NewButton, piCancel, 1);
    }
    // Every button sits one VertSpacing below the text block and is ButtonSpacing tall; the next
    // one starts ButtonWidth plus the gap further right.
    NewButton.SetBounds(ButtonLeft, VertMargin + TextHeight + VertSpacing, ButtonWidth, ButtonSpacing);
    ButtonLeft = ButtonLeft + ButtonWidth + IconTextWidth;
    // Only a Help button that is a TButton gets the help click handler.
    if (mb == Borland.Vcl.TMsgDlgBtn.mbHelp && NewButton is Borland.Vcl.TButton)
      (NewButton as Borland.Vcl.TButton).OnClick = new Borland.Vcl.TNotifyEvent(MessageFormHolder.HelpButtonClick);
    }
  }
  return LResult;
}

public int MessageDlg([In] string Msg, Borland.Vcl.TMsgDlgType DlgType, Borland.Vcl.TMsgDlgButtons Buttons, int HelpCtx, [In] [DefaultParameterValue(Borland.Vcl.TMsgDlgBtn.mbOK)] Borland.Vcl.TMsgDlgBtn DefaultBtn, [In] [DefaultParameterValue(Borland.Vcl.TMsgDlgBtn.mbCancel)] Borland.Vcl.TMsgDlgBtn CancelBtn)
{
  // X and Y of -1 keep the centred position, and the help file name is empty.
  int LResult = MessageDlgPosHelp(Msg, DlgType, Buttons, HelpCtx, -1, -1, "", DefaultBtn, CancelBtn);
  return LResult;
}

public int MessageDlgPos([In] string Msg, Borland.Vcl.TMsgDlgType DlgType, Borland.Vcl.TMsgDlgButtons Buttons, int HelpCtx, int X, int Y, [In] [DefaultParameterValue(Borland.Vcl.TMsgDlgBtn.mbOK)] Borland.Vcl.TMsgDlgBtn DefaultBtn, [In] [DefaultParameterValue(Borland.Vcl.TMsgDlgBtn.mbCancel)] Borland.Vcl.TMsgDlgBtn CancelBtn)
{
  int LResult = MessageDlgPosHelp(Msg, DlgType, Buttons, HelpCtx, X, Y, "", DefaultBtn, CancelBtn);
  return LResult;
}

public int MessageDlgPosHelp([In] string Msg, Borland.Vcl.TMsgDlgType DlgType, Borland.Vcl.TMsgDlgButtons Buttons, int HelpCtx, int X, int Y, [In] string HelpFileName, [In] [DefaultParameterValue(Borland.Vcl.TMsgDlgBtn.mbOK)] Borland.Vcl.TMsgDlgBtn DefaultBtn, [In] [DefaultParameterValue(Borland.Vcl.TMsgDlgBtn.mbCancel)] Borland.Vcl.TMsgDlgBtn CancelBtn)
{
  // The form is released in finally even if setup or ShowModal throws; the modal result is what
  // the caller receives.
  Borland.Vcl.TForm AForm = CreateMessageDialog(Msg, DlgType, Buttons, DefaultBtn, CancelBtn);
  try
  {
    AForm.HelpContext = HelpCtx;
    AForm.HelpFile = HelpFileName;
    // Negative coordinates keep the position computed by CreateMessageDialog, while 0 or more
    // overrides it.
    if (X >= 0)
      AForm.Left = X;
    if (Y >= 0)
      AForm.Top = Y;
    return AForm.ShowModal();
  }
  finally
  {
      AForm.Release();
  }
}

public void ShowMessage([In] string Msg)
{
  ShowMessagePos(Msg, -1, -1);
}

public void ShowMessageFmt([In] string Msg, params System.Object[] Params)
{
    // The argument array is cloned, and the copy is what goes to Format.
    Params = (object[]) Params.Clone();
  ShowMessage(Borland.Vcl.Units.SysUtils.Format(Msg, Params));
}

public void ShowMessagePos([In] string Msg, int X, int Y)
{
  // A plain message box: the custom type gives the application title as caption, with a single OK
  // button and help context 0.
  MessageDlgPos(Msg, Borland.Vcl.TMsgDlgType.mtCustom, (Borland.Vcl.TMsgDlgButtons)(0x1 << (int) Borland.Vcl.TMsgDlgBtn.mbOK), 0, X, Y,  Borland.Vcl.TMsgDlgBtn.mbOK,  Borland.Vcl.TMsgDlgBtn.mbCancel);
}

public string InputBox( [In] string ACaption,  [In] string APrompt,  [In] string ADefault,  [In] [DefaultParameterValue((char)0)] char APasswordChar)
{
  // InputQuery changes Value only when OK closes the dialog, so cancelling returns ADefault.
  string Value = ADefault;
  InputQuery(ACaption, APrompt, ref Value, APasswordChar);
  return Value ;
}

/// <summary>
/// Returns true and writes Value only when ShowModal returns mrOk; on any other close Value stays
/// as passed in. The form is freed in finally.
/// </summary>
public bool InputQuery( [In] string ACaption,  [In] string APrompt, ref string Value,  [In] [DefaultParameterValue((char)0)] char APasswordChar)
{
  bool LResult = false;
  Borland.Vcl.TForm dlgForm = raltaLia.Units.raltaLia.MsgDlgFormClass.Create(Borland.Vcl.Units.Forms.Application) as Borland.Vcl.TForm;
  try
  {
    dlgForm.Canvas.Font = dlgForm.Font;
    Borland.Vcl.TPoint ts = raltaLia.Units.raltaLia.SiGetAveCharSize(dlgForm.Canvas);
    dlgForm.BorderStyle = Borland.Vcl.TFormBorderStyle.bsDialog;
    IntSetStringProp(dlgForm, "Caption", ACaption);
    // This first width is later replaced by the width based on the buttons.
    dlgForm.ClientWidth = Borland.Vcl.Units.Windows.MulDiv(180, ts.X, 4);
    dlgForm.Position = Borland.Vcl.TPosition.poScreenCenter;
    int ButtonWidth = Borland.Vcl.Units.Windows.MulDiv(50, ts.X, 4);
    int ButtonHeight = 0;
    int ButtonTop;
    Borland.Vcl.TMsgDlgBtn mb = new Borland.Vcl.TMsgDlgBtn();
    for (mb =  Borland.Vcl.TMsgDlgBtn.mbYes; mb <= Borland.Vcl.TMsgDlgBtn.mbHelp; mb++)
    {
      string Caption;
      // The mask is fixed, so only the captions at ordinals 2 and 3 are measured. Each is looked
      // up in FDlgsCaptions with underscores turned into spaces, and is UTF-8 decoded when
      // FStoreAsUTF8 is set.
      Borland.Vcl.TMsgDlgButtons mbs = (Borland.Vcl.TMsgDlgButtons)(0x1 << 3 | 0x1 << 2);
      if (((int)mbs & 0x1 << (int) mb) != 0)
      {
        Caption = raltaLia.Units.raltaLia.DelphiButtonNames[ (int) mb];
        Caption = raltaLia.Units.raltaLia.ReplaceStr(Caption, "_", " ", true);
        Caption = GetTextFrom(FDlgsCaptions, Caption, true);
        if (FStoreAsUTF8)
          {
            Borland.Delphi.AnsiString d = new Borland.Delphi.AnsiString();
            d.Data = Borland.Delphi.Units.System.BytesOf(Caption);
            Caption = raltaLia.Units.raltaLia.siUTF8Decode(d);
          }
        Borland.Vcl.TRect LRect = Borland.Vcl.Units.Types.Rect(0, 0, 0, 0);
        Borland.Vcl.Units.Windows.DrawText(dlgForm.Canvas.Handle, Caption, -1, ref LRect, (uint)(Borland.Vcl.Units.Windows.DT_CALCRECT | Borland.Vcl.Units.Windows.DT_SINGLELINE | dlgForm.DrawTextBiDiModeFlagsReadingOnly()));
        ButtonHeight = LRect.Right - LRect.Left + 8;
      }
      if (ButtonHeight > ButtonWidth)    
        ButtonWidth = ButtonHeight;
    }
    ButtonHeight = ButtonWidth ;
    // The width fits two buttons plus 36 pixels, so a ButtonWidth of 75 gives 186.
    dlgForm.ClientWidth = ButtonHeight * 2 + 36;
    Borland.Vcl.TRect TextRect = new Borland.Vcl.TRect();
    Borland.Vcl.Units.Windows.SetRect(out TextRect, 0, 0, Borland.Vcl.Units.Forms.Screen.Width / 2, 0);
    Borland.Vcl.Units.Windows.DrawText(dlgForm.Canvas.Handle, APrompt, (APrompt == null ? 0 : APrompt.Length) + 1, ref TextRect, (uint)(Borland.Vcl.Units.Windows.DT_EXPANDTABS | Borland.Vcl.Units.Windows.DT_CALCRECT | Borland.Vcl.Units.Windows.DT_WORDBREAK | dlgForm.DrawTextBiDiModeFlagsReadingOnly()));
    // If the prompt plus both margins does not fit, the form grows to margins + text + 36; with
    // ts.X = 6 and a 300-pixel prompt that is 24 + 300 + 36 = 360.
    if (dlgForm.ClientWidth <= TextRect.Right + (2 *  Borland.Vcl.Units.Windows.MulDiv(8, ts.X, 4)))
      dlgForm.ClientWidth = 2 *  Borland.Vcl.Units.Windows.MulDiv(8, ts.X, 4) + TextRect.Right + 36;
    Borland.Vcl.TControl Prompt = raltaLia.Units.raltaLia.MsgDlgLabelClass.Create(dlgForm) as Borland.Vcl.TControl;
    Prompt.Parent = dlgForm;
    IntSetStringProp(Prompt, "Caption", APrompt);
    Prompt.Left =  Borland.Vcl.Units.Windows.MulDiv(8, ts.X, 4);
    Prompt.Top =  Borland.Vcl.Units.Windows.MulDiv(8, ts.Y, 8);
    // MaxWidth keeps the wrapped prompt inside the margins.
    Prompt.Constraints.MaxWidth = dlgForm.ClientWidth - 2 * Prompt.Left;
  {
    System.Reflection.MemberInfo piWordWrap = Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Vcl.TControl.ClassInfo(Borland.Delphi.Units.System.GetClassReference(Prompt) as Borland.Vcl.TControl.TControlClass), "WordWrap");
        if (piWordWrap != null)
        Borland.Vcl.Units.TypInfo.SetOrdProp(Prompt, piWordWrap, 1);
    }
    // The edit sits 5 pixels below the prompt and spans the client width minus both margins;
    // MaxLength is 255 when the class publishes it.
    Borland.Vcl.TControl Edit = raltaLia.Units.raltaLia.MsgDlgEditClass.Create(dlgForm) as Borland.Vcl.TControl;
    Edit.Parent = dlgForm;
    Edit.Left = Prompt.Left;
    Edit.Top = Prompt.Top + Prompt.Height + 5;
    Edit.Width = dlgForm.ClientWidth - 2 * Edit.Left;
  {
    System.Reflection.MemberInfo piMaxLength = Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Vcl.TControl.ClassInfo(Borland.Delphi.Units.System.GetClassReference(Edit) as Borland.Vcl.TControl.TControlClass), "MaxLength");
        if (piMaxLength != null)
        Borland.Vcl.Units.TypInfo.SetOrdProp(Edit, piMaxLength, 255);
        }
    IntSetStringProp(Edit, "Text", Value);
  {
    System.Reflection.MemberInfo piPasswordChar = Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Vcl.TControl.ClassInfo(Borland.Delphi.Units.System.GetClassReference(Edit) as Borland.Vcl.TControl.TControlClass), "PasswordChar");
        if (piPasswordChar != null)
        Borland.Vcl.Units.TypInfo.SetOrdProp(Edit, piPasswordChar, APasswordChar);
    }
  (Edit as Borland.Vcl.TEdit).SelectAll();
    // Both buttons use the widest caption width. OK sits 4 pixels left of centre and Cancel 4
    // pixels right of it, 15 pixels below the edit.
    int ButtonGroupWidth = ButtonHeight ;
    ButtonTop = Edit.Top + Edit.Height + 15;
    int ButtonSpacing =  Borland.Vcl.Units.Windows.MulDiv(14, ts.Y, 8);
    // The OK button gets modal result 1 and Default, so Enter closes the dialog with that result.
    Borland.Vcl.TControl btn = raltaLia.Units.raltaLia.MsgDlgButtonClass.Create(dlgForm) as Borland.Vcl.TControl;
    btn.Parent = dlgForm;
    IntSetStringProp(btn, "Caption", GetTextFrom(FDlgsCaptions, "OK", true));
    {
    System.Reflection.MemberInfo piModalResult = Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Vcl.TControl.ClassInfo(Borland.Delphi.Units.System.GetClassReference(btn) as Borland.Vcl.TControl.TControlClass), "ModalResult");
        if (piModalResult != null)
    Borland.Vcl.Units.TypInfo.SetOrdProp(btn, piModalResult, 1);
    System.Reflection.MemberInfo piDefault = Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Vcl.TControl.ClassInfo(Borland.Delphi.Units.System.GetClassReference(btn) as Borland.Vcl.TControl.TControlClass), "Default");
        if (piDefault != null)
    Borland.Vcl.Units.TypInfo.SetOrdProp(btn, piDefault, 1);
    }
    btn.SetBounds(dlgForm.ClientWidth / 2 - ButtonGroupWidth - 4, ButtonTop, ButtonGroupWidth, ButtonSpacing);
    // The Cancel button gets modal result 2 and Cancel, so Escape closes the dialog with that
    // result.
    btn =    raltaLia.Units.raltaLia.MsgDlgButtonClass.Create(dlgForm) as Borland.Vcl.TControl;
    btn.Parent = dlgForm;
    IntSetStringProp(btn, "Caption", GetTextFrom(FDlgsCaptions, "Cancel", true));
    {
    System.Reflection.MemberInfo piModalResult = Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Vcl.TControl.ClassInfo(Borland.Delphi.Units.System.GetClassReference(btn) as Borland.Vcl.TControl.TControlClass), "ModalResult");
        if (piModalResult != null)
    Borland.Vcl.Units.TypInfo.SetOrdProp(btn, piModalResult, 2);
    System.Reflection.MemberInfo piCancel = Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Vcl.TControl.ClassInfo(Borland.Delphi.Units.System.GetClassReference(btn) as Borland.Vcl.TControl.TControlClass), "Cancel");
        if (piCancel != null)
    Borland.Vcl.Units.TypInfo.SetOrdProp(btn, piCancel, 1);
    }
    btn.SetBounds(dlgForm.ClientWidth / 2 + 4, ButtonTop, ButtonGroupWidth, ButtonSpacing);
    // The form ends 13 pixels below the button row.
    dlgForm.ClientHeight = btn.Top + btn.Height + 13;
    if (dlgForm.ShowModal() == Borland.Vcl.Units.Controls.mrOk)
    {
    {
        // Text is read through RTTI when published, with FStoreAsUTF8 cleared only for the read
        // and set back after it; otherwise the control is read as a TEdit.
        System.Reflection.MemberInfo piText = Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Vcl.TControl.ClassInfo(Borland.Delphi.Units.System.GetClassReference(Edit) as Borland.Vcl.TControl.TControlClass), "Text");
        if (piText != null)
      {
            if (FStoreAsUTF8)
            {
                FStoreAsUTF8 = false;
                Value = siGetStrprop(Edit, piText);
                FStoreAsUTF8 = true;
            }
            else
            Value = siGetStrprop(Edit, piText);
        }
        else
        Value = (Edit as Borland.Vcl.TEdit).Text;
    }
        LResult = true;
    }
  }
  finally
  {
    dlgForm.Free();
  }
  return LResult;
}

        /// <summary>
        /// The getter returns the field itself; assignment goes through SetCaptions rather than
        /// replacing FCaptions directly.
        /// </summary>
        public Borland.Vcl.TStrings Captions
        {
            get
            {
      Borland.Vcl.TStrings LResult = FCaptions;
      return LResult;
            }

            set
            {
                SetCaptions(value);
            }
        }

  /// <summary>
  /// Always returns false, as does every stored_ method in this file.
  /// </summary>
  public bool stored_Captions()
  {
    bool LResult = false;
    return LResult;
  }

        /// <summary>
        /// Same pattern as Captions, backed by FHints and SetHints.
        /// </summary>
        public Borland.Vcl.TStrings Hints
        {
            get
            {
      Borland.Vcl.TStrings LResult = FHints;
      return LResult;
            }

            set
            {
                SetHints(value);
            }
        }

  public bool stored_Hints()
  {
    bool LResult = false;
    return LResult;
  }

        /// <summary>
        /// Same pattern, backed by FDisplayLabels and written through SetLabels.
        /// </summary>
        public Borland.Vcl.TStrings DisplayLabels
        {
            get
            {
      Borland.Vcl.TStrings LResult = FDisplayLabels;
      return LResult;
            }

            set
            {
                SetLabels(value);
            }
        }

  public bool stored_DisplayLabels()
  {
    bool LResult = false;
    return LResult;
  }

        /// <summary>
        /// Same pattern, backed by FStrings and SetStrings.
        /// </summary>
        public Borland.Vcl.TStrings Strings
        {
            get
            {
      Borland.Vcl.TStrings LResult = FStrings;
      return LResult;
            }

            set
            {
                SetStrings(value);
            }
        }

  public bool stored_Strings()
  {
    bool LResult = false;
    return LResult;
  }

        /// <summary>
        /// Same pattern, backed by FFonts and SetFonts.
        /// </summary>
        public Borland.Vcl.TStrings Fonts
        {
            get
            {
      Borland.Vcl.TStrings LResult = FFonts;
      return LResult;
            }

            set
            {
                SetFonts(value);
            }
        }

  public bool stored_Fonts()
  {
    bool LResult = false;
    return LResult;
  }

        /// <summary>
        /// Same pattern, backed by FMultiLines and SetMultiLines.
        /// </summary>
        public Borland.Vcl.TStrings MultiLines
        {
            get
            {
      Borland.Vcl.TStrings LResult = FMultiLines;
      return LResult;
            }

            set
            {
                SetMultiLines(value);
            }
        }

  public bool stored_MultiLines()
  {
    bool LResult = false;
    return LResult;
  }

        /// <summary>
        /// This is the list that the dialogs above search for titles and for the input box button
        /// texts.
        /// </summary>
        public Borland.Vcl.TStrings DlgsCaptions
        {
            get
            {
      Borland.Vcl.TStrings LResult = FDlgsCaptions;
      return LResult;
            }

            set
            {
                SetDlgsCaptions(value);
            }
        }

  public bool stored_DlgsCaptions()
  {
    bool LResult = false;
    return LResult;
  }

    }


}
