/*
 * Builds in code a dialog with two lists side by side, a row under them holding a bevel and a
 * small button, a checkbox, and OK and Cancel buttons. The owner must be a TsiTransEditFrm,
 * because its siLangRT1 supplies every caption. Rows of the left list are drawn by hand and looked
 * up by text in the right list. OK is enabled only while the selected left item also appears on
 * the right. FormShow runs the same check as a click, so OK starts in the right state.
 */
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
			// Sets OK's state before any click. Without it, OK would keep whatever Enabled value
			// it already has, even with nothing selected.
			lbxBaseClick(Sender);

		}

		internal void FormPaint(object Sender)
		{

		}

		internal void lbxBaseDrawItem(Borland.Vcl.TWinControl Control, int Index, Borland.Vcl.TRect Rect, Borland.Vcl.TOwnerDrawState State)
		{
			// Called for each row of lbxBase, which is owner-drawn, so this method must paint both
			// the background and the text itself.
			Borland.Vcl.TListBox LB = (Borland.Vcl.TListBox) Control;
			// Selected rows get the same colors whether or not their text is in lbxDictionary.
			// Only unselected rows differ, and only by font color.
			if (lbxDictionary.Items.IndexOf(LB.Items.get_Strings(Index)) >= 0)
			{
				if ((State & Borland.Vcl.TOwnerDrawState.odSelected) != 0)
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
				if ((State & Borland.Vcl.TOwnerDrawState.odSelected) != 0)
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

			// Fills the row first so that earlier pixels are covered. The text is then drawn 4
			// pixels in and 1 pixel down inside the 16-pixel row.
			LB.Canvas.FillRect(Rect);
			LB.Canvas.TextOut(Rect.Left + 4, Rect.Top + 1, LB.Items.get_Strings(Index));
		}

		internal void lbxBaseClick(object Sender)
		{
			// With no selection (ItemIndex -1), OK is disabled. Selecting a text that
			// lbxDictionary also holds enables it, and selecting any other text disables it.
			if (lbxBase.ItemIndex != -1) 
				btnOK.Enabled = lbxDictionary.Items.IndexOf(lbxBase.Items.get_Strings(lbxBase.ItemIndex)) >= 0;
			else 
				btnOK.Enabled = false;
		}

		internal void btnDictionaryClick(object Sender)
		{

		}

		/// <summary>
		/// Chains to the CreateNew constructor, so no form resource is loaded; every control is
		/// created and placed here instead.
		/// </summary>
		public TBaseLangForm(System.ComponentModel.Component AOwner) : this(AOwner, 0, 0)
		{
			// FDialog is null if the owner is not a TsiTransEditFrm, and the caption lookup that
			// follows then throws, so callers must pass that editor form.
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
			with_1.Parent = this;
			with_1.Left = 8;
			with_1.Top = 8;
			with_1.Width = 74;
			with_1.Height = 13;
			with_1.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_35");
			Borland.Vcl.TLabel with_2 = lblDictionary;
			with_2.Parent = this;
			with_2.Left = 168;
			with_2.Top = 8;
			with_2.Width = 151;
			with_2.Height = 13;
			with_2.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_36");
			Borland.Vcl.TListBox with_3 = lbxBase;
			with_3.Parent = this;
			with_3.Left = 8;
			with_3.Top = 25;
			with_3.Width = 156;
			with_3.Height = 130;
			// The owner-draw fixed style makes the list call lbxBaseDrawItem for every row, each
			// 16 pixels high.
			with_3.Style = TListBoxStyle.lbOwnerDrawFixed;
			with_3.ItemHeight = 16;
			with_3.TabOrder = 0;
			with_3.OnClick = new TNotifyEvent(lbxBaseClick);
			with_3.OnDrawItem = new TDrawItemEvent(lbxBaseDrawItem);
			Borland.Vcl.TListBox with_4 = lbxDictionary;
			with_4.Parent = this;
			with_4.Left = 168;
			with_4.Top = 25;
			with_4.Width = 170;
			with_4.Height = 130;
			with_4.TabStop = false;
			with_4.Color = unchecked((Borland.Vcl.TColor) 0xFF00000F);
			with_4.Sorted = true;
			with_4.TabOrder = (Borland.Vcl.TTabOrder) 3;
			with_4.Anchors = ((Borland.Vcl.TAnchors) 7);
			Borland.Vcl.TButton with_5 = btnCancel;
			with_5.Parent = this;
			with_5.Left = 262;
			with_5.Top = 190;
			with_5.Width = 75;
			with_5.Height = 23;
			with_5.Cancel = true;
			with_5.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_11");
			with_5.TabOrder = (Borland.Vcl.TTabOrder) 3;
			with_5.ModalResult = Borland.Vcl.TModalResult.mrCancel;
			with_5.Anchors = ((Borland.Vcl.TAnchors) 6);
			Borland.Vcl.TButton with_6 = btnOK;
			with_6.Parent = this;
			with_6.Left = 180;
			with_6.Top = 190;
			with_6.Width = 75;
			with_6.Height = 23;
			with_6.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_38");
			// Default lets Enter close the form with mrOk, but only while lbxBaseClick has left
			// the button enabled; btnCancel's Cancel flag does the same for Esc with mrCancel.
			with_6.Default = true;
			with_6.TabOrder = (Borland.Vcl.TTabOrder) 2;
			with_6.ModalResult = Borland.Vcl.TModalResult.mrOk;
			with_6.Anchors = ((Borland.Vcl.TAnchors) 6);
			Borland.Vcl.TBevel with_7 = bvlDictionary;
			with_7.Name = "bvlDictionary";
			with_7.Parent = this;
			with_7.Left = 8;
			with_7.Top = 160;
			with_7.Width = 330;
			with_7.Height = 22;
			with_7.Anchors = ((Borland.Vcl.TAnchors) 7);
			Borland.Vcl.TSpeedButton with_8 = btnDictionary;
			with_8.Name = "btnDictionary";
			with_8.Parent = this;
			// The speed button sits inside the right end of the bevel. Its right edge is 316 + 21
			// = 337, against the bevel's 8 + 330 = 338, and its top-to-bottom span of 161 to 181
			// lies within the bevel's 160 to 182.
			with_8.Left = 316;
			with_8.Top = 161;
			with_8.Width = 21;
			with_8.Height = 20;
			with_8.Caption = "...";
			with_8.Anchors = ((Borland.Vcl.TAnchors) 6);
			with_8.OnClick = new TNotifyEvent(btnDictionaryClick);
			Borland.Vcl.TCheckBox with_9 = chkDontAsk;
			with_9.Name = "chkDontAsk";
			with_9.Parent = this;
			with_9.Left = 8;
			with_9.Top = 192;
			with_9.Width = 168;
			with_9.Height = 23;
			with_9.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_39");
			with_9.TabOrder = (Borland.Vcl.TTabOrder) 1;
			with_9.Anchors = ((Borland.Vcl.TAnchors) 7);
			// Recomputes the width from the right-hand label: 168 + 151 + 12 = 331, which replaces
			// the 344 set earlier.
			ClientWidth = lblDictionary.Left + lblDictionary.Width + 12;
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

			/// <summary>
			/// Create builds the full dialog, while CreateNew only makes an empty form with no
			/// controls.
			/// </summary>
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
