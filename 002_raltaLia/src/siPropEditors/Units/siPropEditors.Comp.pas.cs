/*
 * Supplies design-time support for the raltaLia language components through six unit classes, each
 * of whose static constructors forces the units it depends on to initialize first. sireg.Register
 * is the entry point: it puts the components on the LanveVel palette page and binds component,
 * property and selection editors to TsiCustomLang, its descendants, the dispatcher and the
 * language combo. ExcludedEditor.DisplayExcludeDialog builds an exclusion form from a language
 * component, loads that component's three exclusion lists and reports whether the user confirmed.
 * _empty adds the global atom @SICHECK when its class initializes and deletes it again in
 * Finalization. Because sireg's constructor touches _empty, loading the registration unit also
 * adds the atom.
 */
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using Borland.Vcl.Design.Units;
using raltaLia.Units;
using raltaLia;
using siTransEditor.Units;
using MemIni.Units;
using siPropEditors.Units;
using _langnames.Units;
using _deffonts.Units;
using siConsts.Units;
namespace siPropEditors.Units {
    /// <summary>
    /// raltaLia Internationalization Components.<br/>
    ///  siPropEditors Unit<br/>
    /// <br/>
    /// Property and Component Editors for raltaLia Components.<br/>
    /// </summary>
    public sealed class siPropEditors {
        /// <summary>
        /// Each RunClassConstructor call makes the runtime run that unit class's static constructor
        /// now, if it has not run already, so every dependency is initialized in the listed order
        /// before InitializeSiPropEditors runs.
        /// </summary>
        static siPropEditors() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Dialogs).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.CommDlg).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.raltaLia).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siTransEditor.Units.siTransEditor).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(MemIni.Units.MemIni).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ComCtrls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Clipbrd).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Registry).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.TypInfo).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.DesignIntf).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.DesignEditors).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.ComponentDesigner).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Variants).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.DesignMenus).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ShellAPI).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ComObj).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(_langnames.Units._langnames).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(_deffonts.Units._deffonts).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siConsts.Units.siConsts).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(_siComboPropEd.Units._siComboPropEd).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siLangCombo.Units.siLangCombo).TypeHandle);
            InitializeSiPropEditors();
        }
        /// <summary>The language component the editors work on (set by each of them before it acts).</summary>
        public static raltaLia.TsiCustomLang Comp;
        /// <summary>
        /// Called once, from the static constructor, after all dependencies are initialized; it has
        /// no typed values to set up, so its body holds only a comment.
        /// </summary>
        public static void InitializeSiPropEditors() {
            // Initialize none local typed values for unit siPropEditors.
        }
        /// <summary>
        /// Holds one private field per editor type of this unit. Two of the fields share the
        /// IDesigner type under different names, and the rest are typed by the editor classes that
        /// sireg.Register binds to the language components.
        /// </summary>
        private class EditorReferences {
            private Borland.Vcl.Design.IDesigner TFormDesigner;
            private Borland.Vcl.Design.IDesigner IFormDesigner;
            private TTranslationsEditor TTranslationsEditor;
            private TsiStringsProperty TsiStringsProperty;
            private TDispatcherEditor TDispatcherEditor;
            private TActiveLanguageProperty TActiveLanguageProperty;
            private TComboConfigurationProperty TComboConfigurationProperty;
        }
    }
}
namespace _exttransleditprop.Units {
    /// <summary>
    ///  raltaLia Internationalization Components.<br/>
    ///  _exttransleditprop Unit: Extended Translations Editor<br/>
    /// </summary>
    public sealed class _exttransleditprop {
        /// <summary>
        /// Initializes a shorter dependency list than siPropEditors; siTransEditor comes last, just
        /// before the unit's own empty initializer runs.
        /// </summary>
        static _exttransleditprop() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Dialogs).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.raltaLia).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.DesignIntf).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.DesignEditors).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siTransEditor.Units.siTransEditor).TypeHandle);
            InitializeExtTransEditProp();
        }
        public static void InitializeExtTransEditProp() {
            // Initialize none local typed values for unit _exttransleditprop.
        }
        /// <summary>
        /// Holds a field of the collection property editor type that sireg.Register binds to
        /// ExtendedTranslations.
        /// </summary>
        private class ExtTransEditReferences {
            private TExtendedTranslationsProperty TExtendedTranslationsProperty;
        }
    }
}
namespace _empty.Units {
    /// <summary>
    ///  raltaLia Internationalization Components.<br/>
    ///  _empty UNIT<br/>
    /// </summary>
    public sealed class _empty {
        /// <summary>
        /// Receives only the atom that Finalization finds by name. AddCheckAtom does not store what
        /// GlobalAddAtom returns, so the value stays zero until Finalization has run.
        /// </summary>
        internal static ushort AtomHandle;
        /// <summary>
        /// System and Windows are forced first so the Windows atom calls are ready. Finalization is
        /// then wrapped in a _FinalizeHandler and handed to __na72c6c8fc57917a5275fac75 before
        /// AddCheckAtom runs, so the handler is in place before the atom exists.
        /// </summary>
        static _empty() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
            Borland.Delphi.Units.System.__na72c6c8fc57917a5275fac75(new _FinalizeHandler(Finalization));
            AddCheckAtom();
        }
        public static void Finalization() {
            try {
                AtomHandle = Borland.Vcl.Units.Windows.GlobalFindAtom("@SICHECK");
                if (AtomHandle!=0) {
                    Borland.Vcl.Units.Windows.GlobalDeleteAtom(AtomHandle);
                }
            }
            finally {
            }
        }
        public static void AddCheckAtom() {
            Borland.Vcl.Units.Windows.GlobalAddAtom("@SICHECK");
        }
    }
}
namespace ExcludedEditor.Units {
    /// <summary>
    ///  raltaLia Internationalization Components.<br/>
    ///  ExcludedEditor UNIT<br/>
    /// </summary>
    public sealed class ExcludedEditor {
        /// <summary>
        /// Holds the form from the most recent DisplayExcludeDialog call. Each call assigns a new
        /// form here, and the field is not cleared after Release.
        /// </summary>
        public static TfrmExcludeFromTranslation frmExcludeFromTranslation;
        /// <summary>
        /// Values 0 to 2 that callers pass as Page to DisplayExcludeDialog. That method uses the
        /// value directly as a tab index into pcExcluded.
        /// </summary>
        public const byte PAGE_COMPONENTS = 0;
        public const byte PAGE_PROPERTIES = 1;
        public const byte PAGE_COMPONENTSPROPERTIES = 2;
        /// <summary>
        /// Filled by InitializeExcludedEditor together with RedArrayNames; entries at the same
        /// index belong together.
        /// </summary>
        internal static string[] RedArray;
        internal static string[] RedArrayNames;
        /// <summary>
        /// Forces siConsts and the VCL units the exclusion form needs, then fills the two arrays in
        /// InitializeExcludedEditor.
        /// </summary>
        static ExcludedEditor() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Forms).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Dialogs).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ComCtrls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StdCtrls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ToolWin).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ImgList).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.raltaLia).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.TypInfo).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ActnList).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Menus).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Registry).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ExtCtrls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Variants).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StrUtils).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siConsts.Units.siConsts).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Types).TypeHandle);
            InitializeExcludedEditor();
        }
        /// <summary>
        /// Builds a fresh exclusion form for SiLang, fills its component tree and three list boxes
        /// from SiLang, switches to tab Page, and shows the form modally. It returns true only when
        /// the dialog closes with modal result 1 (mrOk); any other result, such as 2 (mrCancel),
        /// returns false.
        /// </summary>
        public static bool DisplayExcludeDialog([In()] TsiCustomLang SiLang, [In()] int Page) {
            bool DisplayExcludeDialogRet = default(bool);
            // The form is owned by Application and is created before the try block. If the
            // constructor throws, there is no form, and no Release is attempted.
            frmExcludeFromTranslation = new TfrmExcludeFromTranslation(Forms.Application);
            try {
                frmExcludeFromTranslation.FSiLang = SiLang;
                // Fills tvComponents starting from the owner of SiLang. The next two lines index
                // Items[0], so this call must add at least one node or that indexing fails.
                frmExcludeFromTranslation.AddComponent(null, Borland.Vcl.TComponentHelper.get_Owner(SiLang));
                // AlphaSort(true) sorts the whole tree recursively, while Expand(false) then opens
                // only the first node's direct children.
                frmExcludeFromTranslation.tvComponents.Items[0].AlphaSort(true);
                frmExcludeFromTranslation.tvComponents.Items[0].Expand(false);
                //Loading Values
                frmExcludeFromTranslation.lbExclComponents.Items.Text = SiLang.DoNotTranslate.Text;
                // Assigning Text copies each list whole, one entry per line. DoNotTranslate went
                // into lbExclComponents just above; this line and the next load ExcludedProperties
                // and SmartExcludeProps the same way.
                frmExcludeFromTranslation.lbExclProperties.Items.Text = SiLang.ExcludedProperties.Text;
                frmExcludeFromTranslation.lbExclCompProps.Items.Text = SiLang.SmartExcludeProps.Text;
                // get_Pages(Page) is called with no range check here, so Page must be a valid tab
                // index of pcExcluded, for example one of the PAGE_ constants.
                frmExcludeFromTranslation.pcExcluded.ActivePage = frmExcludeFromTranslation.pcExcluded.get_Pages(Page);
                // Called only after all three lists and the active tab have been set, so it sees
                // the loaded values.
                frmExcludeFromTranslation.SyncExcluded();
                // Any modal result other than 1 gives false, for example 2 from Cancel. Nothing in
                // this method writes the list boxes back to SiLang.
                DisplayExcludeDialogRet = frmExcludeFromTranslation.ShowModal()==1;
                return DisplayExcludeDialogRet;
            }
            finally {
                // Runs on both return and exception, so the form is released even when loading or
                // ShowModal throws. VCL Release defers the actual free until pending messages have
                // been handled.
                frmExcludeFromTranslation.Release();
            }
        }
        /// <summary>
        /// Called once from the static constructor, so both arrays exist before any code in the
        /// unit reads them.
        /// </summary>
        public static void InitializeExcludedEditor() {
            // Initialize typed constants of unit ExcludedEditor.
            RedArray = new string[] { "CAPTION","HINT","DISPLAYLABEL","FONT","CHARSET" };
            RedArrayNames = new string[] { "Captions","Hints","DisplayLabels","Font","Charsets" };
        }
        /// <summary>
        /// Holds one private field each of the exclusion form type and two helper types declared
        /// for this unit.
        /// </summary>
        private class ExcludedEditorReferences {
            private TAddbyProperty TAddbyProperty;
            private TPropertyDescription TPropertyDescription;
            private TfrmExcludeFromTranslation TfrmExcludeFromTranslation;
        }
    }
}
namespace ExcludePropertyEditor.Units {
    /// <summary>
    /// raltaLia Internationalization Components.<br/>
    ///  ExcludePropertyEditor Unit: Semi-Smart Component's Properties exclude Property Editor<br/>
    /// </summary>
    public sealed class ExcludePropertyEditor {
        /// <summary>
        /// Forcing ExcludedEditor here runs its constructor, so RedArray, RedArrayNames and
        /// DisplayExcludeDialog are ready before this unit initializes.
        /// </summary>
        static ExcludePropertyEditor() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.DesignIntf).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.DesignEditors).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.raltaLia).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ExcludedEditor.Units.ExcludedEditor).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.StrUtils).TypeHandle);
            InitializeExcludePropertyEditor();
        }
        /// <summary>
        /// Called once at the end of the static constructor; the unit has no typed values to set
        /// up.
        /// </summary>
        public static void InitializeExcludePropertyEditor() {
            // Initialize none local typed values for unit ExcludePropertyEditor.
        }
        private class ExcludePropertyEditorReferences {
            private TExcludePropertyEditor TExcludePropertyEditor;
        }
    }
}
namespace sireg.Units {
    /// <summary>
    /// Registration unit that references the factories of every component and editor it registers.
    /// Its static constructor initializes those units first.
    /// </summary>
    public sealed class sireg {
        static sireg() {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.SysUtils).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Windows).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Messages).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Graphics).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Controls).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.raltaLia).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siPropEditors.Units.siPropEditors).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siLangRT.Units.siLangRT).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siLngLnk.Units.siLngLnk).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siLngTLV.Units.siLngTLV).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(_exttransleditprop.Units._exttransleditprop).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(_empty.Units._empty).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siActns.Units.siActns).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ActnList).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.DesignIntf).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.Units.DesignEditors).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siLangCombo.Units.siLangCombo).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ExcludePropertyEditor.Units.ExcludePropertyEditor).TypeHandle);
            InitializeSireg();
        }
        /// <summary>
        /// Binds the components, editors and actions to the designer in one pass. Each property
        /// editor call matches three things together: a property type, a component class and a
        /// property name. For example, TExcludePropertyEditor applies only to a TStrings property
        /// named DoNotTranslate on TsiCustomLang or a class derived from it.
        /// </summary>
        public static void Register() {
            // Puts seven component classes on the LanveVel palette page, each named by its factory
            // Instance; TsiLangCombo is added to the same page further down.
            Borland.Vcl.Units.Classes.RegisterComponents("LanveVel", new ClassReference[] { TsiLang.LangFactory.Instance,siLangRT.TsiLangRT.RTLangFactory.Instance,siLngLnk.TsiLangLinked.LinkedLangFactory.Instance,siLngTLV.TsiLangTLV.TranslatorFactory.Instance,TsiLangDispatcher.DispatcherFactory.Instance,TsiLabel.LabelFactory.Instance,TsiFormStorage.FormStorageFactory.Instance });
            // TTranslationsEditor becomes the component editor for TsiCustomLang and, through
            // class matching, for its descendants.
            Borland.Vcl.Design.Units.DesignIntf.RegisterComponentEditor(raltaLia.TsiCustomLang.ClassReference.Instance,siPropEditors.TTranslationsEditor.TranslationsEditorFactory.Instance);
            // This line and the next ten give TsiStringsProperty to eleven TStrings properties of
            // TsiCustomLang, running from Captions to Collections.
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(TStrings),raltaLia.TsiCustomLang.ClassReference.Instance,"Captions",siPropEditors.TsiStringsProperty.StringsPropertyFactory.Instance);
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(TStrings),raltaLia.TsiCustomLang.ClassReference.Instance,"Hints",siPropEditors.TsiStringsProperty.StringsPropertyFactory.Instance);
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(TStrings),raltaLia.TsiCustomLang.ClassReference.Instance,"DisplayLabels",siPropEditors.TsiStringsProperty.StringsPropertyFactory.Instance);
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(TStrings),raltaLia.TsiCustomLang.ClassReference.Instance,"Strings",siPropEditors.TsiStringsProperty.StringsPropertyFactory.Instance);
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(TStrings),raltaLia.TsiCustomLang.ClassReference.Instance,"Fonts",siPropEditors.TsiStringsProperty.StringsPropertyFactory.Instance);
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(TStrings),raltaLia.TsiCustomLang.ClassReference.Instance,"MultiLines",siPropEditors.TsiStringsProperty.StringsPropertyFactory.Instance);
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(TStrings),raltaLia.TsiCustomLang.ClassReference.Instance,"DlgsCaptions",siPropEditors.TsiStringsProperty.StringsPropertyFactory.Instance);
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(TStrings),raltaLia.TsiCustomLang.ClassReference.Instance,"OtherStrings",siPropEditors.TsiStringsProperty.StringsPropertyFactory.Instance);
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(TStrings),raltaLia.TsiCustomLang.ClassReference.Instance,"Locales",siPropEditors.TsiStringsProperty.StringsPropertyFactory.Instance);
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(TStrings),raltaLia.TsiCustomLang.ClassReference.Instance,"CharSets",siPropEditors.TsiStringsProperty.StringsPropertyFactory.Instance);
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(TStrings),raltaLia.TsiCustomLang.ClassReference.Instance,"Collections",siPropEditors.TsiStringsProperty.StringsPropertyFactory.Instance);
            // Registered against the TsiLangTLV class alone, because ListView_TreeView_Items is a
            // property of that class only.
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(TStrings),siLngTLV.TsiLangTLV.TranslatorFactory.Instance,"ListView_TreeView_Items",siPropEditors.TsiStringsProperty.StringsPropertyFactory.Instance);
            // The property type here is TsiCustomLang rather than TStrings, so
            // TCommonContainerProperty applies to the CommonContainer reference on TsiLangLinked.
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(TsiCustomLang),siLngLnk.TsiLangLinked.LinkedLangFactory.Instance,"CommonContainer",TCommonContainerProperty.CommonContainerPropertyFactory.Instance);
            // This line and the next two give TExcludePropertyEditor to DoNotTranslate,
            // ExcludedProperties and SmartExcludeProps, the same three lists that
            // DisplayExcludeDialog loads into its list boxes.
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(TStrings),raltaLia.TsiCustomLang.ClassReference.Instance,"DoNotTranslate",ExcludePropertyEditor.TExcludePropertyEditor.ExcludePropertyEditorFactory.Instance);
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(TStrings),raltaLia.TsiCustomLang.ClassReference.Instance,"ExcludedProperties",ExcludePropertyEditor.TExcludePropertyEditor.ExcludePropertyEditorFactory.Instance);
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(TStrings),raltaLia.TsiCustomLang.ClassReference.Instance,"SmartExcludeProps",ExcludePropertyEditor.TExcludePropertyEditor.ExcludePropertyEditorFactory.Instance);
            // Registers TsiLangChangeLanguage under the action category siLang, with null as the
            // resource argument.
            Borland.Vcl.Units.ActnList.RegisterActions("siLang",new TBasicAction.ActionClass[] { siActns.TsiLangChangeLanguage.LangChangeLanguageFactory.Instance },null);
            // TDispatcherEditor serves the dispatcher here and the language combo further down;
            // both registrations share one factory instance.
            Borland.Vcl.Design.Units.DesignIntf.RegisterComponentEditor(TsiLangDispatcher.DispatcherFactory.Instance,siPropEditors.TDispatcherEditor.DispatcherEditorFactory.Instance);
            // The property type is TCollection, not TStrings, so ExtendedTranslations gets its own
            // editor class.
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(TCollection),raltaLia.TsiCustomLang.ClassReference.Instance,"ExtendedTranslations",_exttransleditprop.TExtendedTranslationsProperty.ExtendedTranslationsPropertyFactory.Instance);
            // The string property Language gets TActiveLanguageProperty on TsiCustomLang here and
            // on TsiLangDispatcher on the next line.
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string),raltaLia.TsiCustomLang.ClassReference.Instance,"Language",siPropEditors.TActiveLanguageProperty.ActiveLanguagePropertyFactory.Instance);
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(string),TsiLangDispatcher.DispatcherFactory.Instance,"Language",siPropEditors.TActiveLanguageProperty.ActiveLanguagePropertyFactory.Instance);
            // A second call to the same palette page; the combo then appears on LanveVel along
            // with the seven classes added above.
            Borland.Vcl.Units.Classes.RegisterComponents("LanveVel",new ClassReference[] { siLangCombo.TsiLangCombo.LangComboFactory.Instance });
            // LanguageInfos is matched by its own type TLanguageInfos on TsiLangCombo and bound to
            // TComboConfigurationProperty.
            Borland.Vcl.Design.Units.DesignIntf.RegisterPropertyEditor(typeof(siLangCombo.TLanguageInfos),siLangCombo.TsiLangCombo.LangComboFactory.Instance,"LanguageInfos",siPropEditors.TComboConfigurationProperty.ComboConfigurationPropertyFactory.Instance);
            // The combo reuses the dispatcher's component editor, so both get the same editor
            // behavior.
            Borland.Vcl.Design.Units.DesignIntf.RegisterComponentEditor(siLangCombo.TsiLangCombo.LangComboFactory.Instance,siPropEditors.TDispatcherEditor.DispatcherEditorFactory.Instance);
            // The selection editor excludes a selected component from translation.
            Borland.Vcl.Design.Units.DesignIntf.RegisterSelectionEditor(ClassReference.Of(typeof(System.ComponentModel.Component)),ClassReference.Of(typeof(siPropEditors.TExcludeComponentEditor)));
        }
        /// <summary>
        /// Called once at the end of the static constructor; its body is empty.
        /// </summary>
        public static void InitializeSireg() {
        }
        /// <summary>
        /// Holds a field of the CommonContainer property editor type that Register binds on
        /// TsiLangLinked.
        /// </summary>
        private class SiRegReferences {
            private TCommonContainerProperty TCommonContainerProperty;
        }
    }
}
