using System;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using MemIni;
using raltaLia.Units;

namespace raltaLia
{
    [TUnitName("raltaLia")]
    public partial class TsiCustomLang : Component, IDisposable,
        __nee4b568280f14116b953c323,     // magic interface
        __n529e580687b6b2426e710764      // magic interface
    {
        public virtual void ReplaceStringValue(TStrings AStrings, string Value, string AName, int ALang)
        {
            // Parse actual StringList, supports DelphiMultiLine strings
            for (int i = 0; i <= AStrings.Count - 1; i++)
            {
                // k is 0 when a line has no delimiter. Copy(...,1,-1) then gives "", so such a
                // line can only match an empty AName.
                int k = SysUtils.AnsiPos(((char)FLangDelim).ToString(), AStrings[i]);
                string s = Copy(AStrings[i], 1, k - 1);
                if (SysUtils.CompareText(s, AName) == 0)
                {
                    // Set value in this Component's Strings property or PageProps string
                    sbyte stringInside = 0; // 0=Searching name, 1=found name, 2=replacing
                    int t = 0;
                    string au = "";
                    int aj = AStrings[i]?.Length ?? 0;
                    for (int j = 1; j <= aj; j++)
                    {
                        if (AStrings[i][j - 1] == FLangDelim) t++;
                        // Characters are skipped from the delimiter that opens language ALang up
                        // to the next delimiter. With "Name~en~de~" and ALang=1, the text "en" is
                        // not copied.
                        if (t == ALang) stringInside = 1; // not replacing (try to find next lang sect)
                        if (t == ALang + 1) // finished match
                        {
                            // The new value goes in as soon as the counter passes ALang. The old
                            // text of that language was never appended, because stringInside was 1
                            // while t equalled ALang.
                            au = au + ((char)FLangDelim).ToString() + Value;
                            stringInside = 2; // changing values
                            t++;
                        }
                        if (stringInside == 0 || stringInside == 2) au += AStrings[i][j - 1].ToString();
                    }
                    // If stringInside is still 1, the line ended inside the target language, so no
                    // later delimiter was found. The value is appended at the end and the old tail
                    // of the line is dropped.
                    if (stringInside == 1)
                    {
                        AStrings[i] = au + ((char)FLangDelim).ToString() + Value;
                    }
                    else
                    {
                        AStrings[i] = au;
                    }
                    break;
                }
            }
            // Parse local Strings and LangStrings (for run-time changes - i.e. StringGrid)
            if (((int)TComponentHelper.get_ComponentState(this) & 16) == 0 /* csDesigning */ && object.Equals(AStrings, FStrings))
            {
                // Search by ID
                for (int i = 0; i <= FStringsColl.Count - 1; i++)
                {
                    if (SysUtils.CompareText(AName, FStringsColl[i].ID) == 0)
                    {
                        FStringsColl[i].Values[ALang - 1] = Value;
                        break;
                    }
                }
                // Search in Lang Strings
                for (int i = 0; i <= FLangStringsColl.Count - 1; i++)
                {
                    if (SysUtils.CompareText(AName, FLangStringsColl[i].ID) == 0)
                    {

                        FLangStringsColl[i].Values[ALang - 1] = Value;
                        break;
                    }
                }
            }
        }

        public string GetStringValue(TStrings AStrings, string AName, int ALang)
        {
            string result = "";
            for (int i = 0; i <= AStrings.Count - 1; i++)
            {
                string temp;
                // A read error on one line is treated as an empty line, so the scan goes on. Field
                // 0 of each line is its name.
                try
                {
                    temp = AStrings[i];
                }
                catch (EListError )
                {
                    temp = "";
                }
                string name = MemIni.Units.MemIni.ExtractTranslation(temp, FLangDelim, 0);
                if (SysUtils.CompareText(name, AName) == 0)
                {
                    result = MemIni.Units.MemIni.ExtractTranslation(temp, FLangDelim, ALang);
                    break;
                }
            }
            return result;
        }

        public string GetTextFrom(TStrings AStrings, string TextID, bool GetDefault)
        {
            string result = "";
            // When the shared-strings options are set, the lookup goes to the first registered
            // component whose matching list is not empty. Without a dispatcher the result is "".
            // If no component has entries, control falls through to the local search.
            if ((fOptions & TsiLangOptions.loUseExtCommonStrings) != 0 && object.Equals(AStrings, FDlgsCaptions))
            {
                if (FLangDispatcher == null)
                {
                    return result;
                }
                for (int i = 0; i <= FLangDispatcher.FSIComponents.Count - 1; i++)
                {
                    if ((FLangDispatcher.FSIComponents[i] as TsiCustomLang).FDlgsCaptions.Count > 0)
                    {
                        result = GetTextFrom((FLangDispatcher.FSIComponents[i] as TsiCustomLang).FDlgsCaptions, TextID, GetDefault);
                        return result;
                    }
                }
            }
            if ((fOptions & TsiLangOptions.loUseExtCommonStrings) != 0 && object.Equals(AStrings, FSystem))
            {
                if (FLangDispatcher == null)
                {
                    return result;
                }
                for (int i = 0; i <= FLangDispatcher.FSIComponents.Count - 1; i++)
                {
                    if ((FLangDispatcher.FSIComponents[i] as TsiCustomLang).FSystem.Count > 0)
                    {
                        result = GetTextFrom((FLangDispatcher.FSIComponents[i] as TsiCustomLang).FSystem, TextID, GetDefault);
                        return result;
                    }
                }

            }
            if ((fOptions & TsiLangOptions.loUseExtUDStrings) != 0 && object.Equals(AStrings, FStrings))
            {
                if (FLangDispatcher == null)
                {
                    return result;
                }
                for (int i = 0; i <= FLangDispatcher.FSIComponents.Count - 1; i++)
                {
                    if ((FLangDispatcher.FSIComponents[i] as TsiCustomLang).FStrings.Count > 0)
                    {
                        result = GetTextFrom((FLangDispatcher.FSIComponents[i] as TsiCustomLang).FStrings, TextID, GetDefault);
                        return result;
                    }
                }

            }

            if (((int)TComponentHelper.get_ComponentState(this) & 16) == 0 /* csDesigning */
                && object.Equals(AStrings, FStrings))
            {
                // Look in local Strings collection
                // Search for 'ID' - fast, but don't forget for special comparison
                // when 'AnsiComp' = False (ANSI-dependent) and
                //      'AllowOldComp' = True (for compatibility with older formats)
                if (FRaiseExc && FStringsColl.GetIDIndex(TextID) == -1)
                {
                    throw ELanguageError.CreateFmt(ELanguageError.LanguageErrorFactory.lsFatal, raltaLia.Units.raltaLia.SStringNotFound, new object[] { TextID });
                }
                result = FStringsColl.GetTranslationByID(TextID, FActLang);
                // Test mode handler
                if (FLangDispatcher != null && FLangDispatcher.TestModeInfo.Active && string.CompareOrdinal(result, "") == 0)
                {
                    // Language 1 is the fallback every other language reads from, so test-mode
                    // text is built from it only when a later language is empty.
                    if (FActLang > 1) // 1 is always filled - don't change it
                    {
                        result = CreateTestFromString(FStringsColl.GetTranslationByID(TextID, 1));
                    }
                }
                if ((string.CompareOrdinal(result, "") == 0) && GetDefault)
                {
                    result = FStringsColl.GetTranslationByID(TextID, 1);
                }
            }
            else
            {
                int k;
                // A fast path is used when the first line already starts with "TextID<delim>", so
                // k=1. Otherwise the search looks for a line break followed by the upper-cased ID
                // and delimiter. The line break makes sure only a whole name at a line start can
                // match, not a suffix of another name.
                if (SysUtils.AnsiCompareText(Copy(AStrings.Text, 1, (TextID?.Length ?? 0) + 1), TextID + ((char)FLangDelim).ToString()) != 0)
                {
                    k = MemIni.Units.MemIni.SearchBM("\r\n" + SysUtils.AnsiUpperCase(TextID + ((char)FLangDelim).ToString()),
                        SysUtils.AnsiUpperCase(AStrings.Text));
                }
                else
                {
                    k = 1;
                }
                if (k > 0)
                {
                    // s runs from the match to the end of the whole text. ExtractTranslation is
                    // passed more than one line, so it must stop at the line end itself.
                    string s = Copy(AStrings.Text, k, int.MaxValue);
                    string str = MemIni.Units.MemIni.ExtractTranslation(s, FLangDelim, FActLang);
                    // Test mode handler
                    if (FLangDispatcher != null && FLangDispatcher.TestModeInfo.Active && string.CompareOrdinal(str, "") == 0)
                    {
                        if (FActLang > 1) // 1 is always filled - don't change it
                        {
                            str = CreateStrForTestMode(s, FLangDelim);
                        }
                    }
                    if ((string.CompareOrdinal(str, "") == 0) && GetDefault)
                    {
                        str = MemIni.Units.MemIni.ExtractTranslation(s, FLangDelim, 1);
                    }
                    result = str;
                }
                else
                {
                    if (FRaiseExc)
                    {
                        throw ELanguageError.CreateFmt(ELanguageError.LanguageErrorFactory.lsFatal, raltaLia.Units.raltaLia.SStringNotFound, new object[] { TextID });
                    }
                }
            }
            return result;
        }

        public string GetTextFromByIndex(TStrings AStrings, int ID, bool GetDefault)
        {
            string result = "";
            if ((fOptions & TsiLangOptions.loUseExtCommonStrings) != 0 && object.Equals(AStrings, FSystem))
            {
                if (FLangDispatcher == null)
                {
                    return result;
                }
                for (int i = 0; i <= FLangDispatcher.FSIComponents.Count - 1; i++)
                {
                    if ((FLangDispatcher.FSIComponents[i] as TsiCustomLang).FSystem.Count > 0)
                    {
                        result = GetTextFromByIndex((FLangDispatcher.FSIComponents[i] as TsiCustomLang).FSystem, ID, GetDefault);
                        return result;
                    }
                }
            }
            if ((fOptions & TsiLangOptions.loUseExtCommonStrings) != 0 && object.Equals(AStrings, FDlgsCaptions))
            {
                if (FLangDispatcher == null)
                {
                    return result;
                }
                for (int i = 0; i <= FLangDispatcher.FSIComponents.Count - 1; i++)
                {
                    if ((FLangDispatcher.FSIComponents[i] as TsiCustomLang).FDlgsCaptions.Count > 0)
                    {
                        result = GetTextFromByIndex((FLangDispatcher.FSIComponents[i] as TsiCustomLang).FDlgsCaptions, ID, GetDefault);
                        return result;
                    }
                }
            }
            // An out-of-range index gives "" and is not treated as an error, even when FRaiseExc
            // is set.
            if (ID < 0 || ID > AStrings.Count - 1)
            {
                result = "";
            }
            else
            {
                string str = MemIni.Units.MemIni.ExtractTranslation(AStrings[ID], FLangDelim, FActLang);
                // GetDefault falls back to language 1 only when the active language's text is
                // empty.
                if ((string.CompareOrdinal(str, "") == 0) && GetDefault)
                {
                    str = MemIni.Units.MemIni.ExtractTranslation(AStrings[ID], FLangDelim, 1);
                }
                result = str;
            }
            return result;
        }

        public void ChangeLangDelim(byte OldDelim, byte NewDelim)
        {
            // This covers every list type from stCaptions through stStrings. Types with no list
            // come back as null and are skipped.
            for (TStringsType j = TStringsType.stCaptions; j <= TStringsType.stStrings; j++)
            {
                TStrings strs = GetPropListByType(j);
                if (strs != null)
                {
                    ChangeDelimOnStrs(OldDelim, NewDelim, strs);
                }
            }
            ChangeDelimOnExtended(OldDelim, NewDelim);
        }

        public void ReBuildDoNotList()
        {
            for (int i = 0; i <= FDoNotList.Count - 1; i++)
            {
                Component dest = TComponentHelper.FindComponent(TComponentHelper.get_Owner(this), FDoNotList[i]);

                if (dest != null)
                {
                    MakeNotification(this.FCaptions, dest, TOperation.opRemove, TStringsType.stCaptions);
                    MakeNotification(this.FHints, dest, TOperation.opRemove, TStringsType.stHints);
                    MakeNotification(this.FDisplayLabels, dest, TOperation.opRemove, TStringsType.stDisplayLabels);
                    MakeNotification(this.FFonts, dest, TOperation.opRemove, TStringsType.stFonts);
                    MakeNotification(this.FMultiLines, dest, TOperation.opRemove, TStringsType.stMultiLines);
                    MakeNotification(this.FOthers, dest, TOperation.opRemove, TStringsType.stOtherStrings);
                    // Charsets are sent with stFonts because they are part of the font data. The
                    // same holds at 310.
                    MakeNotification(this.FCharSets, dest, TOperation.opRemove, TStringsType.stFonts);
                    MakeNotification(this.FCollections, dest, TOperation.opRemove, TStringsType.stCollections);
                }
                else if (string.CompareOrdinal(FDoNotList[i], TComponentHelper.get_Owner(this).GetType().Name) == 0)
                {
                    MakeNotification(this.FCaptions, TComponentHelper.get_Owner(this), TOperation.opRemove, TStringsType.stCaptions);
                    MakeNotification(this.FHints, TComponentHelper.get_Owner(this), TOperation.opRemove, TStringsType.stHints);
                    MakeNotification(this.FDisplayLabels, TComponentHelper.get_Owner(this), TOperation.opRemove, TStringsType.stDisplayLabels);
                    MakeNotification(this.FFonts, TComponentHelper.get_Owner(this), TOperation.opRemove, TStringsType.stFonts);
                    MakeNotification(this.FMultiLines, TComponentHelper.get_Owner(this), TOperation.opRemove, TStringsType.stMultiLines);
                    MakeNotification(this.FOthers, TComponentHelper.get_Owner(this), TOperation.opRemove, TStringsType.stOtherStrings);
                    MakeNotification(this.FCharSets, TComponentHelper.get_Owner(this), TOperation.opRemove, TStringsType.stFonts);
                    MakeNotification(this.FCollections, TComponentHelper.get_Owner(this), TOperation.opRemove, TStringsType.stCollections);
                }
            }
        }

        public void ExcludeProperties()
        {
            if (FExProps.IndexOf("Caption") >= 0) FCaptions.Clear();
            if (FExProps.IndexOf("Hint") >= 0) FHints.Clear();
            if (FExProps.IndexOf("DisplayLabel") >= 0) FDisplayLabels.Clear();
            // Excluding Font also clears the charsets, so Charset needs no separate entry in that
            // case.
            if (FExProps.IndexOf("Font") >= 0)
            {
                FFonts.Clear();
                FCharSets.Clear();
            };
            if (FExProps.IndexOf("Charset") >= 0) FCharSets.Clear();
            // Only the multi-line, other-string and collection lists are filtered item by item.
            // The lists above are cleared whole.
            for (TStringsType j = TStringsType.stCaptions; j <= TStringsType.stStrings; j++)
            {
                switch (j)
                {

                    case TStringsType.stMultiLines:
                    case TStringsType.stOtherStrings:
                    case TStringsType.stCollections:
                        {
                            ExcludeFromList(this, GetPropListByType(j), j == TStringsType.stCollections);
                            break;
                        }
                }
            }
        }

        public virtual int LoadFromStream(TStringsType PropType, TStream AStream, bool CanRewrite)
        {
            int result = -1;
            string IniName = raltaLia.Units.raltaLia.IniNames[(int)PropType];
            TStrings propStrings = GetPropListByType(PropType);
            if (propStrings != null)
            {
                TStrings PropStrings = propStrings;
                if (CanRewrite)
                {
                    // Without CanRewrite the new lines are added after the existing ones.
                    PropStrings.Clear();
                }
                TStringList sl = new TStringList();
                TStrings Lines = new TStringList();
                MemIni.TMemIniFile mfile = new MemIni.TMemIniFile("");
                try
                {

                    AStream.Position = 0;
                    Lines.LoadFromStream(AStream);
                    mfile.SetStrings(Lines);
                    Lines.Clear();
                    string delim;
                    // The file delimiter is independent of FLangDelim. Values are rewritten from
                    // the file delimiter into FLangDelim below.
                    delim = mfile.ReadString("OPTIONS", "DELIMITER", "~!@#");
                    int i = 1;
                    // The old language names are replaced only when the file has this section.
                    // Reading stops at the first missing Language_N, so names after a gap are
                    // lost.
                    if (mfile.SectionExists("Language names - for internal use only!"))
                        FLangNames.Clear();
                    while (true)
                    {
                        string str = mfile.ReadString("Language names - for internal use only!", "Language_" + SysUtils.IntToStr(i), "");
                        if (string.CompareOrdinal(str, "") != 0)
                            FLangNames.Add(str);
                        i++;
                        if (string.CompareOrdinal(str, "") == 0)
                            break;
                    }
                    // FNumLang is taken from the loaded names. When the file has no names section,
                    // it is recounted from the names kept in memory.
                    FNumLang = FLangNames.Count;
                    FFixedLanguages.Clear();
                    for (i = 1; i <= FNumLang; i++)
                    {
                        bool b = mfile.ReadBool("OPTIONS", "Language_Fixed" + SysUtils.IntToStr(i), false);
                        if (b == true)
                            FFixedLanguages.Add(FLangNames[i - 1]);
                    }
                    sl.Duplicates = TDuplicates.dupIgnore;
                    mfile.ReadSection(IniName, Lines);
                    // s1 is computed once while sl is still empty, so this check does not remove
                    // keys that repeat inside the section. Those are dropped by dupIgnore.
                    string s1 = SysUtils.AnsiUpperCase(sl.Text);
                    for (i = 0; i <= Lines.Count - 1; i++)
                    {
                        if (MemIni.Units.MemIni.SearchBM(SysUtils.AnsiUpperCase(Lines[i]) + "\r\n", s1) == 0)
                        {
                            sl.Add(Lines[i]);
                        }
                    }
                    // Additional strings
                    for (i = 0; i <= sl.Count - 1; i++)
                    {
                        s1 = sl[i] + ((char)FLangDelim).ToString();
                        // In key names, collection and item-tree paths store '[' and ']' as '-'
                        // and '+'. They are mapped back here before matching.
                        if (PropType == TStringsType.stCollections ||
                            PropType == TStringsType.stListView_TreeView_Items)
                        {
                            // this works because string can't contain '+' anyway
                            s1 = raltaLia.Units.raltaLia.ReplaceStr(s1, "-", "[", false);
                            s1 = raltaLia.Units.raltaLia.ReplaceStr(s1, "+", "]", false);
                        }
                        // Only keys prefixed with the owner's name or class name and a dot belong
                        // to this form. Others are ignored.
                        if (SysUtils.AnsiPos(SysUtils.UpperCase(TComponentHelper.get_Name(TComponentHelper.get_Owner(this))) + ".", SysUtils.UpperCase(s1)) == 1 || SysUtils.AnsiPos(SysUtils.UpperCase(TComponentHelper.get_Owner(this).GetType().Name) + ".", SysUtils.UpperCase(s1)) == 1)
                        {
                            bool is_class = (SysUtils.AnsiPos(TComponentHelper.get_Name(TComponentHelper.get_Owner(this)) + ".", s1) != 1);
                            if (is_class)
                            {
                                s1 = Copy(s1, (TComponentHelper.get_Owner(this).GetType().Name?.Length ?? 0) + 2, int.MaxValue);
                            }
                            else
                            {
                                s1 = Copy(s1, (TComponentHelper.get_Name(TComponentHelper.get_Owner(this))?.Length ?? 0) + 2, int.MaxValue);
                            }
                            // The first path part after the prefix, or the whole key without its
                            // trailing delimiter, is checked against FDoNotList.
                            if (SysUtils.AnsiPos(".", s1) == 0)
                            {
                                if (FDoNotList.IndexOf(Copy(s1, 1, (s1?.Length ?? 0) - 1)) > -1) continue;
                            }
                            else
                            {
                                if (FDoNotList.IndexOf(Copy(s1, 1, SysUtils.AnsiPos(".", s1) - 1)) > -1) continue;
                            }
                            // "ÿ" marks a missing key. An existing empty value is still loaded.
                            string t = mfile.ReadString(IniName, sl[i], "ÿ");
                            if (string.CompareOrdinal(t, "ÿ") != 0)
                            {
                                // A value with no file delimiter is a single translation. It is
                                // written once as that value and once as the part appended below,
                                // which fills two fields.
                                if (SysUtils.AnsiPos(delim, t) == 0)
                                {
                                    s1 = s1 + t + ((char)FLangDelim).ToString();
                                };
                                t = raltaLia.Units.raltaLia.ReplaceStr(t, delim, ((char)FLangDelim).ToString(), true);
                                s1 += t;
                                // Line breaks are stored in the file as \x19 and \x1A, and are put
                                // back here.
                                s1 = raltaLia.Units.raltaLia.ReplaceStr(s1, "\x19", "\r", true);
                                s1 = raltaLia.Units.raltaLia.ReplaceStr(s1, "\x1A", "\n", true);
                                if (string.CompareOrdinal(s1, "") != 0)
                                {
                                    // Every stored line must end with FLangDelim, because lookups
                                    // rely on a closing delimiter after the last language.
                                    if (s1[(s1?.Length ?? 0) - 1] != FLangDelim)
                                    {
                                        s1 = s1 + ((char)FLangDelim).ToString();
                                    }
                                }
                                if (is_class)
                                {
                                    // The entry for the form itself, keyed by the bare prefix,
                                    // goes first, so the fast path in GetTextFrom finds it on line
                                    // 1.
                                    if (SysUtils.AnsiPos(SysUtils.AnsiUpperCase(TComponentHelper.get_Owner(this).GetType().Name) + ((char)FLangDelim).ToString(), SysUtils.AnsiUpperCase(s1)) != 1)
                                    {
                                        PropStrings.Add(s1);
                                    }
                                    else
                                    {
                                        PropStrings.Insert(0, s1);
                                    }
                                }
                                else
                                {
                                    if (SysUtils.AnsiPos(SysUtils.AnsiUpperCase(TComponentHelper.get_Name(TComponentHelper.get_Owner(this))) + ((char)FLangDelim).ToString(), SysUtils.AnsiUpperCase(s1)) != 1)
                                    {
                                        PropStrings.Add(s1);
                                    }
                                    else
                                    {
                                        PropStrings.Insert(0, s1);
                                    }
                                }
                            }
                        }
                    }
                    // FDontChange delays cleanup and applying the language, so several lists can
                    // be loaded first.
                    if (!FDontChange)
                    {
                        propStrings = GetPropListByType(PropType);
                        if (propStrings != null)
                        {
                            DelOldNames(propStrings, PropType);
                        }
                        if (PropType == TStringsType.stStrings)
                            UpdateStrCollections();
                        ChangeLanguage();
                    }
                    // The result is the number of distinct keys read from the section, whether or
                    // not they were used, or -1 when reading fails.
                    result = sl.Count;
                }
                catch (Exception)
                {
                    // a stream that cannot be read leaves the result at -1
                }
                finally
                {
                    mfile.Free();
                    Lines.Free();
                    sl.Free();
                }
            }
            return result;
        }

        /// <summary>
        /// Delphi-style 1-based Copy: Index below 1 is clamped to 1, and a past-the-end Index or a
        /// non-positive Count gives "". Copy("abc", 2, 99) returns "bc", Copy(null, 1, 5) returns
        /// "".
        /// </summary>
        private static string Copy(string S, int Index, int Count)
        {
            int len = S?.Length ?? 0;
            if (Index < 1) Index = 1;
            if (Index > len || Count <= 0) return "";
            if (Count > len - Index + 1) Count = len - Index + 1;
            return S.Substring(Index - 1, Count);
        }
    }
}
