/*
 * Exposes the translation settings of the TsiCustomLang component and the runtime routines that
 * apply translations to properties named by dotted paths. The property accessors read private
 * fields directly and send most writes through Set* methods, so any validation or side effects
 * live in those setters. Translation data flows from FExtendedTranslations and the per-type string
 * lists into GetObjByPath, which turns a path such as "Button1.Font.Name" into the object that
 * owns the last segment. GetPropTypeByPath, GetPropValueByPath and SetPropValueByPath use that
 * object and convert between text and typed property values. ComponentRenamed keeps every stored
 * path consistent when a component on the owner is renamed, and the Name, Tag and lifecycle
 * members at the end forward to TComponentHelper.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Delphi.Units;
using Borland.Vcl.Units;
using raltaLia;
namespace raltaLia
{

    public partial class TsiCustomLang : System.ComponentModel.Component, System.IDisposable, Borland.Vcl.IVclComponent, Borland.Vcl.IVclPersistent
    {
        /// <summary>
        /// Always returns false, so DlgsCaptions is reported as not stored regardless of its
        /// contents; OtherStrings, Locales, CharSets and Collections below follow the same pattern.
        /// </summary>
        public bool stored_DlgsCaptions()
        {
            bool Result;
            Result = false;

            return Result;
        }

        /// <summary>
        /// Returns the FOthers list itself rather than a copy, so callers that edit the result
        /// change the component's data directly.
        /// </summary>
        public Borland.Vcl.TStrings get_OtherStrings()
        {
            Borland.Vcl.TStrings Result;
            Result = FOthers;
            return Result;
        }


        /// <summary>
        /// Writes go through SetOthers instead of assigning FOthers, which leaves any copying or
        /// ownership handling of the incoming list to that setter.
        /// </summary>
        public void set_OtherStrings(Borland.Vcl.TStrings Value)
        {
            SetOthers(Value);
        }


        public bool stored_OtherStrings()
        {
            bool Result;
            Result = false;

            return Result;
        }

        /// <summary>
        /// Locales is backed by FSystem; the getter hands out the live list and the setter goes
        /// through SetSystem.
        /// </summary>
        public Borland.Vcl.TStrings get_Locales()
        {
            Borland.Vcl.TStrings Result;
            Result = FSystem;
            return Result;
        }


        public void set_Locales(Borland.Vcl.TStrings Value)
        {
            SetSystem(Value);
        }


        public bool stored_Locales()
        {
            bool Result;
            Result = false;

            return Result;
        }

        public Borland.Vcl.TStrings get_CharSets()
        {
            Borland.Vcl.TStrings Result;
            Result = FCharSets;
            return Result;
        }


        public void set_CharSets(Borland.Vcl.TStrings Value)
        {
            SetCharSets(Value);
        }


        public bool stored_CharSets()
        {
            bool Result;
            Result = false;

            return Result;
        }

        public Borland.Vcl.TStrings get_Collections()
        {
            Borland.Vcl.TStrings Result;
            Result = FCollections;
            return Result;
        }


        public void set_Collections(Borland.Vcl.TStrings Value)
        {
            SetCollections(Value);
        }


        public bool stored_Collections()
        {
            bool Result;
            Result = false;

            return Result;
        }

        /// <summary>
        /// Hidden from the property browser; the setter goes through SetNumLang, so any range
        /// checks or resizing of the language data happen there rather than here.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public int NumOfLanguages

        {
            get
            {
                int Result;
                Result = FNumLang;
                return Result;
            }
            set
            {
                SetNumLang(value);
            }
        }


        /// <summary>
        /// ActiveLanguage is the index that ChangeLangForExtended passes on as FActLang - 1 and
        /// compares with 1, so the first language is 1 and not 0.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public int ActiveLanguage

        {
            get
            {
                int Result;
                Result = FActLang;
                return Result;
            }
            set
            {
                SetActLang(value);
            }
        }


        /// <summary>
        /// ChangeLocales reads FSysChange, while writes go through SetChangeLocales so that
        /// changing the flag can trigger whatever that setter does.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public bool ChangeLocales
        {
            get
            {
                bool Result;
                Result = FSysChange;
                return Result;
            }
            [param: In]
            set
            {
                SetChangeLocales(value);
            }
        }


        /// <summary>
        /// The dispatcher stored here is checked for null in ChangeLangForExtended before its
        /// TestModeInfo is read, so a null value is a supported state.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public TsiLangDispatcher LangDispatcher
        {
            get
            {
                TsiLangDispatcher Result;
                Result = FLangDispatcher;
                return Result;
            }
            [param: In]
            set
            {
                SetLangDispatcher(value);
            }
        }

        /// <summary>
        /// Synchronized locks on this instance, so reading the handler cannot interleave with
        /// set_OnChangeLanguage or with the event's add and remove accessors.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public Borland.Vcl.TNotifyEvent get_OnChangeLanguage()
        {
            Borland.Vcl.TNotifyEvent Result;
            Result = FOnChangeLanguage;
            return Result;
        }


        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnChangeLanguage(Borland.Vcl.TNotifyEvent Value)
        {
            FOnChangeLanguage = Value;
        }


        /// <summary>
        /// The event holds a single handler and never a combined delegate list.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public event Borland.Vcl.TNotifyEvent OnChangeLanguage
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Adding a handler replaces any handler already stored; two subscribers therefore
                // end up with only the second one attached.
                set_OnChangeLanguage(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Removal clears the handler only when the same delegate reference is passed; a
                // different delegate leaves the stored handler unchanged.
                if (object.ReferenceEquals(get_OnChangeLanguage(), value))
                {
                    set_OnChangeLanguage(null);
                }
            }
        }

        /// <summary>
        /// FLangDelim is the byte that separates the ID and the per-language values inside FStrings
        /// entries and extended translation values; GetStringID, GetIDIndex and
        /// ChangeLangForExtended all split on it.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public byte LangDelim

        {
            get
            {
                byte Result;
                Result = FLangDelim;
                return Result;
            }
            set
            {
                SetLangDelim(value);
            }
        }


        public Borland.Vcl.TStrings get_DoNotTranslate()
        {
            Borland.Vcl.TStrings Result;
            Result = FDoNotList;
            return Result;
        }


        public void set_DoNotTranslate(Borland.Vcl.TStrings Value)
        {
            SetDoNotList(Value);
        }


        /// <summary>
        /// Unlike the list properties above, storage of DoNotTranslate depends on DoStoreDNT
        /// instead of a constant false.
        /// </summary>
        public bool stored_DoNotTranslate()
        {
            bool Result;
            Result = DoStoreDNT();
            return Result;
        }

        /// <summary>
        /// Returns the live FLangNames list; assignment goes through SetLangNames.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public Borland.Vcl.TStrings LangNames
        {
            get
            {
                Borland.Vcl.TStrings Result;
                Result = FLangNames;
                return Result;
            }
            [param: In]
            set
            {
                SetLangNames(value);
            }
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        public string Language
        {
            get
            {
                string Result;
                Result = FLanguage;
                return Result;
            }
            [param: In]
            set
            {
                SetLanguage(value);
            }
        }


        /// <summary>
        /// Written directly to the field without a setter. ChangeLangForExtended reads it to decide
        /// whether an empty translation falls back to the first language's text (ttGetDefault).
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public raltaLia.TTranslateType TranslateType
        {
            get
            {
                raltaLia.TTranslateType Result;
                Result = FTranslateType;
                return Result;
            }
            set
            {
                FTranslateType = value;
            }
        }

        /// <summary>
        /// Options goes through SetOptions on write, so option changes can have side effects,
        /// unlike TranslateType and ChangingCursor, which assign their fields directly.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public TsiLangOptions Options
        {
            get
            {
                TsiLangOptions Result;
                Result = FOptions;
                return Result;
            }
            [param: In]
            set
            {
                SetOptions(value);
            }
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        public bool NeedAllDlgs
        {
            get
            {
                bool Result;
                Result = FNeedAllDlgs;
                return Result;
            }
            [param: In]
            set
            {
                SetNeedAllDlgs(value);
            }
        }

        /// <summary>
        /// Plain field storage; nothing in this part of the class reads FChangingCursor.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public Borland.Vcl.TCursor ChangingCursor
        {
            get
            {
                Borland.Vcl.TCursor Result;
                Result = FChangingCursor;
                return Result;
            }
            set
            {
                FChangingCursor = value;
            }
        }

        public Borland.Vcl.TStrings get_ExcludedProperties()
        {
            Borland.Vcl.TStrings Result;
            Result = FExProps;
            return Result;
        }


        public void set_ExcludedProperties(Borland.Vcl.TStrings Value)
        {
            SetExProps(Value);
        }


        /// <summary>
        /// Whether ExcludedProperties is stored is decided by DoStoreExcluded, the same way
        /// DoNotTranslate relies on DoStoreDNT.
        /// </summary>
        public bool stored_ExcludedProperties()
        {
            bool Result;
            Result = DoStoreExcluded();
            return Result;
        }

        /// <summary>
        /// DoRaiseExceptions and OverrideActionsValues write their fields directly, with no setter
        /// logic when they change.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]
        public bool DoRaiseExceptions

        {
            get
            {
                bool Result;
                Result = FRaiseExc;
                return Result;
            }
            set
            {
                FRaiseExc = value;
            }
        }


        [System.ComponentModel.BrowsableAttribute(false)]
        public bool OverrideActionsValues
        {
            get
            {
                bool Result;
                Result = FOverrideActionsValues;
                return Result;
            }
            set
            {
                FOverrideActionsValues = value;
            }
        }


        /// <summary>
        /// Rewrites every stored reference to a component after it is renamed. One RenameRequest
        /// carries both names and is reused for each string list, with only AStrings swapped
        /// between calls.
        /// </summary>
        public virtual void ComponentRenamed([In] string OldName, [In] string NewName)
        {
            RenameRequest request = default(RenameRequest);
            request.NewName = NewName;
            request.OldName = OldName;
            // An empty new name skips all the work, so no path is rewritten to start with an empty
            // component name.
            if (Borland.Delphi.Units.System.DelphiStringCompare(request.NewName, "") != 0)
            {
                TStringsType stringsType = TStringsType.stCaptions;
                // Walks each TStringsType from stCaptions up to but not including stDoNotList;
                // GetPropListByType can return null for a type, and those types are skipped.
                do
                {
                    request.AStrings = GetPropListByType(stringsType);
                    if (request.AStrings != null)
                    {
                        ChangePropertiesNames(this, ref request);
                    }
                    // The enum is stepped with ++, so the loop relies on stDoNotList coming after
                    // stCaptions in declaration order; otherwise it would never reach the stop
                    // value.
                    stringsType++;
                } while (stringsType != TStringsType.stDoNotList);
                // The do-not-translate and smart-exclude lists are not returned by the loop above,
                // so they are renamed explicitly afterwards.
                request.AStrings = FDoNotList;
                ChangePropertiesNames(this, ref request);
                request.AStrings = FSmartProps;
                ChangePropertiesNames(this, ref request);
                // Extended translations keep whole paths in Identifier, so they are rewritten here
                // by prefix instead of through ChangePropertiesNames.
                int lastIndex = FExtendedTranslations.Count - 1;
                for (int index = 0; index <= lastIndex; index++)
                {
                    // The old name is matched with a trailing dot at position 1, so renaming
                    // "Button1" does not also hit "Button10.Caption". Pos is case-sensitive, so a
                    // differently cased prefix is left alone.
                    if (Borland.Delphi.Units.System.Pos(string.Concat(request.OldName, "."), FExtendedTranslations[index].Identifier) == 1)
                    {
                        // Keeps everything from the first dot onward and puts the new name in
                        // front. Example: OldName "Button1", NewName "btnOK", Identifier
                        // "Button1.Caption": Pos(".") is 8, Copy from 8 gives ".Caption", and the
                        // result is "btnOK.Caption".
                        FExtendedTranslations[index].Identifier = string.Concat(request.NewName, Borland.Delphi.Units.System.Copy(FExtendedTranslations[index].Identifier, Borland.Delphi.Units.System.Pos(".", FExtendedTranslations[index].Identifier), int.MaxValue));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the ID part of an FStrings entry, which is the text before the first FLangDelim
        /// character.
        /// </summary>
        public string GetStringID([In] int Index)
        {
            string Result;
            // Valid indexes run from 0 to Count - 1; anything else raises EListError instead of
            // returning an empty ID.
            if (Index < 0 || Index > FStrings.Count - 1)
            {
                throw new EListError("List index is out of bonds!");
            }
            // AnsiPos is 1-based, so subtracting 1 gives the length of the ID. Example: an entry
            // "lblTitle" followed by the delimiter and translations has the delimiter at position
            // 9, and Copy(s, 1, 8) yields "lblTitle".
            Result = Borland.Delphi.Units.System.Copy(FStrings.get_Strings(Index), 1, SysUtils.AnsiPos(Borland.Delphi.Units.System.Char((char)FLangDelim), FStrings.get_Strings(Index)) - 1);

            return Result;
        }

        /// <summary>
        /// Linear search over FStrings; returns the index of the first entry whose ID matches, or
        /// -1 when none does or the list is empty.
        /// </summary>
        public int GetIDIndex([In] string ID)
        {
            int Result = -1;
            int lastIndex = FStrings.Count - 1;
            for (int index = 0; index <= lastIndex; index++)
            {
                // AnsiCompareText makes the match case-insensitive, so "LBLTITLE" finds the entry
                // with ID "lblTitle"; with duplicate IDs, the lowest index wins.
                if (SysUtils.AnsiCompareText(ID, Borland.Delphi.Units.System.Copy(FStrings.get_Strings(index), 1, SysUtils.AnsiPos(Borland.Delphi.Units.System.Char((char)FLangDelim), FStrings.get_Strings(index)) - 1)) == 0)
                {
                    Result = index;
                    break;
                }
            }

            return Result;
        }

        /// <summary>
        /// Reloads the string collections from the current data; ClearTranslations calls it after
        /// emptying the lists.
        /// </summary>
        public void UpdateStrCollections()
        {
            // Nothing is reloaded while bit 16 of ComponentState is set.
            if (((int)Borland.Vcl.TComponentHelper.get_ComponentState(this) & 16) == 0)
            {
                // The main collection is always loaded with index 0, while the language collection
                // uses the configurable FResourceLanguageIndex.
                LoadStringsColl(FStringsColl, 0);
                if (FHandleResourceStrings && Borland.Vcl.TComponentHelper.get_Owner(this) != null)
                {//safety check
                    // Runs only when resource-string handling is enabled and the component has an
                    // owner; without an owner, the second load is skipped.
                    LoadStringsColl(FLangStringsColl, FResourceLanguageIndex);
                }
            }
        }

        /// <summary>
        /// Applies the active language to every extended translation by writing the chosen text
        /// into the property its Identifier names.
        /// </summary>
        public void ChangeLangForExtended()
        {
            int lastIndex = FExtendedTranslations.Count - 1;
            for (int index = 0; index <= lastIndex; index++)
            {
                // Each item's Values holds the text for all languages joined by FLangDelim; the
                // active language is passed as FActLang - 1.
                string translation = IntExtractTranslation(FExtendedTranslations[index].Values, FLangDelim, FActLang - 1);
                // In the dispatcher's test mode, a missing translation for any language after the
                // first is replaced with test text derived from the first language. The null check
                // on FLangDispatcher comes first so that TestModeInfo is never read through a null
                // reference.
                if (FLangDispatcher != null && FLangDispatcher.TestModeInfo.Active && Borland.Delphi.Units.System.DelphiStringCompare(translation, "") == 0 && FActLang > 1)
                {
                    // The first word split on a set holding only the delimiter character is the
                    // first language's text, which serves as the source for the test string.
                    translation = raltaLia.Units.raltaLia.ExtractWord(1, FExtendedTranslations[index].Values, Borland.Delphi.Units.System.ResizeSet(Borland.Delphi.Units.System.SetOfElement((int)FLangDelim, 32), 32, 0, 32, 0));
                    translation = CreateTestFromString(translation);
                }
                // With ttGetDefault, an empty result falls back to the first language's text. With
                // any other TranslateType, the empty result stays empty and the property keeps its
                // current value.
                if (Borland.Delphi.Units.System.DelphiStringCompare(translation, "") == 0 && TranslateType == TTranslateType.ttGetDefault)
                {
                    translation = raltaLia.Units.raltaLia.ExtractWord(1, FExtendedTranslations[index].Values, Borland.Delphi.Units.System.ResizeSet(Borland.Delphi.Units.System.SetOfElement((int)FLangDelim, 32), 32, 0, 32, 0));
                }
                // Only non-empty text is written, so an item with no usable translation never
                // blanks the target property.
                if (Borland.Delphi.Units.System.DelphiStringCompare(translation, "") != 0)
                {
                    // SetPropValueByPath swallows conversion errors, so one bad value (for example
                    // "abc" for an integer property) does not stop the loop over the remaining
                    // items.
                    SetPropValueByPath(FExtendedTranslations[index].Identifier, translation);
                }
            }
        }

        public raltaLia.TsiExtendedItems get_ExtendedTranslations()
        {
            raltaLia.TsiExtendedItems Result;
            Result = FExtendedTranslations;
            return Result;
        }


        public void set_ExtendedTranslations([In] raltaLia.TsiExtendedItems Value)
        {
            SetExtendedTranslations(Value);
        }


        /// <summary>
        /// Storage of ExtendedTranslations is decided by DoStoreExtended.
        /// </summary>
        public bool stored_ExtendedTranslations()
        {
            bool Result;
            Result = DoStoreExtended();
            return Result;
        }

        /// <summary>
        /// Reports the kind of the property at the end of a dotted path, or tkUnknown when the
        /// object or property cannot be found.
        /// </summary>
        public Borland.Vcl.TTypeKind GetPropTypeByPath([In] string Path)
        {
            Borland.Vcl.TTypeKind Result;
            Result = Borland.Vcl.TTypeKind.tkUnknown;

            // GetObjByPath returns the object that owns the final path segment, not the property
            // value itself.
            object PObj = GetObjByPath(Path);
            if (PObj != null)
            {
                // The property list is created for the resolved object and released in the finally
                // block, including on the early return below.
                TsiPropInfoList propList = new TsiPropInfoList(PObj, (Borland.Vcl.TTypeKinds)261886);
                try
                {
                    // Removing text up to each dot leaves only the last segment. Example:
                    // "Form1.Font.Name" becomes "Font.Name" and then "Name".
                    string propName = Path;
                    while (SysUtils.AnsiPos(".", propName) > 0)
                    {
                        Borland.Delphi.Units.System.Delete(ref propName, 1, SysUtils.AnsiPos(".", propName));
                    }
                    System.Reflection.MemberInfo PInfo = propList.Find(propName);
                    if (PInfo == null)
                    {
                        // ExceptObject is cleared before the early return when the property name
                        // is not found on the object.
                        Borland.Delphi.Units.System.ExceptObject = null;
                        return Result;
                    }
                    Result = Borland.Vcl.TTypeInfoHelper.Kind(Borland.Vcl.TPropInfoHelper.PropType(PInfo));
                    // Object properties count as tkClass only when the value is a TStrings,
                    // because those are the only objects the get and set routines below can turn
                    // into text. Any other object, or a null value, gives tkUnknown.
                    if (Result == Borland.Vcl.TTypeKind.tkClass)
                    {
                        PObj = raltaLia.Units.raltaLia.siGetObjectProp(PObj, PInfo);
                        if (PObj is Borland.Vcl.TStrings)
                        {
                            Result = Borland.Vcl.TTypeKind.tkClass;
                        }
                        else
                        {
                            Result = Borland.Vcl.TTypeKind.tkUnknown;
                        }
                    }
                }
                finally
                {
                    // Freed in finally so the list is released even if reading the property
                    // throws.
                    propList.Free();
                }
            }

            return Result;
        }

        /// <summary>
        /// Reads the property at a dotted path as text, returning "" when the object or property is
        /// missing or its kind is not handled.
        /// </summary>
        public string GetPropValueByPath([In] string Path)
        {
            object PObj;
            System.Reflection.MemberInfo PInfo;
            TsiPropInfoList propList;
            string propName;
            string Result = "";
            PObj = GetObjByPath(Path);
            if (PObj != null)
            {
                propList = new TsiPropInfoList(PObj, (Borland.Vcl.TTypeKinds)261886);
                try
                {
                    propName = Path;
                    while (SysUtils.AnsiPos(".", propName) > 0)
                    {
                        Borland.Delphi.Units.System.Delete(ref propName, 1, SysUtils.AnsiPos(".", propName));
                    }
                    PInfo = propList.Find(propName);
                    if (PInfo == null)
                    {
                        Borland.Delphi.Units.System.ExceptObject = null;
                        return Result;
                    }
                    // Each supported kind is converted to text with the matching TypInfo or
                    // SysUtils routine; kinds not listed fall through and leave Result as "".
                    switch (Borland.Vcl.TTypeInfoHelper.Kind(Borland.Vcl.TPropInfoHelper.PropType(PInfo)))
                    {
                        case Borland.Vcl.TTypeKind.tkInteger:
                            Result = SysUtils.IntToStr(TypInfo.GetOrdProp(PObj, PInfo));
                            break;

                        case Borland.Vcl.TTypeKind.tkInt64:
                            Result = SysUtils.IntToStr(TypInfo.GetInt64Prop(PObj, PInfo));
                            break;

                        case Borland.Vcl.TTypeKind.tkChar:
                        case Borland.Vcl.TTypeKind.tkString:
                        case Borland.Vcl.TTypeKind.tkWChar:
                        case Borland.Vcl.TTypeKind.tkLString:
                        case Borland.Vcl.TTypeKind.tkWString:
                            // All character and string kinds go through siGetStrprop, so single
                            // chars and strings come back the same way.
                            Result = siGetStrprop(PObj, PInfo);
                            break;

                        // Enumerations are returned by name (the ordinal is mapped through
                        // GetEnumName), which lets SetPropValueByPath read them back with
                        // GetEnumValue.
                        case Borland.Vcl.TTypeKind.tkEnumeration:
                            Result = TypInfo.GetEnumName(Borland.Vcl.TPropInfoHelper.PropType(PInfo), TypInfo.GetOrdProp(PObj, PInfo));
                            break;

                        case Borland.Vcl.TTypeKind.tkFloat:
                            Result = SysUtils.FloatToStr(TypInfo.GetFloatProp(PObj, PInfo));
                            break;

                        // The false argument is passed through to GetSetProp to control how the
                        // set text is formatted.
                        case Borland.Vcl.TTypeKind.tkSet:
                            Result = TypInfo.GetSetProp(PObj, PInfo, false);
                            break;

                        // Object properties produce text only for TStrings values, which come back
                        // as CommaText; other objects return "".
                        case Borland.Vcl.TTypeKind.tkClass:
                            PObj = raltaLia.Units.raltaLia.siGetObjectProp(PObj, PInfo);
                            if (PObj is Borland.Vcl.TStrings)
                            {
                                Result = (PObj as Borland.Vcl.TStrings).CommaText;
                            }
                            break;
                    }
                }
                finally
                {
                    propList.Free();
                }
            }

            return Result;
        }

        /// <summary>
        /// Writes a text value into the property at a dotted path, converting it to the property's
        /// kind. A missing object or property does nothing.
        /// </summary>
        public void SetPropValueByPath([In] string Path, [In] string Value)
        {
            object PObj = GetObjByPath(Path);
            if (PObj != null)
            {
                TsiPropInfoList propList = new TsiPropInfoList(PObj, (Borland.Vcl.TTypeKinds)261886);
                try
                {
                    string propName = Path;
                    while (SysUtils.AnsiPos(".", propName) > 0)
                    {
                        Borland.Delphi.Units.System.Delete(ref propName, 1, SysUtils.AnsiPos(".", propName));
                    }
                    System.Reflection.MemberInfo PInfo = propList.Find(propName);
                    if (PInfo == null)
                    {
                        Borland.Delphi.Units.System.ExceptObject = null;
                        return;
                    }
                    // Conversion or assignment failures, such as StrToInt on "12x", are caught and
                    // ExceptObject is cleared, so the call returns quietly and the property keeps
                    // its old value.
                    try
                    {
                        switch (Borland.Vcl.TTypeInfoHelper.Kind(Borland.Vcl.TPropInfoHelper.PropType(PInfo)))
                        {
                            case Borland.Vcl.TTypeKind.tkInteger:
                                TypInfo.SetOrdProp(PObj, PInfo, SysUtils.StrToInt(Value));
                                break;

                            case Borland.Vcl.TTypeKind.tkInt64:
                                TypInfo.SetInt64Prop(PObj, PInfo, SysUtils.StrToInt64(Value));
                                break;

                            case Borland.Vcl.TTypeKind.tkChar:
                            case Borland.Vcl.TTypeKind.tkString:
                            case Borland.Vcl.TTypeKind.tkWChar:
                            case Borland.Vcl.TTypeKind.tkLString:
                            case Borland.Vcl.TTypeKind.tkWString:
                                siSetStrProp(PObj, PInfo, Value);
                                break;

                            case Borland.Vcl.TTypeKind.tkEnumeration:
                                // Enumerations are set by name: GetEnumValue turns the text back
                                // into the ordinal that SetOrdProp writes.
                                TypInfo.SetOrdProp(PObj, PInfo, TypInfo.GetEnumValue(Borland.Vcl.TPropInfoHelper.PropType(PInfo), Value));
                                break;

                            case Borland.Vcl.TTypeKind.tkFloat:
                                TypInfo.SetFloatProp(PObj, PInfo, SysUtils.StrToFloat(Value));
                                break;

                            case Borland.Vcl.TTypeKind.tkSet:
                                TypInfo.SetSetProp(PObj, PInfo, Value);
                                break;

                            case Borland.Vcl.TTypeKind.tkClass:
                                // A TStrings property is updated in place instead of being
                                // replaced, so the object the owner holds stays the same instance.
                                PObj = raltaLia.Units.raltaLia.siGetObjectProp(PObj, PInfo);
                                if (PObj is Borland.Vcl.TStrings)
                                {
                                    Borland.Vcl.TStrings target = PObj as Borland.Vcl.TStrings;
                                    Borland.Vcl.TStrings values = new Borland.Vcl.TStringList();
                                    // The incoming text is parsed as CommaText, the same format
                                    // GetPropValueByPath returns.
                                    values.CommaText = Value;
                                    int lastIndex = values.Count - 1;
                                    for (int index = 0; index <= lastIndex; index++)
                                    {
                                        if (index < target.Count)
                                        {
                                            target.set_Strings(index, values.get_Strings(index));
                                        }
                                        else
                                        {
                                            target.Add(values.get_Strings(index));
                                        }
                                    }
                                    // Trims the target down to the parsed count, so an empty Value
                                    // empties the list.
                                    while (values.Count < target.Count)
                                    {
                                        target.Delete(target.Count - 1);
                                    }
                                }
                                break;
                        }
                    }
                    catch (System.Exception)
                    {
                        Borland.Delphi.Units.System.ExceptObject = null;
                    }
                }
                finally
                {
                    propList.Free();
                }
            }
        }

        /// <summary>
        /// Resolves a dotted path to the object that owns its last segment, starting either from
        /// the owner or from a component on the owner.
        /// </summary>
        public object GetObjByPath([In] string Path)
        {
            MemberHolder holder = default(MemberHolder);
            object Result;
            string restPath = Path;
            // A path whose first segment matches the owner's class name followed by a dot, such as
            // "TForm1.Caption", starts at the owner itself.
            if (SysUtils.AnsiPos(string.Concat(Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetClassReference(Borland.Vcl.TComponentHelper.get_Owner(this))), "."), restPath) == 1)
            {
                Result = Borland.Vcl.TComponentHelper.get_Owner(this);
            }
            else
            {
                // Otherwise the first segment is looked up as a component name on the owner; if no
                // component matches, Result is null and the method returns null.
                Result = Borland.Vcl.TComponentHelper.FindComponent(Borland.Vcl.TComponentHelper.get_Owner(this), Borland.Delphi.Units.System.Copy(restPath, 1, SysUtils.AnsiPos(".", restPath) - 1));
            }
            if (Result != null)
            {
                // Removes the first segment, leaving the property chain. Example:
                // "Button1.Font.Name" becomes "Font.Name".
                Borland.Delphi.Units.System.Delete(ref restPath, 1, SysUtils.AnsiPos(".", restPath));
                // Each remaining segment except the last is passed to FindPropertyByPath, whose
                // result becomes the new current object; the last segment is left for the caller
                // to treat as the property name.
                while (SysUtils.AnsiPos(".", restPath) > 0)
                {
                    Result = FindPropertyByPath(ref holder, restPath, Result);
                    Borland.Delphi.Units.System.Delete(ref restPath, 1, SysUtils.AnsiPos(".", restPath));
                }
            }
            return Result;
        }

        /// <summary>
        /// Empties every translation list from stCaptions up to but not including stDoNotList, then
        /// refreshes the string collections.
        /// </summary>
        public void ClearTranslations()
        {
            TStringsType stringsType;
            Borland.Vcl.TStrings StrL;
            stringsType = TStringsType.stCaptions;
            // Same enum walk as ComponentRenamed; a null list for a type is skipped.
            do
            {
                StrL = GetPropListByType(stringsType);
                if (StrL != null)
                {
                    StrL.Clear();
                }
                stringsType++;
            } while (stringsType != TStringsType.stDoNotList);

            // UpdateStrCollections checks the same bit 16 again on its own.
            if (((int)Borland.Vcl.TComponentHelper.get_ComponentState(this) & 16) == 0)
            {
                UpdateStrCollections();
            }
        }

        /// <summary>
        /// Visible in the property browser; writes go through SetVersion.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(true)]
        public string Version
        {
            get
            {
                string Result;
                Result = FVersion;
                return Result;
            }
            [param: In]
            set
            {
                SetVersion(value);
            }
        }


        /// <summary>
        /// Plain field storage, read back through FOnInher.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(true), System.ComponentModel.DefaultValueAttribute((short)0)]
        public bool IsInheritedOwner

        {
            get
            {
                bool Result;
                Result = FOnInher;
                return Result;
            }
            set
            {
                FOnInher = value;
            }
        }


        /// <summary>
        /// StringsTypes is browsable; assignment goes through SetStringsTypes.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(true)]
        public Borland.Vcl.TStrings StringsTypes
        {
            get
            {
                Borland.Vcl.TStrings Result;
                Result = FStringsTypes;
                return Result;
            }
            set
            {
                SetStringsTypes(value);
            }
        }


        public Borland.Vcl.TStrings get_SmartExcludeProps()
        {
            Borland.Vcl.TStrings Result;
            Result = FSmartProps;
            return Result;
        }


        public void set_SmartExcludeProps(Borland.Vcl.TStrings Value)
        {
            SetSmartProps(Value);
        }


        /// <summary>
        /// Storage of SmartExcludeProps is decided by DoStoreSmart.
        /// </summary>
        public bool stored_SmartExcludeProps()
        {
            bool Result;
            Result = DoStoreSmart();
            return Result;
        }

        /// <summary>
        /// Enabling this makes UpdateStrCollections also load FLangStringsColl, as long as the
        /// component has an owner.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(true)]
        [System.ComponentModel.DefaultValueAttribute((short)0)]
        public bool HandleResourceStrings
        {
            get
            {
                bool Result;
                Result = FHandleResourceStrings;
                return Result;
            }
            [param: In]
            set
            {
                SetHandleResourceStrings(value);
            }
        }

        /// <summary>
        /// The index passed to LoadStringsColl for the resource-string collection; unsigned, so it
        /// cannot be negative.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(true)]
        [System.ComponentModel.DefaultValueAttribute((short)1)]
        public ushort ResourceLanguageIndex
        {
            get
            {
                ushort Result;
                Result = FResourceLanguageIndex;
                return Result;
            }
            [param: In]
            set
            {
                SetResourceLanguageIndex(value);
            }
        }


        /// <summary>
        /// UseInheritedData and TranslateExtendedFirst write their fields directly, with no setter
        /// logic.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(true)]
        [System.ComponentModel.DefaultValueAttribute((short)0)]
        public bool UseInheritedData

        {
            get
            {
                bool Result;
                Result = FUseInheritedData;
                return Result;
            }
            set
            {
                FUseInheritedData = value;
            }
        }


        [System.ComponentModel.BrowsableAttribute(true), System.ComponentModel.DefaultValueAttribute((short)0)]
        public bool TranslateExtendedFirst

        {
            get
            {
                bool Result;
                Result = FTranslateExtendedFirst;
                return Result;
            }
            set
            {
                FTranslateExtendedFirst = value;
            }
        }


        /// <summary>
        /// Writes go through SetUseDefaultLanguage, which pairs with DefaultLanguage below.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(true)]
        [System.ComponentModel.DefaultValueAttribute((short)0)]
        public bool UseDefaultLanguage

        {
            get
            {
                bool Result;
                Result = FUseDefaultLanguage;
                return Result;
            }
            [param: In]
            set
            {
                SetUseDefaultLanguage(value);
            }
        }


        /// <summary>
        /// Routed through SetDefaultLanguage, so any range check against the number of languages is
        /// left to that setter.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(1)]
        [System.ComponentModel.BrowsableAttribute(true)]
        public int DefaultLanguage
        {
            get
            {
                int Result;
                Result = FDefaultLanguage;
                return Result;
            }
            [param: In]
            set
            {
                SetDefaultLanguage(value);
            }
        }


        /// <summary>
        /// Name, Tag and the lifecycle members below add no logic of their own; each forwards to
        /// the matching TComponentHelper method with this instance as the target.
        /// </summary>
        [return: Borland.Vcl.TComponentName]
        protected internal string GetName()
        {
            return Borland.Vcl.TComponentHelper.GetName(this);
        }

        [return: Borland.Vcl.TComponentName]
        public string get_Name()
        {
            string Result = GetName();
            return Result;
        }

        /// <summary>
        /// Virtual, so a subclass can intercept renaming before TComponentHelper.SetName applies
        /// it; set_Name routes through this override point.
        /// </summary>
        protected internal virtual void SetName([In] [Borland.Vcl.TComponentName] string NewName)
        {
            Borland.Vcl.TComponentHelper.SetName(this, NewName);
        }

        public void set_Name([In] [Borland.Vcl.TComponentName] string NewName)
        {
            SetName(NewName);
        }


        /// <summary>
        /// Whether Name is stored is decided entirely by TComponentHelper.stored_Name.
        /// </summary>
        public bool stored_Name()
        {
            bool Result = Borland.Vcl.TComponentHelper.stored_Name(this);
            return Result;
        }

        [return: Borland.Vcl.Variant]
        protected internal object GetTag()
        {
            return Borland.Vcl.TComponentHelper.GetTag(this);
        }

        /// <summary>
        /// Tag is exposed as a Variant-marked object, and get and set go through GetTag and SetTag
        /// rather than a field in this class.
        /// </summary>
        [Borland.Vcl.Variant]
        [System.ComponentModel.BrowsableAttribute(true)]
        public object Tag

        {
            [return: Borland.Vcl.Variant]
            get
            {
                object Result = GetTag();
                return Result;
            }
            [param: Borland.Vcl.Variant]
            set
            {
                SetTag(value);
            }
        }


        protected internal void SetTag([Borland.Vcl.Variant] object Value)
        {
            Borland.Vcl.TComponentHelper.SetTag(this, Value);
        }
        protected internal void ChangeName([In] [Borland.Vcl.TComponentName] string NewName)
        {
            Borland.Vcl.TComponentHelper.ChangeName(this, NewName);
        }
        /// <summary>
        /// GetChildren, GetChildOwner, GetChildParent, GetOwner and ReadState are virtual so
        /// subclasses can change streaming behaviour while keeping the helper as the default.
        /// </summary>
        protected internal virtual void GetChildren(Borland.Vcl.TGetChildProc Proc, System.ComponentModel.Component Root)
        {
            Borland.Vcl.TComponentHelper.GetChildren(this, Proc, Root);
        }
        protected internal virtual System.ComponentModel.Component GetChildOwner()
        {
            return Borland.Vcl.TComponentHelper.GetChildOwner(this);
        }
        protected internal virtual System.ComponentModel.Component GetChildParent()
        {
            return Borland.Vcl.TComponentHelper.GetChildParent(this);
        }
        protected internal virtual System.MarshalByRefObject GetOwner()
        {
            return Borland.Vcl.TComponentHelper.GetOwner(this);
        }
        protected internal Borland.Vcl.TComponentSite GetSiteObject()
        {
            return Borland.Vcl.TComponentHelper.GetSiteObject(this);
        }
        protected internal void HandleDisposed(object Sender, System.EventArgs Args)
        {
            Borland.Vcl.TComponentHelper.HandleDisposed(this, Sender, Args);
        }
        protected internal virtual void PaletteCreated()
        {
            Borland.Vcl.TComponentHelper.PaletteCreated(this);
        }
        protected internal virtual void ReadState(Borland.Vcl.TReader Reader)
        {
            Borland.Vcl.TComponentHelper.ReadState(this, Reader);
        }
        protected internal void SetAncestor(bool Value)
        {
            Borland.Vcl.TComponentHelper.SetAncestor(this, Value);
        }
        /// <summary>
        /// SetChildren defaults to true and is passed through unchanged, so by default the
        /// designing state also applies to child components.
        /// </summary>
        protected internal void SetDesigning(bool Value, [DefaultParameterValueAttribute(true)] bool SetChildren)
        {
            Borland.Vcl.TComponentHelper.SetDesigning(this, Value, SetChildren);
        }
        protected internal void SetInline(bool Value)
        {
            Borland.Vcl.TComponentHelper.SetInline(this, Value);
        }
        protected internal void SetDesignInstance(bool Value)
        {
            Borland.Vcl.TComponentHelper.SetDesignInstance(this, Value);
        }
    }
}
