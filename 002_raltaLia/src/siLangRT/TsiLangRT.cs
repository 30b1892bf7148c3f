/*
 * Adds a translation component with a storage file that it loads at startup and edits at run time.
 * It builds on the inherited TsiCustomLang. When streaming finishes, Loaded reads StorageFile if
 * LoadOnCreate is set, using the binary loader for a .SIB extension and the text loader otherwise.
 * EditProperty, EditAll and EditExtended open the translation editor with flags built from
 * RTEditorActionsOptions and write the storage file back when the dialog returns true. Most of the
 * other members re-expose inherited properties and stored_ checks unchanged, with designer
 * attributes attached. The nested factory lets the inherited class-reference scheme create this
 * type from an owner.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Borland.Vcl;
using Borland.Delphi;
using Borland.Vcl.Units;

namespace siLangRT
{
    [TUnitNameAttribute("siLangRT")]
    public partial class TsiLangRT : raltaLia.TsiCustomLang
    {
        /// <summary>
        /// Factory that the class-reference mechanism uses to make TsiLangRT instances; it records
        /// this type's handle and chains to the base factory, so lookups can walk from this class
        /// to its parent.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class RTLangFactory : raltaLia.TsiCustomLang.ClassReference
        {
            /// <summary>
            /// Hides the base factory's Instance, so a lookup through RTLangFactory gets this
            /// class's factory and not the parent's.
            /// </summary>
            public static new RTLangFactory Instance;
            public RTLangFactory()
            {
                FInstanceTypeHandle = typeof(siLangRT.TsiLangRT).TypeHandle;
                // Links to the base class's shared factory, forming the parent chain that mirrors
                // the inheritance of TsiLangRT.
                FClassParent = raltaLia.TsiCustomLang.ClassReference.Instance;
            }
            /// <summary>
            /// Runs once, before the first use of RTLangFactory; it fills Instance and then forces
            /// the static constructor of TsiLangRT, which in turn initializes the siLangRT unit.
            /// </summary>
            static RTLangFactory()
            {
                Instance = new siLangRT.TsiLangRT.RTLangFactory();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siLangRT.TsiLangRT).TypeHandle);
            }

            /// <summary>
            /// Builds the component through the public owner constructor and returns it as object,
            /// so a caller that holds only the factory gets a TsiLangRT with its defaults set.
            /// </summary>
            public override object CreateInstance(System.ComponentModel.Component AOwner)
            {
                object result = new siLangRT.TsiLangRT(AOwner);
                return result;
            }
        }

        /// <summary>
        /// Separator text passed to SaveAllToFile and SaveExtendedToFile on the text save path. The
        /// binary path does not use it.
        /// </summary>
        private string FStorageDelimiter;
        /// <summary>
        /// Path used by both the load in Loaded and the saves after editing; its extension alone
        /// decides between the binary and the text format.
        /// </summary>
        private string FStorageFile;
        /// <summary>
        /// Checked only in Loaded; when false, no file is read automatically and the strings come
        /// from the streamed properties alone.
        /// </summary>
        private bool FLoadOnCreate;
        /// <summary>
        /// Flag set read by the Edit methods to extend the dialog's show flags; zero means no eo
        /// option is active.
        /// </summary>
        private TRTEditorOptions FRTEditorOptions;

        /// <summary>
        /// Runs after the component's properties have been streamed in. The base Loaded runs first,
        /// so inherited state is in place before the storage file replaces any translations.
        /// </summary>
        protected internal override void Loaded()
        {
            base.Loaded();
            // Loading happens only at run time, only for an owned component, only when
            // LoadOnCreate is on, and not while the inherited FSIBLoading flag is set.
            if (!FSIBLoading && TComponentHelper.get_Owner(this) != null && FLoadOnCreate && ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0))
            {
                // AnsiCompareText ignores case, so "lang.sib" gives ".sib" and takes the binary
                // loader, while "lang.txt" or a name without an extension gives something other
                // than ".SIB" and goes to LoadAllFromFile.
                if (SysUtils.AnsiCompareText(SysUtils.ExtractFileExt(FStorageFile), ".SIB") == 0)
                {
                    this.LoadAllFromBinaryFile(FStorageFile);
                }
                else
                {
                    // The second argument true is passed through to LoadAllFromFile unchanged.
                    this.LoadAllFromFile(FStorageFile, true);
                }
            }
        }

        /// <summary>
        /// Sets the storage defaults after the base constructor: an empty file name, no load on
        /// create and no editor options. The delimiter gets the literal shown.
        /// </summary>
        public TsiLangRT(System.ComponentModel.Component AOwner)
            : base(AOwner)
        {
            FStorageDelimiter = "~!@#";
            FStorageFile = "";
            FLoadOnCreate = false;
            FRTEditorOptions = 0;
        }

        /// <summary>
        /// Opens the editor on the given string list with sfSelected, so the dialog is scoped to
        /// PropType, and it returns the dialog's result.
        /// </summary>
        public bool EditProperty(raltaLia.TStringsType PropType)
        {
            siTransEditor.TShowFlags showFlags = siTransEditor.TShowFlags.sfSelected | siTransEditor.TShowFlags.sfRunTime;
            // Each eo option adds its matching sf flag. For example, eoDisableSave together with
            // eoSaveWorksAsClose adds sfDisableSave and sfSaveAsClose to the base flags, and
            // eoDisableLoad contributes nothing.
            if ((FRTEditorOptions & TRTEditorOptions.eoDisableLoad) != 0)
            {
                showFlags |= siTransEditor.TShowFlags.sfDisableLoad;
            }
            if ((FRTEditorOptions & TRTEditorOptions.eoDisableSave) != 0)
            {
                showFlags |= siTransEditor.TShowFlags.sfDisableSave;
            }
            if ((FRTEditorOptions & TRTEditorOptions.eoSaveWorksAsClose) != 0)
            {
                showFlags |= siTransEditor.TShowFlags.sfSaveAsClose;
            }
            // The 0 and null arguments are passed to TransEditorDlg as they stand; only the
            // component, the list type and the flags vary between the three Edit methods.
            bool result = siTransEditor.Units.siTransEditor.TransEditorDlg(this, PropType, 0, showFlags, null);
            // A true result saves the whole translation set back to StorageFile right away, so
            // edits made at run time persist without a separate save call.
            if (result)
            {
                // The same case-insensitive ".SIB" test as in Loaded, so a file is written back in
                // the format it was read from.
                if (SysUtils.AnsiCompareText(SysUtils.ExtractFileExt(FStorageFile), ".SIB") == 0)
                {
                    this.SaveAllToBinaryFile(FStorageFile);
                }
                else
                {
                    this.SaveAllToFile(FStorageFile, FStorageDelimiter);
                }
            }
            return result;
        }

        /// <summary>
        /// Same flow as EditProperty, but with sfFull in place of sfSelected. The starting list is
        /// fixed to stCaptions.
        /// </summary>
        public bool EditAll()
        {
            siTransEditor.TShowFlags showFlags = siTransEditor.TShowFlags.sfFull | siTransEditor.TShowFlags.sfRunTime;
            if ((FRTEditorOptions & TRTEditorOptions.eoDisableLoad) != 0)
            {
                showFlags |= siTransEditor.TShowFlags.sfDisableLoad;
            }
            if ((FRTEditorOptions & TRTEditorOptions.eoDisableSave) != 0)
            {
                showFlags |= siTransEditor.TShowFlags.sfDisableSave;
            }
            if ((FRTEditorOptions & TRTEditorOptions.eoSaveWorksAsClose) != 0)
            {
                showFlags |= siTransEditor.TShowFlags.sfSaveAsClose;
            }
            // The stCaptions argument only picks the list the dialog starts on; sfFull is what
            // widens the scope.
            bool result = siTransEditor.Units.siTransEditor.TransEditorDlg(this, raltaLia.TStringsType.stCaptions, 0, showFlags, null);
            if (result)
            {
                if (SysUtils.AnsiCompareText(SysUtils.ExtractFileExt(FStorageFile), ".SIB") == 0)
                {
                    this.SaveAllToBinaryFile(FStorageFile);
                }
                else
                {
                    this.SaveAllToFile(FStorageFile, FStorageDelimiter);
                }
            }
            return result;
        }

        /// <summary>
        /// Adds sfExtended to the selected-scope flags. On a text StorageFile it saves through
        /// SaveExtendedToFile instead of SaveAllToFile.
        /// </summary>
        public bool EditExtended()
        {
            siTransEditor.TShowFlags showFlags = siTransEditor.TShowFlags.sfSelected | siTransEditor.TShowFlags.sfRunTime | siTransEditor.TShowFlags.sfExtended;
            if ((FRTEditorOptions & TRTEditorOptions.eoDisableLoad) != 0)
            {
                showFlags |= siTransEditor.TShowFlags.sfDisableLoad;
            }
            if ((FRTEditorOptions & TRTEditorOptions.eoDisableSave) != 0)
            {
                showFlags |= siTransEditor.TShowFlags.sfDisableSave;
            }
            if ((FRTEditorOptions & TRTEditorOptions.eoSaveWorksAsClose) != 0)
            {
                showFlags |= siTransEditor.TShowFlags.sfSaveAsClose;
            }
            // The dialog call matches EditAll's apart from the flags.
            bool result = siTransEditor.Units.siTransEditor.TransEditorDlg(this, raltaLia.TStringsType.stCaptions, 0, showFlags, null);
            if (result)
            {
                if (SysUtils.AnsiCompareText(SysUtils.ExtractFileExt(FStorageFile), ".SIB") == 0)
                {
                    this.SaveAllToBinaryFile(FStorageFile);
                }
                else
                {
                    // Only this method uses the extended text writer; the binary branch above
                    // writes the same way as the other two Edit methods.
                    this.SaveExtendedToFile(FStorageFile, FStorageDelimiter);
                }
            }
            return result;
        }

        /// <summary>
        /// Like the other list properties below, this getter and setter pass straight to the
        /// inherited member; redeclaring it with new only changes how the property is exposed on
        /// this class.
        /// </summary>
        public new TStrings Captions
        {
            get
            {
                TStrings result = base.Captions;
                return result;
            }
            set
            {
                base.Captions = value;
            }
        }

        /// <summary>
        /// Each stored_ method returns the inherited answer unchanged, so the decision about
        /// whether the matching list is written during streaming stays in the base class.
        /// </summary>
        public new bool stored_Captions()
        {
            bool result = base.stored_Captions();
            return result;
        }

        public new TStrings Hints
        {
            get
            {
                TStrings result = base.Hints;
                return result;
            }
            set
            {
                base.Hints = value;
            }
        }

        public new bool stored_Hints()
        {
            bool result = base.stored_Hints();
            return result;
        }

        public new TStrings DisplayLabels
        {
            get
            {
                TStrings result = base.DisplayLabels;
                return result;
            }
            set
            {
                base.DisplayLabels = value;
            }
        }

        public new bool stored_DisplayLabels()
        {
            bool result = base.stored_DisplayLabels();
            return result;
        }

        public new TStrings Strings
        {
            get
            {
                TStrings result = base.Strings;
                return result;
            }
            set
            {
                base.Strings = value;
            }
        }

        public new bool stored_Strings()
        {
            bool result = base.stored_Strings();
            return result;
        }

        public new TStrings Fonts
        {
            get
            {
                TStrings result = base.Fonts;
                return result;
            }
            set
            {
                base.Fonts = value;
            }
        }

        public new bool stored_Fonts()
        {
            bool result = base.stored_Fonts();
            return result;
        }

        public new TStrings MultiLines
        {
            get
            {
                TStrings result = base.MultiLines;
                return result;
            }
            set
            {
                base.MultiLines = value;
            }
        }

        public new bool stored_MultiLines()
        {
            bool result = base.stored_MultiLines();
            return result;
        }

        public new TStrings DlgsCaptions
        {
            get
            {
                TStrings result = base.DlgsCaptions;
                return result;
            }
            set
            {
                base.DlgsCaptions = value;
            }
        }

        public new bool stored_DlgsCaptions()
        {
            bool result = base.stored_DlgsCaptions();
            return result;
        }

        public new TStrings OtherStrings
        {
            get
            {
                TStrings result = base.OtherStrings;
                return result;
            }
            set
            {
                base.OtherStrings = value;
            }
        }

        public new bool stored_OtherStrings()
        {
            bool result = base.stored_OtherStrings();
            return result;
        }

        public new TStrings Locales
        {
            get
            {
                TStrings result = base.Locales;
                return result;
            }
            set
            {
                base.Locales = value;
            }
        }

        public new bool stored_Locales()
        {
            bool result = base.stored_Locales();
            return result;
        }

        public new TStrings CharSets
        {
            get
            {
                TStrings result = base.CharSets;
                return result;
            }
            set
            {
                base.CharSets = value;
            }
        }

        public new bool stored_CharSets()
        {
            bool result = base.stored_CharSets();
            return result;
        }

        public new TStrings Collections
        {
            get
            {
                TStrings result = base.Collections;
                return result;
            }
            set
            {
                base.Collections = value;
            }
        }

        public new bool stored_Collections()
        {
            bool result = base.stored_Collections();
            return result;
        }

        /// <summary>
        /// Browsable shows the property in the designer, and DefaultValue(1) marks 1 as its default
        /// value.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(1)]
        public new System.Int32 NumOfLanguages
        {
            get
            {
                int result = base.NumOfLanguages;
                return result;
            }
            set
            {
                base.NumOfLanguages = value;
            }
        }

        [Browsable(true)]
        [DefaultValue(1)]
        public new System.Int32 ActiveLanguage
        {
            get
            {
                int result = base.ActiveLanguage;
                return result;
            }
            set
            {
                base.ActiveLanguage = value;
            }
        }

        /// <summary>
        /// The default is declared as a short 0, which is the value the designer attribute carries
        /// for this Boolean.
        /// </summary>
        [DefaultValue((short)0)]
        [Browsable(true)]
        public new System.Boolean ChangeLocales
        {
            get
            {
                bool result = base.ChangeLocales;
                return result;
            }
            [param: In]
            set
            {
                base.ChangeLocales = value;
            }
        }

        [Browsable(true)]
        public new raltaLia.TsiLangDispatcher LangDispatcher
        {
            get
            {
                raltaLia.TsiLangDispatcher result = base.LangDispatcher;
                return result;
            }
            [param: In]
            set
            {
                base.LangDispatcher = value;
            }
        }

        /// <summary>
        /// Synchronized locks on the instance, so this accessor and the set accessor below cannot
        /// run at the same time on the same component.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public new TNotifyEvent get_OnChangeLanguage()
        {
            TNotifyEvent result = base.get_OnChangeLanguage();
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public new void set_OnChangeLanguage(TNotifyEvent Value)
        {
            base.set_OnChangeLanguage(Value);
        }

        /// <summary>
        /// Adding and removing handlers forwards to the inherited event under the same instance
        /// lock used by the accessor methods.
        /// </summary>
        public new event TNotifyEvent OnChangeLanguage
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                base.OnChangeLanguage += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                base.OnChangeLanguage -= value;
            }
        }

        /// <summary>
        /// Delimiter byte used by the inherited code; the declared designer default is 0x09.
        /// </summary>
        [Browsable(true)]
        [DefaultValue((short)0x09)]
        public new System.Byte LangDelim
        {
            get
            {
                byte result = base.LangDelim;
                return result;
            }
            set
            {
                base.LangDelim = value;
            }
        }

        public new TStrings DoNotTranslate
        {
            get
            {
                TStrings result = base.DoNotTranslate;
                return result;
            }
            set
            {
                base.DoNotTranslate = value;
            }
        }

        public new bool stored_DoNotTranslate()
        {
            bool result = base.stored_DoNotTranslate();
            return result;
        }

        [Browsable(true)]
        public new TStrings LangNames
        {
            get
            {
                TStrings result = base.LangNames;
                return result;
            }
            [param: In]
            set
            {
                base.LangNames = value;
            }
        }

        [Browsable(true)]
        public new System.String Language
        {
            get
            {
                string result = base.Language;
                return result;
            }
            [param: In]
            set
            {
                base.Language = value;
            }
        }

        [Browsable(true)]
        [DefaultValue((short)0)]
        public new raltaLia.TTranslateType TranslateType
        {
            get
            {
                raltaLia.TTranslateType result = base.TranslateType;
                return result;
            }
            set
            {
                base.TranslateType = value;
            }
        }

        [DefaultValue((short)0)]
        [Browsable(true)]
        public new raltaLia.TsiLangOptions Options
        {
            get
            {
                raltaLia.TsiLangOptions result = base.Options;
                return result;
            }
            [param: In]
            set
            {
                base.Options = value;
            }
        }

        [Browsable(true)]
        [DefaultValue((short)0)]
        public new System.Boolean NeedAllDlgs
        {
            get
            {
                bool result = base.NeedAllDlgs;
                return result;
            }
            [param: In]
            set
            {
                base.NeedAllDlgs = value;
            }
        }

        /// <summary>
        /// Read by Loaded after streaming. Changing it later does not trigger a load.
        /// </summary>
        [DefaultValue((short)0)]
        [Browsable(true)]
        public System.Boolean LoadOnCreate
        {
            get
            {
                bool result = FLoadOnCreate;
                return result;
            }
            set
            {
                FLoadOnCreate = value;
            }
        }

        /// <summary>
        /// TFileName on the property and on its accessors marks the string as a file name. The
        /// value is stored as given, and its extension picks the format in Loaded and in the Edit
        /// methods.
        /// </summary>
        [Browsable(true)]
        [TFileName]
        public System.String StorageFile
        {
            [return: TFileName]
            get
            {
                string result = FStorageFile;
                return result;
            }
            [param: TFileName]
            set
            {
                FStorageFile = value;
            }
        }

        /// <summary>
        /// Stored as given. It applies only to text-format saves.
        /// </summary>
        [Browsable(true)]
        public System.String StorageDelimiter
        {
            get
            {
                string result = FStorageDelimiter;
                return result;
            }
            set
            {
                FStorageDelimiter = value;
            }
        }

        /// <summary>
        /// Pass-through to the inherited cursor setting, with -1 declared as the designer default.
        /// </summary>
        [DefaultValue((short)-1)]
        [Browsable(true)]
        public new TCursor ChangingCursor
        {
            get
            {
                TCursor result = base.ChangingCursor;
                return result;
            }
            set
            {
                base.ChangingCursor = value;
            }
        }

        public new TStrings ExcludedProperties
        {
            get
            {
                TStrings result = base.ExcludedProperties;
                return result;
            }
            set
            {
                base.ExcludedProperties = value;
            }
        }

        public new bool stored_ExcludedProperties()
        {
            bool result = base.stored_ExcludedProperties();
            return result;
        }

        [Browsable(true)]
        [DefaultValue((short)0)]
        public new System.Boolean DoRaiseExceptions
        {
            get
            {
                bool result = base.DoRaiseExceptions;
                return result;
            }
            set
            {
                base.DoRaiseExceptions = value;
            }
        }

        public new raltaLia.TsiExtendedItems ExtendedTranslations
        {
            get
            {
                raltaLia.TsiExtendedItems result = base.ExtendedTranslations;
                return result;
            }
            [param: In]
            set
            {
                base.ExtendedTranslations = value;
            }
        }

        public new bool stored_ExtendedTranslations()
        {
            bool result = base.stored_ExtendedTranslations();
            return result;
        }

        /// <summary>
        /// Any combination of eoDisableLoad, eoDisableSave and eoSaveWorksAsClose is translated
        /// into editor show flags by each Edit method.
        /// </summary>
        [Browsable(true)]
        public TRTEditorOptions RTEditorActionsOptions
        {
            get
            {
                TRTEditorOptions result = FRTEditorOptions;
                return result;
            }
            set
            {
                FRTEditorOptions = value;
            }
        }

        /// <summary>
        /// Forces the siLangRT unit's class constructor to run before this type is first used, so
        /// the unit's static setup is in place first.
        /// </summary>
        static TsiLangRT()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siLangRT.Units.siLangRT).TypeHandle);
        }
    }
}
