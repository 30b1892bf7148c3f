/*
 * Dialog form for per-language settings: a list of languages, each carrying a TLanguageInfo
 * object, with controls for name, font, charset and flag image. FormCreate fills the font and
 * charset lists and loads the flag strip into ilFlags. cbFlags is owner-drawn, with two leading
 * text entries followed by one entry per flag image. Clicking a language first writes the controls
 * back into the previously shown entry (LastIndex) and then loads the new one, and OK repeats the
 * write-back so the last edits are kept.
 */
namespace _siComboPropEd
{
    using Borland.Delphi;
    using System;
	using System.ComponentModel;
    using Borland.Vcl;
    using System.Runtime.InteropServices;
    using Forms = Borland.Vcl.Units.Forms;
    using Graphics = Borland.Vcl.Units.Graphics;
    using SysUtils = Borland.Vcl.Units.SysUtils;

	[TUnitName("_siComboPropEd")]
    public class TfrmSiLangComboEditor : TForm
    {
        public TLabel Label1;
        public TListBox lbLanguages;
        public TGroupBox GroupBox1;
        public TLabel Label2;
        public TEdit edLangName;
        public TLabel Label3;
        public TComboBox cbLangFont;
        public TLabel Label4;
        public TComboBox cbLangCharset;
        public TLabel Label5;
        public TComboBox cbFlags;
        public TPanel pnImage;
        public TImage imgLangImage;
        public TLabel Label6;
        public TButton btOK;
        public TButton btCancel;
        public TImageList ilFlags;
        public TOpenPictureDialog opdCustomFlag;
        internal siLangCombo.TsiLangCombo FCombo;
        /// <summary>
        /// Objects owned by the form; FormDestroy frees each one and then the list itself.
        /// </summary>
        internal TList FLangsInfo;
            /// <summary>
            /// Index in lbLanguages of the entry whose values the edit controls currently hold; -1
            /// means there is nothing to write back.
            /// </summary>
            internal int LastIndex;
            
            public void FormCreate(Object Sender)
            {
              int i = 0;
                FLangsInfo = new TList();
                // Font and charset texts are later matched by exact string against these items
                // when a language is loaded.
                this.cbLangFont.Items.Assign(Forms.Screen.Fonts);
                Borland.Vcl.Units.Graphics.GetCharsetValues(new TGetStrProc(this.AddCharacterSet));
                this.ilFlags.Clear();

                TBitmap img = new TBitmap();
                try
                {
                    img.LoadFromResourceName(Borland.Vcl.Units.WinUtils.HInstance(), "SICOMBOFLAGS");

					// The resource bitmap is one strip; AddMasked splits it into images of the
					// list's size and treats fuchsia as transparent.
					this.ilFlags.AddMasked(img, TColor.clFuchsia);
                }
                finally
                {
                    img.Free();
                }
                // Entries are appended after whatever items cbFlags already holds; drawing and
                // selection map item N to image N-2, which lines up only if exactly two entries
                // precede them.
                for (i = 0; i <= this.ilFlags.Count - 1; i++)
                {
                    this.cbFlags.Items.Add(SysUtils.IntToStr(i));
                }
            }

            /// <summary>
            /// Items 0 and 1 are drawn as text, with a line under item 1 separating them from the
            /// flags; later items draw image Index-2, in focus style when selected or focused.
            /// </summary>
            public void cbFlagsDrawItem(TWinControl Control, Int32 Index, TRect Rect, TOwnerDrawState State)
            {
                TCanvas cv = (Control as TComboBox).Canvas;
                cv.FillRect(Rect);
                if (Index < 2)
                {
                  if ((Convert.ToInt32(TOwnerDrawState.odSelected | TOwnerDrawState.odFocused) & ((Int32)State)) != 0)
                  {
                      cv.Font.Color = TColor.clHighlightText;
                  }
                  else
                  {
                      cv.Font.Color = TColor.clWindowText;
                  }
                  cv.TextOut(Rect.Left + 2, Rect.Top + 1, ((Control as TComboBox)).Items[Index]);
                  if (Index == 1)
                  {
                      cv.Pen.Color = TColor.clWindowText;
                      cv.Pen.Style = TPenStyle.psSolid;
                      cv.MoveTo(Rect.Left + 1, Rect.Bottom - 1);
                      cv.LineTo(Rect.Right - 1, Rect.Bottom - 1);
                  }
                }
                else
                {
                  if ((Convert.ToInt32(TOwnerDrawState.odSelected | TOwnerDrawState.odFocused) & ((Int32)State)) != 0)
                  {
                    ilFlags.DrawingStyle = TDrawingStyle.dsFocus;
                  }
                  else
                  {
                    ilFlags.DrawingStyle = TDrawingStyle.dsNormal;
                  }
                  ilFlags.Draw((Control as TComboBox).Canvas, 
          					Rect.Left + 4, 
                      Rect.Top + 1, Index - 2, true);
                }
            }
            public void cbFlagsChange(Object Sender)
            {
                // Entry 0 loads a custom flag from a file, entry 1 clears the image, and any later
                // entry copies flag image ItemIndex-2; for example, item 5 gives image 3.
                if (this.cbFlags.ItemIndex == 0)
                {
                    if (this.opdCustomFlag.Execute())
                    {
                        this.imgLangImage.Picture.Bitmap.LoadFromFile(this.opdCustomFlag.FileName);
                        this.pnImage.Caption = "";
                    }
                }
                else if (this.cbFlags.ItemIndex == 1)
                {
                    this.pnImage.Caption = "(No image)";
                    this.imgLangImage.Picture.Bitmap = null;
                }
                else if (this.cbFlags.ItemIndex > 1)
                {
                    this.pnImage.Caption = "(No image)";
                    this.imgLangImage.Picture.Bitmap = null;
                    this.ilFlags.DrawingStyle = TDrawingStyle.dsNormal;
                    this.ilFlags.GetBitmap(this.cbFlags.ItemIndex - 2, this.imgLangImage.Picture.Bitmap);
                    this.pnImage.Caption = "";
                }
                // Resetting the selection makes the combo act as a command list: picking the same
                // entry again fires the change again, and the picture panel, not the combo, shows
                // the current flag.
                this.cbFlags.ItemIndex = -1;
            }
            public void FormDestroy(Object Sender)
            {
                // Always frees and deletes index 0, so the loop shrinks the list until it is
                // empty.
                while (this.FLangsInfo.Count > 0)
                {
                    TObjectHelper.Free(FLangsInfo[0]);
                    this.FLangsInfo.Delete(0);
                }
                this.FLangsInfo.Free();
            }
        public void lbLanguagesClick(object Sender)
        {
            siLangCombo.TLanguageInfo li, li2;
            int cs = default;
            // Stores the controls into the previously shown language before loading the new one,
            // so switching entries keeps the edits.
            if (LastIndex > -1)
            {
                li2 = this.lbLanguages.Items.get_Objects(LastIndex) as siLangCombo.TLanguageInfo;
                li2.LanguageName = this.edLangName.Text;
                li2.FontName = this.cbLangFont.Text;
                // A charset name that IdentToCharset does not recognise is stored as charset value
                // 1.
                if (Graphics.IdentToCharset(this.cbLangCharset.Text, ref cs))
                {
                    li2.FontCharset = (TFontCharset)(byte)cs;
                }
                else
                {
                    li2.FontCharset = (TFontCharset)1;
                }
                // Width 0 marks "no flag"; it is overwritten only when the picture holds a bitmap,
                // and the load side tests Width > 0.
                li2.FlagImage.Width = 0;
                if (imgLangImage.Picture.Bitmap != null)
                {
                    li2.FlagImage.Assign(this.imgLangImage.Picture.Bitmap);
                }
            }
            string s = default;
            if (lbLanguages.ItemIndex != -1)
            {
                LastIndex = lbLanguages.ItemIndex;
                li = this.lbLanguages.Items.get_Objects(this.lbLanguages.ItemIndex) as siLangCombo.TLanguageInfo;
                this.edLangName.Text = li.LanguageName;
                // IndexOf gives -1 when the stored font or charset name is not in the list, which
                // leaves that combo with no selection.
                this.cbLangFont.ItemIndex = this.cbLangFont.Items.IndexOf(li.FontName);
                // A charset value without an identifier is shown as DEFAULT_CHARSET.
                if (!Graphics.CharsetToIdent((Int32)(li.FontCharset), ref s))
                {
                    s = "DEFAULT_CHARSET";
                }
                this.cbLangCharset.ItemIndex = this.cbLangCharset.Items.IndexOf(s);
                if (li.FlagImage.Width > 0)
                {
                    imgLangImage.Picture.Bitmap.Assign(li.FlagImage);
                    pnImage.Caption = "";
                }
                else
                {
                    imgLangImage.Picture.Bitmap = null;
                    pnImage.Caption = "(No image)";
                }
            }
        }
        public void btOKClick(object Sender)
        {
            // Reuses the click handler so the current controls are stored into the selected entry
            // before the dialog closes.
            this.lbLanguagesClick(Sender);
        }
        public void cbFlagsMeasureItem(TWinControl Control, Int32 Index, ref Int32 Height)
        {
            try
            {
                {
                    TCustomCombo tempVar = this.cbFlags;
                    // Item height is one line of text plus 4 pixels; for example, a text height of
                    // 13 gives 17. Any exception is caught and ignored, leaving Height as passed
                    // in.
                    Height = tempVar.Canvas.TextHeight("H") + 4;
                }
            }
            catch (Exception E)
            {
                _ = E;
            }
        }
        internal void AddCharacterSet([In] string S)
        {
            // Callback for GetCharsetValues, which passes each charset identifier name in turn.
            this.cbLangCharset.Items.Add(S);
        }
        public TfrmSiLangComboEditor(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
        }

        [TIdentifier("CreateNew")]
        public TfrmSiLangComboEditor(System.ComponentModel.Component AOwner, [Optional, DefaultParameterValue(0)] Int32 Dummy, 
            [In, DefaultParameterValue(default(FormCreateOptions))] FormCreateOptions CreateNew)
            : base(AOwner, Dummy, CreateNew)
        {
        }
    }
}
