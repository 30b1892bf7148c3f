/*
 * Implements the property setters and reflection helpers of a multi-language translation
 * component. Each translated entry is one string whose language columns are separated by the
 * FLangDelim character. Most setters check the component state first: while it is loading they
 * only store the value, and otherwise they rebuild lists, normalize strings or call
 * ChangeLanguage. The string-list setters also leave a code in FPropForChange that tells
 * ChangeLanguage which list changed, and SetActLang resets that code before switching language.
 * The property helpers find a named property through a TsiPropInfoList, which they free in a
 * finally block, and read or write strings, fonts or charsets through it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Text;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace raltaLia
{
    public partial class TsiCustomLang : System.ComponentModel.Component
    {
        /// <summary>
        /// Unregisters from the previous dispatcher before switching. While loading, it copies the
        /// language count, default language and default-language flag from the new dispatcher
        /// instead of registering. Outside loading, it registers only when the component has an
        /// owner and FSIBLoading is false.
        /// </summary>
        internal void SetLangDispatcher(TsiLangDispatcher Value)
        {
            // Both conditions are needed: re-assigning the same dispatcher keeps its reference,
            // and a null old dispatcher has nothing to remove.
            if (FLangDispatcher != Value && FLangDispatcher != null)
            {
                FLangDispatcher.RemovePossibleReference(this);
            }
            FLangDispatcher = Value;
            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) != 0)
            {
                if (FLangDispatcher != null)
                {
                    FNumLang = FLangDispatcher.NumOfLanguages;
                    FDefaultLanguage = FLangDispatcher.DefaultLanguage;
                    FUseDefaultLanguage = FLangDispatcher.UseDefaultLanguage;
                }
            }
            else
            if (FLangDispatcher != null && TComponentHelper.get_Owner(this) != null && !FSIBLoading)
            {
                FLangDispatcher.AddReference(this);
            }
        }

        /// <summary>
        /// Value is a 1-based language index whose valid range is 1..FNumLang. Setting the current
        /// value does nothing. An out-of-range value raises ELanguageError, except during loading,
        /// where it is silently ignored.
        /// </summary>
        internal void SetActLang(int Value)
        {
            // -1 is the marker for "no cursor saved", so the finally block restores the cursor
            // only when this method changed it.
            TCursor SavedCursor = (TCursor)(-1);
            if (Value != FActLang)
            {
                if (Value > 0 && Value <= FNumLang)
                {
                    // Outside design time, and only when no global atom with this name exists, a
                    // warning dialog is shown; answering Yes opens an order page through the
                    // shell.
                    if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && Windows.GlobalFindAtom("@SICHECK") == 0)
                    {
                        if (Dialogs.MessageDlg("Shareware version of TsiLang Components Suite displays\rnag screen while running.\rDo you want to order full version now?", TMsgDlgType.mtWarning, TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo, 0) == Controls.mrYes)
                        {
                            ShellAPI.ShellExecute(Windows.GetDesktopWindow(), "open", "http://www.order-site.example/order.html", "", "", 1);
                        }
                    }
                    // Clears the single-list code that the string setters leave in FPropForChange,
                    // so a language switch is not tagged with a stale list.
                    FPropForChange = -1;
                    // The wait cursor is shown only when one is configured (not -1), the screen
                    // still shows the default cursor, and the component is not being designed, so
                    // a cursor the caller already set is left alone.
                    if ((int)FChangingCursor != -1 && Forms.Screen.Cursor == Controls.crDefault && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
                    {
                        SavedCursor = Forms.Screen.Cursor;
                        Forms.Screen.Cursor = FChangingCursor;
                    }
                    try
                    {
                        if (FLangDispatcher != null || (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                        {
                            if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
                            {
                                BuildList();
                            }
                        }
                        // FActLang must hold the new index before FLanguage and ChangeLanguage
                        // read it.
                        FActLang = Value;
                        // Keeps FLanguage matching the 1-based index; for example, Value 2 takes
                        // FLangNames[1]. This is skipped when the name list is shorter than the
                        // index.
                        if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 && FLangNames.Count >= FActLang)
                        {
                            FLanguage = FLangNames[FActLang - 1];
                        }
                        // During loading without a dispatcher, the language is not applied here.
                        if (FLangDispatcher != null || (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                        {
                            ChangeLanguage();
                        }
                    }
                    finally
                    {
                        if ((int)FChangingCursor != -1 && (int)SavedCursor != -1 && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
                        {
                            Forms.Screen.Cursor = SavedCursor;
                        }
                    }
                }
                else if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                {
                    // For example, with three languages and Value 5 the message reports 5 and the
                    // range up to NumOfLanguages.
                    throw new ELanguageError(Value + " - is not a valid property value!\rValue must be within [1.." + NumOfLanguages + "]!");
                }
            }
        }

        /// <summary>
        /// Value must be positive, and this check applies even while loading. When the count
        /// shrinks, every entry of the lists typed stCaptions through stLabels is cut so that only
        /// the leading columns for the first Value languages remain; the names list is then padded
        /// or trimmed to the new count.
        /// </summary>
        internal void SetNumLang(int Value)
        {
            if (Value != FNumLang)
            {
                if (Value > 0)
                {
                    if (Value < FNumLang)
                    {
                        for (var Added = TStringsType.stCaptions; Added <= TStringsType.stLabels; Added++)
                        {
                            var sl = GetPropListByType(Added);
                            if (sl != null)
                            {
                                for (var I = 0; I <= sl.Count - 1; I++)
                                {
                                    // Len is one less than the position WordPosition reports for
                                    // word number Value+2. For example, if that word is reported
                                    // at position 9, the first 8 characters are kept.
                                    int Len = Units.raltaLia.WordPosition(Value + 2, sl[I], new string(new char[] { (char)FLangDelim })) - 1;
                                    // When Len is zero or negative, the entry is emptied
                                    // completely.
                                    sl[I] = Len > 0 ? sl[I].Substring(0, Math.Min(Len, sl[I].Length)) : "";
                                }
                            }
                        }
                    }
                    FNumLang = Value;
                    // At design time strings are normalized before the names list is resized; at
                    // run time this happens afterwards, together with the collection update.
                    if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0 && (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                    {
                        NormalizeStrings();
                    }
                    if (FNumLang > FLangNames.Count)
                    {
                        while (FNumLang > FLangNames.Count)
                        {
                            // New names are numbered by position; for example, with two names the
                            // next one added is "Language N3".
                            FLangNames.Add("Language N" + SysUtils.IntToStr(FLangNames.Count + 1));
                        }
                    }
                    if (FNumLang < FLangNames.Count)
                    {
                        while (FNumLang < FLangNames.Count)
                        {
                            // Surplus names are removed from the end, so the leading language
                            // names survive.
                            FLangNames.Delete(FLangNames.Count - 1);
                        }
                    }
                    if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                    {
                        NormalizeStrings();
                        UpdateStrCollections();
                    }
                }
                else
                {
                    throw new ELanguageError(SysUtils.IntToStr(Value) + " - is not a valid property value !\r"
                        + "Value must be more than ZERO !");
                }
            }
        }

        /// <summary>
        /// Copies the contents with Assign rather than keeping the caller's list. Nothing happens
        /// when Equals reports a match. Code 0 tags the captions list for ChangeLanguage; the
        /// sibling setters use 1 for hints, 2 for labels, 3 for fonts, 4 for multi-lines, 6 for
        /// strings, 7 for others, 8 for system, 9 for collections and 10 for charsets.
        /// </summary>
        internal void SetCaptions(TStrings Value)
        {
            if (!FCaptions.Equals(Value))
            {
                FCaptions.Assign(Value);
                FPropForChange = 0;
                ChangeLanguage();
            }
        }

        internal void SetHints(TStrings Value)
        {
            if (!FHints.Equals(Value))
            {
                FHints.Assign(Value);
                FPropForChange = 1;
                ChangeLanguage();
            }
        }

        internal void SetLabels(TStrings Value)
        {
            if (!FDisplayLabels.Equals(Value))
            {
                FDisplayLabels.Assign(Value);
                FPropForChange = 2;
                ChangeLanguage();
            }
        }

        internal void SetStrings(TStrings Value)
        {
            if (!FStrings.Equals(Value))
            {
                FStrings.Assign(Value);
                FPropForChange = 6;
                ChangeLanguage();
            }
        }

        internal void SetFonts(TStrings Value)
        {
            if (!FFonts.Equals(Value))
            {
                FFonts.Assign(Value);
                FPropForChange = 3;
                ChangeLanguage();
            }
        }

        internal void SetMultiLines(TStrings Value)
        {
            if (!FMultiLines.Equals(Value))
            {
                FMultiLines.Assign(Value);
                FPropForChange = 4;
                ChangeLanguage();
            }
        }

        /// <summary>
        /// Unlike the sibling setters, it sets no FPropForChange code and does not call
        /// ChangeLanguage.
        /// </summary>
        internal void SetDlgsCaptions(TStrings Value)
        {
            if (!FDlgsCaptions.Equals(Value))
            {
                FDlgsCaptions.Assign(Value);
            }
        }

        internal void SetOthers(TStrings Value)
        {
            if (!FOthers.Equals(Value))
            {
                FOthers.Assign(Value);
                FPropForChange = 7;
                ChangeLanguage();
            }
        }

        internal void SetSystem(TStrings Value)
        {
            if (!FSystem.Equals(Value))
            {
                FSystem.Assign(Value);
                FPropForChange = 8;
                ChangeLanguage();
            }
        }

        internal void SetCharSets(TStrings Value)
        {
            if (!FCharSets.Equals(Value))
            {
                FCharSets.Assign(Value);
                FPropForChange = 10;
                ChangeLanguage();
            }
        }

        internal void SetCollections(TStrings Value)
        {
            if (!FCollections.Equals(Value))
            {
                FCollections.Assign(Value);
                FPropForChange = 9;
                ChangeLanguage();
            }
        }

        /// <summary>
        /// ChangeLangDelim is called while FLangDelim still holds the old delimiter, so it can
        /// rewrite the stored strings from the old character to the new one. While loading, only
        /// the field changes.
        /// </summary>
        internal void SetLangDelim(byte Value)
        {
            if (FLangDelim != Value)
            {
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                {
                    ChangeLangDelim(FLangDelim, Value);
                }
                FLangDelim = Value;
            }
        }

        /// <summary>
        /// The rebuild runs only outside loading.
        /// </summary>
        internal void SetDoNotList(TStrings Value)
        {
            if (!FDoNotList.Equals(Value))
            {
                FDoNotList.Assign(Value);
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                {
                    ReBuildDoNotList();
                }
            }
        }

        /// <summary>
        /// Value is ignored; the version string is always the fixed value.
        /// </summary>
        internal void SetVersion(string Value)
        {
            FVersion = "6.0.1";
        }

        /// <summary>
        /// Compares references, not contents. FNumLang always follows the new list's count.
        /// </summary>
        internal void SetLangNames(TStrings Value)
        {
            if (FLangNames != Value)
            {
                FLangNames.Assign(Value);
                // FActLang is a 1-based index into the new list; it is used only while it is still
                // within the list, before FNumLang is reset to the list's count.
                if (FActLang <= FLangNames.Count)
                    FLanguage = FLangNames[FActLang - 1];
                FNumLang = FLangNames.Count;
            }
        }

        /// <summary>
        /// Outside loading, a name that is not in LangNames raises ELanguageError. During loading,
        /// an unknown name is appended to the list instead.
        /// </summary>
        internal void SetLanguage(string Value)
        {
            if (FLanguage != Value)
            {
                if (FLangNames.IndexOf(Value) < 0)
                {
                    if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                    {
                        throw new ELanguageError("Language name shall be included in LangNames property!");
                    }
                    FLangNames.Add(Value);
                }
                FLanguage = Value;
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0 && !FSIBLoading && FLangNames.IndexOf(FLanguage) > -1)
                {
                    // The list position is 0-based, so the first name becomes active language 1.
                    ActiveLanguage = FLangNames.IndexOf(FLanguage) + 1;
                }
            }
        }

        /// <summary>
        /// At design time, turning on loUseExtCommonStrings clears the local dialog-caption and
        /// system lists.
        /// </summary>
        internal void SetOptions(TsiLangOptions Value)
        {
            if (FOptions != Value)
            {
                FOptions = Value;
                if ((FOptions & TsiLangOptions.loUseExtCommonStrings) != 0 && (TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
                {
                    FDlgsCaptions.Clear();
                    FSystem.Clear();
                }
            }
        }

        internal void SetNeedAllDlgs(bool Value)
        {
            if (Value != FNeedAllDlgs)
            {
                FNeedAllDlgs = Value;
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                {
                    // Dialog entries are filled in only outside loading.
                    FillNewDialogs();
                }
            }
        }

        /// <summary>
        /// The excluded properties are applied before BuildList runs, so the rebuilt list reflects
        /// the exclusions. Both steps are skipped while loading.
        /// </summary>
        internal void SetExProps(TStrings Value)
        {
            if (!FExProps.Equals(Value))
            {
                FExProps.Assign(Value);
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                {
                    ExcludeProperties();
                    BuildList();
                }
            }
        }

        /// <summary>
        /// Returns true unless the owner's class name appears in the do-not-translate list.
        /// </summary>
        internal bool GetTranslateOwner()
        {
            bool Result = FDoNotList.IndexOf(TObjectHelper.ClassName(TObjectHelper.ClassType(TComponentHelper.get_Owner(this)))) < 0;
            return Result;
        }

        internal void SetStringsTypes(TStrings Value)
        {
            if (!FStringsTypes.Equals(Value))
            {
                FStringsTypes.Assign(Value);
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                {
                    BuildList();
                }
            }
        }

        internal void SetSmartProps(TStrings Value)
        {
            if (!FSmartProps.Equals(Value))
            {
                FSmartProps.Assign(Value);
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                {
                    BuildList();
                }
            }
        }

        /// <summary>
        /// Stored as given, with no range check or rebuild.
        /// </summary>
        internal void SetFixedLanguages(TStrings Value)
        {
            FFixedLanguages.Assign(Value);
        }

        internal void SetHandleResourceStrings(bool Value)
        {
            FHandleResourceStrings = Value;
        }

        /// <summary>
        /// The range check is skipped while loading. At run time, the collection is re-sorted by
        /// the new index.
        /// </summary>
        internal void SetResourceLanguageIndex(ushort Value)
        {
            if (FResourceLanguageIndex != Value)
            {
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                {
                    if (Value < 1 || Value > FNumLang)
                    {
                        throw new ELanguageError(Value + " - is not a valid property value!\rValue must be within [1.." + NumOfLanguages + "]!");
                    }
                }
                FResourceLanguageIndex = Value;
                if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0 && (TComponentHelper.get_ComponentState(this) & TComponentState.csLoading) == 0)
                {
                    FLangStringsColl.SortID = Value;
                    FLangStringsColl.Sort();
                }
            }
        }

        internal void SetExtendedTranslations(TsiExtendedItems Value)
        {
            FExtendedTranslations = Value;
        }

        /// <summary>
        /// Replaces every occurrence of the old delimiter character in each extended item's Values
        /// string. The loop index j is 1-based, so j-1 addresses the character.
        /// </summary>
        internal void ChangeDelimOnExtended(byte OldDelim, byte NewDelim)
        {
            for (var i = 0; i <= FExtendedTranslations.Count - 1; i++)
            {
                StringBuilder tmp = new StringBuilder(FExtendedTranslations[i].Values);
                for (var j = 1; j <= tmp.Length; j++)
                {
                    if (tmp[j - 1] == OldDelim)
                    {
                        tmp[j - 1] = (char)NewDelim;
                    }
                }
                FExtendedTranslations[i].Values = tmp.ToString();
            }
        }

        /// <summary>
        /// Returns false for a null object or a missing property. PropTypes is a bit set keyed by
        /// the type kind's ordinal: a kind with ordinal 5 needs bit 32 set. An empty PropTypeName
        /// accepts any type name; otherwise the name must match case-insensitively through
        /// CompareText.
        /// </summary>
        internal bool ObjectHasProperty(object AObject, string PropName, string PropTypeName, TTypeKinds PropTypes)
        {
            bool Result = false;
            MemberInfo PInfo;
            TsiPropInfoList Props;
            if (AObject != null)
            {
                Props = new TsiPropInfoList(AObject, TypInfo.tkProperties);
                try
                {
                    PInfo = Props.Find(PropName);
                    if (PInfo != null)
                    {
                        TTypeKind Kind = TTypeInfoHelper.Kind(TPropInfoHelper.PropType(PInfo));
                        Result = ((int)PropTypes & (1 << (int)Kind)) != 0 && (string.IsNullOrEmpty(PropTypeName) || SysUtils.CompareText(TPropInfoHelper.PropType(PInfo).Name, PropTypeName) == 0);
                    }
                }
                finally
                {
                    Props.Free();
                }
            }
            return Result;
        }

        /// <summary>
        /// Returns an empty string when the object is null or has no such property.
        /// </summary>
        internal string GetObjectStrProperty(object AObject, string PropName)
        {
            string Result = "";
            MemberInfo PInfo;
            TsiPropInfoList Props;
            if (AObject != null)
            {
                Props = new TsiPropInfoList(AObject, TypInfo.tkProperties);
                try
                {
                    PInfo = Props.Find(PropName);
                    if (PInfo != null)
                    {
                        Result = siGetStrprop(AObject, PInfo);
                    }
                }
                finally
                {
                    Props.Free();
                }
            }
            return Result;
        }

        /// <summary>
        /// Reads the object's "Font" property and returns an empty string when the property is
        /// missing or does not hold a TFont.
        /// </summary>
        internal string GetObjectFontName(object AObject)
        {
            string Result = "";
            MemberInfo PInfo;
            TsiPropInfoList Props;
            TFont AFont;

            if (AObject != null)
            {
                Props = new TsiPropInfoList(AObject, TypInfo.tkProperties);
                try
                {
                    PInfo = Props.Find("Font");
                    if (PInfo != null)
                    {
                        AFont = Units.raltaLia.siGetObjectProp(AObject, PInfo) as TFont;
                        if (AFont != null)
                        {
                            Result = AFont.Name;
                        }
                    }
                }
                finally
                {
                    Props.Free();
                }
            }
            return Result;
        }

        /// <summary>
        /// Returns 0 when the object is null, has no "Font" property, or that property does not
        /// hold a TFont.
        /// </summary>
        internal byte GetObjectFontCharset(object AObject)
        {
            byte Result = 0;
            MemberInfo PInfo;
            TsiPropInfoList Props;
            TFont AFont;
            if (AObject != null)
            {
                Props = new TsiPropInfoList(AObject, TypInfo.tkProperties);
                try
                {
                    PInfo = Props.Find("Font");
                    if (PInfo != null)
                    {
                        AFont = Units.raltaLia.siGetObjectProp(AObject, PInfo) as TFont;
                        if (AFont != null)
                        {
                            Result = (byte)AFont.Charset;
                        }
                    }
                }
                finally
                {
                    Props.Free();
                }
            }
            return Result;
        }

        /// <summary>
        /// Does nothing when the object is null or the property is not found.
        /// </summary>
        internal void SetObjectStrProperty(object AObject, string PropName, string PropValue)
        {
            MemberInfo PInfo;
            TsiPropInfoList Props;
            if (AObject != null)
            {
                Props = new TsiPropInfoList(AObject, TypInfo.tkProperties);
                try
                {
                    PInfo = Props.Find(PropName);
                    if (PInfo != null)
                    {
                        siSetStrProp(AObject, PInfo, PropValue);
                    }
                }
                finally
                {
                    Props.Free();
                }
            }
        }

        /// <summary>
        /// When the option is switched on and the system list is empty, it is seeded with 15
        /// entries. Each entry is a locale name followed by a delimiter and the MyLocales value
        /// followed by another delimiter, so only the first language column is filled.
        /// </summary>
        internal void SetChangeLocales(bool Value)
        {
            if (FSysChange != Value)
            {
                FSysChange = Value;
                if (FSysChange && FSystem.Count == 0)
                {
                    for (var I = 1; I <= 15; I++)
                    {
                        FSystem.Add(Units.raltaLia.LocalesNames[I - 1] + (char)FLangDelim + MyLocales[I - 1] + (char)FLangDelim);
                    }
                }
            }
        }

        /// <summary>
        /// True only when the do-not-translate list has entries; the other DoStore methods below
        /// apply the same non-empty test to their own lists.
        /// </summary>
        internal bool DoStoreDNT()
        {
            bool Result = FDoNotList.Count > 0;
            return Result;
        }

        internal bool DoStoreExcluded()
        {
            bool Result = FExProps.Count > 0;
            return Result;
        }

        internal bool DoStoreExtended()
        {
            bool Result = FExtendedTranslations.Count > 0;
            return Result;
        }

        internal bool DoStoreSmart()
        {
            bool Result = FSmartProps.Count > 0;
            return Result;
        }

        /// <summary>
        /// Takes translation number 1 from the delimited string and transforms it. An empty result
        /// is returned unchanged.
        /// </summary>
        internal string CreateStrForTestMode(string ATranslations, byte ALangDelim)
        {
            string Result = MemIni.Units.MemIni.ExtractTranslation(ATranslations, ALangDelim, 1);
            if (!string.IsNullOrEmpty(Result))
            {
                Result = CreateTestFromString(Result);
            }
            return Result;
        }

        /// <summary>
        /// Reads the test-mode kind from the dispatcher. Flip-case and expand-chars delegate to
        /// helper routines, and any other kind returns S unchanged. The expand-width mode
        /// upper-cases the text, then pads it until its width in Tahoma 8 reaches the width of S
        /// plus Perc percent.
        /// </summary>
        internal string CreateTestFromString(string S)
        {
            string Result = S;
            switch (FLangDispatcher.FTestModeInfo.FKind)
            {
                case TTestModeKind.tmkFlipCase:
                    Result = Units.raltaLia.siFlipCase(S);
                    break;
                case TTestModeKind.tmkExpandWidth:
                    Result = SysUtils.AnsiUpperCase(S);
                    int Perc = 0;
                    if (FLangDispatcher != null)
                    {
                        Perc = FLangDispatcher.FTestModeInfo.FExpandWidthPercent;
                    }
                    // The canvas draws on the screen device context from GetDC(0). The finally
                    // block frees the canvas and releases that context even if measuring fails.
                    TCanvas MyCanvas = new TCanvas();
                    var DC = Windows.GetDC(0);
                    try
                    {
                        MyCanvas.Handle = DC;
                        MyCanvas.Font.Name = "Tahoma";
                        MyCanvas.Font.Size = 8;
                        int I = Result == null ? 0 : Result.Length;
                        // Uses integer arithmetic: with S measuring 100 pixels and Perc 30, the
                        // loop runs until the result is at least 130 pixels wide.
                        while (MyCanvas.TextWidth(Result) < MyCanvas.TextWidth(S)
                            + MyCanvas.TextWidth(S) * Perc / 100)
                        {
                            Result = Result.Insert(I - 1, FLangDispatcher.FTestModeInfo.FPaddingChar.ToString());
                            I -= 2;
                            if (I <= 1)
                            {
                                I = Result.Length - 1;
                            }
                        }
                    }
                    finally
                    {
                        MyCanvas.Free();
                        Windows.ReleaseDC(0, DC);
                    }
                    break;
                case TTestModeKind.tmkExpandChars:
                    Result = Units.raltaLia.siExpandStringByChars(S, FLangDispatcher.FTestModeInfo.FExpandCharsPercent,
                        FLangDispatcher.FTestModeInfo.FPaddingChar);
                    break;
            }
            return Result;
        }

        /// <summary>
        /// Wide-string properties receive the value converted from ANSI with the current charset's
        /// code page. Other string kinds are set directly.
        /// </summary>
        internal void siSetStrProp(object AObject, MemberInfo PInfo, string PropValue)
        {
            if (AObject != null)
            {
                if (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(PInfo)) == TTypeKind.tkWString)
                {
                    AnsiString strToTranslate = new AnsiString(PropValue);
                    TypInfo.SetWideStrProp(AObject, PInfo, Units.raltaLia.AnsiStringToWideStringCP(strToTranslate, CurrentCharset));
                }
                else
                {
                    TypInfo.SetStrProp(AObject, PInfo, PropValue);
                }
            }
        }

        /// <summary>
        /// Result stays null, not empty, when AObject is null.
        /// </summary>
        internal string siGetStrprop(object AObject, MemberInfo PInfo)
        {
            string Result = null;
            if (AObject != null)
            {
                if (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(PInfo)) == TTypeKind.tkWString)
                {
                    Result = TypInfo.GetStrProp(AObject, PInfo);
                }
                else
                {
                    Result = TypInfo.GetStrProp(AObject, PInfo);
                }
            }
            return Result;
        }

        /// <summary>
        /// Looks the property up directly from the class's type info instead of through a
        /// TsiPropInfoList. Nothing happens when the property is absent.
        /// </summary>
        internal void IntSetStringProp(object Obj, string PropName, string PropValue)
        {
            MemberInfo PInfo = TypInfo.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(Obj)), PropName);
            if (PInfo != null)
            {
                siSetStrProp(Obj, PInfo, PropValue);
            }
        }

        /// <summary>
        /// Out-of-range values are ignored silently rather than raising an error as SetActLang
        /// does.
        /// </summary>
        internal void SetDefaultLanguage(int Value)
        {
            if (Value >= 1 && Value <= FNumLang)
            {
                FDefaultLanguage = Value;
            }
        }

        internal void SetUseDefaultLanguage(bool Value)
        {
            FUseDefaultLanguage = Value;
        }
    }
}
