/*
 * Design-time property editor for a TsiCustomLang property. In the Object Inspector it shows a
 * dialog button instead of expandable sub-properties, and Edit opens the translation editor in
 * extended mode on the first selected component. After a confirmed dialog, the designer is told
 * the form changed and the component reapplies its language.
 */
namespace _exttransleditprop
{
	using Borland.Delphi;
	using System;
	using System.Runtime.InteropServices;
	using Borland.Vcl;
	using DesignEditors = Borland.Vcl.Design;
	using DesignIntf = Borland.Vcl.Design;

    [TUnitName("_exttransleditprop")]
	public class TExtendedTranslationsProperty : DesignEditors.TClassProperty
	{
		public override DesignIntf.TPropertyAttributes GetAttributes()
		{
			DesignIntf.TPropertyAttributes result = default;
			result = base.GetAttributes() | DesignIntf.TPropertyAttributes.paDialog;
			result &= ~(DesignIntf.TPropertyAttributes.paSubProperties);
			return result;
		}
		public override string GetValue()
		{
			string result = default;
			result = base.GetValue();
			return result;
		}
		public override void Edit()
		{
			raltaLia.TsiCustomLang Comp;
			// Only component 0 is edited, even when several are selected; BuildList runs first so
			// the dialog sees current data.
			Comp = (raltaLia.TsiCustomLang)(this.GetComponent(0));
			Comp.BuildList();
			if (siTransEditor.Units.siTransEditor.TransEditorDlg(Comp, raltaLia.TStringsType.stCaptions, 0, siTransEditor.TShowFlags.sfSelected | siTransEditor.TShowFlags.sfDesignTime | siTransEditor.TShowFlags.sfExtended, null) == true)
			{
				// Both steps run only when the dialog returns true, so cancelling leaves the form
				// unmodified.
				this.Designer.Modified();
				Comp.ChangeLanguage();
			}
		}
		public TExtendedTranslationsProperty([In] DesignIntf.IDesigner ADesigner, Int32 APropCount)
			: base(ADesigner, APropCount)
		{
		}

		/// <summary>
		/// The singleton Instance records this editor's type handle in FInstanceTypeHandle, so the
		/// factory stands for this editor class.
		/// </summary>
		public class ExtendedTranslationsPropertyFactory : DesignEditors.TPropertyEditor.PropertyEditorClass
		{ public static ExtendedTranslationsPropertyFactory Instance = new ExtendedTranslationsPropertyFactory(); public ExtendedTranslationsPropertyFactory() { FInstanceTypeHandle = typeof(TExtendedTranslationsProperty).TypeHandle; } }
	}
}
