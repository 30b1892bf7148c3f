using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;

namespace siTransEditor 
{

	[TUnitName("siTransEditor")]
	public partial class TBaseLangForm : Borland.Vcl.TForm
	{
		internal void FormShow(object Sender)
		{
			lbxBaseClick(Sender);

		}

		internal void FormPaint(object Sender)
		{

		}

		/// <summary>
		/// Owner-draw handler for the base-language list. Languages found in the dictionary list
		/// are drawn in the normal window-text colour. Languages missing from it are drawn in a
		/// different system colour, which is how unavailable choices are greyed out. Selected rows
		/// look the same in both cases.
		/// </summary>
		internal void lbxBaseDrawItem(Borland.Vcl.TWinControl Control, int Index, Borland.Vcl.TRect Rect, Borland.Vcl.TOwnerDrawState State)
		{
			Borland.Vcl.TListBox LB = (Borland.Vcl.TListBox) Control;
			// The match goes through TStrings.IndexOf on the display text, so it depends on the
			// two lists using the same text for a language.
			if (lbxDictionary.Items.IndexOf(LB.Items.get_Strings(Index)) >= 0)
			{
				if ((int)(State & Borland.Vcl.TOwnerDrawState.odSelected) != 0)
				{
					LB.Canvas.Brush.Color = unchecked((Borland.Vcl.TColor) 0xFF00000D);
					LB.Canvas.Font.Color = unchecked((Borland.Vcl.TColor) 0xFF00000E);
				}
				else
				{
					LB.Canvas.Brush.Color = unchecked((Borland.Vcl.TColor) 0xFF000005);
					LB.Canvas.Font.Color = unchecked((Borland.Vcl.TColor) 0xFF000008);
				}
			}
			else
			{
				if ((int)(State & Borland.Vcl.TOwnerDrawState.odSelected) != 0)
				{
					LB.Canvas.Brush.Color = unchecked((Borland.Vcl.TColor) 0xFF00000D);
					LB.Canvas.Font.Color = unchecked((Borland.Vcl.TColor) 0xFF00000E);
				}
				else
				{
					LB.Canvas.Brush.Color = unchecked((Borland.Vcl.TColor) 0xFF000005);
					LB.Canvas.Font.Color = unchecked((Borland.Vcl.TColor) 0xFF000011);
				}
			}

			// The full row is filled before the text is drawn, so earlier drawing from a selection
			// change does not show through.
			LB.Canvas.FillRect(Rect);
			LB.Canvas.TextOut(Rect.Left + 4, Rect.Top + 1, LB.Items.get_Strings(Index));
		}

		/// <summary>
		/// OK is enabled only when the chosen language is also in the dictionary list, and it is
		/// disabled when nothing is selected. This keeps the dialog from being confirmed with a
		/// language that cannot be used.
		/// </summary>
		internal void lbxBaseClick(object Sender)
		{
			if (lbxBase.ItemIndex != -1) 
				btnOK.Enabled = lbxDictionary.Items.IndexOf(lbxBase.Items.get_Strings(lbxBase.ItemIndex)) >= 0;
			else 
				btnOK.Enabled = false;
		}

		internal void btnDictionaryClick(object Sender)
		{

		}

		/// <summary>
		/// Builds the base-language dialog in code. FDialog is assigned first because every caption
		/// reads its text from FDialog.siLangRT1.
		/// </summary>
		public TBaseLangForm(System.ComponentModel.Component AOwner) : this(AOwner, 0, (Borland.Vcl.FormCreateOptions) 0)
		{
			FDialog = AOwner as TsiTransEditFrm;
			BorderStyle = TFormBorderStyle.bsDialog;
			PixelsPerInch = 96;
			Caption = FDialog.siLangRT1.GetTextOrDefault("STR_34");
			ClientHeight = 220;
			ClientWidth = 344;
			OnShow = new TNotifyEvent(FormShow);
			OnPaint = new TNotifyEvent(FormPaint);
			Position = TPosition.poScreenCenter;

			lblBase = new Borland.Vcl.TLabel(this);
			lblDictionary = new Borland.Vcl.TLabel(this);
			lbxBase = new Borland.Vcl.TListBox(this);
			lbxDictionary = new Borland.Vcl.TListBox(this);
			btnCancel = new Borland.Vcl.TButton(this);
			btnOK = new Borland.Vcl.TButton(this);
			bvlDictionary = new Borland.Vcl.TBevel(this);
			btnDictionary = new Borland.Vcl.TSpeedButton(this);
			chkDontAsk = new Borland.Vcl.TCheckBox(this);

			Borland.Vcl.TLabel with_1 = lblBase;
			((Borland.Vcl.TControl) with_1).Parent = this;
			((Borland.Vcl.TControl) with_1).Left = 8;
			((Borland.Vcl.TControl) with_1).Top = 8;
			((Borland.Vcl.TControl) with_1).Width = 74;
			((Borland.Vcl.TControl) with_1).Height = 13;
			with_1.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_35");
			Borland.Vcl.TLabel with_2 = lblDictionary;
			((Borland.Vcl.TControl) with_2).Parent = this;
			((Borland.Vcl.TControl) with_2).Left = 168;
			((Borland.Vcl.TControl) with_2).Top = 8;
			((Borland.Vcl.TControl) with_2).Width = 151;
			((Borland.Vcl.TControl) with_2).Height = 13;
			with_2.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_36");
			Borland.Vcl.TListBox with_3 = lbxBase;
			((Borland.Vcl.TControl) with_3).Parent = this;
			((Borland.Vcl.TControl) with_3).Left = 8;
			((Borland.Vcl.TControl) with_3).Top = 25;
			((Borland.Vcl.TControl) with_3).Width = 156;
			((Borland.Vcl.TControl) with_3).Height = 130;
			// The list is owner-drawn at a fixed 16-pixel height, so lbxBaseDrawItem handles every
			// row. Its text offset of 1 pixel from the top assumes this height.
			with_3.Style = TListBoxStyle.lbOwnerDrawFixed;
			with_3.ItemHeight = 16;
			with_3.TabOrder = 0;
			with_3.OnClick = new TNotifyEvent(lbxBaseClick);
			with_3.OnDrawItem = new TDrawItemEvent(lbxBaseDrawItem);
			Borland.Vcl.TListBox with_4 = lbxDictionary;
			((Borland.Vcl.TControl) with_4).Parent = this;
			((Borland.Vcl.TControl) with_4).Left = 168;
			((Borland.Vcl.TControl) with_4).Top = 25;
			((Borland.Vcl.TControl) with_4).Width = 170;
			((Borland.Vcl.TControl) with_4).Height = 130;
			with_4.TabStop = false;
			with_4.Color = unchecked((Borland.Vcl.TColor) 0xFF00000F);
			// The dictionary list is sorted. Only membership tests are made against it, so its
			// order never affects the base list.
			with_4.Sorted = true;
			with_4.TabOrder = (Borland.Vcl.TTabOrder) 3;
			with_4.Anchors = ((Borland.Vcl.TAnchors) 7);
			Borland.Vcl.TButton with_5 = btnCancel;
			((Borland.Vcl.TControl) with_5).Parent = this;
			((Borland.Vcl.TControl) with_5).Left = 262;
			((Borland.Vcl.TControl) with_5).Top = 190;
			((Borland.Vcl.TControl) with_5).Width = 75;
			((Borland.Vcl.TControl) with_5).Height = 23;
			with_5.Cancel = true;
			with_5.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_11");
			with_5.TabOrder = (Borland.Vcl.TTabOrder) 3;
			with_5.ModalResult = Borland.Vcl.TModalResult.mrCancel;
			with_5.Anchors = ((Borland.Vcl.TAnchors) 6);
			Borland.Vcl.TButton with_6 = btnOK;
			((Borland.Vcl.TControl) with_6).Parent = this;
			((Borland.Vcl.TControl) with_6).Left = 180;
			((Borland.Vcl.TControl) with_6).Top = 190;
			((Borland.Vcl.TControl) with_6).Width = 75;
			((Borland.Vcl.TControl) with_6).Height = 23;
			with_6.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_38");
			with_6.Default = true;
			with_6.TabOrder = (Borland.Vcl.TTabOrder) 2;
			with_6.ModalResult = Borland.Vcl.TModalResult.mrOk;
			with_6.Anchors = ((Borland.Vcl.TAnchors) 6);
			Borland.Vcl.TBevel with_7 = bvlDictionary;
			((Borland.Vcl.TControl) with_7).Name = "bvlDictionary";
			((Borland.Vcl.TControl) with_7).Parent = this;
			((Borland.Vcl.TControl) with_7).Left = 8;
			((Borland.Vcl.TControl) with_7).Top = 160;
			((Borland.Vcl.TControl) with_7).Width = 330;
			((Borland.Vcl.TControl) with_7).Height = 22;
			with_7.Anchors = ((Borland.Vcl.TAnchors) 7);
			Borland.Vcl.TSpeedButton with_8 = btnDictionary;
			((Borland.Vcl.TControl) with_8).Name = "btnDictionary";
			((Borland.Vcl.TControl) with_8).Parent = this;
			((Borland.Vcl.TControl) with_8).Left = 316;
			((Borland.Vcl.TControl) with_8).Top = 161;
			((Borland.Vcl.TControl) with_8).Width = 21;
			((Borland.Vcl.TControl) with_8).Height = 20;
			with_8.Caption = "...";
			with_8.Anchors = ((Borland.Vcl.TAnchors) 6);
			with_8.OnClick = new TNotifyEvent(btnDictionaryClick);
			Borland.Vcl.TCheckBox with_9 = chkDontAsk;
			((Borland.Vcl.TControl) with_9).Name = "chkDontAsk";
			((Borland.Vcl.TControl) with_9).Parent = this;
			((Borland.Vcl.TControl) with_9).Left = 8;
			((Borland.Vcl.TControl) with_9).Top = 192;
			((Borland.Vcl.TControl) with_9).Width = 168;
			((Borland.Vcl.TControl) with_9).Height = 23;
			with_9.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_39");
			with_9.TabOrder = (Borland.Vcl.TTabOrder) 1;
			with_9.Anchors = ((Borland.Vcl.TAnchors) 7);
			// The width set above is replaced here. The client area is sized to end 12 pixels past
			// the right edge of the dictionary label: 168 + 151 + 12 = 331.
			ClientWidth = ((Borland.Vcl.TControl) lblDictionary).Left + ((Borland.Vcl.TControl) lblDictionary).Width + 12;
		}

		static TBaseLangForm()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siTransEditor.Units.siTransEditor).TypeHandle);
		}

		[TIdentifier("CreateNew")]
		public TBaseLangForm(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [In, DefaultParameterValue((Borland.Vcl.FormCreateOptions) 0)] Borland.Vcl.FormCreateOptions Options) : base(AOwner, Dummy, Options)
		{
		}

		[ComVisible(false), CLSCompliant(false)]
		public partial class BaseLangFormClassFactory : Borland.Vcl.TForm.FormBase
		{
			public static BaseLangFormClassFactory Instance;
			public BaseLangFormClassFactory() 
			{
				FInstanceTypeHandle = typeof(TBaseLangForm).TypeHandle;
				FClassParent = Borland.Vcl.TForm.FormBase.Metadata;
			}

			static BaseLangFormClassFactory()
			{
				Instance = new TBaseLangForm.BaseLangFormClassFactory();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBaseLangForm).TypeHandle);
			}

			public override object Create(System.ComponentModel.Component AOwner)
			{
				object O = new TBaseLangForm(AOwner);
				return O;
			}

			public override object CreateNew(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [In, DefaultParameterValue((Borland.Vcl.FormCreateOptions) 0)] Borland.Vcl.FormCreateOptions Options)
			{
				object O = new TBaseLangForm(AOwner, Dummy, Options);
				return O;
			}

		}

	}

}
