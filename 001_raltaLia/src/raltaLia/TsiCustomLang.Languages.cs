/*
 * Keeps per-language text as delimited strings, with one slot per language separated by
 * FLangDelim, and exposes those lists and the component's settings as properties. It also reads
 * and writes published properties of the owner's components through dotted paths. GetObjByPath
 * walks to the object that holds the last path segment, and the Get/Set/Type-by-path methods look
 * that final name up among properties whose kinds are in PathPropertyKinds. MoveLanguage,
 * DeleteLanguage and InsertLanguage edit each typed list, the extended translations and LangNames
 * together so their slots stay aligned. ChangeLangForExtended writes the active language's
 * extended values to their target properties through SetPropValueByPath.
 */
namespace raltaLia {
    [Borland.Delphi.TUnitNameAttribute("raltaLia")]public partial class TsiCustomLang : System.ComponentModel.Component, System.IDisposable {
        /// <summary>
        /// Mask of property kinds usable in paths. (1 &lt;&lt; (tkDynArray + 1)) - 1 sets one bit
        /// for every kind from the first ordinal up to and including tkDynArray. Clearing the
        /// tkUnknown and tkMethod bits then leaves out unknown kinds and event (method) properties.
        /// </summary>
        private static readonly Borland.Vcl.TTypeKinds PathPropertyKinds = (Borland.Vcl.TTypeKinds)(((1 << ((int)Borland.Vcl.TTypeKind.tkDynArray + 1)) - 1) & ~(1 << (int)Borland.Vcl.TTypeKind.tkUnknown) & ~(1 << (int)Borland.Vcl.TTypeKind.tkMethod));
        public Borland.Vcl.TStrings OtherStrings
        {
        get {
            Borland.Vcl.TStrings result = FOthers;
            return result;
        }
        set {
            SetOthers(value);
        }
        }
        /// <summary>
        /// Always returns false, so any stored check that consults it treats this list as not to be
        /// stored. The same constant is returned for Locales, CharSets and Collections below.
        /// </summary>
        public bool stored_OtherStrings() {
            bool result = false;
            return result;
        }
        public Borland.Vcl.TStrings Locales
        {
        get {
            Borland.Vcl.TStrings result = FSystem;
            return result;
        }
        set {
            SetSystem(value);
        }
        }
        public bool stored_Locales() {
            bool result = false;
            return result;
        }
        public Borland.Vcl.TStrings CharSets
        {
        get {
            Borland.Vcl.TStrings result = FCharSets;
            return result;
        }
        set {
            SetCharSets(value);
        }
        }
        public bool stored_CharSets() {
            bool result = false;
            return result;
        }
        public Borland.Vcl.TStrings Collections
        {
        get {
            Borland.Vcl.TStrings result = FCollections;
            return result;
        }
        set {
            SetCollections(value);
        }
        }
        public bool stored_Collections() {
            bool result = false;
            return result;
        }
        [System.ComponentModel.BrowsableAttribute(false)]public int NumOfLanguages {
            get { return FNumLang; }
            set { SetNumLang(value); }
        }
        [System.ComponentModel.BrowsableAttribute(false)]public int ActiveLanguage {
            get { return FActLang; }
            set { SetActLang(value); }
        }
        [System.ComponentModel.BrowsableAttribute(false)]public bool ChangeLocales {
            get { return FSysChange; }
            set { SetChangeLocales(value); }
        }
        [System.ComponentModel.BrowsableAttribute(false)]public TsiLangDispatcher LangDispatcher {
            get { return FLangDispatcher; }
            set { SetLangDispatcher(value); }
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]public Borland.Vcl.TNotifyEvent get_OnChangeLanguage() {
            Borland.Vcl.TNotifyEvent result = FOnChangeLanguage;
            return result;
        }
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]public void set_OnChangeLanguage(Borland.Vcl.TNotifyEvent Value) {
            FOnChangeLanguage = Value;
        }
        /// <summary>
        /// The event holds one handler only. Adding a handler replaces the previous one instead of
        /// combining them, and removing clears the field only when the given delegate is the same
        /// reference as the stored one. The accessors are synchronized on this instance.
        /// </summary>
        [System.ComponentModel.BrowsableAttribute(false)]public event Borland.Vcl.TNotifyEvent OnChangeLanguage {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]add {
                set_OnChangeLanguage(value);
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]remove {
                if (object.ReferenceEquals(get_OnChangeLanguage(), value))set_OnChangeLanguage(null);
            }
        }
        [System.ComponentModel.BrowsableAttribute(false)]public byte LangDelim {
            get { return FLangDelim; }
            set { SetLangDelim(value); }
        }
        public Borland.Vcl.TStrings DoNotTranslate
        {
        get {
            Borland.Vcl.TStrings result = FDoNotList;
            return result;
        }
        set {
            SetDoNotList(value);
        }
        }
        public bool stored_DoNotTranslate() {
            bool result = DoStoreDNT();
            return result;
        }
        [System.ComponentModel.BrowsableAttribute(false)]public Borland.Vcl.TStrings LangNames {
            get { return FLangNames; }
            set { SetLangNames(value); }
        }
        [System.ComponentModel.BrowsableAttribute(false)]public string Language {
            get { return FLanguage; }
            set { SetLanguage(value); }
        }
        [System.ComponentModel.BrowsableAttribute(false)]public TTranslateType TranslateType {
            get { return FTranslateType; }
            set { FTranslateType = value; }
        }
        [System.ComponentModel.BrowsableAttribute(false)]public TsiLangOptions Options {
            get { return FOptions; }
            set { SetOptions(value); }
        }
        [System.ComponentModel.BrowsableAttribute(false)]public bool NeedAllDlgs {
            get { return FNeedAllDlgs; }
            set { SetNeedAllDlgs(value); }
        }
        [System.ComponentModel.BrowsableAttribute(false)]public Borland.Vcl.TCursor ChangingCursor {
            get { return FChangingCursor; }
            set { FChangingCursor = value; }
        }
        public Borland.Vcl.TStrings ExcludedProperties
        {
        get {
            Borland.Vcl.TStrings result = FExProps;
            return result;
        }
        set {
            SetExProps(value);
        }
        }
        public bool stored_ExcludedProperties() {
            bool result = DoStoreExcluded();
            return result;
        }
        [System.ComponentModel.BrowsableAttribute(false)]public bool DoRaiseExceptions {
            get { return FRaiseExc; }
            set { FRaiseExc = value; }
        }
        [System.ComponentModel.BrowsableAttribute(false)]public bool OverrideActionsValues {
            get { return FOverrideActionsValues; }
            set { FOverrideActionsValues = value; }
        }
        /// <summary>
        /// Updates stored references when a component is renamed; nothing happens if NewName is
        /// null or empty. Every typed property list, the do-not-translate list and the
        /// smart-property list go through RenameInStrings. Extended identifiers whose prefix is
        /// OldName plus "." have that prefix replaced; for example, "Button1.Caption" renamed to
        /// OkBtn becomes "OkBtn.Caption", because the copied tail starts at the first dot and
        /// includes it.
        /// </summary>
        public virtual void ComponentRenamed([System.Runtime.InteropServices.In]string OldName, [System.Runtime.InteropServices.In]string NewName) {
            RenameRequest RecordClass = default(RenameRequest);
            RecordClass.NewName = NewName;
            RecordClass.OldName = OldName;
            if (!string.IsNullOrEmpty(RecordClass.NewName)) {
                int I;
                TStringsType PList = TStringsType.stCaptions;
                // Visits the TStringsType members in order from stCaptions and stops once the
                // incremented value is not a defined member, so the members are expected to be
                // contiguous.
                do {
                    RecordClass.AStrings = GetPropListByType(PList);
                    if (RecordClass.AStrings != null) {
                        RenameInStrings(this, ref RecordClass);
                    }
                    PList++;
                } while (System.Enum.IsDefined(typeof(TStringsType), PList));
                RecordClass.AStrings = FDoNotList;
                RenameInStrings(this, ref RecordClass);
                RecordClass.AStrings = FSmartProps;
                RenameInStrings(this, ref RecordClass);
                for (I = 0; I <= FExtendedTranslations.Count - 1; I++) {
                    if (Borland.Delphi.Units.System.Pos(RecordClass.OldName + ".", FExtendedTranslations[I].Identifier) == 1) FExtendedTranslations[I].Identifier = RecordClass.NewName + CopyText(FExtendedTranslations[I].Identifier, Borland.Delphi.Units.System.Pos(".", FExtendedTranslations[I].Identifier), int.MaxValue);
                }
            }
        }
        /// <summary>
        /// Returns the identifier part of an entry, meaning the text before the first delimiter;
        /// with '|' as the delimiter, "Msg1|Hello|Hallo" yields "Msg1". If the entry has no
        /// delimiter, Pos gives 0, so the count is -1 and the result is "". An index outside
        /// 0..Count-1 raises EListError.
        /// </summary>
        public string GetStringID([System.Runtime.InteropServices.In]int Index) {
            if (Index < 0 || Index > FStrings.Count - 1) throw new Borland.Vcl.EListError("List index is out of bonds!");
            string result = CopyText(FStrings.get_Strings(Index), 1, Borland.Delphi.Units.System.Pos(((char)FLangDelim).ToString(), FStrings.get_Strings(Index)) - 1);
            return result;
        }
        /// <summary>
        /// Linear search that compares ID with each entry's identifier using siCompareText. The
        /// first match wins when identifiers repeat, and -1 means no entry matched.
        /// </summary>
        public int GetIDIndex([System.Runtime.InteropServices.In]string ID) {
            int I;
            int result = -1;
            for (I = 0; I <= FStrings.Count - 1; I++) {
                if (raltaLia.Units.raltaLia.siCompareText(ID, CopyText(FStrings.get_Strings(I), 1, Borland.Delphi.Units.System.Pos(((char)FLangDelim).ToString(), FStrings.get_Strings(I)) - 1)) == 0) {
                    result = I;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// Runs only outside design mode. It reloads FStringsColl from index 0, and it reloads
        /// FLangStringsColl from FResourceLanguageIndex only when resource strings are handled and
        /// the component has an owner.
        /// </summary>
        public void UpdateStrCollections() {
            if ((Borland.Vcl.TComponentHelper.get_ComponentState(this) & Borland.Vcl.TComponentState.csDesigning) == 0) {
                LoadStringsColl(FStringsColl, 0);
                if (FHandleResourceStrings && Borland.Vcl.TComponentHelper.get_Owner(this) != null) LoadStringsColl(FLangStringsColl, FResourceLanguageIndex);
            }
        }
        /// <summary>
        /// For each extended item this takes slot FActLang - 1 (zero-based) of Values. When the
        /// dispatcher's test mode is active, an empty slot for any language after the first is
        /// filled from slot one passed through CreateTestFromString. After that, an empty result
        /// falls back to slot one if TranslateType is ttGetDefault. An empty final value leaves the
        /// target property unchanged.
        /// </summary>
        public void ChangeLangForExtended() {
            int I;
            string S;
            for (I = 0; I <= FExtendedTranslations.Count - 1; I++) {
                S = IntExtractTranslation(FExtendedTranslations[I].Values, FLangDelim, FActLang - 1);
                if (FLangDispatcher != null && FLangDispatcher.TestModeInfo.Active && string.IsNullOrEmpty(S) && FActLang > 1) {
                    S = raltaLia.Units.raltaLia.ExtractWord(1, FExtendedTranslations[I].Values, ((char)FLangDelim).ToString());
                    S = CreateTestFromString(S);
                }
                if (string.IsNullOrEmpty(S) && TranslateType == TTranslateType.ttGetDefault) S = raltaLia.Units.raltaLia.ExtractWord(1, FExtendedTranslations[I].Values, ((char)FLangDelim).ToString());
                if (!string.IsNullOrEmpty(S)) SetPropValueByPath(FExtendedTranslations[I].Identifier, S);
            }
        }
        public TsiExtendedItems ExtendedTranslations
        {
        get {
            TsiExtendedItems result = FExtendedTranslations;
            return result;
        }
        set {
            SetExtendedTranslations(value);
        }
        }
        public bool stored_ExtendedTranslations() {
            bool result = DoStoreExtended();
            return result;
        }
        /// <summary>
        /// Returns the kind of the property that a path names, or tkUnknown if the object or the
        /// property cannot be found. A class property counts as tkClass only when its value is a
        /// TStrings; any other object is reported as tkUnknown, matching the kinds the get and set
        /// methods can convert.
        /// </summary>
        public Borland.Vcl.TTypeKind GetPropTypeByPath([System.Runtime.InteropServices.In]string Path) {
            System.Reflection.MemberInfo PInfo;
            object Obj;
            TsiPropInfoList PIList;
            string S_;
            Borland.Vcl.TTypeKind result = Borland.Vcl.TTypeKind.tkUnknown;
            Obj = GetObjByPath(Path);
            if (Obj != null) {
                PIList = new TsiPropInfoList(Obj, PathPropertyKinds);
                try {
                    S_ = Path;
                    // Strips each leading segment through its dot so that only the property name
                    // remains; "Panel1.Font.Name" becomes "Name".
                    while (Borland.Delphi.Units.System.Pos(".", S_) > 0) {
                        DeleteText(ref S_, 1, Borland.Delphi.Units.System.Pos(".", S_));
                    }
                    PInfo = PIList.Find(S_);
                    // This early return still runs the finally block, so PIList is freed.
                    if (PInfo == null) {
                        return result;
                    }
                    result = Borland.Vcl.TTypeInfoHelper.Kind(Borland.Vcl.TPropInfoHelper.PropType(PInfo));
                    if (result == Borland.Vcl.TTypeKind.tkClass) {
                        Obj = raltaLia.Units.raltaLia.siGetObjectProp(Obj, PInfo);
                        if (Obj is Borland.Vcl.TStrings) result = Borland.Vcl.TTypeKind.tkClass; else
                            result = Borland.Vcl.TTypeKind.tkUnknown;
                    }
                } finally {
                    PIList.Free();
                }
            }
            return result;
        }
        /// <summary>
        /// Converts the property to text according to its kind. Integers and floats go through
        /// IntToStr or FloatToStr, enumerations give the member name, sets are formatted without
        /// surrounding brackets, and TStrings values give their CommaText. Other kinds, a missing
        /// object or a missing property give "".
        /// </summary>
        public string GetPropValueByPath([System.Runtime.InteropServices.In]string Path) {
            object Obj;
            System.Reflection.MemberInfo PInfo;
            TsiPropInfoList PIList;
            string S_;
            string result = "";
            Obj = GetObjByPath(Path);
            if (Obj != null) {
                PIList = new TsiPropInfoList(Obj, PathPropertyKinds);
                try {
                    S_ = Path;
                    while (Borland.Delphi.Units.System.Pos(".", S_) > 0) {
                        DeleteText(ref S_, 1, Borland.Delphi.Units.System.Pos(".", S_));
                    }
                    PInfo = PIList.Find(S_);
                    if (PInfo == null) {
                        return result;
                    }
                    switch (Borland.Vcl.TTypeInfoHelper.Kind(Borland.Vcl.TPropInfoHelper.PropType(PInfo)))
                    {
                        case Borland.Vcl.TTypeKind.tkInteger:
                            result = Borland.Vcl.Units.SysUtils.IntToStr(Borland.Vcl.Units.TypInfo.GetOrdProp(Obj, PInfo));
                            break;
                        case Borland.Vcl.TTypeKind.tkInt64:
                            result = Borland.Vcl.Units.SysUtils.IntToStr(Borland.Vcl.Units.TypInfo.GetInt64Prop(Obj, PInfo));
                            break;
                        case Borland.Vcl.TTypeKind.tkChar:
                        case Borland.Vcl.TTypeKind.tkString:
                        case Borland.Vcl.TTypeKind.tkWChar:
                        case Borland.Vcl.TTypeKind.tkLString:
                        case Borland.Vcl.TTypeKind.tkWString:
                            result = siGetStrprop(Obj, PInfo);
                            break;
                        case Borland.Vcl.TTypeKind.tkEnumeration:
                            result = Borland.Vcl.Units.TypInfo.GetEnumName(Borland.Vcl.TPropInfoHelper.PropType(PInfo), Borland.Vcl.Units.TypInfo.GetOrdProp(Obj, PInfo));
                            break;
                        case Borland.Vcl.TTypeKind.tkFloat:
                            result = Borland.Vcl.Units.SysUtils.FloatToStr(Borland.Vcl.Units.TypInfo.GetFloatProp(Obj, PInfo));
                            break;
                        case Borland.Vcl.TTypeKind.tkSet:
                            result = Borland.Vcl.Units.TypInfo.GetSetProp(Obj, PInfo, false);
                            break;
                        case Borland.Vcl.TTypeKind.tkClass:
                            Obj = raltaLia.Units.raltaLia.siGetObjectProp(Obj, PInfo);
                            if (Obj is Borland.Vcl.TStrings) result = (Obj as Borland.Vcl.TStrings).CommaText;
                            break;
                        default: break;
                    }
                } finally {
                    PIList.Free();
                }
            }
            return result;
        }
        /// <summary>
        /// Parses Value according to the property's kind and assigns it, the reverse of
        /// GetPropValueByPath. Any exception raised while parsing or assigning is caught and
        /// discarded, so a value that does not parse does not reach the caller as an error. A
        /// missing object or property returns without doing anything.
        /// </summary>
        public void SetPropValueByPath([System.Runtime.InteropServices.In]string Path, [System.Runtime.InteropServices.In]string Value) {
            object Obj;
            System.Reflection.MemberInfo PInfo;
            TsiPropInfoList PIList;
            string S_;
            Obj = GetObjByPath(Path);
            if (Obj != null) {
                PIList = new TsiPropInfoList(Obj, PathPropertyKinds);
                try {
                    S_ = Path;
                    while (Borland.Delphi.Units.System.Pos(".", S_) > 0) {
                        DeleteText(ref S_, 1, Borland.Delphi.Units.System.Pos(".", S_));
                    }
                    PInfo = PIList.Find(S_);
                    if (PInfo == null) {
                        return;
                    }
                    try {
                        switch (Borland.Vcl.TTypeInfoHelper.Kind(Borland.Vcl.TPropInfoHelper.PropType(PInfo)))
                        {
                            case Borland.Vcl.TTypeKind.tkInteger:
                                Borland.Vcl.Units.TypInfo.SetOrdProp(Obj, PInfo, Borland.Vcl.Units.SysUtils.StrToInt(Value));
                                break;
                            case Borland.Vcl.TTypeKind.tkInt64:
                                Borland.Vcl.Units.TypInfo.SetInt64Prop(Obj, PInfo, Borland.Vcl.Units.SysUtils.StrToInt(Value));
                                break;
                            case Borland.Vcl.TTypeKind.tkChar:
                            case Borland.Vcl.TTypeKind.tkString:
                            case Borland.Vcl.TTypeKind.tkWChar:
                            case Borland.Vcl.TTypeKind.tkLString:
                            case Borland.Vcl.TTypeKind.tkWString:
                                siSetStrProp(Obj, PInfo, Value);
                                break;
                            case Borland.Vcl.TTypeKind.tkEnumeration:
                                Borland.Vcl.Units.TypInfo.SetOrdProp(Obj, PInfo, Borland.Vcl.Units.TypInfo.GetEnumValue(Borland.Vcl.TPropInfoHelper.PropType(PInfo), Value));
                                break;
                            case Borland.Vcl.TTypeKind.tkFloat:
                                Borland.Vcl.Units.TypInfo.SetFloatProp(Obj, PInfo, Borland.Vcl.Units.SysUtils.StrToFloat(Value));
                                break;
                            case Borland.Vcl.TTypeKind.tkSet:
                                Borland.Vcl.Units.TypInfo.SetSetProp(Obj, PInfo, Value);
                                break;
                            // A TStrings value is edited in place rather than replaced by a new
                            // list. Existing lines are overwritten, extra lines are appended, and
                            // surplus trailing lines are deleted. For example, a list of three
                            // lines given "a,b" ends up with exactly the lines a and b.
                            case Borland.Vcl.TTypeKind.tkClass:
                                Obj = raltaLia.Units.raltaLia.siGetObjectProp(Obj, PInfo);
                                if (!(Obj is Borland.Vcl.TStrings)) {
                                    break;
                                }
                                Borland.Vcl.TStrings SL = new Borland.Vcl.TStringList();
                                try {
                                    int I;
                                    SL.CommaText = Value;
                                    for (I = 0; I <= SL.Count - 1; I++) {
                                        if (I < (Obj as Borland.Vcl.TStrings).Count)
                                            (Obj as Borland.Vcl.TStrings).set_Strings(I, SL.get_Strings(I));
                                        else
                                            (Obj as Borland.Vcl.TStrings).Add(SL.get_Strings(I));
                                    }
                                    while (SL.Count < (Obj as Borland.Vcl.TStrings).Count) {
                                        (Obj as Borland.Vcl.TStrings).Delete((Obj as Borland.Vcl.TStrings).Count - 1);
                                    }
                                } finally {
                                    SL.Free();
                                }
                                break;
                            default: break;
                        }
                    } catch (System.Exception) {
                    }
                } finally {
                    PIList.Free();
                }
            }
        }
        /// <summary>
        /// Resolves the object that holds the path's last segment, and needs Owner to be set. If
        /// the first segment is the owner's class name, the walk starts at the owner; otherwise it
        /// starts at the owner's component with that name. Each middle segment then steps through
        /// GetPathObject, with Frame carried between calls. For "Panel1.Font.Name", Panel1 is
        /// found, one step is made with "Font.Name", and the walk stops when only "Name" is left.
        /// </summary>
        public object GetObjByPath([System.Runtime.InteropServices.In]string Path) {
            MemberHolder Frame = default(MemberHolder);
            object AObj;
            string S_ = Path;
            if (Borland.Delphi.Units.System.Pos(Borland.Vcl.TComponentHelper.get_Owner(this).GetType().Name + ".", S_) == 1) AObj = Borland.Vcl.TComponentHelper.get_Owner(this); else
                AObj = Borland.Vcl.TComponentHelper.FindComponent(Borland.Vcl.TComponentHelper.get_Owner(this), CopyText(S_, 1, Borland.Delphi.Units.System.Pos(".", S_) - 1));
            if (AObj != null) {
                DeleteText(ref S_, 1, Borland.Delphi.Units.System.Pos(".", S_));
                while (Borland.Delphi.Units.System.Pos(".", S_) > 0) {
                    AObj = GetPathObject(ref Frame, S_, AObj);
                    DeleteText(ref S_, 1, Borland.Delphi.Units.System.Pos(".", S_));
                }
            }
            return AObj;
        }
        /// <summary>
        /// Empties every typed list and all extended translations. Outside design mode it then
        /// reloads the string collections so that cached runtime data matches the now-empty lists.
        /// </summary>
        public void ClearTranslations() {
            TStringsType I = TStringsType.stCaptions;
            do {
                Borland.Vcl.TStrings AStrings = GetPropListByType(I);
                if (AStrings != null) {
                    AStrings.Clear();
                }
                I++;
            } while (System.Enum.IsDefined(typeof(TStringsType), I));
            FExtendedTranslations.Clear();
            if ((Borland.Vcl.TComponentHelper.get_ComponentState(this) & Borland.Vcl.TComponentState.csDesigning) == 0) {
                UpdateStrCollections();
            }
        }
        [System.ComponentModel.BrowsableAttribute(false)]public TsiCustomLang FontsInfoHolder {
            get { return FFontsInfoHolder; }
            set { FFontsInfoHolder = value; }
        }
        [System.ComponentModel.BrowsableAttribute(false)]public Borland.Vcl.TStrings FixedLanguages {
            get { return FFixedLanguages; }
            set { SetFixedLanguages(value); }
        }
        /// <summary>
        /// FromIndex and ToIndex are one-based language positions. Each list is padded by
        /// NormalizeList first so every slot exists before siMoveLanguageInList reorders it. At run
        /// time the strings collection is reloaded after its list changes.
        /// </summary>
        public void MoveLanguage([System.Runtime.InteropServices.In]int FromIndex, [System.Runtime.InteropServices.In]int ToIndex) {
            int I;
            int IL;
            string LN;
            TStringsType PType = TStringsType.stCaptions;
            do {
                Borland.Vcl.TStrings AStrings = GetPropListByType(PType);
                if (AStrings != null) {
                    NormalizeList(AStrings);
                    raltaLia.Units.raltaLia.siMoveLanguageInList(AStrings, FromIndex, ToIndex, FLangDelim);
                    if (PType == TStringsType.stStrings && AStrings != null && (Borland.Vcl.TComponentHelper.get_ComponentState(this) & Borland.Vcl.TComponentState.csDesigning) == 0) {
                        LoadStringsColl(FStringsColl, 0);
                    }
                }
                PType++;
            } while (System.Enum.IsDefined(typeof(TStringsType), PType));
            for (I = 0; I <= FExtendedTranslations.Count - 1; I++) {
                LN = FExtendedTranslations[I].FValues;
                FExtendedTranslations[I].FValues = "";
                // For extended translations the slot at FromIndex moves to ToIndex and the slots
                // between shift by one. Each slot is rewritten with a trailing delimiter.
                for (IL = 1; IL <= NumOfLanguages; IL++) {
                    // Worked case with three languages, FromIndex 1, ToIndex 3 and values
                    // "A|B|C|". IL 1 reads slot 1 (B), IL 2 reads slot 2 (C) and IL 3, the target,
                    // reads slot 0 (A), giving "B|C|A|".
                    if (IL == ToIndex) FExtendedTranslations[I].FValues += MemIni.Units.MemIni.ExtractTranslation(LN, FLangDelim, FromIndex - 1) + ((char)FLangDelim).ToString(); else if (IL >= System.Math.Min(FromIndex, ToIndex) && IL <= System.Math.Max(FromIndex, ToIndex)) FExtendedTranslations[I].FValues += MemIni.Units.MemIni.ExtractTranslation(LN, FLangDelim, IL - 1 + System.Math.Sign(ToIndex - FromIndex)) + ((char)FLangDelim).ToString(); else
                        FExtendedTranslations[I].FValues += MemIni.Units.MemIni.ExtractTranslation(LN, FLangDelim, IL - 1) + ((char)FLangDelim).ToString();
                }
            }
            // LangNames is zero-based, so both indexes are shifted down by one to keep the name
            // order matching the slot order.
            FLangNames.Move(FromIndex - 1, ToIndex - 1);
        }
        /// <summary>
        /// Removes one-based language Index from every list, from each extended item and from
        /// LangNames. For example, with three languages, deleting 2 turns "A|B|C|" into "A|C|".
        /// FNumLang is decremented directly and only at the end, because the rebuild loop needs the
        /// old count to visit every slot.
        /// </summary>
        public void DeleteLanguage([System.Runtime.InteropServices.In]int Index) {
            int I;
            int IL;
            string LN;
            TStringsType PType = TStringsType.stCaptions;
            do {
                Borland.Vcl.TStrings AStrings = GetPropListByType(PType);
                if (AStrings != null) {
                    NormalizeList(AStrings);
                    raltaLia.Units.raltaLia.siRemoveLanguageInList(AStrings, Index, FLangDelim);
                    if (PType == TStringsType.stStrings && AStrings != null && (Borland.Vcl.TComponentHelper.get_ComponentState(this) & Borland.Vcl.TComponentState.csDesigning) == 0) {
                        LoadStringsColl(FStringsColl, 0);
                    }
                }
                PType++;
            } while (System.Enum.IsDefined(typeof(TStringsType), PType));
            for (I = 0; I <= FExtendedTranslations.Count - 1; I++) {
                LN = FExtendedTranslations[I].FValues;
                FExtendedTranslations[I].FValues = "";
                for (IL = 1; IL <= NumOfLanguages; IL++) {
                    if (IL != Index) {
                        FExtendedTranslations[I].FValues += MemIni.Units.MemIni.ExtractTranslation(LN, FLangDelim, IL - 1) + ((char)FLangDelim).ToString();
                    }
                }
            }
            FLangNames.Delete(Index - 1);
            --FNumLang;
        }
        /// <summary>
        /// Adds a language slot at the end through the NumOfLanguages setter and expects FLangNames
        /// to have grown with it, since the new name is written into its last entry. MoveLanguage
        /// then shifts that last slot to Index; with two languages, inserting at 1 moves the new
        /// slot 3 to position 1.
        /// </summary>
        public void InsertLanguage([System.Runtime.InteropServices.In]int Index, [System.Runtime.InteropServices.In]string ALanguage) {
            NumOfLanguages += 1;
            FLangNames.set_Strings(FLangNames.Count - 1, ALanguage);
            MoveLanguage(NumOfLanguages, Index);
        }
        /// <summary>
        /// Reads only the language names from a file by loading it into a temporary instance of the
        /// same runtime type. The type must have a public constructor that takes one Component
        /// parameter, which is invoked with null. Binary files are loaded with TSIBFileManager
        /// under the owner's class name, and other files with LoadAllFromFileDNC. The temporary
        /// instance is freed even if loading fails.
        /// </summary>
        public void GetLanguageNamesFromFile([System.Runtime.InteropServices.In]string FileName, [System.Runtime.InteropServices.In]Borland.Vcl.TStrings LanguageList) {
            TsiCustomLang TempComp;
            TSIBFileManager fm;
            TempComp = GetType().GetConstructor(new System.Type[] { typeof(System.ComponentModel.Component) }).Invoke(new object[] { null }) as TsiCustomLang;
            try {
                TempComp.FSIBLoading = true;
                // The temporary instance is put under the same owner as this one before loading.
                Borland.Vcl.TComponentHelper.InsertComponent(Borland.Vcl.TComponentHelper.get_Owner(this), TempComp);
                if (raltaLia.Units.raltaLia.siIsBinaryFile(FileName)) {
                    fm = new TSIBFileManager();
                    try {
                        fm.LoadFromFile(TempComp, Borland.Vcl.TComponentHelper.get_Owner(this).GetType().Name, FileName);
                    } finally {
                        fm.Free();
                    }
                } else
                    TempComp.LoadAllFromFileDNC(FileName, true);
                LanguageList.Assign(TempComp.LangNames);
            } finally {
                TempComp.Free();
            }
        }
        /// <summary>
        /// Pads each entry with delimiters until it has at least FNumLang + 1 of them. The loop
        /// appends FNumLang - count + 1 delimiters; with FNumLang 2, "ID|A" has one, gains two and
        /// becomes "ID|A||". Entries that already have enough are left unchanged.
        /// </summary>
        public void NormalizeList(Borland.Vcl.TStrings AList) {
            string S;
            int I, J;
            for (I = 0; I <= AList.Count - 1; I++) {
                S = AList.get_Strings(I);
                for (J = raltaLia.Units.raltaLia.siCharCount(S, ((char)FLangDelim).ToString()); J <= FNumLang; J++) {
                    S += ((char)FLangDelim).ToString();
                }
                AList.set_Strings(I, S);
            }
        }
        [System.ComponentModel.BrowsableAttribute(false)]public bool UseInheritedData {
            get { return FUseInheritedData; }
            set { FUseInheritedData = value; }
        }
        /// <summary>
        /// One-based substring that never throws. A null string gives "", an index below 1 is
        /// treated as 1, and a count that runs past the end is cut to the remaining length, so
        /// CopyText("abc", 2, int.MaxValue) gives "bc". An index past the end or a count of 0 or
        /// less gives "".
        /// </summary>
        private static string CopyText(string S, int Index, int Count) {
            if (S == null) return "";
            if (Index < 1) Index = 1;
            if (Index > S.Length || Count <= 0) return "";
            if (Count > S.Length - Index + 1) Count = S.Length - Index + 1;
            return S.Substring(Index - 1, Count);
        }
        /// <summary>
        /// One-based removal that does nothing for a null or empty string, an index outside the
        /// string or a non-positive count. A count that runs past the end is cut to the rest of the
        /// string. When Pos finds no dot, the count is 0, so the path loops above leave the text
        /// unchanged.
        /// </summary>
        private static void DeleteText(ref string S, int Index, int Count) {
            if (string.IsNullOrEmpty(S) || Index < 1 || Index > S.Length || Count <= 0) return;
            if (Count > S.Length - Index + 1) Count = S.Length - Index + 1;
            S = S.Remove(Index - 1, Count);
        }
    }
}
