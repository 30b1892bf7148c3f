/*
 * Holds the property setters and helper routines of a multi-language translation component. Each
 * setter stores its value and then, depending on whether csLoading or csDesigning is set, runs the
 * matching rebuild step (BuildList, NormalizeStrings, ChangeLanguage, FillNewDialogs and others).
 * Translation lists hold one line per item, with fields split by the character in FLangDelim.
 * FNumLang, FLangNames, FActLang and FLanguage are kept in step by SetNumLang, SetLangNames,
 * SetLanguage and SetActLang. The reflection helpers find a property by name through
 * TsiPropInfoList, and every string write goes through siSetStrProp so that the interception hook
 * and the UTF-8 or charset conversion are applied.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace raltaLia
{
    [TUnitName("raltaLia")]
    public partial class TsiCustomLang : global::System.ComponentModel.Component, global::System.IDisposable
    {
        // All property kinds except tkUnknown and tkMethod.
        private static readonly global::Borland.Vcl.TTypeKinds PropertyKinds = (global::Borland.Vcl.TTypeKinds)261886;

        /// <summary>
        /// Wraps a string's ANSI bytes in an AnsiString so that the UTF-8 and code-page decoders
        /// called from siSetStrProp and GetDlgButtonCaption can take them.
        /// </summary>
        private static global::Borland.Delphi.AnsiString ToAnsiString(string S)
        {
            // Ansi.Default is the system ANSI code page. Characters it cannot represent are
            // replaced, and null becomes an empty byte array.
            global::Borland.Delphi.AnsiString Result = new global::Borland.Delphi.AnsiString();
            Result.Data = global::Borland.Delphi.Ansi.Default.GetBytes(S ?? "");
            return Result;
        }

        internal void SetLangDispatcher([global::System.Runtime.InteropServices.In] TsiLangDispatcher Value)
        {
            // The component detaches from the previous dispatcher only when the dispatcher really
            // changes and one was set. Assigning the same dispatcher again skips this step.
            if (!object.Equals(FLangDispatcher, Value) && FLangDispatcher != null)
            {
                FLangDispatcher.RemovePossibleReference(this);
            }
            FLangDispatcher = Value;
            if (Value != null)
            {
                // FreeNotification makes the dispatcher notify this component when it is freed, so
                // the reference can be dropped.
                Value.FreeNotification(this);
            }
            // While the component is streaming in, it only copies the language count and
            // default-language settings from the dispatcher. It registers with AddReference only
            // for later assignments, and only when it has an Owner and FSIBLoading is off.
            if ((global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csLoading) != 0)
            {
                if (FLangDispatcher != null)
                {
                    FNumLang = FLangDispatcher.NumOfLanguages;
                    FDefaultLanguage = FLangDispatcher.DefaultLanguage;
                    FUseDefaultLanguage = FLangDispatcher.UseDefaultLanguage;
                }
            }
            else if (FLangDispatcher != null && global::Borland.Vcl.TComponentHelper.get_Owner(this) != null && !FSIBLoading)
            {
                FLangDispatcher.AddReference(this);
            }
        }

        internal void SetActLang(int Value)
        {
            // A cursor value of -1 means no cursor was saved. The finally block restores the
            // screen cursor only when oldCursor was changed from this value.
            global::Borland.Vcl.TCursor oldCursor = unchecked((global::Borland.Vcl.TCursor)(-1));
            if (Value != FActLang)
            {
                // Languages are numbered from 1, so the valid range is 1..FNumLang. Out-of-range
                // values are ignored while loading and raise ELanguageError otherwise.
                if (Value > 0 && Value <= FNumLang)
                {
                    // Outside design time, when no global atom named "@SICHECK" exists, a Yes/No
                    // dialog is shown. A result of 6 (mrYes) opens a web page through the shell.
                    if ((global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csDesigning) == 0 && Windows.GlobalFindAtom("@SICHECK") == 0 && Dialogs.MessageDlg("Shareware version of TsiLang Components Suite displays\rnag screen while running.\rDo you want to order the full version now?", global::Borland.Vcl.TMsgDlgType.mtWarning, global::Borland.Vcl.TMsgDlgButtons.mbYes | global::Borland.Vcl.TMsgDlgButtons.mbNo, 0) == 6)
                    {
                        ShellAPI.ShellExecute(Windows.GetDesktopWindow(), "open", "http://www.vendor.example/order.html", "", "", 1);
                    }
                    // The -1 written to FPropForChange marks a full language switch rather than an
                    // edit to one list. The list setters further down write codes 0 to 10 instead.
                    FPropForChange = -1;
                    // The wait cursor is swapped in only when FChangingCursor is set, the screen
                    // shows the default cursor and the component is running. This avoids
                    // overriding a cursor that another piece of code has already set.
                    if (FChangingCursor != unchecked((global::Borland.Vcl.TCursor)(-1)) && Forms.Screen.Cursor == global::Borland.Vcl.TCursor.crDefault && (global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csDesigning) == 0)
                    {
                        oldCursor = Forms.Screen.Cursor;
                        Forms.Screen.Cursor = FChangingCursor;
                    }
                    try
                    {
                        // At design time the property list is rebuilt before switching, so the
                        // switch works on the current set of translatable properties.
                        if (FLangDispatcher != null || (global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csLoading) == 0)
                        {
                            if ((global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csDesigning) != 0)
                            {
                                BuildList();
                            }
                        }
                        if ((global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csLoading) == 0)
                        {
                            bool allow = true;
                            // OnLanguageChanging can veto the switch through allow. It is not
                            // fired while loading or while FDontFireChanging is set. An early
                            // return still runs the finally block, so the cursor is restored and
                            // FActLang keeps its old value.
                            if (!FDontFireChanging && FOnLanguageChanging != null)
                            {
                                FOnLanguageChanging(this, Value, ref allow);
                                if (!allow)
                                {
                                    return;
                                }
                            }
                        }
                        FActLang = Value;
                        // FLanguage is taken from FLangNames (1-based FActLang to 0-based index)
                        // only when the list is long enough. For example, FActLang 3 needs at
                        // least 3 names and reads index 2.
                        if ((global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csLoading) == 0 && FLangNames.Count >= FActLang)
                        {
                            FLanguage = FLangNames.get_Strings(FActLang - 1);
                        }
                        if ((global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csLoading) == 0)
                        {
                            ChangeLanguage();
                        }
                    }
                    finally
                    {
                        if (FChangingCursor != unchecked((global::Borland.Vcl.TCursor)(-1)) && oldCursor != unchecked((global::Borland.Vcl.TCursor)(-1)) && (global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csDesigning) == 0)
                        {
                            Forms.Screen.Cursor = oldCursor;
                        }
                    }
                }
                else if ((global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csLoading) == 0)
                {
                    if (global::Borland.Vcl.TComponentHelper.get_Owner(this) != null)
                    {
                        throw new ELanguageError(SysUtils.Format("%s: %d - is not a valid property value!\rValue must be within [1..%d]!", new object[3] { global::Borland.Vcl.TComponentHelper.get_Owner(this).GetType().Name, Value, NumOfLanguages }));
                    }
                    throw new ELanguageError(SysUtils.Format("%d - is not a valid property value!\rValue must be within [1..%d]!", new object[2] { Value, NumOfLanguages }));
                }
            }
        }

        internal void SetNumLang(int Value)
        {
            if (Value != FNumLang)
            {
                // Zero or negative counts always raise ELanguageError. Setting the current value
                // again does nothing.
                if (Value > 0)
                {
                    // When the count shrinks, each line of every strings type up to ordinal 11 is
                    // cut at the start of field Value+2, as WordPosition finds it with FLangDelim.
                    // Counting the key field as field 1, only the key and the first Value language
                    // fields are kept. The cut is clamped to the string length.
                    if (Value < FNumLang)
                    {
                        for (TStringsType i = TStringsType.stCaptions; (int)i <= 11; i = (TStringsType)((byte)i + 1))
                        {
                            global::Borland.Vcl.TStrings strs = GetPropListByType(i);
                            if (strs != null)
                            {
                                for (int j = 0, loopEnd = strs.Count - 1; j <= loopEnd; j++)
                                {
                                    string line = strs.get_Strings(j) ?? "";
                                    int count = raltaLia.Units.raltaLia.WordPosition(Value + 2, line, ((char)FLangDelim).ToString()) - 1;
                                    strs.set_Strings(j, line.Substring(0, global::System.Math.Max(0, global::System.Math.Min(count, line.Length))));
                                }
                            }
                        }
                    }
                    FNumLang = Value;
                    // At design time, NormalizeStrings runs before FLangNames is resized. At run
                    // time it runs afterwards, together with UpdateStrCollections. Neither step
                    // runs while loading.
                    if ((global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csDesigning) != 0 && (global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csLoading) == 0)
                    {
                        NormalizeStrings();
                    }
                    // FLangNames always ends up with exactly FNumLang entries. Example: with 2
                    // names and Value 4, "Language N3" and "Language N4" are appended. With 4
                    // names and Value 2, the last two are deleted.
                    if (FNumLang > FLangNames.Count)
                    {
                        while (FNumLang > FLangNames.Count)
                        {
                            FLangNames.Add("Language N" + SysUtils.IntToStr(FLangNames.Count + 1));
                        }
                    }
                    if (FNumLang < FLangNames.Count)
                    {
                        while (FNumLang < FLangNames.Count)
                        {
                            FLangNames.Delete(FLangNames.Count - 1);
                        }
                    }
                    if ((global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csDesigning) == 0 && (global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csLoading) == 0)
                    {
                        NormalizeStrings();
                        UpdateStrCollections();
                    }
                }
                else
                {
                    throw new ELanguageError(SysUtils.IntToStr(Value) + " - is not a valid property value !\r" + "Value must be more than ZERO !");
                }
            }
        }

        internal void SetCaptions(global::Borland.Vcl.TStrings Value)
        {
            // Each list setter copies the new content with Assign. It then records in
            // FPropForChange which list changed and calls ChangeLanguage. Codes: captions 0, hints
            // 1, labels 2, fonts 3, multilines 4, strings 6, others 7, system 8, collections 9,
            // charsets 10.
            if (!object.Equals(Value, FCaptions))
            {
                FCaptions.Assign(Value);
                FPropForChange = 0;
                ChangeLanguage();
            }
        }

        internal void SetHints(global::Borland.Vcl.TStrings Value)
        {
            if (!object.Equals(Value, FHints))
            {
                FHints.Assign(Value);
                FPropForChange = 1;
                ChangeLanguage();
            }
        }

        internal void SetLabels(global::Borland.Vcl.TStrings Value)
        {
            if (!object.Equals(Value, FDisplayLabels))
            {
                FDisplayLabels.Assign(Value);
                FPropForChange = 2;
                ChangeLanguage();
            }
        }

        internal void SetStrings(global::Borland.Vcl.TStrings Value)
        {
            if (!object.Equals(Value, FStrings))
            {
                FStrings.Assign(Value);
                FPropForChange = 6;
                ChangeLanguage();
            }
        }

        internal void SetFonts(global::Borland.Vcl.TStrings Value)
        {
            if (!object.Equals(Value, FFonts))
            {
                FFonts.Assign(Value);
                FPropForChange = 3;
                ChangeLanguage();
            }
        }

        internal void SetMultiLines(global::Borland.Vcl.TStrings Value)
        {
            if (!object.Equals(Value, FMultiLines))
            {
                FMultiLines.Assign(Value);
                FPropForChange = 4;
                ChangeLanguage();
            }
        }

        internal void SetDlgsCaptions(global::Borland.Vcl.TStrings Value)
        {
            // Unlike the other list setters, the dialog captions are only copied here. No
            // FPropForChange code is set and ChangeLanguage is not called.
            if (!object.Equals(Value, FDlgsCaptions))
            {
                FDlgsCaptions.Assign(Value);
            }
        }

        internal void SetOthers(global::Borland.Vcl.TStrings Value)
        {
            if (!object.Equals(Value, FOthers))
            {
                FOthers.Assign(Value);
                FPropForChange = 7;
                ChangeLanguage();
            }
        }

        internal void SetSystem(global::Borland.Vcl.TStrings Value)
        {
            if (!object.Equals(Value, FSystem))
            {
                FSystem.Assign(Value);
                FPropForChange = 8;
                ChangeLanguage();
            }
        }

        internal void SetCharSets(global::Borland.Vcl.TStrings Value)
        {
            if (!object.Equals(Value, FCharSets))
            {
                FCharSets.Assign(Value);
                FPropForChange = 10;
                ChangeLanguage();
            }
        }

        internal void SetCollections(global::Borland.Vcl.TStrings Value)
        {
            if (!object.Equals(Value, FCollections))
            {
                FCollections.Assign(Value);
                FPropForChange = 9;
                ChangeLanguage();
            }
        }

        internal void SetLangDelim(byte Value)
        {
            if (FLangDelim != Value)
            {
                // ChangeLangDelim runs before FLangDelim is updated, so anything it reads through
                // FLangDelim still sees the old delimiter. While loading, only the byte is stored,
                // because streamed text is taken to be in that delimiter already.
                if ((global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csLoading) == 0)
                {
                    ChangeLangDelim(FLangDelim, Value);
                }
                FLangDelim = Value;
            }
        }

        internal void SetDoNotList(global::Borland.Vcl.TStrings Value)
        {
            if (!object.Equals(Value, FDoNotList))
            {
                FDoNotList.Assign(Value);
                // The do-not-translate list is rebuilt only outside loading. During streaming, the
                // Assign alone is enough.
                if ((global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csLoading) == 0)
                {
                    ReBuildDoNotList();
                }
            }
        }

        internal void SetVersion([global::System.Runtime.InteropServices.In] string Value)
        {
            // The incoming Value is ignored. FVersion is always reset to the fixed string.
            FVersion = "6.4";
        }

        internal void SetLangNames([global::System.Runtime.InteropServices.In] global::Borland.Vcl.TStrings Value)
        {
            if (!object.Equals(FLangNames, Value))
            {
                // The language count follows the number of names, without the field trimming or
                // NormalizeStrings that SetNumLang does. FLanguage is refreshed when FActLang is
                // within the new list.
                FLangNames.Assign(Value);
                if (FActLang <= FLangNames.Count)
                {
                    FLanguage = FLangNames.get_Strings(FActLang - 1);
                }
                FNumLang = FLangNames.Count;
            }
        }

        internal void SetLanguage([global::System.Runtime.InteropServices.In] string Value)
        {
            if ((FLanguage ?? "") != (Value ?? ""))
            {
                // A name that is not in FLangNames raises ELanguageError, except while loading,
                // where it is appended to the list instead.
                if (FLangNames.IndexOf(Value) < 0)
                {
                    if ((global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csLoading) == 0)
                    {
                        throw new ELanguageError("Language name shall be included in LangNames property!");
                    }
                    FLangNames.Add(Value);
                }
                FLanguage = Value;
                // The name's 0-based index becomes the 1-based ActiveLanguage. Example: names
                // [English, German] with "German" gives ActiveLanguage 2. This is skipped while
                // loading or while FSIBLoading is set.
                if ((global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csLoading) == 0 && !FSIBLoading && FLangNames.IndexOf(FLanguage) > -1)
                {
                    ActiveLanguage = FLangNames.IndexOf(FLanguage) + 1;
                }
            }
        }

        internal void SetOptions([global::System.Runtime.InteropServices.In] TsiLangOptions Value)
        {
            if (FOptions != Value)
            {
                FOptions = Value;
                // Turning on loUseExtCommonStrings at design time empties the local dialog-caption
                // and system lists.
                if ((FOptions & TsiLangOptions.loUseExtCommonStrings) != 0 && (global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csDesigning) != 0)
                {
                    FDlgsCaptions.Clear();
                    FSystem.Clear();
                }
            }
        }

        internal void SetNeedAllDlgs([global::System.Runtime.InteropServices.In] bool Value)
        {
            if (Value != FNeedAllDlgs)
            {
                FNeedAllDlgs = Value;
                // The dialog list is refilled only for changes made after loading.
                if ((global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csLoading) == 0)
                {
                    FillNewDialogs();
                }
            }
        }

        internal void SetExProps(global::Borland.Vcl.TStrings Value)
        {
            if (!object.Equals(Value, FExProps))
            {
                FExProps.Assign(Value);
                // Excluded properties are applied first, so that BuildList then builds the
                // property list without them.
                if ((global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csLoading) == 0)
                {
                    ExcludeProperties();
                    BuildList();
                }
            }
        }

        internal bool GetTranslateOwner()
        {
            // The owner is translated unless its class name appears in FDoNotList.
            bool Result = FDoNotList.IndexOf(global::Borland.Vcl.TComponentHelper.get_Owner(this).GetType().Name) < 0;
            return Result;
        }

        internal void SetStringsTypes(global::Borland.Vcl.TStrings Value)
        {
            if (!object.Equals(Value, FStringsTypes))
            {
                FStringsTypes.Assign(Value);
                if ((global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csLoading) == 0)
                {
                    BuildList();
                }
            }
        }

        internal void SetSmartProps(global::Borland.Vcl.TStrings Value)
        {
            if (!object.Equals(Value, FSmartProps))
            {
                FSmartProps.Assign(Value);
                // A changed smart-property list is picked up by rebuilding the property list, but
                // only outside loading.
                if ((global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csLoading) == 0)
                {
                    BuildList();
                }
            }
        }

        internal void SetFixedLanguages(global::Borland.Vcl.TStrings Value)
        {
            // The value is copied with Assign on every call, even when it is unchanged. Nothing
            // else is rebuilt.
            FFixedLanguages.Assign(Value);
        }

        internal void SetHandleResourceStrings([global::System.Runtime.InteropServices.In] bool Value)
        {
            FHandleResourceStrings = Value;
        }

        internal void SetResourceLanguageIndex([global::System.Runtime.InteropServices.In] ushort Value)
        {
            if (FResourceLanguageIndex != Value)
            {
                // The 1..FNumLang range is checked only outside loading, because the language
                // count may not be streamed yet.
                if ((global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csLoading) == 0)
                {
                    if (Value < 1 || Value > FNumLang)
                    {
                        throw new ELanguageError(SysUtils.Format("%d - is not a valid property value!\rValue must be within [1..%d]!", new object[2] { Value, NumOfLanguages }));
                    }
                }
                FResourceLanguageIndex = Value;
                // At run time, the string collection is re-sorted by the newly selected language's
                // column.
                if ((global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csDesigning) == 0 && (global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csLoading) == 0)
                {
                    FLangStringsColl.SortID = Value;
                    FLangStringsColl.Sort();
                }
            }
        }

        internal void SetExtendedTranslations([global::System.Runtime.InteropServices.In] TsiExtendedItems Value)
        {
            FExtendedTranslations = Value;
        }

        internal void ChangeDelimOnExtended(byte OldDelim, byte NewDelim)
        {
            // Each extended item's Values string has every character equal to OldDelim replaced
            // with NewDelim. Example: '~' to '|' turns "a~b~" into "a|b|".
            for (int i = 0, loopEnd = FExtendedTranslations.Count - 1; i <= loopEnd; i++)
            {
                string S = FExtendedTranslations[i].Values;
                // The loop bound is fixed at the starting length. This holds because each
                // replacement swaps one character for one, so the length never changes.
                for (int j = 1, loopEnd1 = S?.Length??0; j <= loopEnd1; j++)
                {
                    if (S[j - 1] == OldDelim)
                    {
                        S = S.Substring(0, j - 1) + (char)NewDelim + S.Substring(j);
                    }
                }
                FExtendedTranslations[i].Values = S;
            }
        }

        internal bool ObjectHasProperty([global::System.Runtime.InteropServices.In] object AObject, [global::System.Runtime.InteropServices.In] string PropName, [global::System.Runtime.InteropServices.In] string PropTypeName, [global::System.Runtime.InteropServices.In] global::Borland.Vcl.TTypeKinds PropTypes)
        {
            bool Result = false;
            if (AObject != null)
            {
                // Only properties whose kinds are in PropertyKinds are listed. Every exit path
                // goes through the finally block, which frees the list.
                TsiPropInfoList PropList = new TsiPropInfoList(AObject, PropertyKinds);
                try
                {
                    System.Reflection.MemberInfo PInfo = PropList.Find(PropName);
                    if (PInfo == null)
                    {
                        return false;
                    }
                    TTypeKind PropType = TTypeInfoHelper.Kind(TPropInfoHelper.PropType(PInfo));
                    // PropTypes is a set of type kinds, tested as the bit 1 << kind for kinds
                    // below 32. The check fails when the property's kind is not in the set, or
                    // when PropTypeName is given and siCompareText finds that it differs from the
                    // property's type name.
                    if (((int)PropType < 32 ? (int)PropTypes & 1 << (byte)PropType : 0) == 0 || !string.IsNullOrEmpty(PropTypeName) && global::raltaLia.Units.raltaLia.siCompareText(TPropInfoHelper.PropType(PInfo).Name, PropTypeName) != 0)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                finally
                {
                    PropList.Free();
                }
            }
            return Result;
        }

        internal string GetObjectStrProperty([global::System.Runtime.InteropServices.In] object AObject, [global::System.Runtime.InteropServices.In] string PropName)
        {
            string Result = "";
            if (AObject != null)
            {
                TsiPropInfoList PropList = new TsiPropInfoList(AObject, PropertyKinds);
                try
                {
                    System.Reflection.MemberInfo PInfo = PropList.Find(PropName);
                    if (PInfo == null)
                    {
                        return "";
                    }
                    // Returns an empty string when AObject is null or has no such property.
                    // Otherwise the value is read through siGetStrprop.
                    Result = siGetStrprop(AObject, PInfo);
                }
                finally
                {
                    PropList.Free();
                }
            }
            return Result;
        }

        internal string GetObjectFontName([global::System.Runtime.InteropServices.In] object AObject)
        {
            string Result = "";
            if (AObject != null)
            {
                TsiPropInfoList PropList = new TsiPropInfoList(AObject, PropertyKinds);
                try
                {
                    System.Reflection.MemberInfo PInfo = PropList.Find("Font");
                    if (PInfo == null)
                    {
                        return "";
                    }
                    // Returns an empty name when there is no Font property or when its value is
                    // not a TFont.
                    global::Borland.Vcl.TFont Font = raltaLia.Units.raltaLia.siGetObjectProp(AObject, PInfo) as global::Borland.Vcl.TFont;
                    if (Font != null)
                    {
                        Result = Font.Name;
                    }
                }
                finally
                {
                    PropList.Free();
                }
            }
            return Result;
        }

        internal byte GetObjectFontCharset([global::System.Runtime.InteropServices.In] object AObject)
        {
            byte Result = 0;
            if (AObject != null)
            {
                TsiPropInfoList PropList = new TsiPropInfoList(AObject, PropertyKinds);
                try
                {
                    System.Reflection.MemberInfo PInfo = PropList.Find("Font");
                    if (PInfo == null)
                    {
                        return 0;
                    }
                    // Returns charset 0 when there is no Font property or when its value is not a
                    // TFont. Otherwise the charset is narrowed to a byte.
                    global::Borland.Vcl.TFont Font = raltaLia.Units.raltaLia.siGetObjectProp(AObject, PInfo) as global::Borland.Vcl.TFont;
                    if (Font != null)
                    {
                        Result = (byte)Font.Charset;
                    }
                }
                finally
                {
                    PropList.Free();
                }
            }
            return Result;
        }

        internal void SetObjectStrProperty([global::System.Runtime.InteropServices.In] object AObject, [global::System.Runtime.InteropServices.In] string PropName, [global::System.Runtime.InteropServices.In] string PropValue)
        {
            if (AObject != null)
            {
                // A missing property is skipped without error. The write goes through
                // siSetStrProp, so the interception hook and the conversion still apply.
                TsiPropInfoList PropList = new TsiPropInfoList(AObject, PropertyKinds);
                try
                {
                    System.Reflection.MemberInfo PInfo = PropList.Find(PropName);
                    if (PInfo == null)
                    {
                        return;
                    }
                    siSetStrProp(AObject, PInfo, PropValue);
                }
                finally
                {
                    PropList.Free();
                }
            }
        }

        internal void SetChangeLocales([global::System.Runtime.InteropServices.In] bool Value)
        {
            if (FSysChange != Value)
            {
                FSysChange = Value;
                // Turning this on with an empty FSystem seeds 15 lines. Each line is a locale
                // name, the delimiter, the matching MyLocales value and a trailing delimiter.
                if (FSysChange && FSystem.Count == 0)
                {
                    for (int i = 1; i <= 15; i++)
                    {
                        FSystem.Add(global::raltaLia.Units.raltaLia.LocalesNames[i - 1] + ((char)FLangDelim).ToString() + MyLocales[i - 1] + ((char)FLangDelim).ToString());
                    }
                }
            }
        }

        internal bool DoStoreDNT()
        {
            // Like the other DoStore predicates below, this returns true only when the list has
            // entries, so empty lists can be left unstored.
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

        internal string CreateTestFromString([global::System.Runtime.InteropServices.In] string S)
        {
            string Result = S;
            // The transformation is chosen by the dispatcher's test-mode kind. Any other kind
            // returns S unchanged.
            switch (FLangDispatcher.FTestModeInfo.FKind)
            {
                case TTestModeKind.tmkFlipCase:
                    Result = global::raltaLia.Units.raltaLia.siFlipCase(S);
                    break;
                case TTestModeKind.tmkExpandWidth:
                    // Expand-width mode upper-cases the text and then inserts padding characters
                    // until its width, measured in Tahoma 8 on the screen DC, reaches S's width
                    // plus Percent percent (integer division). Example: S 100 px wide and Percent
                    // 30 gives a target of 130 px.
                    Result = SysUtils.AnsiUpperCase(S);
                    int Percent = 0;
                    if (FLangDispatcher != null)
                    {
                        Percent = FLangDispatcher.FTestModeInfo.FExpandWidthPercent;
                    }
                    global::Borland.Vcl.TCanvas Canvas = new global::Borland.Vcl.TCanvas();
                    var DC = Windows.GetDC(0);
                    try
                    {
                        Canvas.Handle = DC;
                        Canvas.Font.Name = "Tahoma";
                        Canvas.Font.Size = 8;
                        int index = Result?.Length??0;
                        // The insert point moves two characters left after each insert and jumps
                        // back to the end once it reaches 1 or less. This spreads the padding
                        // through the text. Example: "ABCDE" becomes "ABCD.E", then "AB.CD.E", and
                        // the next insert goes near the end.
                        while (Canvas.TextWidth(Result) < Canvas.TextWidth(S) + Canvas.TextWidth(S) * Percent / 100)
                        {
                            Result = Result ?? "";
                            Result = Result.Insert(global::System.Math.Max(0, global::System.Math.Min(index - 1, Result.Length)), FLangDispatcher.FTestModeInfo.FPaddingChar.ToString());
                            index -= 2;
                            if (index <= 1)
                            {
                                index = (Result?.Length??0) - 1;
                            }
                        }
                    }
                    finally
                    {
                        // The canvas is freed before the DC is returned to Windows, so the canvas
                        // no longer holds the handle when it is released.
                        Canvas.Free();
                        Windows.ReleaseDC(0, DC);
                    }
                    break;
                case TTestModeKind.tmkExpandChars:
                    // Expand-chars mode passes the percentage and padding character to
                    // siExpandStringByChars.
                    Result = global::raltaLia.Units.raltaLia.siExpandStringByChars(S, FLangDispatcher.FTestModeInfo.FExpandCharsPercent, FLangDispatcher.FTestModeInfo.FPaddingChar);
                    break;
            }
            return Result;
        }

        internal void siSetStrProp([global::System.Runtime.InteropServices.In] object AObject, [global::System.Runtime.InteropServices.In] System.Reflection.MemberInfo PInfo, [global::System.Runtime.InteropServices.In] string PropValue)
        {
            if (AObject != null)
            {
                string Value = PropValue;
                // When the global interception hook is assigned, it can change the value by
                // reference before it is written.
                if (global::raltaLia.Units.raltaLia.siInterceptStringChange != null)
                {
                    global::raltaLia.Units.raltaLia.siInterceptStringChange(AObject, PInfo, ref Value);
                }
                TTypeKind PropType = TTypeInfoHelper.Kind(TPropInfoHelper.PropType(PInfo));
                // For wide-string properties, the text is first turned into system-ANSI bytes.
                // Those bytes are then decoded as UTF-8 when FStoreAsUTF8 is set, or otherwise
                // passed to AnsiStringToWideStringCP with CurrentCharset. Other string kinds are
                // written unchanged.
                if (PropType == TTypeKind.tkWString)
                {
                    if (FStoreAsUTF8)
                    {
                        global::Borland.Vcl.Units.TypInfo.SetWideStrProp(AObject, PInfo, global::raltaLia.Units.raltaLia.siUTF8Decode(ToAnsiString(Value)));
                    }
                    else
                    {
                        global::Borland.Vcl.Units.TypInfo.SetWideStrProp(AObject, PInfo, global::raltaLia.Units.raltaLia.AnsiStringToWideStringCP(ToAnsiString(Value), CurrentCharset));
                    }
                }
                else
                {
                    global::Borland.Vcl.Units.TypInfo.SetStrProp(AObject, PInfo, Value);
                }
            }
        }

        internal string siGetStrprop([global::System.Runtime.InteropServices.In] object AObject, [global::System.Runtime.InteropServices.In] System.Reflection.MemberInfo PInfo)
        {
            string Result = "";
            if (AObject != null)
            {
                TTypeKind PropType = TTypeInfoHelper.Kind(TPropInfoHelper.PropType(PInfo));
                if (PropType == TTypeKind.tkWString)
                {
                    Result = global::Borland.Vcl.Units.TypInfo.GetStrProp(AObject, PInfo);
                }
                else
                {
                    Result = global::Borland.Vcl.Units.TypInfo.GetStrProp(AObject, PInfo);
                }
            }
            return Result;
        }

        internal void IntSetStringProp([global::System.Runtime.InteropServices.In] object Obj, [global::System.Runtime.InteropServices.In] string PropName, [global::System.Runtime.InteropServices.In] string PropValue)
        {
            // Unlike the helpers above, this looks the property up directly by type and name,
            // without TsiPropInfoList. A missing property is skipped.
            System.Reflection.MemberInfo PInfo = global::Borland.Vcl.Units.TypInfo.GetPropInfo(Obj.GetType(), PropName);
            if (PInfo != null)
            {
                siSetStrProp(Obj, PInfo, PropValue);
            }
        }

        internal void SetDefaultLanguage([global::System.Runtime.InteropServices.In] int Value)
        {
            // Values outside 1..FNumLang are ignored without error, and the old default stays.
            if (Value >= 1 && Value <= FNumLang)
            {
                FDefaultLanguage = Value;
            }
        }

        internal void SetUseDefaultLanguage([global::System.Runtime.InteropServices.In] bool Value)
        {
            FUseDefaultLanguage = Value;
        }

        internal void SetAutoSkipEmpties([global::System.Runtime.InteropServices.In] bool Value)
        {
            if (FAutoSkipEmpties != Value)
            {
                FAutoSkipEmpties = Value;
                // BuildList runs only when the option is switched on outside loading. Switching it
                // off leaves the current list as it is.
                if ((global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csLoading) == 0 && Value)
                {
                    BuildList();
                }
            }
        }

        internal void SetStoreAsUTF8([global::System.Runtime.InteropServices.In] bool Value)
        {
            // While loading, only the flag is stored, because streamed text is taken to be in that
            // form already. Later changes convert the existing strings first, so UTF8EncodeDecode
            // still sees the old flag.
            if ((global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & global::Borland.Vcl.TComponentState.csLoading) != 0)
            {
                FStoreAsUTF8 = Value;
            }
            else if (Value != FStoreAsUTF8)
            {
                UTF8EncodeDecode(Value);
                FStoreAsUTF8 = Value;
            }
        }

        internal string GetDlgButtonCaption([global::System.Runtime.InteropServices.In] global::Borland.Vcl.TMsgDlgBtn B)
        {
            // The button's built-in name has its underscores turned into spaces and is then looked
            // up in FDlgsCaptions through GetTextFrom. The result is UTF-8 decoded when the lists
            // are stored that way.
            string TempNames = global::raltaLia.Units.raltaLia.DelphiButtonNames[(int)B];
            TempNames = global::raltaLia.Units.raltaLia.ReplaceStr(TempNames, "_", " ", true);
            TempNames = GetTextFrom(FDlgsCaptions, TempNames, true);
            if (FStoreAsUTF8)
            {
                return global::raltaLia.Units.raltaLia.siUTF8Decode(ToAnsiString(TempNames));
            }
            else
            {
                return TempNames;
            }
        }

        internal string SpecialTrim([global::System.Runtime.InteropServices.In] string S)
        {
            string Result = S;
            // Removes every leading and trailing delimiter character, but leaves inner ones.
            // Example with '~': "~~a~b~" becomes "a~b". Null or empty input is returned unchanged.
            while (!string.IsNullOrEmpty(Result) && Result[0] == FLangDelim)
            {
                Result = Result.Remove(0, 1);
            }
            while (!string.IsNullOrEmpty(Result) && Result[Result.Length - 1] == FLangDelim)
            {
                Result = Result.Remove(Result.Length - 1, 1);
            }
            return Result;
        }

        internal void SetOnLanguageChanging([global::System.Runtime.InteropServices.In] TLanguageChangingEvent Value)
        {
            FOnLanguageChanging = Value;
        }

        protected internal void InitCharsets()
        {
            // CS_Array is resized to one slot per language. Slot i-1 holds the charset of 1-based
            // language i, narrowed to a byte.
            System.Array.Resize(ref CS_Array, FNumLang);
            for (int i = 1, loopEnd = FNumLang; i <= loopEnd; i++)
            {
                CS_Array[i - 1] = (byte)GetCharsetForLanguage(i);
            }
        }

    }
}
