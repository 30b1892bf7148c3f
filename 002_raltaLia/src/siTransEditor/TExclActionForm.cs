/*
 * Shows a modal choice among three actions, described with a component name and a property name,
 * and returns the chosen action. Dialog fills the radio group with three texts whose wording
 * depends on whether the owner's tvExtended view is visible. It sizes the form to the widest text,
 * preselects Index and shows the form. The show-message handler then focuses the matching radio
 * button. The owner must be a TsiTransEditFrm, whose siLangRT1 supplies the texts.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using SysUtils = Borland.Vcl.Units.SysUtils;

namespace siTransEditor 
{

	[TUnitName("siTransEditor")]
	public partial class TExclActionForm : Borland.Vcl.TForm
	{
		[MessageMethod(24)]
		public virtual void WMShowWindow(ref Borland.Vcl.TWMShowWindow Message)
		{
			// Handles the window-show message (24) so focus lands on the radio button that matches
			// ItemIndex rather than on the group. This relies on the group's child controls
			// matching Items in order. When the form hides, or with ItemIndex -1 (no such button),
			// nothing is focused.
			base.WMShowWindow(ref Message);
			if (!Message.Show || rgpAction.ItemIndex < 0)
				return;
			Borland.Vcl.TWinControl RadioButton = rgpAction.get_Controls(rgpAction.ItemIndex) as Borland.Vcl.TRadioButton;
			RadioButton.SetFocus();
		}

		public TExclActionResult Dialog([In] string CompName, [In] string PropName, [DefaultParameterValue(0)] int Index)
		{
			int W;
			string S;
			TExclActionResult Result;
			// The owner is read as a TForm here; if the owner is not a form, the cast gives null
			// and this line throws.
			Caption = (Borland.Vcl.TComponentHelper.get_Owner(this) as Borland.Vcl.TForm).Caption;
			Borland.Vcl.TStrings Items = rgpAction.Items;
			// Clears the items left from an earlier call, so every call ends with exactly three.
			Items.Clear();
			// In the extended view the first text takes no names at all. The other two texts take
			// one name each in either view.
			if (!FDialog.tvExtended.Visible)
				S = SysUtils.Format(FDialog.siLangRT1.GetTextOrDefault("STR_53"), new object[] { PropName, CompName });
			else
				S = FDialog.siLangRT1.GetTextOrDefault("IDS_39");

			Items.Add(S);
			// W tracks the width in pixels of the widest of the three texts, measured with the
			// form's canvas.
			W = Canvas.TextWidth(S);
			if (!FDialog.tvExtended.Visible)
				S = SysUtils.Format(FDialog.siLangRT1.GetTextOrDefault("STR_54"), new object[] { CompName });
			else
				S = SysUtils.Format(FDialog.siLangRT1.GetTextOrDefault("IDS_40"), new object[] { CompName });
			Items.Add(S);
			if (W < Canvas.TextWidth(S))
				W = Canvas.TextWidth(S);
			if (!FDialog.tvExtended.Visible)
				S = SysUtils.Format(FDialog.siLangRT1.GetTextOrDefault("STR_55"), new object[] { PropName });
			else
				S = SysUtils.Format(FDialog.siLangRT1.GetTextOrDefault("IDS_41"), new object[] { PropName });
			Items.Add(S);
			if (W < Canvas.TextWidth(S))
				W = Canvas.TextWidth(S);

			// Adds eight widths of the letter W to the widest text. For example, with Left 8, a
			// widest text of 200 and a W 10 pixels wide, the form becomes 288 wide and the group
			// 264. With 75-pixel buttons, OK then starts at 65 and Cancel at 148, centring both
			// with an 8-pixel gap.
			Width = rgpAction.Left + W + 8 * Canvas.TextWidth("W");
			rgpAction.Width = Width - 24;
			btnOK.Left = Width / 2 - 4 - btnOK.Width;
			btnCancel.Left = Width / 2 + 4;

			ActiveControl = rgpAction;
			// Set only after the three items exist, so Index can refer to item 0, 1 or 2. The
			// window-show handler then moves focus to that button.
			rgpAction.ItemIndex = Index;
			// Any modal result other than 1 gives eaUndefined. Otherwise the item index shifts by
			// one, so items 0, 1 and 2 give the enum ordinals 1, 2 and 3.
			if (ShowModal() != 1)
				Result = TExclActionResult.eaUndefined;
			else
				Result = (TExclActionResult) (rgpAction.ItemIndex + 1);

			return Result;
		}

		public TExclActionForm(System.ComponentModel.Component AOwner) : this(AOwner, 0, 0)
		{
			ClientWidth = 284;
			ClientHeight = 152;
			BorderStyle = Borland.Vcl.TFormBorderStyle.bsDialog;
			Position = Borland.Vcl.TPosition.poScreenCenter;
			rgpAction = new Borland.Vcl.TRadioGroup(this);
			// FDialog is null unless the owner is a TsiTransEditFrm, and the caption lookups below
			// then throw.
			FDialog = AOwner as TsiTransEditFrm;

			Font.Name = "Tahoma";
			Scaled = true;
			Borland.Vcl.TRadioGroup with_1 = rgpAction;
			with_1.Parent = this;
			with_1.Left = 8;
			with_1.Top = 8;
			with_1.Width = 272;
			with_1.Height = 98;
			with_1.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_50");
			// The group has no items yet; Dialog rebuilds them and sets ItemIndex again before
			// showing the form.
			with_1.ItemIndex = 0;
			btnOK = new Borland.Vcl.TButton(this);
			Borland.Vcl.TButton with_2 = btnOK;
			with_2.Parent = this;
			with_2.Height = 23;
			with_2.Left = 64;
			with_2.Top = 120;
			with_2.Default = true;
			with_2.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_38");
			with_2.ModalResult = Borland.Vcl.TModalResult.mrOk;
			btnCancel = new Borland.Vcl.TButton(this);
			Borland.Vcl.TButton with_3 = btnCancel;
			with_3.Parent = this;
			with_3.Left = 150;
			with_3.Height = 23;
			with_3.Top = 120;
			with_3.Cancel = true;
			with_3.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_52");
			with_3.ModalResult = Borland.Vcl.TModalResult.mrCancel;
		}

		public override void Destroy() 
		{
			// Disposed_ makes repeated Destroy calls run the base teardown only once.
			if (!Disposed_) {
				base.Destroy();
				Disposed_ = true;
			}
		}

		static TExclActionForm()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siTransEditor.Units.siTransEditor).TypeHandle);
		}

		[TIdentifier("CreateNew")]
		public TExclActionForm(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [In, DefaultParameterValue((Borland.Vcl.FormCreateOptions) 0)] Borland.Vcl.FormCreateOptions Options) : base(AOwner, Dummy, Options)
		{
		}

		[ComVisible(false), CLSCompliant(false)]
		public partial class ExclActionFormClassFactory : Borland.Vcl.TForm.FormBase
		{
			public static ExclActionFormClassFactory Instance;
			public ExclActionFormClassFactory() 
			{
				FInstanceTypeHandle = typeof(TExclActionForm).TypeHandle;
				FClassParent = Borland.Vcl.TForm.FormBase.Metadata;
			}

			static ExclActionFormClassFactory()
			{
				Instance = new TExclActionForm.ExclActionFormClassFactory();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TExclActionForm).TypeHandle);
			}

			public override object Create(System.ComponentModel.Component AOwner)
			{
				object O = new TExclActionForm(AOwner);
				return O;
			}

			public override object CreateNew(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [In, DefaultParameterValue((Borland.Vcl.FormCreateOptions) 0)] Borland.Vcl.FormCreateOptions Options)
			{
				object O = new TExclActionForm(AOwner, Dummy, Options);
				return O;
			}

		}

	}

}
