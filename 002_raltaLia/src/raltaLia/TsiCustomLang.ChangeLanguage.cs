using System;
using Borland.Delphi;
using Borland.Vcl;

namespace raltaLia
{
    [Borland.Delphi.TUnitName("raltaLia")]
    public partial class TsiCustomLang : System.ComponentModel.Component, IDisposable
    {
        /// <summary>
        /// Runs the whole translation pass for the current FActLang in a fixed order: charset
        /// refresh, optional extended items, the owner's own Caption and Hint, the per-list passes,
        /// the owner's Font and charset, late extended items, and finally the event. Later steps
        /// can overwrite what earlier ones wrote, so keep this order when inserting steps.
        /// </summary>
        public virtual void ChangeLanguage()
        {
            // state is built fresh on each call and passed by ref to every TranslateStrings call,
            // so the test-mode flag set below reaches each per-list pass.
            TestModeState state = new TestModeState();
            int index = 0;
            TFont font = null;
            string line = null;
            string text = null;
            // Every step below reads or writes properties of the owner, so nothing runs while
            // FSIBLoading is set or when there is no owner; in that case the event is not raised
            // either.
            if (FSIBLoading || TComponentHelper.get_Owner(this) == null)
            {
                return;
            }
            // Test mode holds only when a dispatcher is attached and its TestModeInfo is active.
            if (FLangDispatcher != null && FLangDispatcher.TestModeInfo.Active)
            {
                state.TestMode = true;
            }
            else
            {
                state.TestMode = false;
            }
            // Refreshed on every call before any list is handled, ahead of both the extended
            // translations and the font and charset steps.
            UpdateCurrentCharset();
            // Extended translations run here only on a full pass (FPropForChange == -1) with
            // FTranslateExtendedFirst set. The mirror check near the end covers a full pass
            // without it, so a full pass runs them exactly once and a single-list pass not at all.
            if (FTranslateExtendedFirst && FPropForChange == -1)
            {
                ChangeLangForExtended();
            }
            // The owner's Caption and Hint share one try whose catch discards every exception. A
            // failure here, for example inside SetObjectStrProperty, silently skips the rest of
            // this block but never stops the per-list passes below.
            try
            {
                if (FCaptions.Count > 0 && TranslateOwner && FSmartProps.IndexOf(string.Concat(TObjectHelper.ClassName(TObjectHelper.ClassType(TComponentHelper.get_Owner(this))), ".Caption")) < 0 && ObjectHasProperty(TComponentHelper.get_Owner(this), "Caption", "", (TTypeKinds)(uint)Units.raltaLia.tkStrings))
                {
                    line = FCaptions.get_Strings(0);
                    // The key is the text before the first FLangDelim character, compared
                    // case-insensitively with the owner's class name; for "TForm1<d>Main<d>..."
                    // the key is "TForm1". A line with no delimiter gives AnsiPos 0, a count of -1
                    // and so an empty key, which matches no class.
                    if (Borland.Vcl.Units.SysUtils.CompareText(CopyStr(line, 1, Borland.Vcl.Units.SysUtils.AnsiPos(((char)FLangDelim).ToString(), line) - 1), TObjectHelper.ClassName(TObjectHelper.ClassType(TComponentHelper.get_Owner(this)))) == 0)
                    {
                        // Fallbacks are tried in order. First the active-language column; then, in
                        // test mode for any language above 1, a generated test string; then, under
                        // ttGetDefault, the entry's default text. An empty result at the end
                        // leaves Caption unchanged.
                        text = IntExtractTranslation(line, FLangDelim, FActLang);
                        if (state.TestMode && StrEquals(text, "") && FActLang > 1)
                        {
                            text = CreateStrForTestMode(line, FLangDelim);
                        }
                        if (StrEquals(text, "") && FTranslateType == TTranslateType.ttGetDefault)
                        {
                            text = GetTextFromByIndex(FCaptions, 0, true);
                        }
                        if (!StrEquals(text, ""))
                        {
                            // Text is written only when FOverrideActionsValues is set, the owner
                            // has no Action property, or its Action is null. This keeps it from
                            // writing over a control whose Action is assigned.
                            if (FOverrideActionsValues || !ObjectHasProperty(TComponentHelper.get_Owner(this), "Action", "", (TTypeKinds)128) || ((TControl)(object)TComponentHelper.get_Owner(this)).Action == null)
                            {
                                SetObjectStrProperty(TComponentHelper.get_Owner(this), "Caption", text);
                            }
                        }
                    }
                }
                if (FHints.Count > 0 && TranslateOwner && FSmartProps.IndexOf(string.Concat(TObjectHelper.ClassName(TObjectHelper.ClassType(TComponentHelper.get_Owner(this))), ".Hint")) < 0 && ObjectHasProperty(TComponentHelper.get_Owner(this), "Hint", "", (TTypeKinds)(uint)Units.raltaLia.tkStrings))
                {
                    line = FHints.get_Strings(0);
                    if (Borland.Vcl.Units.SysUtils.AnsiCompareText(CopyStr(line, 1, Borland.Vcl.Units.SysUtils.AnsiPos(((char)FLangDelim).ToString(), line) - 1), TObjectHelper.ClassName(TObjectHelper.ClassType(TComponentHelper.get_Owner(this)))) == 0)
                    {
                        text = IntExtractTranslation(line, FLangDelim, FActLang);
                        if (state.TestMode && StrEquals(text, "") && FActLang > 1)
                        {
                            text = CreateStrForTestMode(line, FLangDelim);
                        }
                        if (StrEquals(text, "") && FTranslateType == TTranslateType.ttGetDefault)
                        {
                            text = GetTextFromByIndex(FHints, 0, true);
                        }
                        if (!StrEquals(text, ""))
                        {
                            if (FOverrideActionsValues || !ObjectHasProperty(TComponentHelper.get_Owner(this), "Action", "", (TTypeKinds)128) || ((TControl)(object)TComponentHelper.get_Owner(this)).Action == null)
                            {
                                SetObjectStrProperty(TComponentHelper.get_Owner(this), "Hint", text);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // FPropForChange picks which lists are translated: -1 runs all of them, and each
            // single value below selects one list (3 and 10 both select fonts). A value not tested
            // here translates none of the lists but still reaches the owner font block and the
            // event.
            if (FPropForChange == -1 || FPropForChange == 0)
            {
                TranslateStrings(ref state, this, FCaptions, TStringsType.stCaptions);
            }
            if (FPropForChange == -1 || FPropForChange == 1)
            {
                TranslateStrings(ref state, this, FHints, TStringsType.stHints);
            }
            if (FPropForChange == -1 || FPropForChange == 2)
            {
                TranslateStrings(ref state, this, FDisplayLabels, TStringsType.stDisplayLabels);
            }
            if (FPropForChange == -1 || FPropForChange == 3 || FPropForChange == 10)
            {
                // Skipped when FDontHandleFonts is set, which the constructor does when the owner
                // has no Font property of type TFont.
                if (!FDontHandleFonts)
                {
                    TranslateStrings(ref state, this, FFonts, TStringsType.stFonts);
                }
            }
            if (FFonts.Count > 0 && TranslateOwner && FSmartProps.IndexOf(string.Concat(TObjectHelper.ClassName(TObjectHelper.ClassType(TComponentHelper.get_Owner(this))), ".Font")) < 0 && ObjectHasProperty(TComponentHelper.get_Owner(this), "Font", "TFont", (TTypeKinds)128))
            {
                line = FFonts.get_Strings(0);
                if (Borland.Vcl.Units.SysUtils.AnsiCompareText(CopyStr(line, 1, Borland.Vcl.Units.SysUtils.AnsiPos(((char)FLangDelim).ToString(), line) - 1), TObjectHelper.ClassName(TObjectHelper.ClassType(TComponentHelper.get_Owner(this)))) == 0)
                {
                    // A non-empty font name for the active language, or the default text under
                    // ttGetDefault, replaces the owner's Font.Name; an empty one leaves the name
                    // as it is.
                    text = MemIni.Units.MemIni.ExtractTranslation(line, FLangDelim, FActLang);
                    if (StrEquals(text, "") && FTranslateType == TTranslateType.ttGetDefault)
                    {
                        text = GetTextFromByIndex(FFonts, 0, true);
                    }
                    if (!StrEquals(text, ""))
                    {
                        font = Units.raltaLia.siGetObjectProp(TComponentHelper.get_Owner(this), Borland.Vcl.Units.TypInfo.GetPropInfo((object)TComponentHelper.get_Owner(this), "Font", (TTypeKinds)0)) as TFont;
                        font.Name = text;
                    }
                    // Looks up the charset name for the owner's class and active language in
                    // FCharSets and compares it with CHARSETSTR entries 0 to 18 (index runs 1 to
                    // 19). The first equal entry sets Font.Charset from the same slot of
                    // CHARSETVALS, and no match leaves the charset alone. This runs even when no
                    // font name was found.
                    line = GetStringValue(FCharSets, TObjectHelper.ClassName(TObjectHelper.ClassType(TComponentHelper.get_Owner(this))), FActLang);
                    index = 1;
                    do
                    {
                        if (StrEquals(Units.raltaLia.CHARSETSTR[index - 1], line))
                        {
                            font = Units.raltaLia.siGetObjectProp(TComponentHelper.get_Owner(this), Borland.Vcl.Units.TypInfo.GetPropInfo((object)TComponentHelper.get_Owner(this), "Font", (TTypeKinds)0)) as TFont;
                            font.Charset = (TFontCharset)(int)Units.raltaLia.CHARSETVALS[index - 1];
                            break;
                        }
                        index++;
                    }
                    while (index != 20);
                }
            }
            if (FPropForChange == -1 || FPropForChange == 4)
            {
                TranslateStrings(ref state, this, FMultiLines, TStringsType.stMultiLines);
            }
            if (FPropForChange == -1 || FPropForChange == 7)
            {
                TranslateStrings(ref state, this, FOthers, TStringsType.stOtherStrings);
            }
            // Locale data is applied only when FSysChange is set, and the constructor starts it as
            // false.
            if (FPropForChange == -1 || FPropForChange == 8)
            {
                if (FSysChange)
                {
                    TranslateStrings(ref state, this, FSystem, TStringsType.stLocales);
                }
            }
            if (FPropForChange == -1 || FPropForChange == 9)
            {
                TranslateStrings(ref state, this, FCollections, TStringsType.stCollections);
            }
            // Mirror of the earlier check: on a full pass without FTranslateExtendedFirst,
            // extended translations run after every list, so anything they write lands after the
            // list passes.
            if (!FTranslateExtendedFirst && FPropForChange == -1)
            {
                ChangeLangForExtended();
            }
            // Raised on every call that gets past the early exit, including single-list passes,
            // after all translation work is done.
            if (FOnChangeLanguage != null)
            {
                FOnChangeLanguage(this);
            }
        }

        /// <summary>
        /// Creates the translation lists and captures the current locale settings. It throws before
        /// TComponentHelper.Create runs when the owner already holds a TsiCustomLang, so each owner
        /// gets at most one.
        /// </summary>
        public TsiCustomLang(System.ComponentModel.Component AOwner)
        {
            // Fifteen slots: 0 to 10 copy single SysUtils format values, and 11 to 14 hold the
            // comma-joined month and day names built below.
            MyLocales = new string[15];
            FSIBLoading = false;
            int index = 0;
            if (AOwner != null)
            {
                // An existing TsiCustomLang of any derived type among the owner's components,
                // TsiLang included, makes this constructor throw.
                for (index = 0; index <= TComponentHelper.get_ComponentCount(AOwner) - 1; index++)
                {
                    if (TComponentHelper.get_Components(AOwner, index) is TsiCustomLang)
                    {
                        throw new Exception("Only one TsiCustomLang component per Form/DataModule allowed!");
                    }
                }
            }
            TComponentHelper.Create(this, AOwner);
            FLangDispatcher = null;
            // Languages are numbered from 1. By default one language named "Language N1" is
            // active, and FPropForChange -1 makes ChangeLanguage translate every list.
            FActLang = 1;
            FNumLang = 1;
            FPropForChange = -1;
            FSysChange = false;
            FDontChange = false;
            // The delimiter starts as character code 1; ChangeLanguage and DelOldNames split keys
            // from translation columns at this character.
            FLangDelim = 1;
            FVersion = "6.0.1";
            FTranslateType = TTranslateType.ttNoChange;
            FCaptions = new TStringList();
            FHints = new TStringList();
            FDisplayLabels = new TStringList();
            FStrings = new TStringList();
            FFonts = new TStringList();
            FMultiLines = new TStringList();
            FOthers = new TStringList();
            FDlgsCaptions = new TStringList();
            FSystem = new TStringList();
            FCharSets = new TStringList();
            FCollections = new TStringList();
            FDoNotList = new TStringList();
            FLangNames = new TStringList();
            FLangNames.Add("Language N1");
            FLanguage = FLangNames.get_Strings(0);
            FillDialogs();
            MyLocales[0] = Borland.Vcl.Units.SysUtils.CurrencyString;
            MyLocales[1] = Borland.Vcl.Units.SysUtils.ThousandSeparator;
            MyLocales[2] = Borland.Vcl.Units.SysUtils.DecimalSeparator;
            MyLocales[3] = Borland.Vcl.Units.SysUtils.DateSeparator;
            MyLocales[4] = Borland.Vcl.Units.SysUtils.ShortDateFormat;
            MyLocales[5] = Borland.Vcl.Units.SysUtils.LongDateFormat;
            MyLocales[6] = Borland.Vcl.Units.SysUtils.TimeSeparator;
            MyLocales[7] = Borland.Vcl.Units.SysUtils.TimeAMString;
            MyLocales[8] = Borland.Vcl.Units.SysUtils.TimePMString;
            MyLocales[9] = Borland.Vcl.Units.SysUtils.ShortTimeFormat;
            MyLocales[10] = Borland.Vcl.Units.SysUtils.LongTimeFormat;
            MyLocales[11] = "";
            // Builds a string such as "Jan,Feb,...,Dec," from the 12 short month names (index 1 to
            // 12), and DeleteStr at position Length then drops the trailing comma. The day-name
            // loops below do the same with 7 names.
            index = 1;
            do
            {
                MyLocales[11] = string.Concat(MyLocales[11], Borland.Vcl.Units.SysUtils.ShortMonthNames[index - 1], ",");
                index++;
            }
            while (index != 13);
            DeleteStr(ref MyLocales[11], MyLocales[11] == null ? 0 : MyLocales[11].Length, 1);
            MyLocales[12] = "";
            index = 1;
            do
            {
                MyLocales[12] = string.Concat(MyLocales[12], Borland.Vcl.Units.SysUtils.LongMonthNames[index - 1], ",");
                index++;
            }
            while (index != 13);
            DeleteStr(ref MyLocales[12], MyLocales[12] == null ? 0 : MyLocales[12].Length, 1);
            MyLocales[13] = "";
            index = 1;
            do
            {
                MyLocales[13] = string.Concat(MyLocales[13], Borland.Vcl.Units.SysUtils.ShortDayNames[index - 1], ",");
                index++;
            }
            while (index != 8);
            DeleteStr(ref MyLocales[13], MyLocales[13] == null ? 0 : MyLocales[13].Length, 1);
            MyLocales[14] = "";
            index = 1;
            do
            {
                MyLocales[14] = string.Concat(MyLocales[14], Borland.Vcl.Units.SysUtils.LongDayNames[index - 1], ",");
                index++;
            }
            while (index != 8);
            DeleteStr(ref MyLocales[14], MyLocales[14] == null ? 0 : MyLocales[14].Length, 1);
            FOptions = (TsiLangOptions)0;
            FNeedAllDlgs = false;
            FChangingCursor = (TCursor)(-1);
            FExProps = new TStringList();
            FRaiseExc = false;
            FOverrideActionsValues = false;
            FStringsTypes = new TStringList();
            // Adds AdditionalNames entries 0 and 1 as text; the loop stops when index reaches 3.
            index = 1;
            do
            {
                FStringsTypes.Add(Convert.ToString(Units.raltaLia.AdditionalNames[index - 1].Data));
                index++;
            }
            while (index != 3);
            FSmartProps = new TStringList();
            FOnInher = false;
            FFixedLanguages = new TStringList();
            FStringsColl = new TsiStringsCollection(TsiStringsCollectionItem.StringsCollectionItemFactory.Instance, this);
            FLangStringsColl = new TsiStringsCollection(TsiStringsCollectionItem.StringsCollectionItemFactory.Instance, this);
            FExtendedTranslations = new TsiExtendedItems(TsiExtendedItem.ExtendedItemFactory.Instance, this);
            FResourceLanguageIndex = 1;
            IgnoreRemoval = false;
            // With no owner, fonts are handled. Otherwise they are handled only when the owner
            // publishes a Font property of type TFont, the same check ChangeLanguage uses for the
            // owner's font.
            if (AOwner == null)
            {
                FDontHandleFonts = false;
            }
            else
            {
                FDontHandleFonts = !ObjectHasProperty(AOwner, "Font", "TFont", (TTypeKinds)128);
            }
            FTranslateExtendedFirst = false;
            DoNotEmptyStream = false;
            FUseInheritedData = false;
            FUseDefaultLanguage = false;
            FDefaultLanguage = 1;
            // Fills FExProps with default property names, one entry per line of the assigned text.
            FExProps.Text =
                "Category\r\n" +
                "SecondaryShortCuts\r\n" +
                "HelpKeyword\r\n" +
                "InitialDir\r\n" +
                "HelpKeyword\r\n" +
                "ActivePage\r\n" +
                "ImeName\r\n" +
                "DefaultExt\r\n" +
                "FileName\r\n" +
                "FieldName\r\n" +
                "PickList\r\n" +
                "DisplayFormat\r\n" +
                "EditMask\r\n" +
                "KeyList\r\n" +
                "LookupDisplayFields\r\n" +
                "DropDownSpecRow\r\n" +
                "TableName\r\n" +
                "DatabaseName\r\n" +
                "IndexName\r\n" +
                "MasterFields";
            // Shows a yes/no prompt only when bit 16 of the component state is clear and no global
            // atom of that name exists. Only a dialog result of 6 goes on to start the shell.
            if (((int)TComponentHelper.get_ComponentState(this) & 16) == 0 && Borland.Vcl.Units.Windows.GlobalFindAtom("@SICHECK") == 0 && Borland.Vcl.Units.Dialogs.MessageDlg("Shareware version of TsiLang Components Suite displays\rnag screen while running.\rDo you want to order full version now?", TMsgDlgType.mtWarning, (TMsgDlgButtons)3, 0) == 6)
            {
                Borland.Vcl.Units.ShellAPI.ShellExecute(Borland.Vcl.Units.Windows.GetDesktopWindow(), "open", "http://www.vendor.example/order.html", "", "", 1);
            }
        }

        /// <summary>
        /// Frees every list the constructor created plus FTmpStrings, once: Disposed_ turns later
        /// calls into no-ops. The dispatcher, if any, is called first, while the lists still exist.
        /// </summary>
        public virtual void Dispose()
        {
            if (!Disposed_)
            {
                if (FLangDispatcher != null)
                {
                    FLangDispatcher.RemovePossibleReference(this);
                }
                FLangNames.Free();
                FCaptions.Free();
                FHints.Free();
                FDisplayLabels.Free();
                FStrings.Free();
                FFonts.Free();
                FMultiLines.Free();
                FDlgsCaptions.Free();
                FOthers.Free();
                FSystem.Free();
                FCharSets.Free();
                FCollections.Free();
                FDoNotList.Free();
                FExProps.Free();
                // FTmpStrings exists only after DelOldNames has run, hence the null check.
                if (FTmpStrings != null)
                {
                    FTmpStrings.Free();
                }
                FStringsTypes.Free();
                FSmartProps.Free();
                FFixedLanguages.Free();
                FStringsColl.Free();
                FLangStringsColl.Free();
                FExtendedTranslations.Free();
                // Disposed_ is set only after base.Dispose returns, so an exception from any Free
                // above leaves it false.
                base.Dispose();
                Disposed_ = true;
            }
        }

        /// <summary>
        /// Prunes AStrings in place. Entries whose key names a missing component, or for
        /// collections a missing item, are moved to FTmpStrings. For lists up to stHints, entries
        /// for components bound to an action are dropped unless FOverrideActionsValues is set.
        /// After a removal the index is not advanced, or is stepped back, so the entry that slides
        /// into the slot is still examined.
        /// </summary>
        public void DelOldNames(TStrings AStrings, TStringsType Propty)
        {
            int index = 0;
            System.ComponentModel.Component component = null;
            int propIndex = 0;
            TsiPropInfoList propList = null;
            int itemIndex = 0;
            string name = null;
            // Acts only on types up to stMultiLines and on types from stOtherStrings on, except
            // stLocales; any other type leaves AStrings untouched.
            if (Propty <= TStringsType.stMultiLines || Propty >= TStringsType.stOtherStrings && Propty != TStringsType.stLocales)
            {
                if (FTmpStrings == null)
                {
                    FTmpStrings = new TStringList();
                }
                if (Propty == TStringsType.stCollections)
                {
                    // Collection keys look like "Grid1.Columns[3].Title" or
                    // "Grid1.Properties.Items[2].Caption" before the first delimiter, and the part
                    // before the first dot names the component.
                    for (index = 0; index <= AStrings.Count - 1; index++)
                    {
                        name = CopyStr(AStrings.get_Strings(index), 1, Borland.Vcl.Units.SysUtils.AnsiPos(((char)FLangDelim).ToString(), AStrings.get_Strings(index)) - 1);
                        name = CopyStr(name, 1, Borland.Vcl.Units.SysUtils.AnsiPos(".", name) - 1);
                        // A missing component moves the entry to FTmpStrings; index-- offsets the
                        // loop's index++ so the next entry, now in this slot, is checked.
                        if (TComponentHelper.FindComponent(TComponentHelper.get_Owner(this), name) == null)
                        {
                            FTmpStrings.Add(AStrings.get_Strings(index));
                            AStrings.Delete(index);
                            index--;
                        }
                        else
                        {
                            // Trace for "Grid1.Columns[3].Title": componentName is "Grid1", the
                            // rest is "Columns[3].Title", and cutting at the next dot gives
                            // "Columns[3]". With a "Properties." prefix that segment is removed
                            // first, and the lookup target becomes the component's Properties
                            // object.
                            name = CopyStr(AStrings.get_Strings(index), 1, Borland.Vcl.Units.SysUtils.AnsiPos(((char)FLangDelim).ToString(), AStrings.get_Strings(index)) - 1);
                            string componentName = CopyStr(name, 1, Borland.Vcl.Units.SysUtils.AnsiPos(".", name) - 1);
                            name = CopyStr(name, Borland.Vcl.Units.SysUtils.AnsiPos(".", name) + 1, int.MaxValue);
                            bool isProperties = false;
                            if (Borland.Vcl.Units.SysUtils.AnsiPos("Properties.", name) != 1)
                            {
                                name = CopyStr(name, 1, Borland.Vcl.Units.SysUtils.AnsiPos(".", name) - 1);
                            }
                            else
                            {
                                isProperties = true;
                                DeleteStr(ref name, 1, Borland.Delphi.Units.System.Pos(".", name));
                                name = CopyStr(name, 1, Borland.Delphi.Units.System.Pos(".", name) - 1);
                            }
                            // Takes the digits between '[' and the last character. For
                            // "Columns[3]" (length 10, '[' at 8) it copies 1 character from
                            // position 9, giving 3, and name then becomes "Columns". A non-numeric
                            // index makes StrToInt throw out of this method.
                            itemIndex = Borland.Vcl.Units.SysUtils.StrToInt(CopyStr(name, Borland.Vcl.Units.SysUtils.AnsiPos("[", name) + 1, name.Length - Borland.Vcl.Units.SysUtils.AnsiPos("[", name) - 1));
                            name = CopyStr(name, 1, Borland.Vcl.Units.SysUtils.AnsiPos("[", name) - 1);
                            object target = null;
                            if (!isProperties)
                            {
                                target = TComponentHelper.FindComponent(TComponentHelper.get_Owner(this), componentName);
                                propList = new TsiPropInfoList(target, (TTypeKinds)261886);
                            }
                            else
                            {
                                target = TComponentHelper.FindComponent(TComponentHelper.get_Owner(this), componentName);
                                target = Units.raltaLia.siGetObjectProp(target, Borland.Vcl.Units.TypInfo.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(target)), "Properties"));
                                propList = new TsiPropInfoList(target, (TTypeKinds)261886);
                            }
                            // The entry stays when the named TCollection property has more than
                            // itemIndex items; for example Count 3 with itemIndex 3 moves it to
                            // FTmpStrings. If no property of that name holds a TCollection, the
                            // entry is kept. propList is freed even if reading a property throws.
                            try
                            {
                                for (propIndex = 0; propIndex <= propList.Count - 1; propIndex++)
                                {
                                    if (StrEquals(propList[propIndex].Name, name) && Units.raltaLia.siGetObjectProp(target, propList[propIndex]) is TCollection)
                                    {
                                        if (itemIndex < (Units.raltaLia.siGetObjectProp(target, propList[propIndex]) as TCollection).Count)
                                        {
                                            break;
                                        }
                                        FTmpStrings.Add(AStrings.get_Strings(index));
                                        AStrings.Delete(index);
                                        index--;
                                        break;
                                    }
                                }
                            }
                            finally
                            {
                                propList.Free();
                            }
                        }
                    }
                }
                else
                {
                    // The Captions, Hints, Fonts and CharSets lists start at entry 1, because
                    // ChangeLanguage reads entry 0 as the owner's own. They start at 0 when the
                    // owner lacks the matching property, so that entry is then checked like the
                    // others.
                    if (Propty <= TStringsType.stHints || Propty == TStringsType.stFonts || Propty == TStringsType.stCharSets)
                    {
                        index = 1;
                    }
                    else
                    {
                        index = 0;
                    }
                    if (index == 1)
                    {
                        switch (Propty)
                        {
                            case TStringsType.stCaptions:
                                if (!ObjectHasProperty(TComponentHelper.get_Owner(this), "Caption", "", (TTypeKinds)(uint)Units.raltaLia.tkStrings))
                                {
                                    index--;
                                }
                                break;
                            case TStringsType.stHints:
                                if (!ObjectHasProperty(TComponentHelper.get_Owner(this), "Hint", "", (TTypeKinds)(uint)Units.raltaLia.tkStrings))
                                {
                                    index--;
                                }
                                break;
                            case TStringsType.stFonts:
                            case TStringsType.stCharSets:
                                if (!ObjectHasProperty(TComponentHelper.get_Owner(this), "Font", "TFont", (TTypeKinds)128))
                                {
                                    index--;
                                }
                                break;
                        }
                    }
                    // index advances only when an entry is kept; each removal, whether moved or
                    // deleted, uses continue without incrementing.
                    System.ComponentModel.Component current = TComponentHelper.get_Owner(this);
                    while (index <= AStrings.Count - 1)
                    {
                        switch (Propty)
                        {
                            // For these types the key is "Name.Rest". The entry is kept when Name
                            // is the owner's class name or an owned component, as in
                            // "TForm1.Items" or "Memo1.Lines".
                            case TStringsType.stMultiLines:
                            case TStringsType.stOtherStrings:
                            case TStringsType.stCollections:
                            case TStringsType.stListView_TreeView_Items:
                                name = CopyStr(AStrings.get_Strings(index), 1, Borland.Vcl.Units.SysUtils.AnsiPos(((char)FLangDelim).ToString(), AStrings.get_Strings(index)) - 1);
                                name = CopyStr(name, 1, Borland.Vcl.Units.SysUtils.AnsiPos(".", name) - 1);
                                if (StrEquals(TObjectHelper.ClassName(TObjectHelper.ClassType(current)), name) || TComponentHelper.FindComponent(current, name) != null)
                                {
                                    break;
                                }
                                FTmpStrings.Add(AStrings.get_Strings(index));
                                AStrings.Delete(index);
                                continue;
                            default:
                                // For other types the whole key is the component name, e.g.
                                // "Button1" in "Button1<d>OK<d>...".
                                if (TComponentHelper.FindComponent(current, CopyStr(AStrings.get_Strings(index), 1, Borland.Vcl.Units.SysUtils.AnsiPos(((char)FLangDelim).ToString(), AStrings.get_Strings(index)) - 1)) == null)
                                {
                                    FTmpStrings.Add(AStrings.get_Strings(index));
                                    AStrings.Delete(index);
                                    continue;
                                }
                                break;
                        }
                        component = TComponentHelper.FindComponent(current, CopyStr(AStrings.get_Strings(index), 1, Borland.Vcl.Units.SysUtils.AnsiPos(((char)FLangDelim).ToString(), AStrings.get_Strings(index)) - 1));
                        // Applies to types up to stHints in enum order, unless
                        // FOverrideActionsValues is set. An entry for a control whose Action is
                        // set, or for a component whose published Action property holds a
                        // component, is deleted outright and not kept in FTmpStrings. This matches
                        // the Action check in ChangeLanguage.
                        if (Propty <= TStringsType.stHints && !FOverrideActionsValues && (component is TControl && (component as TControl).Action != null || Borland.Vcl.Units.TypInfo.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(component)), "Action") != null && Units.raltaLia.siGetObjectProp(component, Borland.Vcl.Units.TypInfo.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(component)), "Action")) is System.ComponentModel.Component))
                        {
                            AStrings.Delete(index);
                            continue;
                        }
                        else
                        {
                            index++;
                            continue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a list type to the published TStrings property of the same name on this component,
        /// using the enum name minus its first two characters: stCaptions gives "Captions" and
        /// stOtherStrings gives "OtherStrings". Returns null when no property has that name or its
        /// value is not TStrings. The property list is freed in every case.
        /// </summary>
        public virtual TStrings GetPropListByType(TStringsType PropType)
        {
            string temp = CopyStr(Borland.Vcl.Units.TypInfo.GetEnumName(typeof(TStringsType), (int)PropType), 3, int.MaxValue);
            TsiPropInfoList pl = new TsiPropInfoList(this, (TTypeKinds)261886);
            try
            {
                TStrings result = null;
                if (pl.Find(temp) != null)
                {
                    result = Units.raltaLia.siGetObjectProp(this, pl.Find(temp)) as TStrings;
                }
                return result;
            }
            finally
            {
                pl.Free();
            }
        }

        /// <summary>
        /// Reverse lookup: tries each TStringsType value from stCaptions up to but not including
        /// 12, comparing the trimmed enum name with AName case-insensitively, so "captions" finds
        /// stCaptions. The first match decides, and no match returns null.
        /// </summary>
        public TStrings GetPropListByName(string AName)
        {
            TStrings result = null;
            TStringsType j = TStringsType.stCaptions;
            do
            {
                string temp = CopyStr(Borland.Vcl.Units.TypInfo.GetEnumName(typeof(TStringsType), (int)j), 3, int.MaxValue);
                if (Borland.Vcl.Units.SysUtils.CompareText(temp, AName) == 0)
                {
                    result = GetPropListByType(j);
                    break;
                }
                j++;
            }
            while (j != (TStringsType)12);
            return result;
        }

        /// <summary>
        /// 1-based substring with Delphi Copy rules. null gives "", a start below 1 moves to 1, a
        /// start past the end or a count of 0 or less gives "", and an overlong count is clipped;
        /// CopyStr("abc", 2, 10) is "bc". The AnsiPos(...) - 1 counts above rely on a missing match
        /// giving a count of -1 and so "".
        /// </summary>
        private static string CopyStr(string s, int index, int count)
        {
            if (s == null)
            {
                return "";
            }
            if (index < 1)
            {
                index = 1;
            }
            if (index > s.Length || count <= 0)
            {
                return "";
            }
            if (count > s.Length - index + 1)
            {
                count = s.Length - index + 1;
            }
            return s.Substring(index - 1, count);
        }

        /// <summary>
        /// 1-based removal. A null string, an out-of-range start or a non-positive count leaves s
        /// unchanged, and count is clipped at the end. Deleting at Length with count 1 drops only
        /// the last character, which is how the constructor trims trailing commas.
        /// </summary>
        private static void DeleteStr(ref string s, int index, int count)
        {
            if (s == null || index < 1 || index > s.Length || count <= 0)
            {
                return;
            }
            if (count > s.Length - index + 1)
            {
                count = s.Length - index + 1;
            }
            s = s.Remove(index - 1, count);
        }

        /// <summary>
        /// Case-sensitive ordinal compare with null treated as empty, so StrEquals(null, "") is
        /// true; the code above tests for empty translations this way.
        /// </summary>
        private static bool StrEquals(string a, string b)
        {
            return string.Equals(a ?? "", b ?? "", StringComparison.Ordinal);
        }
    }
}
