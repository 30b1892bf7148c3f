/*
 * Reads and writes per-language translations held in delimited string lists, where each line is a
 * name followed by one value per language, separated by the byte FLangDelim. Language 1 is the
 * fallback whenever a default is requested. GetTextFrom and GetTextFromByIndex first check whether
 * the options redirect common or user strings to another component in FLangDispatcher. They then
 * read either the local ID collection (FStrings at run time) or the list text itself.
 * ReplaceStringValue edits a line in place and, at run time, copies the change into FStringsColl
 * and FLangStringsColl so both stores agree. The other methods maintain the lists: changing the
 * delimiter, dropping components named in FDoNotList, and clearing excluded property lists.
 */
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
        IVclComponent,     // magic interface
        IVclPersistent      // magic interface
    {
        /// <summary>
        /// Languages are 1-based: field 0 of a line is the name and field ALang is the value
        /// replaced, while the collections below index Values with ALang - 1. Only the first line
        /// whose name matches, ignoring case, is changed.
        /// </summary>
        public virtual void ReplaceStringValue(TStrings AStrings, string Value, string AName, int ALang)
        {
            // Parse actual StringList, supports DelphiMultiLine strings
            for (int i = 0; i <= AStrings.Count - 1; i++)
            {
                // k is the 1-based position of the first delimiter, or 0 when there is none; Copy
                // then gets a count of -1 and returns "", so a line without a delimiter has an
                // empty name.
                int k = SysUtils.AnsiPos(((char)FLangDelim).ToString(), AStrings[i]);
                string s = Copy(AStrings[i], 1, k - 1);
                if (SysUtils.CompareText(s, AName) == 0)
                {
                    // Set value in this Component's Strings property or PageProps string
                    sbyte stringInside = 0; // 0=Searching name, 1=found name, 2=replacing
                    // t counts delimiters seen so far, i.e. the field the current character
                    // belongs to; au collects the rebuilt line.
                    int t = 0;
                    string au = "";
                    int aj = AStrings[i]?.Length ?? 0;
                    // Example with '|' and ALang 2 on "ID|a|b|c": "ID|a" is copied, the delimiter
                    // opening field 2 sets state 1 so "|b" is skipped, the delimiter closing it
                    // appends "|" plus Value, and copying resumes, giving "ID|a|X|c" for Value
                    // "X".
                    for (int j = 1; j <= aj; j++)
                    {
                        if (AStrings[i][j - 1] == FLangDelim) t++;
                        // State 1 is set before the copy test below, so the delimiter opening the
                        // target field is dropped here and re-added together with Value.
                        if (t == ALang) stringInside = 1; // not replacing (try to find next lang sect)
                        if (t == ALang + 1) // finished match
                        {
                            au = au + ((char)FLangDelim).ToString() + Value;
                            stringInside = 2; // changing values
                            // Moving t past ALang + 1 keeps this branch from firing again; later
                            // delimiters only raise t further.
                            t++;
                        }
                        // In state 2 the current character is the delimiter that closed the old
                        // value, so it is kept after the new Value.
                        if (stringInside == 0 || stringInside == 2) au += AStrings[i][j - 1].ToString();
                    }
                    // State 1 at the end means the target field was the last on the line, e.g.
                    // "ID|a|b" with ALang 2 becomes "ID|a|X". With fewer than ALang delimiters the
                    // state stays 0 and the line is written back unchanged.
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
                        // Values is zero-based, hence ALang - 1; only the first entry with a
                        // matching ID is updated.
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

        /// <summary>
        /// Returns field ALang of the first line whose field 0 equals AName ignoring case, or ""
        /// when no line matches.
        /// </summary>
        public string GetStringValue(TStrings AStrings, string AName, int ALang)
        {
            string result = "";
            for (int i = 0; i <= AStrings.Count - 1; i++)
            {
                string temp;
                // A read that raises EListError counts as an empty line, so the scan continues.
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

        /// <summary>
        /// Order: redirection to another component for common or user strings, then the local ID
        /// collection for FStrings at run time, otherwise a text search for TextID followed by the
        /// delimiter. An empty result falls back to language 1 when GetDefault is set.
        /// </summary>
        public string GetTextFrom(TStrings AStrings, string TextID, bool GetDefault)
        {
            string result = "";
            // With external common strings, dialog captions come from the first component in
            // FLangDispatcher that has any; without a dispatcher the result is "".
            if ((FOptions & TsiLangOptions.loUseExtCommonStrings) != 0 && object.Equals(AStrings, FDlgsCaptions))
            {
                if (FLangDispatcher == null)
                {
                    return result;
                }
                for (int i = 0; i <= FLangDispatcher.FSIComponents.Count - 1; i++)
                {
                    if ((FLangDispatcher.FSIComponents[i] as TsiCustomLang).FDlgsCaptions.Count > 0)
                    {
                        // If that first component is this one, the loop stops and the local lookup
                        // below is used instead.
                        if (object.Equals(FLangDispatcher.FSIComponents[i], this))
                        {
                            break;
                        }
                        // The recursive call runs on this instance with the other component's
                        // list, which matches none of this instance's lists, so it goes straight
                        // to the text search using this instance's FActLang.
                        result = GetTextFrom((FLangDispatcher.FSIComponents[i] as TsiCustomLang).FDlgsCaptions, TextID, GetDefault);
                        return result;
                    }
                }
            }
            // System strings, and user strings below, are redirected the same way; if no component
            // holds a non-empty list, the code falls through to the local lookup.
            if ((FOptions & TsiLangOptions.loUseExtCommonStrings) != 0 && object.Equals(AStrings, FSystem))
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
            if ((FOptions & TsiLangOptions.loUseExtUDStrings) != 0 && object.Equals(AStrings, FStrings))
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

            // csDesigning is bit value 16 of ComponentState.
            if (((int)TComponentHelper.get_ComponentState(this) & 16) == 0 /* csDesigning */
                && object.Equals(AStrings, FStrings))
            {
                // Look in local Strings collection
                // Search for 'ID' - fast, but don't forget for special comparison
                // when 'AnsiComp' = False (ANSI-dependent) and
                //      'AllowOldComp' = True (for compatibility with older formats)
                if (FRaiseExc && FStringsColl.GetIDIndex(TextID) == -1)
                {
                    throw ELanguageError.CreateFmt(ELanguageError.LanguageErrorFactory.Instance, raltaLia.Units.raltaLia.SStringNotFound, new object[] { TextID });
                }
                result = FStringsColl.GetTranslationByID(TextID, FActLang);
                // Test mode handler
                if (FLangDispatcher != null && FLangDispatcher.TestModeInfo.Active && string.CompareOrdinal(result, "") == 0)
                {
                    // Test mode fills gaps only in languages other than 1, building the test text
                    // from the language 1 translation.
                    if (FActLang > 1) // 1 is always filled - don't change it
                    {
                        result = CreateTestFromString(FStringsColl.GetTranslationByID(TextID, 1));
                    }
                }
                // The language 1 fallback applies only after test-mode substitution has left the
                // result empty.
                if ((string.CompareOrdinal(result, "") == 0) && GetDefault)
                {
                    result = FStringsColl.GetTranslationByID(TextID, 1);
                }
            }
            else
            {
                int k;
                // TextID plus delimiter at the very start of the text has no preceding line break,
                // so it is checked separately; e.g. for "OK" and '|', "OK|Ok|Gut" gives k = 1.
                if (SysUtils.AnsiCompareText(Copy(AStrings.Text, 1, (TextID?.Length ?? 0) + 1), TextID + ((char)FLangDelim).ToString()) != 0)
                {
                    // Both sides are uppercased for a case-insensitive match, and the leading line
                    // break limits matches to whole names at line starts: for "OK", a line
                    // "BOOK|..." is not matched. k is 1-based and 0 when missing.
                    k = MemIni.Units.MemIni.SearchBM("\r\n" + SysUtils.AnsiUpperCase(TextID + ((char)FLangDelim).ToString()),
                        SysUtils.AnsiUpperCase(AStrings.Text));
                }
                else
                {
                    k = 1;
                }
                if (k > 0)
                {
                    // s runs from the match to the end of the text, so the translation is read
                    // from the matched line onward.
                    string s = Copy(AStrings.Text, k, int.MaxValue);
                    string str = MemIni.Units.MemIni.ExtractTranslation(s, FLangDelim, FActLang);
                    // Test mode handler
                    if (FLangDispatcher != null && FLangDispatcher.TestModeInfo.Active && string.CompareOrdinal(str, "") == 0)
                    {
                        if (FActLang > 1) // 1 is always filled - don't change it
                        {
                            // Unlike the collection path, the test string is built from s, the
                            // matched text.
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
                    // A missing entry yields "" unless FRaiseExc is set.
                    if (FRaiseExc)
                    {
                        throw ELanguageError.CreateFmt(ELanguageError.LanguageErrorFactory.Instance, raltaLia.Units.raltaLia.SStringNotFound, new object[] { TextID });
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// ID is a zero-based line index. Only common strings are redirected here, and there is no
        /// test-mode handling.
        /// </summary>
        public string GetTextFromByIndex(TStrings AStrings, int ID, bool GetDefault)
        {
            string result = "";
            if ((FOptions & TsiLangOptions.loUseExtCommonStrings) != 0 && object.Equals(AStrings, FSystem))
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
            if ((FOptions & TsiLangOptions.loUseExtCommonStrings) != 0 && object.Equals(AStrings, FDlgsCaptions))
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
            // An index outside 0..Count-1 yields "" rather than an exception: with 3 lines, 0 to 2
            // are read and 3 returns "".
            if (ID < 0 || ID > AStrings.Count - 1)
            {
                result = "";
            }
            else
            {
                string str = MemIni.Units.MemIni.ExtractTranslation(AStrings[ID], FLangDelim, FActLang);
                if ((string.CompareOrdinal(str, "") == 0) && GetDefault)
                {
                    str = MemIni.Units.MemIni.ExtractTranslation(AStrings[ID], FLangDelim, 1);
                }
                result = str;
            }
            return result;
        }

        /// <summary>
        /// Walks every TStringsType from stCaptions to stStrings in enum order; types for which
        /// GetPropListByType returns null are skipped, then the extended data is converted with the
        /// same pair.
        /// </summary>
        public void ChangeLangDelim(byte OldDelim, byte NewDelim)
        {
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

        /// <summary>
        /// Each FDoNotList entry names either a component owned by the owner or the owner's class
        /// name, which stands for the owner itself; either way opRemove is sent for the same eight
        /// lists.
        /// </summary>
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
                    // FCharSets is notified with stFonts, the same type used for FFonts.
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

        /// <summary>
        /// FExProps holds property names; each of the first lists is cleared outright when its name
        /// is present.
        /// </summary>
        public void ExcludeProperties()
        {
            if (FExProps.IndexOf("Caption") >= 0) FCaptions.Clear();
            if (FExProps.IndexOf("Hint") >= 0) FHints.Clear();
            if (FExProps.IndexOf("DisplayLabel") >= 0) FDisplayLabels.Clear();
            // Excluding Font also clears FCharSets, so a separate Charset entry is not needed for
            // that.
            if (FExProps.IndexOf("Font") >= 0)
            {
                FFonts.Clear();
                FCharSets.Clear();
            };
            if (FExProps.IndexOf("Charset") >= 0) FCharSets.Clear();
            // Of all types in the range, only multi-line, other-string and collection lists go
            // through ExcludeFromList; the last argument is true only for collections.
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

        /// <summary>
        /// 1-based substring clamped to the string: Index below 1 becomes 1 and Count is cut at the
        /// end, while an Index past the end, a Count of zero or less, or a null S give "". Example:
        /// Copy("abc", 2, 10) is "bc" and Copy("abc", 4, 1) is "".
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
