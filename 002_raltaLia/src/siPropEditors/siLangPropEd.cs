/*
 * Design-time editors for the language components. TsiStringsProperty opens the translation editor
 * on the string category named by the edited property. TDispatcherEditor makes double-clicking a
 * dispatcher or language combo open its language list editor. TActiveLanguageProperty offers the
 * component's language names as a drop-down, and TComboConfigurationProperty opens the combo
 * settings dialog. The strings editor shares siPropEditors.Comp with TTranslationsEditor.
 */
namespace siPropEditors
{
	using Borland.Delphi;
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using Borland.Vcl;
	using SysUtils = Borland.Vcl.Units.SysUtils;
	using DesignEditors = Borland.Vcl.Design;
	using DesignIntf =  Borland.Vcl.Design;
    using siPropEditors = siPropEditors.Units.siPropEditors;

    [TUnitName("siPropEditors")]
	public class TsiStringsProperty : DesignEditors.TClassProperty
	{
		public override DesignIntf.TPropertyAttributes GetAttributes()
		{
			// Shows a dialog button and hides the expandable sub-properties.
			return (base.GetAttributes() | DesignIntf.TPropertyAttributes.paDialog) & ~(DesignIntf.TPropertyAttributes.paSubProperties);
		}

		public override void Edit()
		{
			raltaLia.TStringsType s = default;
			string t = default;
			siPropEditors.Comp = ((raltaLia.TsiCustomLang)(this.GetComponent(0)));
			// Update comp to have current information!
			siPropEditors.Comp.BuildList();
			// The property name picks the category by exact, case-sensitive comparison. For
			// example, Fonts gives stFonts, while Captions or any unlisted name falls through to
			// stCaptions.
			t = GetName();
            if (t == "Hints")
			{
				s = raltaLia.TStringsType.stHints;
			}
            else if (t == "DisplayLabels")
			{
				s = raltaLia.TStringsType.stDisplayLabels;
			}
            else if (t == "OtherStrings")
			{
				s = raltaLia.TStringsType.stOtherStrings;
			}
            else if (t == "Strings")
			{
				s = raltaLia.TStringsType.stStrings;
			}
            else if (t == "Fonts")
			{
				s = raltaLia.TStringsType.stFonts;
			}
            else if (t == "CharSets")
			{
				s = raltaLia.TStringsType.stCharSets;
			}
            else if (t == "MultiLines")
			{
				s = raltaLia.TStringsType.stMultiLines;
			}
            else if (t == "DlgsCaptions")
			{
				s = raltaLia.TStringsType.stDlgsCaptions;
			}
            else if (t == "Locales")
			{
				s = raltaLia.TStringsType.stLocales;
			}
            else if (t == "Collections")
			{
				s = raltaLia.TStringsType.stCollections;
			}
            else if (t == "ListView_TreeView_Items")
			{
				s = raltaLia.TStringsType.stListView_TreeView_Items;
			}
			else
			{
				s = raltaLia.TStringsType.stCaptions;
			}
			if (siTransEditor.Units.siTransEditor.TransEditorDlg(siPropEditors.Comp, s, 0, siTransEditor.TShowFlags.sfSelected | siTransEditor.TShowFlags.sfDesignTime, null))
			{
				// Modified is called only when a designer is present; ChangeLanguage still runs
				// after a confirmed dialog either way.
				if (Designer != null)
				{
					this.Designer.Modified();
				}
				siPropEditors.Comp.ChangeLanguage();
			}
		}
		public TsiStringsProperty([In] DesignIntf.IDesigner ADesigner, Int32 APropCount)
			: base(ADesigner, APropCount)
		{
		}

		public class StringsPropertyFactory : DesignEditors.TPropertyEditor.PropertyEditorClass
		{ public static StringsPropertyFactory Instance = new StringsPropertyFactory(); public StringsPropertyFactory() { FInstanceTypeHandle = typeof(TsiStringsProperty).TypeHandle; } }
	}
	
	[TUnitName("siPropEditors")]
	public class TDispatcherEditor : DesignEditors.TDefaultEditor
	{
		/// <summary>
		/// Called for each property when the component is double-clicked; setting Continue to false
		/// stops after the matching property's editor has run. Names are compared
		/// case-insensitively, so LANGNAMES matches LangNames. Other components and properties keep
		/// the default behaviour.
		/// </summary>
		protected override void EditProperty([In] DesignIntf.IProperty Prop, ref bool Continue)
		{
			var sName = Prop.GetName();
			if (this.Component is raltaLia.TsiLangDispatcher)
			{
				if (SysUtils.CompareText(sName, "LANGNAMES") == 0)
				{
					Prop.Edit();
					Continue = false;
				}
			}
			else if (this.Component is siLangCombo.TsiLangCombo)
			{
				if (SysUtils.CompareText(sName, "LanguageInfos") == 0)
				{
					Prop.Edit();
					Continue = false;
				}
			}
		}
		public TDispatcherEditor(Component AComponent, DesignIntf.IDesigner ADesigner)
			: base(AComponent, ADesigner)
		{
		}

		/// <summary>
		/// The singleton Instance records TDispatcherEditor's type handle, so the factory stands
		/// for that editor class.
		/// </summary>
		public class DispatcherEditorFactory : DesignEditors.TComponentEditor.ComponentEditorClass
		{ public static DispatcherEditorFactory Instance = new DispatcherEditorFactory(); public DispatcherEditorFactory() { FInstanceTypeHandle = typeof(TDispatcherEditor).TypeHandle; } }
	}
	[TUnitName("siPropEditors")]
	public class TActiveLanguageProperty : DesignEditors.TStringProperty
	{
		/// <summary>
		/// Lists the languages of the first selected component only. Language numbers start at 1,
		/// so number n maps to LangNames[n - 1]; for example, three languages yield LangNames[0] to
		/// LangNames[2].
		/// </summary>
		public override void GetValues(TGetStrProc Proc)
		{
			raltaLia.TsiCustomLang sl = default;
			raltaLia.TsiLangDispatcher sd = default;
			int num = default;
			int num_2 = default;
			Object c;
			c = this.GetComponent(0);
			sl = null;
			sd = null;
			if (c is raltaLia.TsiCustomLang)
			{
				sl = c as raltaLia.TsiCustomLang;
			}
			else if (c is raltaLia.TsiLangDispatcher)
			{
				sd = c as raltaLia.TsiLangDispatcher;
			}
			if (sl != null)
			{
				for (num = 1; num <= sl.NumOfLanguages; num++)
				{
					Proc.Invoke(sl.LangNames[num - 1]);
				}
			}
			else
			{
				for (num_2 = 1; num_2 <= sd.NumOfLanguages; num_2++)
				{
					Proc.Invoke(sd.LangNames[num_2 - 1]);
				}
			}
		}
		public override DesignIntf.TPropertyAttributes GetAttributes()
		{
			DesignIntf.TPropertyAttributes result = default;
			// Adds a drop-down value list, editing while several components are selected, and
			// reverting to the inherited value.
			result = base.GetAttributes() | DesignIntf.TPropertyAttributes.paValueList | DesignIntf.TPropertyAttributes.paMultiSelect | DesignIntf.TPropertyAttributes.paRevertable;
			return result;
		}
		public TActiveLanguageProperty([In] DesignIntf.IDesigner ADesigner, Int32 APropCount)
			: base(ADesigner, APropCount)
		{
		}

		public class ActiveLanguagePropertyFactory : DesignEditors.TPropertyEditor.PropertyEditorClass
		{ public static ActiveLanguagePropertyFactory Instance = new ActiveLanguagePropertyFactory(); public ActiveLanguagePropertyFactory() { FInstanceTypeHandle = typeof(TActiveLanguageProperty).TypeHandle; } }
	}
	[TUnitName("siPropEditors")]
	public class TComboConfigurationProperty : DesignEditors.TClassProperty
	{
		public override void Edit()
		{
			// The designer is marked modified only when the settings dialog ends with OK.
			if (_siComboPropEd.Units._siComboPropEd.EditComboSettings(this.GetComponent(0) as siLangCombo.TsiLangCombo) == TModalResult.mrOk)
			{
				this.Designer.Modified();
			}
		}

		public override DesignIntf.TPropertyAttributes GetAttributes()
		{
			// As in TsiStringsProperty, shows a dialog button and hides the sub-properties.
			return ((base.GetAttributes()) | (DesignIntf.TPropertyAttributes.paDialog)) & ~(DesignIntf.TPropertyAttributes.paSubProperties);
		}
		public TComboConfigurationProperty([In] DesignIntf.IDesigner ADesigner, Int32 APropCount)
			: base(ADesigner, APropCount)
		{
		}

		public class ComboConfigurationPropertyFactory : DesignEditors.TPropertyEditor.PropertyEditorClass
		{ public static ComboConfigurationPropertyFactory Instance = new ComboConfigurationPropertyFactory(); public ComboConfigurationPropertyFactory() { FInstanceTypeHandle = typeof(TComboConfigurationProperty).TypeHandle; } }
	}
}
