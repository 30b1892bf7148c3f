/*
 * Component editor for TsiCustomLang that adds five context-menu verbs: open the translation
 * editor, update translations, toggle IgnoreRemoval, a separator, and a "Translate source" entry
 * that PrepareItem shows disabled. ExecuteVerb stores the component in the shared
 * siPropEditors.Comp and rebuilds its list before acting. The indexes in GetVerb, ExecuteVerb and
 * PrepareItem, and the count from GetVerbCount, must stay in step.
 */
namespace siPropEditors
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using Borland.Vcl;
	using DesignEditors = Borland.Vcl.Design;
	using DsgnIntf = Borland.Vcl.Design;
	using Borland.Delphi;
    using siPropEditors = siPropEditors.Units.siPropEditors;

    [TUnitName("siPropEditors")]
	public class TTranslationsEditor : DesignEditors.TComponentEditor
	{
		public TTranslationsEditor(Component AComponent, DsgnIntf.IDesigner ADesigner)
			: base(AComponent, ADesigner)
		{
		}

		public class TranslationsEditorFactory : DesignEditors.TComponentEditor.ComponentEditorClass
		{ public static TranslationsEditorFactory Instance = new TranslationsEditorFactory(); public TranslationsEditorFactory() { FInstanceTypeHandle = typeof(TTranslationsEditor).TypeHandle; } }

		public override void ExecuteVerb(Int32 Index)
		{
			// Every verb rebuilds the list first; verb 1 rebuilds again and only marks the form
			// modified. Indexes 3 and 4 have no case here and do nothing.
			siPropEditors.Comp = (raltaLia.TsiCustomLang)(this.Component);
			siPropEditors.Comp.BuildList();
			switch (Index)
			{
				case 0:
					// Opens the full design-time view; the form is marked modified and the
					// language reapplied only if the dialog returns true.
					if (siTransEditor.Units.siTransEditor.TransEditorDlg(siPropEditors.Comp, raltaLia.TStringsType.stCaptions, 0, siTransEditor.TShowFlags.sfFull | siTransEditor.TShowFlags.sfDesignTime, null))
					{
						this.Designer.Modified();
						siPropEditors.Comp.ChangeLanguage();
					}
					break;
				case 1:
					siPropEditors.Comp.BuildList();
					this.Designer.Modified();
					break;
                case 2:
                    // Toogles IgnoreRemoval-Property
                    siPropEditors.Comp.IgnoreRemoval = !siPropEditors.Comp.IgnoreRemoval;
                    break;
			}
		}

		public override string GetVerb(Int32 Index)
		{
			string s = default;
			switch (Index)
			{
				case 0:
					s = "Translation Editor...";
					break;
				case 1:
					s = "Update Translations";
					break;
				case 2:
					s = "Ignore Removals";
					break;
                case 3:
                    // Separator
                    s = "-";
                    break;
                case 4:
                    s = "Translate source";
                    break;
        	}
			return s;
		}
		public override Int32 GetVerbCount()
		{
			int result = default;
			result = 5;
			return result;
		}

		public void OnSourceStringsClick(Object Sender)
		{
		}

		public void OnConstStringsClick(Object Sender)
		{
		}
		public override void PrepareItem(Int32 Index, [In] DsgnIntf.IMenuItem AItem)
		{
			base.PrepareItem(Index, AItem);
			// The checkmark on verb 2 mirrors the current IgnoreRemoval value each time the menu
			// is prepared.
			if (Index == 2)
			{
        object item;
            if (Borland.Vcl.Units.SysUtils.Supports(AItem, typeof(DsgnIntf.IMenuItem).TypeHandle, out item))
            {
                (item as DsgnIntf.IMenuItem).SetChecked(((raltaLia.TsiCustomLang)this.Component).IgnoreRemoval);
            }
			}
			else if (Index == 4)
			{
        object item;
        if (Borland.Vcl.Units.SysUtils.Supports(AItem, typeof(DsgnIntf.IMenuItem).TypeHandle, out item))
          (item as DsgnIntf.IMenuItem).SetEnabled(false);
			}
		}
  }
}
