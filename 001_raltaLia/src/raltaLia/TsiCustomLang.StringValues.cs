/*
 * Reads and writes per-language values in string lists where each line holds an ID and then one
 * field per language, separated by FLangDelim. Lookups take the field for a requested language or
 * FActLang. When asked, they fall back to field 1, and they convert from UTF-8 with a charset when
 * FStoreAsUTF8 is set. With the external-strings options on, lookups go to the first component
 * registered with FLangDispatcher whose matching list is not empty. Other members rewrite
 * delimiters, send removal notifications for entries of FDoNotList, and clear the lists of
 * excluded properties.
 */
using System;
using System.ComponentModel;

namespace raltaLia
{
    [global::Borland.Delphi.TUnitNameAttribute("raltaLia")]
    public partial class TsiCustomLang : global::System.ComponentModel.Component
    {
        /// <summary>
        /// Sets language ALang (counted from 1) of entry AName to Value. For the user strings list
        /// outside design time, it first writes slot ALang - 1 of the first matching entry in
        /// FStringsColl and in FLangStringsColl. Then it rewrites the first line of AStrings whose
        /// ID matches. In UTF-8 mode every stored copy is converted with
        /// GetCharsetForLanguage(ALang).
        /// </summary>
        public virtual void ReplaceStringValue([global::System.Runtime.InteropServices.InAttribute()] global::Borland.Vcl.TStrings AStrings, string Value, string AName, int ALang)
        {
            const int csDesigning = 16;
            int I, J;
            byte Del;
            int i, P;
            string S;
            int Num;
            int Left;
            int Len;
            // Collections are updated only for the user strings list and only while ComponentState
            // bit 16 is clear. The line rewrite below runs for any list and in either state.
            if ((global::System.Object.Equals(AStrings, this.FStrings)) && (((int) global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & csDesigning) == 0))
            {
                Num = this.FStringsColl.Count - 1;
                for (I = 0; I <= Num; I++)
                {
                    if (global::raltaLia.Units.raltaLia.siCompareText(AName, this.FStringsColl[I].ID) == 0)
                    {
                        // Values slots start at 0 while ALang starts at 1, hence ALang - 1.
                        if (!this.FStoreAsUTF8)
                            this.FStringsColl[I].Values.set_Strings(ALang - 1, Value);
                        else
                        {
                            // The bytes of Value go through siAnsiToUTF8 with the charset of ALang
                            // before they are stored.
                            this.FStringsColl[I].Values.set_Strings(ALang - 1, global::raltaLia.Units.raltaLia.siAnsiToUTF8(new global::Borland.Delphi.AnsiString { Data = global::Borland.Delphi.Units.System.BytesOf(Value) }, ((byte)(int) this.GetCharsetForLanguage(ALang))));
                        }
                        // Only the first entry with a matching ID is updated.
                        break;
                    }
                }
                // The language-string collection gets the same update whether or not FStringsColl
                // had a match.
                Left = this.FLangStringsColl.Count - 1;
                for (I = 0; I <= Left; I++)
                {
                    if (global::raltaLia.Units.raltaLia.siCompareText(AName, this.FLangStringsColl[I].ID) == 0)
                    {
                        if (!this.FStoreAsUTF8)
                            this.FLangStringsColl[I].Values.set_Strings(ALang - 1, Value);
                        else
                        {
                            this.FLangStringsColl[I].Values.set_Strings(ALang - 1, global::raltaLia.Units.raltaLia.siAnsiToUTF8(new global::Borland.Delphi.AnsiString { Data = global::Borland.Delphi.Units.System.BytesOf(Value) }, ((byte)(int) this.GetCharsetForLanguage(ALang))));
                        }
                        break;
                    }
                }
            }
            Len = AStrings.Count - 1;
            for (I = 0; I <= Len; I++)
            {
                // The ID is the text before the first delimiter. For a line with no delimiter, Pos
                // gives 0 and Copy with a count of -1 gives an empty prefix.
                P = global::Borland.Delphi.Units.System.Pos(global::Borland.Delphi.Units.System.Char(((char) this.FLangDelim)), AStrings.get_Strings(I));
                S = global::Borland.Delphi.Units.System.Copy(AStrings.get_Strings(I), 1, P - 1);
                if (global::raltaLia.Units.raltaLia.siCompareText(S, AName) == 0)
                {
                    // The line is rebuilt character by character. Del counts delimiters seen so
                    // far. i is 0 while copying text before field ALang, 1 while skipping its old
                    // text, and 2 while copying the rest after the new value.
                    i = 0;
                    Del = 0;
                    S = "";
                    Num = (AStrings.get_Strings(I) != null ? AStrings.get_Strings(I).Length : 0);
                    for (J = 1; J <= Num; J++)
                    {
                        if (AStrings.get_Strings(I)[J - 1] == this.FLangDelim)
                            Del++;
                        if (Del == ALang)
                            i = 1;
                        // At the delimiter that closes field ALang, the delimiter and the new
                        // value are appended. The i == 2 branch then copies that closing delimiter
                        // too. The extra ++Del lifts the count past ALang + 1 so the insertion
                        // does not repeat on later characters. Example with '|' and ALang 1:
                        // "ID|a|b" becomes "ID|V|b".
                        if (Del == (ALang + 1))
                        {
                            if (!this.FStoreAsUTF8)
                                S = S + global::Borland.Delphi.Units.System.Char(((char) this.FLangDelim)) + Value;
                            else
                            {
                                S = S + global::Borland.Delphi.Units.System.Char(((char) this.FLangDelim)) + global::raltaLia.Units.raltaLia.siAnsiToUTF8(new global::Borland.Delphi.AnsiString { Data = global::Borland.Delphi.Units.System.BytesOf(Value) }, ((byte)(int) this.GetCharsetForLanguage(ALang)));
                            }
                            i = 2;
                            ++Del;
                        }
                        if ((i == 0) || (i == 2))
                            S = S + global::Borland.Delphi.Units.System.Char(AStrings.get_Strings(I)[J - 1]);
                    }
                    // If i is still 1, field ALang was the last one, so the value is appended:
                    // "ID|a" with ALang 1 becomes "ID|V". If i is still 0, the line had fewer than
                    // ALang delimiters and S equals the old line, which is written back unchanged.
                    if (i == 1)
                    {
                        if (!this.FStoreAsUTF8)
                            AStrings.set_Strings(I, S + global::Borland.Delphi.Units.System.Char(((char) this.FLangDelim)) + Value);
                        else
                        {
                            AStrings.set_Strings(I, S + global::Borland.Delphi.Units.System.Char(((char) this.FLangDelim)) + global::raltaLia.Units.raltaLia.siAnsiToUTF8(new global::Borland.Delphi.AnsiString { Data = global::Borland.Delphi.Units.System.BytesOf(Value) }, ((byte)(int) this.GetCharsetForLanguage(ALang))));
                        }
                    }
                    else
                        AStrings.set_Strings(I, S);
                    // Only the first line with a matching ID is rewritten.
                    break;
                }
            }
        }


        /// <summary>
        /// Returns field ALang of the first line whose field 0 matches AName, or an empty string
        /// when no line matches. In UTF-8 mode the field is converted with the charset of ALang.
        /// The charset and font lists are the exception: their values are returned as stored.
        /// </summary>
        public string GetStringValue([global::System.Runtime.InteropServices.InAttribute()] global::Borland.Vcl.TStrings AStrings, string AName, int ALang)
        {
            string Result;
            int Num, I;
            string S;
            Result = "";
            Num = AStrings.Count - 1;
            for (I = 0; I <= Num; I++)
            {
                // A line that raises EListError on reading is handled as an empty line.
                try
                {
                    S = AStrings.get_Strings(I);
                }
                catch (global::Borland.Vcl.EListError) { S = ""; }
                if (global::raltaLia.Units.raltaLia.siCompareText(global::MemIni.Units.MemIni.ExtractTranslation(S, this.FLangDelim, 0), AName) == 0)
                {
                    Result = global::MemIni.Units.MemIni.ExtractTranslation(S, this.FLangDelim, ALang);
                    if (!this.FStoreAsUTF8 || (object.Equals(AStrings, this.FCharSets)) || (object.Equals(AStrings, this.FFonts)))
                    {
                        break;
                    }
                    else
                        Result = global::Borland.Delphi.Units.System.StringOf(global::raltaLia.Units.raltaLia.siUTF8ToAnsi(Result, ((byte)(int) this.GetCharsetForLanguage(ALang))).Data);
                    break;
                }
            }
            return Result;
        }

        /// <summary>
        /// Returns the text for TextID in language FActLang. User strings outside design time come
        /// from FStringsColl; every other case searches the raw text of AStrings. An empty result
        /// may be filled by test-mode text and then, with GetDefault, by the language-1 text. A
        /// missing ID raises ELanguageError when FRaiseExc is set.
        /// </summary>
        public string GetTextFrom([global::System.Runtime.InteropServices.InAttribute()] global::Borland.Vcl.TStrings AStrings, [global::System.Runtime.InteropServices.InAttribute()] string TextID, bool GetDefault)
        {
            const int csDesigning = 16;
            string Result;
            int Num, I, Len;
            string S;
            string S1;
            Result = "";
            // With the shared options on, dialog captions, system strings and user strings are
            // read from the first dispatcher component whose matching list is not empty. When that
            // component is this one, its dialog captions are read directly below, so the branch
            // does not fire again. With no dispatcher the result is empty.
            if (((this.FOptions & TsiLangOptions.loUseExtCommonStrings) != 0) && (object.Equals(AStrings, this.FDlgsCaptions)))
            {
                if (this.FLangDispatcher == null)
                    return Result;
                Len = this.FLangDispatcher.FSIComponents.Count - 1;
                for (I = 0; I <= Len; I++)
                {
                    if ((this.FLangDispatcher.FSIComponents.get_Items(I) as TsiCustomLang).FDlgsCaptions.Count > 0)
                    {
                        if (object.Equals(this.FLangDispatcher.FSIComponents.get_Items(I), this))
                            break;
                        Result = GetTextFrom((this.FLangDispatcher.FSIComponents.get_Items(I) as TsiCustomLang).FDlgsCaptions, TextID, GetDefault);
                        return Result;
                    }
                }
            }
            // System strings are read from the first dispatcher component whose system list is not
            // empty. With no dispatcher the result is empty.
            if (((this.FOptions & TsiLangOptions.loUseExtCommonStrings) != 0) && (object.Equals(AStrings, this.FSystem)))
            {
                if (this.FLangDispatcher == null)
                    return Result;
                Num = this.FLangDispatcher.FSIComponents.Count - 1;
                for (I = 0; I <= Num; I++)
                {
                    if ((this.FLangDispatcher.FSIComponents.get_Items(I) as TsiCustomLang).FSystem.Count > 0)
                    {
                        Result = GetTextFrom((this.FLangDispatcher.FSIComponents.get_Items(I) as TsiCustomLang).FSystem, TextID, GetDefault);
                        return Result;
                    }
                }
            }
            // With loUseExtUDStrings, user strings are read the same way from the first dispatcher
            // component whose user string list is not empty.
            if (((this.FOptions & TsiLangOptions.loUseExtUDStrings) != 0) && (object.Equals(AStrings, this.FStrings)))
            {
                if (this.FLangDispatcher == null)
                    return Result;
                Len = this.FLangDispatcher.FSIComponents.Count - 1;
                for (I = 0; I <= Len; I++)
                {
                    if ((this.FLangDispatcher.FSIComponents.get_Items(I) as TsiCustomLang).FStrings.Count > 0)
                    {
                        Result = GetTextFrom((this.FLangDispatcher.FSIComponents.get_Items(I) as TsiCustomLang).FStrings, TextID, GetDefault);
                        return Result;
                    }
                }
            }
            // At design time, or for any list other than FStrings, the raw-text search in the else
            // branch is used instead of the collection.
            if ((((int) global::Borland.Vcl.TComponentHelper.get_ComponentState(this) & csDesigning) == 0) && (global::System.Object.Equals(AStrings, this.FStrings)))
            {
                // The ELanguageError message is the SStringNotFound resource string formatted with
                // TextID.
                if (this.FRaiseExc && this.FStringsColl.GetIDIndex(TextID) == -1)
                {
                    throw ELanguageError.CreateFmt(ELanguageError.LanguageErrorFactory.Instance, global::Borland.Delphi.Units.System.LoadResString(typeof(global::raltaLia.Units.raltaLia), "raltaLia:SStringNotFound"), new object[] { TextID });
                }
                Result = this.FStringsColl.GetTranslationByID(TextID, this.FActLang);
                // In test mode, an empty text for any language after the first is replaced by the
                // result of CreateTestFromString on the language-1 text.
                if ((this.FLangDispatcher != null) && (this.FLangDispatcher.TestModeInfo.Active && (global::Borland.Delphi.Units.System.DelphiStringCompare(Result, "") == 0) && (this.FActLang > 1)))
                {
                    Result = this.CreateTestFromString(this.FStringsColl.GetTranslationByID(TextID, 1));
                }
                // This runs after the test-mode step, so test text, when produced, is kept instead
                // of the default.
                if ((global::Borland.Delphi.Units.System.DelphiStringCompare(Result, "") == 0) & GetDefault)
                {
                    Result = this.FStringsColl.GetTranslationByID(TextID, 1);
                }
            }
            else
            {
                // Text joins all lines with line breaks, so one search covers the whole list.
                S = AStrings.Text;
                // The first line is checked directly because no line break comes before it. The
                // match needs TextID plus the delimiter, so "ID1" does not match a line that
                // starts with "ID10|".
                if (global::raltaLia.Units.raltaLia.siCompareText(global::Borland.Delphi.Units.System.Copy(S, 1, (TextID != null ? TextID.Length : 0) + 1), TextID + global::Borland.Delphi.Units.System.Char(((char) this.FLangDelim))) != 0)
                {
                    // Other lines are found by a case-insensitive search, with AnsiUpperCase on
                    // both sides, for a line break followed by TextID and the delimiter. This ties
                    // the match to a line start. A positive result is used as the 1-based start
                    // position for Copy.
                    I = global::MemIni.Units.MemIni.SearchBM("\r\n" + global::Borland.Vcl.Units.SysUtils.AnsiUpperCase(TextID + global::Borland.Delphi.Units.System.Char(((char) this.FLangDelim))), global::Borland.Vcl.Units.SysUtils.AnsiUpperCase(S));
                }
                else
                {
                    // 1 marks a match on the first line.
                    I = 1;
                }
                if (I > 0)
                {
                    // The matching line, from the match position to its end, is passed to ExtractTranslation.
                    S1 = global::Borland.Delphi.Units.System.Copy(S, I, int.MaxValue).TrimStart('\r', '\n').Split('\r', '\n')[0];
                    // Example: for the line "ID2|Hello|Hallo" with '|' and FActLang 2, field 2 is
                    // "Hallo"; field 0 is the ID.
                    S = global::MemIni.Units.MemIni.ExtractTranslation(S1, this.FLangDelim, this.FActLang);
                    if (this.FLangDispatcher != null)
                    {
                        if (this.FLangDispatcher.TestModeInfo.Active && (global::Borland.Delphi.Units.System.DelphiStringCompare(S, "") == 0) && (this.FActLang > 1))
                        {
                            // Test mode builds text from the whole line with CreateStrForTestMode
                            // when the active, non-first language has no text.
                            S = this.CreateStrForTestMode(S1, FLangDelim);
                        }
                    }
                    if ((global::Borland.Delphi.Units.System.DelphiStringCompare(S, "") == 0) & GetDefault)
                    {
                        // Field 1 holds the first language.
                        S = global::MemIni.Units.MemIni.ExtractTranslation(S1, this.FLangDelim, 1);
                    }
                    Result = S;
                    // Conversion here uses CurrentCharset rather than a per-language charset, and
                    // an empty result is not converted.
                    if (this.FStoreAsUTF8 && (global::Borland.Delphi.Units.System.DelphiStringCompare(Result, "") != 0))
                    {
                        Result = global::Borland.Delphi.Units.System.StringOf(global::raltaLia.Units.raltaLia.siUTF8ToAnsi(Result, ((byte)(int) this.CurrentCharset)).Data);
                    }
                }
                else
                {
                    // An ID that is not found gives an empty string unless FRaiseExc is set.
                    if (this.FRaiseExc)
                    {
                        throw ELanguageError.CreateFmt(ELanguageError.LanguageErrorFactory.Instance, global::Borland.Delphi.Units.System.LoadResString(typeof(global::raltaLia.Units.raltaLia), "raltaLia:SStringNotFound"), new object[] { TextID });
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Runs the same lookup as GetTextFrom, so its UTF-8 step happens first. The bytes of the
        /// result are then passed with CurrentCharset to AnsiStringToWideStringCP.
        /// </summary>
        public string GetTextFromW([global::System.Runtime.InteropServices.InAttribute()] global::Borland.Vcl.TStrings AStrings, [global::System.Runtime.InteropServices.InAttribute()] string TextID, bool GetDefault)
        {
            string Result;
            Result = global::raltaLia.Units.raltaLia.AnsiStringToWideStringCP(new global::Borland.Delphi.AnsiString { Data = global::Borland.Delphi.Units.System.BytesOf(GetTextFrom(AStrings, TextID, GetDefault)) }, this.CurrentCharset);
            return Result;
        }

        /// <summary>
        /// Like GetTextFrom, but the line is chosen by its zero-based position ID in AStrings, not
        /// by a text ID. There is no test-mode step and nothing is raised. An index outside 0 to
        /// Count - 1 gives an empty string.
        /// </summary>
        public string GetTextFromByIndex([global::System.Runtime.InteropServices.InAttribute()] global::Borland.Vcl.TStrings AStrings, int ID, bool GetDefault)
        {
            string Result;
            int I, Len, Num;
            string S;
            Result = "";
            // System and dialog caption lists are redirected to the first dispatcher component
            // whose matching list is not empty, and the same index is used in that list.
            if (((this.FOptions & TsiLangOptions.loUseExtCommonStrings) != 0) && (object.Equals(AStrings, this.FSystem)))
            {
                if (this.FLangDispatcher == null)
                    return Result;
                Len = this.FLangDispatcher.FSIComponents.Count - 1;
                for (I = 0; I <= Len; I++)
                {
                    if ((this.FLangDispatcher.FSIComponents.get_Items(I) as TsiCustomLang).FSystem.Count > 0)
                    {
                        Result = GetTextFromByIndex((this.FLangDispatcher.FSIComponents.get_Items(I) as TsiCustomLang).FSystem, ID, GetDefault);
                        return Result;
                    }
                }
            }
            if (((this.FOptions & TsiLangOptions.loUseExtCommonStrings) != 0) && (object.Equals(AStrings, this.FDlgsCaptions)))
            {
                if (this.FLangDispatcher == null)
                    return Result;
                Num = this.FLangDispatcher.FSIComponents.Count - 1;
                for (I = 0; I <= Num; I++)
                {
                    if ((this.FLangDispatcher.FSIComponents.get_Items(I) as TsiCustomLang).FDlgsCaptions.Count > 0)
                    {
                        Result = GetTextFromByIndex((this.FLangDispatcher.FSIComponents.get_Items(I) as TsiCustomLang).FDlgsCaptions, ID, GetDefault);
                        return Result;
                    }
                }
            }
            if ((ID < 0) || (ID > AStrings.Count - 1))
            {
                Result = "";
            }
            else
            {
                // Field FActLang of the line; with GetDefault an empty field falls back to field
                // 1.
                S = global::MemIni.Units.MemIni.ExtractTranslation(AStrings.get_Strings(ID), this.FLangDelim, FActLang);
                if ((global::Borland.Delphi.Units.System.DelphiStringCompare(S, "") == 0) & GetDefault)
                {
                    S = global::MemIni.Units.MemIni.ExtractTranslation(AStrings.get_Strings(ID), this.FLangDelim, 1);
                }
                Result = S;
                // Unlike in GetStringValue, no list is exempt from the UTF-8 conversion here.
                if (this.FStoreAsUTF8 && (global::Borland.Delphi.Units.System.DelphiStringCompare(Result, "") != 0))
                {
                    Result = global::Borland.Delphi.Units.System.StringOf(global::raltaLia.Units.raltaLia.siUTF8ToAnsi(Result, ((byte)(int) this.CurrentCharset)).Data);
                }
            }
            return Result;
        }

        /// <summary>
        /// Passes both delimiters to ChangeDelimOnStrs for the list that GetPropListByType returns
        /// for each TStringsType member, skipping members without a list. Then it calls
        /// ChangeDelimOnExtended.
        /// </summary>
        public void ChangeLangDelim(byte OldDelim, byte NewDelim)
        {
            foreach (TStringsType j in Enum.GetValues(typeof(TStringsType)))
            {
                global::Borland.Vcl.TStrings Props = this.GetPropListByType(j);
                if (Props != null)
                {
                    this.ChangeDelimOnStrs(OldDelim, NewDelim, Props);
                }
            }
            this.ChangeDelimOnExtended(OldDelim, NewDelim);
        }

        /// <summary>
        /// For each FDoNotList entry, sends opRemove through MakeNotification for eight property
        /// lists. An entry is tried first as the name of a component of the owner. If no such
        /// component exists, it is tried as the owner's class name. Failing that, an entry that
        /// begins with "!T" is matched as a class name against every owned component.
        /// </summary>
        public void ReBuildDoNotList()
        {
            int I;
            int Num;
            global::System.ComponentModel.Component Temp;
            Num = this.FDoNotList.Count - 1;
            for (I = 0; I <= Num; I++)
            {
                // FindComponent looks the entry up by name among the owner's components.
                Temp = global::Borland.Vcl.TComponentHelper.FindComponent(global::Borland.Vcl.TComponentHelper.get_Owner(this), FDoNotList.get_Strings(I));
                if (Temp != null)
                {
                    MakeNotification(FCaptions, Temp, global::Borland.Vcl.TOperation.opRemove, TStringsType.stCaptions);
                    MakeNotification(FHints, Temp, global::Borland.Vcl.TOperation.opRemove, TStringsType.stHints);
                    MakeNotification(FDisplayLabels, Temp, global::Borland.Vcl.TOperation.opRemove, TStringsType.stDisplayLabels);
                    MakeNotification(FFonts, Temp, global::Borland.Vcl.TOperation.opRemove, TStringsType.stFonts);
                    MakeNotification(FMultiLines, Temp, global::Borland.Vcl.TOperation.opRemove, TStringsType.stMultiLines);
                    MakeNotification(FOthers, Temp, global::Borland.Vcl.TOperation.opRemove, TStringsType.stOtherStrings);
                    // The charset list is notified with the stFonts type.
                    MakeNotification(FCharSets, Temp, global::Borland.Vcl.TOperation.opRemove, TStringsType.stFonts);
                    MakeNotification(FCollections, Temp, global::Borland.Vcl.TOperation.opRemove, TStringsType.stCollections);
                }
                else
                {
                    // An entry equal to the owner's class name removes the owner itself from the
                    // lists.
                    if (global::Borland.Delphi.Units.System.DelphiStringCompare(this.FDoNotList.get_Strings(I), global::Borland.Delphi.TObjectHelper.ClassName(global::Borland.Delphi.Units.System.GetClassReference(global::Borland.Vcl.TComponentHelper.get_Owner(this)))) == 0)
                    {
                        MakeNotification(FCaptions, global::Borland.Vcl.TComponentHelper.get_Owner(this), global::Borland.Vcl.TOperation.opRemove, TStringsType.stCaptions);
                        MakeNotification(FHints, global::Borland.Vcl.TComponentHelper.get_Owner(this), global::Borland.Vcl.TOperation.opRemove, TStringsType.stHints);
                        MakeNotification(FDisplayLabels, global::Borland.Vcl.TComponentHelper.get_Owner(this), global::Borland.Vcl.TOperation.opRemove, TStringsType.stDisplayLabels);
                        MakeNotification(FFonts, global::Borland.Vcl.TComponentHelper.get_Owner(this), global::Borland.Vcl.TOperation.opRemove, TStringsType.stFonts);
                        MakeNotification(FMultiLines, global::Borland.Vcl.TComponentHelper.get_Owner(this), global::Borland.Vcl.TOperation.opRemove, TStringsType.stMultiLines);
                        MakeNotification(FOthers, global::Borland.Vcl.TComponentHelper.get_Owner(this), global::Borland.Vcl.TOperation.opRemove, TStringsType.stOtherStrings);
                        MakeNotification(FCharSets, global::Borland.Vcl.TComponentHelper.get_Owner(this), global::Borland.Vcl.TOperation.opRemove, TStringsType.stFonts);
                        MakeNotification(FCollections, global::Borland.Vcl.TComponentHelper.get_Owner(this), global::Borland.Vcl.TOperation.opRemove, TStringsType.stCollections);
                    }
                    else
                        if (global::Borland.Delphi.Units.System.Pos("!T", FDoNotList.get_Strings(I)) == 1)
                        {
                            int J;
                            int Last;
                            // Copy from position 2 drops only the '!', so "!TEdit" gives "TEdit".
                            // Every owned component whose class name compares equal is notified,
                            // not just the first.
                            string ClsName = global::Borland.Delphi.Units.System.Copy(FDoNotList.get_Strings(I), 2, int.MaxValue);
                            Last = global::Borland.Vcl.TComponentHelper.get_ComponentCount(global::Borland.Vcl.TComponentHelper.get_Owner(this)) - 1;
                            for (J = 0; J <= Last; J++)
                            {
                                if (global::Borland.Delphi.Units.System.DelphiStringCompare(global::Borland.Delphi.TObjectHelper.ClassName(global::Borland.Delphi.Units.System.GetClassReference(global::Borland.Vcl.TComponentHelper.get_Components(global::Borland.Vcl.TComponentHelper.get_Owner(this), J)))
                                , ClsName) == 0)
                                {
                                    Temp = global::Borland.Vcl.TComponentHelper.get_Components(global::Borland.Vcl.TComponentHelper.get_Owner(this), J);
                                    MakeNotification(FCaptions, Temp, global::Borland.Vcl.TOperation.opRemove, TStringsType.stCaptions);
                                    MakeNotification(FHints, Temp, global::Borland.Vcl.TOperation.opRemove, TStringsType.stHints);
                                    MakeNotification(FDisplayLabels, Temp, global::Borland.Vcl.TOperation.opRemove, TStringsType.stDisplayLabels);
                                    MakeNotification(FFonts, Temp, global::Borland.Vcl.TOperation.opRemove, TStringsType.stFonts);
                                    MakeNotification(FMultiLines, Temp, global::Borland.Vcl.TOperation.opRemove, TStringsType.stMultiLines);
                                    MakeNotification(FOthers, Temp, global::Borland.Vcl.TOperation.opRemove, TStringsType.stOtherStrings);
                                    MakeNotification(FCharSets, Temp, global::Borland.Vcl.TOperation.opRemove, TStringsType.stFonts);
                                    MakeNotification(FCollections, Temp, global::Borland.Vcl.TOperation.opRemove, TStringsType.stCollections);
                                }
                            }
                        }
                }
            }
        }

        /// <summary>
        /// Clears the lists of excluded properties and sets a bit in N for each list that is kept.
        /// RemoveNotHandledProps then runs only for those list types.
        /// </summary>
        public void ExcludeProperties()
        {
            StringKindFlags N = 0;
            if (FExProps.IndexOf("Caption") >= 0)
                FCaptions.Clear();
            else
                N |= StringKindFlags.stCaptions;
            if (FExProps.IndexOf("Hint") >= 0)
                FHints.Clear();
            else
                N |= StringKindFlags.stHints;
            if (FExProps.IndexOf("DisplayLabel") >= 0)
                FDisplayLabels.Clear();
            else
                N |= StringKindFlags.stDisplayLabels;
            // Excluding Font also clears the charset list. The stCharSets bit is still decided
            // only by the Charset entry below.
            if (FExProps.IndexOf("Font") >= 0)
            {
                FFonts.Clear();
                FCharSets.Clear();
            }
            else
                N |= StringKindFlags.stFonts;
            if (FExProps.IndexOf("Charset") >= 0)
                FCharSets.Clear();
            else
                N |= StringKindFlags.stCharSets;
            // The multi-line, other-string and collection lists cannot be excluded here, so their
            // bits are always set.
            N |= StringKindFlags.stMultiLines | StringKindFlags.stOtherStrings | StringKindFlags.stCollections;
            foreach (TStringsType I in Enum.GetValues(typeof(TStringsType)))
            {
                // Bit k of N stands for the TStringsType member with value k. StringKindFlags values must
                // therefore follow the TStringsType order.
                if (((int)N & (1 << (int)I)) != 0)
                {
                    // Runs once for each kept list type, after all clearing is done.
                    RemoveNotHandledProps(this, I);
                }
            }
        }
    }
}
