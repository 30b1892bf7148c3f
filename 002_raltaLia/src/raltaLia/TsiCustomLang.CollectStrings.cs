/*
 * Collects the current text of the owner's components into per-kind translation lists, one line
 * per translatable property. Each line is a key naming the component and property path, followed
 * by the delimiter and language fields. BuildList runs every list kind through DelOldNames and
 * then CollectStrings. CollectStrings takes one of three walks, chosen by kind: collection items,
 * a single named property per component (captions, hints, display labels, fonts, string lists), or
 * every other string property. At design time it updates lines that already exist, reuses a stored
 * line whose text matches, or adds a new line with empty slots for each language.
 */
using Borland.Delphi;

namespace raltaLia
{
    [TUnitName("raltaLia")]
    public partial class TsiCustomLang : System.ComponentModel.Component, System.IDisposable, Borland.Vcl.IVclComponent, Borland.Vcl.IVclPersistent
    {
        /// <summary>
        /// Harvests the current values of the owner's components into the translation lists, one
        /// list kind at a time. Entries of components that are gone are first moved to FTmpStrings
        /// by DelOldNames, so that CollectStrings can give their translations to a component that
        /// now shows the same text. Descendants add their own lists after calling this.
        /// </summary>
        public virtual void BuildList()
        {
            // Component names are read from the owner's component list, so without an owner there
            // is nothing to collect and the lists are left untouched.
            if (Borland.Vcl.TComponentHelper.get_Owner(this) == null)
            {
                return;
            }
            // Each kind is handled on its own in this order. stCollections comes last and takes
            // the collection walk in CollectStrings; every other kind uses the property-name
            // walks.
            TStringsType[] kinds = { TStringsType.stCaptions, TStringsType.stHints, TStringsType.stDisplayLabels, TStringsType.stFonts, TStringsType.stMultiLines, TStringsType.stOtherStrings, TStringsType.stCollections };
            foreach (TStringsType kind in kinds)
            {
                // GetPropListByType may give null for a kind that has no list, and that kind is
                // then skipped entirely.
                Borland.Vcl.TStrings list = GetPropListByType(kind);
                if (list != null)
                {
                    // DelOldNames runs first, so the FindTmpStringByText lookups in CollectStrings
                    // can see the entries it set aside for this kind before new lines are added.
                    DelOldNames(list, kind);
                    CollectStrings(this, list, kind);
                }
            }
        }

        /// <summary>
        /// Fills AStrings with one line per translatable value of the given kind. Every line starts
        /// with its key (for example "Button1" for captions or "Grid1.Columns[2].Title" for
        /// collections), followed by the delimiter and the text fields. Self is passed explicitly
        /// and is read for its language settings, exclusion lists and charset list. FCharSets is
        /// also written when fonts are collected, and FActLang is changed briefly while a charset
        /// line is rebuilt.
        /// </summary>
        private static void CollectStrings([System.Runtime.InteropServices.In] TsiCustomLang Self, Borland.Vcl.TStrings AStrings, TStringsType Propty)
        {
            // These are type-kind sets handed to TsiPropInfoList to choose which properties it
            // lists. DesigningState is the bit tested in the owner's ComponentState to decide
            // whether existing lines may be rewritten.
            const Borland.Vcl.TTypeKinds PropertyKinds = (Borland.Vcl.TTypeKinds)261886;
            const Borland.Vcl.TTypeKinds ClassKinds = (Borland.Vcl.TTypeKinds)128;
            const int DesigningState = 16;
            // TmpStr is declared outside the try so the value-reading try blocks below can assign
            // it. It carries the property text being collected and is then reused to build the
            // line that is added.
            string TmpStr = default(string);
            // Any exception that reaches this try ends collection for this kind without a report.
            // Lines already added or replaced in AStrings stay as they are.
            try {
                // FLangDelim is turned into a one-character string. It separates the key from the
                // language fields in every line built below, and AnsiPos on it finds where the key
                // ends.
                string Delim = Borland.Delphi.Units.System.Char((char)Self.FLangDelim);
                TsiPropInfoList PList, PList2, OPList;
                string Str, CharSetStr, TempValue, CompName;
                bool bP;
                int FoundIdx, SavedLang, NumLang;
                System.ComponentModel.Component OwnerComp, Comp;
                Borland.Vcl.TCollectionItem Coll;
                Borland.Vcl.TCollection Collection;
                Borland.Vcl.TFont FontObj;
                object bO;
                Borland.Vcl.TTypeKind PropKind;

                // Collection walk: each TCollection-valued property of each component, and of a
                // component's "Properties" object, is expanded into one line per string property
                // of each item.
                if (Propty == TStringsType.stCollections) {
                    OwnerComp = Borland.Vcl.TComponentHelper.get_Owner(Self);
                    int CompCount = Borland.Vcl.TComponentHelper.get_ComponentCount(OwnerComp);
                    for (int CompIdx = 0; CompIdx < CompCount; CompIdx++) {
                        Comp = Borland.Vcl.TComponentHelper.get_Components(OwnerComp, CompIdx);
                        // Language components, dispatchers and components whose Name is in
                        // FDoNotList are not listed. The same filter appears in the
                        // single-property walk below.
                        if (Comp is TsiCustomLang || Comp is TsiLangDispatcher || Self.FDoNotList.IndexOf(Borland.Vcl.TComponentHelper.get_Name(Comp)) >= 0) {
                            continue;
                        }

                        CompName = Borland.Vcl.TComponentHelper.get_Name(Comp);
                        // PList2 holds the component's own properties. It is freed in the finally
                        // block at the end of each component so that an exception inside does not
                        // leak it.
                        PList2 = new TsiPropInfoList(Comp, PropertyKinds);
                        try {
                            for (int PropIdx = 0; PropIdx < PList2.Count; PropIdx++) {
                                // Only class-typed properties whose current value is a TCollection
                                // are walked. Other properties of the component are handled by the
                                // other kinds.
                                if (Borland.Vcl.TTypeInfoHelper.Kind(Borland.Vcl.TPropInfoHelper.PropType(PList2[PropIdx])) != Borland.Vcl.TTypeKind.tkClass || !(raltaLia.Units.raltaLia.siGetObjectProp(Comp, PList2[PropIdx]) is Borland.Vcl.TCollection)) {
                                    continue;
                                }

                                // When the whole collection property is excluded, RemoveSmartExcl
                                // is given the property name plus "[" as the property argument.
                                // That covers every indexed item line, such as "Columns[0]..." and
                                // "Columns[1]...".
                                if (Self.NotHandledProperty(CompName, PList2[PropIdx].Name)) {
                                    Self.RemoveSmartExcl(AStrings, CompName, PList2[PropIdx].Name + "[", Propty);
                                    continue;
                                }

                                Collection = raltaLia.Units.raltaLia.siGetObjectProp(Comp, PList2[PropIdx]) as Borland.Vcl.TCollection;
                                // The item count is read once before the loop, so items added
                                // while collecting are not visited.
                                int ItemCount = Collection.Count;
                                for (int ItemIdx = 0; ItemIdx < ItemCount; ItemIdx++) {
                                    Coll = Collection.get_Items(ItemIdx);
                                    // PList lists the properties of one collection item and is
                                    // freed per item by the finally block below.
                                    PList = new TsiPropInfoList(Coll, PropertyKinds);
                                    try {
                                        for (int K = 0; K < PList.Count; K++) {
                                            PropKind = Borland.Vcl.TTypeInfoHelper.Kind(Borland.Vcl.TPropInfoHelper.PropType(PList[K]));
                                            // This is a membership test of the property's type
                                            // kind in the tkStrings bit set. The "< 32" guard
                                            // keeps the shift inside an int, because C# masks
                                            // shift counts to five bits and a kind of 33 would
                                            // otherwise test bit 1.
                                            if ((byte)PropKind < 32 && ((int)raltaLia.Units.raltaLia.tkStrings & (1 << (byte)PropKind)) != 0) {
                                                if (PList[K] == null) {
                                                    continue;
                                                }

                                                // The exclusion is checked against the component
                                                // name and the item property name. The removal key
                                                // is built as "Comp.Coll[i]", for example
                                                // "Grid1.Columns[3]", with the item property as the
                                                // property argument.
                                                if (Self.NotHandledProperty(CompName, PList[K].Name)) {
                                                    Self.RemoveSmartExcl(AStrings, Borland.Vcl.Units.SysUtils.Format("%s.%s[%d]", new object[] { CompName, PList2[PropIdx].Name, ItemIdx }), PList[K].Name, Propty);
                                                    continue;
                                                }

                                                // A property whose reader throws is not skipped. The
                                                // exception is swallowed here and the code below
                                                // still builds and adds the line from TmpStr.
                                                try {
                                                    TmpStr = Self.siGetStrprop(Coll, PList[K]);
                                                }
                                                catch (System.Exception) {
                                                }

                                                bP = false;
                                                // The key joins component, collection, index and
                                                // property. For component Grid1, collection Columns,
                                                // item 2 and property Caption it gives
                                                // "Grid1.Columns[2].Caption".
                                                Str = CompName + "." + PList2[PropIdx].Name + Borland.Vcl.Units.SysUtils.Format("[%d].", new object[] { ItemIdx }) + PList[K].Name;
                                                // The first line that begins with the key counts as
                                                // the existing entry. bP records that it was found,
                                                // so no new line is added whether or not it is
                                                // rewritten.
                                                for (int I = 0; I < AStrings.Count; I++) {
                                                    if (Borland.Vcl.Units.SysUtils.AnsiPos(Str, AStrings.get_Strings(I)) == 1) {
                                                        bP = true;
                                                        // An existing line is left alone when the owner is
                                                        // not being designed, or when its text already
                                                        // equals the current value, or when its text is
                                                        // empty and the active language is not the first.
                                                        // Example at design time with FActLang 2: stored ""
                                                        // and current "OK" keeps the line. With FActLang 1
                                                        // it is rewritten to "OK".
                                                        if (((int)Borland.Vcl.TComponentHelper.get_ComponentState(OwnerComp) & DesigningState) == 0 || Borland.Delphi.Units.System.DelphiStringCompare(Self.GetTextFromByIndex(AStrings, I, false), TmpStr) == 0 || Borland.Delphi.Units.System.DelphiStringCompare(Self.GetTextFromByIndex(AStrings, I, false), "") == 0 && Self.FActLang != 1) {
                                                            break;
                                                        }

                                                        // ReplaceStringValue puts the current value into the
                                                        // active language's field of the line found by this
                                                        // key.
                                                        Self.ReplaceStringValue(AStrings, TmpStr, Str, Self.FActLang);
                                                        break;
                                                    }
                                                }

                                                if (!bP) {
                                                    // With no line for this key yet, FindTmpStringByText
                                                    // is asked for a line with the same text. A
                                                    // non-empty result is a line whose translations can
                                                    // be carried over to the new key.
                                                    TempValue = FindTmpStringByText(Self, TmpStr);
                                                    if (Borland.Delphi.Units.System.DelphiStringCompare(TempValue, "") != 0) {
                                                        // Everything after the old key's first delimiter is
                                                        // kept and the new key is put in front. With ';' as
                                                        // the delimiter, "Old.Items[0].Caption;OK;Bien"
                                                        // becomes "Grid1.Columns[2].Caption;OK;Bien".
                                                        TempValue = Str + Delim + Borland.Delphi.Units.System.Copy(TempValue, Borland.Vcl.Units.SysUtils.AnsiPos(Delim, TempValue) + 1, int.MaxValue);
                                                        AStrings.Add(TempValue);
                                                        // The item property just listed is a string kind, so
                                                        // the class-property part below does not apply and
                                                        // the loop moves to the next property.
                                                        continue;
                                                    }

                                                    // A new line gets the current value followed by
                                                    // FNumLang delimiters. With ';', two languages and
                                                    // value "OK", TmpStr becomes "OK;;" and the line
                                                    // added is "Grid1.Columns[2].Caption;OK;;".
                                                    for (int L = 1; L <= Self.FNumLang; L++) {
                                                        TmpStr += Delim;
                                                    }

                                                    TmpStr = Str + Delim + TmpStr;
                                                    AStrings.Add(TmpStr);
                                                }
                                            }

                                            // From here only class-typed item properties are
                                            // examined. Their objects may hold a string list or
                                            // further string properties.
                                            if (PropKind != Borland.Vcl.TTypeKind.tkClass) {
                                                continue;
                                            }

                                            // The property value is taken only if it is a
                                            // MarshalByRefObject. Anything else, or an unassigned
                                            // property, is skipped.
                                            bO = raltaLia.Units.raltaLia.siGetObjectProp(Coll, PList[K]) as System.MarshalByRefObject;
                                            if (bO == null) {
                                                continue;
                                            }

                                            // Components owned by the same owner as this language
                                            // component are skipped here, because the component
                                            // walk lists them under their own names.
                                            if (bO is System.ComponentModel.Component && object.Equals(Borland.Vcl.TComponentHelper.get_Owner(bO as System.ComponentModel.Component), Borland.Vcl.TComponentHelper.get_Owner(Self))) {
                                                continue;
                                            }

                                            if (Self.NotHandledProperty(CompName, PList[K].Name)) {
                                                continue;
                                            }

                                            // A TStrings value is stored as a single entry holding
                                            // its whole Text. It is keyed by the item property
                                            // path and goes through the same find, keep, replace
                                            // or add steps as the plain string properties.
                                            if (bO is Borland.Vcl.TStrings) {
                                                TmpStr = (bO as Borland.Vcl.TStrings).Text;
                                                Str = CompName + "." + PList2[PropIdx].Name + Borland.Vcl.Units.SysUtils.Format("[%d].", new object[] { ItemIdx }) + PList[K].Name;
                                                bP = false;
                                                for (int I = 0; I < AStrings.Count; I++) {
                                                    if (Borland.Vcl.Units.SysUtils.AnsiPos(Str, AStrings.get_Strings(I)) == 1) {
                                                        bP = true;
                                                        if (((int)Borland.Vcl.TComponentHelper.get_ComponentState(OwnerComp) & DesigningState) == 0 || Borland.Delphi.Units.System.DelphiStringCompare(Self.GetTextFromByIndex(AStrings, I, false), TmpStr) == 0 || Borland.Delphi.Units.System.DelphiStringCompare(Self.GetTextFromByIndex(AStrings, I, false), "") == 0 && Self.FActLang != 1) {
                                                            break;
                                                        }

                                                        Self.ReplaceStringValue(AStrings, TmpStr, Str, Self.FActLang);
                                                        break;
                                                    }
                                                }

                                                if (!bP) {
                                                    TempValue = FindTmpStringByText(Self, TmpStr);
                                                    if (Borland.Delphi.Units.System.DelphiStringCompare(TempValue, "") != 0) {
                                                        TempValue = Str + Delim + Borland.Delphi.Units.System.Copy(TempValue, Borland.Vcl.Units.SysUtils.AnsiPos(Delim, TempValue) + 1, int.MaxValue);
                                                        AStrings.Add(TempValue);
                                                    }
                                                    else {
                                                        for (int L = 1; L <= Self.FNumLang; L++) {
                                                            TmpStr += Delim;
                                                        }

                                                        TmpStr = Str + Delim + TmpStr;
                                                        AStrings.Add(TmpStr);
                                                    }
                                                }
                                            }
                                            else {
                                                // Any other object has its string-kind properties
                                                // listed, using the tkStrings set converted to the
                                                // TTypeKinds width. Each becomes a line keyed one
                                                // level deeper, for example
                                                // "Grid1.Columns[2].Font.Name".
                                                OPList = new TsiPropInfoList(bO, (Borland.Vcl.TTypeKinds)(int)(uint)Borland.Delphi.Units.System.ResizeSmallSet((uint)raltaLia.Units.raltaLia.tkStrings, 4, 0, 4, 0));
                                                try {
                                                    for (int SubIdx = 0; SubIdx < OPList.Count; SubIdx++) {
                                                        if (OPList[SubIdx] == null) {
                                                            continue;
                                                        }

                                                        if (Self.NotHandledProperty(CompName, OPList[SubIdx].Name)) {
                                                            // An excluded nested property is removed with the
                                                            // key "Comp.Coll[i].Prop", for example
                                                            // "Grid1.Columns[2].Font", and the nested property
                                                            // name as the property argument.
                                                            Self.RemoveSmartExcl(AStrings, Borland.Vcl.Units.SysUtils.Format("%s.%s[%d].%s", new object[] { CompName, PList2[PropIdx].Name, ItemIdx, PList[K].Name }), OPList[SubIdx].Name, Propty);
                                                            continue;
                                                        }

                                                        try {
                                                            // The object is read again from the item rather than
                                                            // taken from bO. As with the other reads, a failing
                                                            // read is swallowed and the line is still built from
                                                            // TmpStr.
                                                            TmpStr = Self.siGetStrprop(raltaLia.Units.raltaLia.siGetObjectProp(Coll, PList[K]) as System.MarshalByRefObject, OPList[SubIdx]);
                                                        }
                                                        catch (System.Exception) {
                                                        }

                                                        Str = CompName + "." + PList2[PropIdx].Name + Borland.Vcl.Units.SysUtils.Format("[%d].", new object[] { ItemIdx }) + PList[K].Name + "." + OPList[SubIdx].Name;
                                                        bP = false;
                                                        for (int I = 0; I < AStrings.Count; I++) {
                                                            if (Borland.Vcl.Units.SysUtils.AnsiPos(Str, AStrings.get_Strings(I)) == 1) {
                                                                bP = true;
                                                                if (((int)Borland.Vcl.TComponentHelper.get_ComponentState(OwnerComp) & DesigningState) == 0 || Borland.Delphi.Units.System.DelphiStringCompare(Self.GetTextFromByIndex(AStrings, I, false), TmpStr) == 0 || Borland.Delphi.Units.System.DelphiStringCompare(Self.GetTextFromByIndex(AStrings, I, false), "") == 0 && Self.FActLang != 1) {
                                                                    break;
                                                                }

                                                                Self.ReplaceStringValue(AStrings, TmpStr, Str, Self.FActLang);
                                                                break;
                                                            }
                                                        }

                                                        if (!bP) {
                                                            TempValue = FindTmpStringByText(Self, TmpStr);
                                                            if (Borland.Delphi.Units.System.DelphiStringCompare(TempValue, "") != 0) {
                                                                TempValue = Str + Delim + Borland.Delphi.Units.System.Copy(TempValue, Borland.Vcl.Units.SysUtils.AnsiPos(Delim, TempValue) + 1, int.MaxValue);
                                                                AStrings.Add(TempValue);
                                                            }
                                                            else {
                                                                for (int L = 1; L <= Self.FNumLang; L++) {
                                                                    TmpStr += Delim;
                                                                }

                                                                TmpStr = Str + Delim + TmpStr;
                                                                AStrings.Add(TmpStr);
                                                            }
                                                        }
                                                    }
                                                }
                                                finally {
                                                    OPList.Free();
                                                }
                                            }
                                        }
                                    }
                                    finally {
                                        PList.Free();
                                    }
                                }
                            }

                            // A component that publishes a "Properties" object gets its
                            // collections walked too. Their lines are keyed
                            // "Comp.Properties.Coll[i].Prop".
                            if (PList2.Find("Properties") != null) {
                                bO = raltaLia.Units.raltaLia.siGetObjectProp(Comp, Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Delphi.TObjectHelper.ClassInfo(Borland.Delphi.TObjectHelper.ClassType(Comp)), "Properties"));
                                if (bO != null) {
                                    // Only class-typed properties of the Properties object are
                                    // listed here, and of those only TCollection values are
                                    // expanded.
                                    OPList = new TsiPropInfoList(bO, ClassKinds);
                                    try {
                                        for (int PropIdx = 0; PropIdx < OPList.Count; PropIdx++) {
                                            if (!(raltaLia.Units.raltaLia.siGetObjectProp(bO, OPList[PropIdx]) is Borland.Vcl.TCollection)) {
                                                continue;
                                            }

                                            Collection = raltaLia.Units.raltaLia.siGetObjectProp(bO, OPList[PropIdx]) as Borland.Vcl.TCollection;
                                            int ItemCount = Collection.Count;
                                            for (int ItemIdx = 0; ItemIdx < ItemCount; ItemIdx++) {
                                                Coll = Collection.get_Items(ItemIdx);
                                                PList = new TsiPropInfoList(Coll, PropertyKinds);
                                                try {
                                                    for (int K = 0; K < PList.Count; K++) {
                                                        PropKind = Borland.Vcl.TTypeInfoHelper.Kind(Borland.Vcl.TPropInfoHelper.PropType(PList[K]));
                                                        // Item properties whose kind is not in tkStrings are
                                                        // skipped. No exclusion check is made in this walk,
                                                        // so every string property of these items is
                                                        // collected.
                                                        if (!((byte)PropKind < 32 && ((int)raltaLia.Units.raltaLia.tkStrings & (1 << (byte)PropKind)) != 0) || PList[K] == null) {
                                                            continue;
                                                        }

                                                        try {
                                                            TmpStr = Self.siGetStrprop(Coll, PList[K]);
                                                        }
                                                        catch (System.Exception) {
                                                        }

                                                        bP = false;
                                                        // Example key: component View1, collection Columns,
                                                        // item 0 and property Caption give
                                                        // "View1.Properties.Columns[0].Caption".
                                                        Str = CompName + "." + "Properties." + OPList[PropIdx].Name + Borland.Vcl.Units.SysUtils.Format("[%d].", new object[] { ItemIdx }) + PList[K].Name;
                                                        for (int I = 0; I < AStrings.Count; I++) {
                                                            if (Borland.Vcl.Units.SysUtils.AnsiPos(Str, AStrings.get_Strings(I)) == 1) {
                                                                bP = true;
                                                                if (((int)Borland.Vcl.TComponentHelper.get_ComponentState(OwnerComp) & DesigningState) == 0 || Borland.Delphi.Units.System.DelphiStringCompare(Self.GetTextFromByIndex(AStrings, I, false), TmpStr) == 0 || Borland.Delphi.Units.System.DelphiStringCompare(Self.GetTextFromByIndex(AStrings, I, false), "") == 0 && Self.FActLang != 1) {
                                                                    break;
                                                                }

                                                                Self.ReplaceStringValue(AStrings, TmpStr, Str, Self.FActLang);
                                                                break;
                                                            }
                                                        }

                                                        if (!bP) {
                                                            TempValue = FindTmpStringByText(Self, TmpStr);
                                                            if (Borland.Delphi.Units.System.DelphiStringCompare(TempValue, "") != 0) {
                                                                TempValue = Str + Delim + Borland.Delphi.Units.System.Copy(TempValue, Borland.Vcl.Units.SysUtils.AnsiPos(Delim, TempValue) + 1, int.MaxValue);
                                                                AStrings.Add(TempValue);
                                                            }
                                                            else {
                                                                for (int L = 1; L <= Self.FNumLang; L++) {
                                                                    TmpStr += Delim;
                                                                }

                                                                TmpStr = Str + Delim + TmpStr;
                                                                AStrings.Add(TmpStr);
                                                            }
                                                        }
                                                    }
                                                }
                                                finally {
                                                    PList.Free();
                                                }
                                            }
                                        }
                                    }
                                    finally {
                                        OPList.Free();
                                    }
                                }
                            }
                        }
                        finally {
                            PList2.Free();
                        }
                    }

                    // The collection kind is complete here, so the single-property and
                    // other-strings walks below are not run for it.
                    return;
                }

                // CharSetStr is filled only by the font path, and it is added to FCharSets only
                // when it is non-empty.
                CharSetStr = "";
                // Single-property walk: for captions, hints, display labels and fonts, each
                // component contributes the property named PropNames[kind], keyed by the bare
                // component name. Multi-line kinds contribute every string-list property, keyed
                // "Comp.Prop".
                if (Propty != TStringsType.stOtherStrings) {
                    OwnerComp = Borland.Vcl.TComponentHelper.get_Owner(Self);
                    int CompCount = Borland.Vcl.TComponentHelper.get_ComponentCount(OwnerComp);
                    for (int CompIdx = 0; CompIdx < CompCount; CompIdx++) {
                        Comp = Borland.Vcl.TComponentHelper.get_Components(OwnerComp, CompIdx);
                        if (Comp is TsiCustomLang || Comp is TsiLangDispatcher || Self.FDoNotList.IndexOf(Borland.Vcl.TComponentHelper.get_Name(Comp)) >= 0) {
                            continue;
                        }

                        CompName = Borland.Vcl.TComponentHelper.get_Name(Comp);
                        PList2 = new TsiPropInfoList(Comp, PropertyKinds);
                        try {
                            for (int PropIdx = 0; PropIdx < PList2.Count; PropIdx++) {
                                bO = null;
                                // For the multi-line kind the class property's value is fetched
                                // first, so that a TStrings value can be recognised even when its
                                // type name is not known.
                                if (Propty == TStringsType.stMultiLines && Borland.Vcl.TTypeInfoHelper.Kind(Borland.Vcl.TPropInfoHelper.PropType(PList2[PropIdx])) == Borland.Vcl.TTypeKind.tkClass) {
                                    bO = raltaLia.Units.raltaLia.siGetObjectProp(Comp, PList2[PropIdx]);
                                }

                                // A property counts as a string list when its type name matches
                                // the kind's entry in PropNames (case-insensitively), or
                                // IsHandledTStrings accepts the type name, or the value is a
                                // TStrings.
                                bool IsStringsProp = Propty == TStringsType.stMultiLines && Borland.Vcl.TTypeInfoHelper.Kind(Borland.Vcl.TPropInfoHelper.PropType(PList2[PropIdx])) == Borland.Vcl.TTypeKind.tkClass && (Borland.Vcl.Units.SysUtils.CompareText(Borland.Vcl.TPropInfoHelper.PropType(PList2[PropIdx]).Name, raltaLia.Units.raltaLia.PropNames[(int)Propty]) == 0 || Self.IsHandledTStrings(Borland.Vcl.TPropInfoHelper.PropType(PList2[PropIdx]).Name) || bO is Borland.Vcl.TStrings);
                                // A property is processed only if its name is the one this kind
                                // stands for, or it is a string-list property of the multi-line
                                // kind.
                                if (Borland.Delphi.Units.System.DelphiStringCompare(PList2[PropIdx].Name, raltaLia.Units.raltaLia.PropNames[(int)Propty]) != 0 && !IsStringsProp) {
                                    continue;
                                }

                                // Components without a Name cannot form a key, so they are left
                                // out.
                                if (Borland.Delphi.Units.System.DelphiStringCompare(CompName, "") == 0) {
                                    continue;
                                }

                                // Fonts are also dropped when the component is a TControl whose
                                // ParentFont property reads non-zero, because its font comes from
                                // the parent. In that case, as for excluded properties, any
                                // existing line is removed.
                                if (Self.NotHandledProperty(CompName, PList2[PropIdx].Name) || Propty == TStringsType.stFonts && Comp is Borland.Vcl.TControl && Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Delphi.TObjectHelper.ClassInfo(Borland.Delphi.Units.System.GetClassReference(Comp)), "ParentFont") != null && Borland.Vcl.Units.TypInfo.GetOrdProp(Comp, Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Delphi.TObjectHelper.ClassInfo(Borland.Delphi.Units.System.GetClassReference(Comp)), "ParentFont")) != 0) {
                                    Self.RemoveSmartExcl(AStrings, CompName, PList2[PropIdx].Name, Propty);
                                    if (Propty == TStringsType.stFonts) {
                                        // The charset line kept for a font shares the component's
                                        // key, so it is removed from FCharSets along with the font
                                        // line.
                                        Self.RemoveSmartExcl(Self.FCharSets, CompName, PList2[PropIdx].Name, TStringsType.stCharSets);
                                    }
                                    continue;
                                }

                                if (PList2[PropIdx] == null) {
                                    continue;
                                }

                                // For fonts the text collected is the font's Name. The font's
                                // Charset number is looked up in CHARSETVALS to pick the matching
                                // entry of CHARSETSTR.
                                if (Propty == TStringsType.stFonts && Self.ObjectHasProperty(Comp, "Font", "TFont", ClassKinds)) {
                                    FontObj = raltaLia.Units.raltaLia.siGetObjectProp(Comp, PList2.Find(raltaLia.Units.raltaLia.PropNames[(int)Propty])) as Borland.Vcl.TFont;
                                    TmpStr = FontObj.Name;
                                    // K runs from 1 to 19 over the first 19 entries of the paired
                                    // tables. A charset not found there leaves CharSetStr as it
                                    // was.
                                    for (int K = 1; K < 20; K++) {
                                        if (raltaLia.Units.raltaLia.CHARSETVALS[K - 1] == (int)FontObj.Charset) {
                                            CharSetStr = raltaLia.Units.raltaLia.CHARSETSTR[K - 1];
                                            break;
                                        }
                                    }

                                    // The charset text gets FNumLang delimiters, in the same way a
                                    // new text line gets its empty language slots.
                                    for (int L = 1; L <= Self.FNumLang; L++) {
                                        CharSetStr += Delim;
                                    }
                                }

                                if (IsStringsProp) {
                                    if (Self.NotHandledProperty(CompName, PList2[PropIdx].Name)) {
                                        continue;
                                    }

                                    // A string list is collected as its CommaText, so the whole
                                    // list fits into one field of a line.
                                    TmpStr = (raltaLia.Units.raltaLia.siGetObjectProp(Comp, PList2[PropIdx]) as Borland.Vcl.TStrings).CommaText;
                                }

                                // Fonts and string lists already set TmpStr above. For other kinds
                                // TmpStr is cleared first, so a property that cannot be read is
                                // collected as empty text.
                                if (Propty != TStringsType.stMultiLines && Propty != TStringsType.stFonts) {
                                    try {
                                        TmpStr = "";
                                        TmpStr = Self.siGetStrprop(Comp, PList2.Find(raltaLia.Units.raltaLia.PropNames[(int)Propty]));
                                    }
                                    catch (System.Exception) {
                                    }
                                }

                                // Menu items whose caption is "-" are skipped, so separators get
                                // no caption line.
                                if (Borland.Delphi.Units.System.DelphiStringCompare(TmpStr, "-") == 0 && Propty == TStringsType.stCaptions && Borland.Delphi.Units.System.DelphiStringCompare(Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetClassReference(Comp)), "TMenuItem") == 0) {
                                    continue;
                                }

                                // Components of class TFormStorage contribute no multi-line
                                // entries.
                                if (Propty == TStringsType.stMultiLines && Borland.Delphi.Units.System.DelphiStringCompare(Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetClassReference(Comp)), "TFormStorage") == 0) {
                                    continue;
                                }

                                // FoundIdx stays -1 when no line starts with this component's key.
                                // That is what sends the code to the reuse or add path below.
                                FoundIdx = -1;
                                for (int K = 0; K < AStrings.Count; K++) {
                                    Borland.Delphi.AnsiString Key = new Borland.Delphi.AnsiString();
                                    Borland.Delphi.AnsiString Line = new Borland.Delphi.AnsiString();
                                    // The key is compared as bytes. Single-property lines start
                                    // with "Comp" plus the delimiter, so "Button1" does not match
                                    // "Button10". Multi-line keys "Comp.Prop" have no delimiter
                                    // after them.
                                    if (Propty != TStringsType.stMultiLines) {
                                        Key.Data = Borland.Delphi.Units.System.BytesOf(CompName + Delim);
                                    }
                                    else {
                                        Key.Data = Borland.Delphi.Units.System.BytesOf(CompName + "." + PList2[PropIdx].Name);
                                    }
                                    Line.Data = Borland.Delphi.Units.System.BytesOf(AStrings.get_Strings(K));
                                    if (Borland.Vcl.Units.SysUtils.AnsiPos(Key, Line) != 1) {
                                        continue;
                                    }

                                    FoundIdx = K;
                                    // This uses the same keep rule as the collection walk: no
                                    // change outside design state, when the text is unchanged, or
                                    // when the stored text is empty and the active language is not
                                    // the first.
                                    if (((int)Borland.Vcl.TComponentHelper.get_ComponentState(OwnerComp) & DesigningState) == 0 || Borland.Delphi.Units.System.DelphiStringCompare(Self.GetTextFromByIndex(AStrings, FoundIdx, false), TmpStr) == 0 || Borland.Delphi.Units.System.DelphiStringCompare(Self.GetTextFromByIndex(AStrings, FoundIdx, false), "") == 0 && Self.FActLang != 1) {
                                        break;
                                    }

                                    // ReplaceStringValue is given the key without its delimiter:
                                    // the bare component name, or "Comp.Prop" for string lists.
                                    if (Propty != TStringsType.stMultiLines) {
                                        Str = CompName;
                                    }
                                    else {
                                        Str = CompName + "." + PList2[PropIdx].Name;
                                    }

                                    Self.ReplaceStringValue(AStrings, TmpStr, Str, Self.FActLang);
                                    break;
                                }

                                if (FoundIdx == -1) {
                                    // FindTmpStringByText supplies a line with the same text. Its
                                    // fields after the old key are kept under this component's
                                    // key.
                                    Str = FindTmpStringByText(Self, TmpStr);
                                    if (Borland.Delphi.Units.System.DelphiStringCompare(Str, "") != 0) {
                                        if (Propty == TStringsType.stMultiLines) {
                                            Str = CompName + "." + PList2[PropIdx].Name + Delim + Borland.Delphi.Units.System.Copy(Str, Borland.Vcl.Units.SysUtils.AnsiPos(Delim, Str) + 1, int.MaxValue);
                                        }
                                        else {
                                            // When charsets are handled for fonts, a charset line
                                            // is built for the new key from the charset texts
                                            // stored under the old key. FActLang is stepped from 1
                                            // to FNumLang because GetTextFrom reads the field of
                                            // the active language.
                                            if (Propty == TStringsType.stFonts && !Self.NotHandledProperty(CompName, "Charset")) {
                                                SavedLang = Self.FActLang;
                                                TmpStr = CompName + Delim;
                                                NumLang = Self.FNumLang;
                                                for (int K = 1; K <= NumLang; K++) {
                                                    Self.FActLang = K;
                                                    // The old key is the part of the found line before
                                                    // its first delimiter. Each language's charset text
                                                    // found under that key is appended, followed by a
                                                    // delimiter.
                                                    TmpStr += Self.GetTextFrom(Self.FCharSets, Borland.Delphi.Units.System.Copy(Str, 1, Borland.Vcl.Units.SysUtils.AnsiPos(Delim, Str) - 1), false) + Delim;
                                                }

                                                // The active language is put back after the loop.
                                                // Code after this depends on FActLang being
                                                // unchanged.
                                                Self.FActLang = SavedLang;
                                                Self.FCharSets.Add(TmpStr);
                                            }

                                            Str = CompName + Delim + Borland.Delphi.Units.System.Copy(Str, Borland.Vcl.Units.SysUtils.AnsiPos(Delim, Str) + 1, int.MaxValue);
                                        }

                                        // For captions and hints a line is added only if
                                        // FOverrideActionsValues is set or the component takes no
                                        // text from an Action. A TControl whose Action is null, a
                                        // component with no Action property, or an Action value
                                        // that is not a Component all qualify. Other kinds are
                                        // always added.
                                        if (Propty != TStringsType.stCaptions && Propty != TStringsType.stHints || Self.FOverrideActionsValues || (Comp is Borland.Vcl.TControl && (Comp as Borland.Vcl.TControl).Action == null) || Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Delphi.TObjectHelper.ClassInfo(Borland.Delphi.Units.System.GetClassReference(Comp)), "Action") == null || !(raltaLia.Units.raltaLia.siGetObjectProp(Comp, Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Delphi.TObjectHelper.ClassInfo(Borland.Delphi.Units.System.GetClassReference(Comp)), "Action")) is System.ComponentModel.Component)) {
                                            AStrings.Add(Str);
                                        }
                                    }
                                    else {
                                        // A new line gets FNumLang empty language slots after the
                                        // current value. Example with ';' and two languages:
                                        // "Label1;Name:;;".
                                        for (int L = 1; L <= Self.FNumLang; L++) {
                                            TmpStr += Delim;
                                        }

                                        if (Propty == TStringsType.stMultiLines) {
                                            TmpStr = CompName + "." + PList2[PropIdx].Name + Delim + TmpStr;
                                        }
                                        else {
                                            TmpStr = CompName + Delim + TmpStr;
                                        }

                                        if (Propty != TStringsType.stCaptions && Propty != TStringsType.stHints || Self.FOverrideActionsValues || (Comp is Borland.Vcl.TControl && (Comp as Borland.Vcl.TControl).Action == null) || Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Delphi.TObjectHelper.ClassInfo(Borland.Delphi.Units.System.GetClassReference(Comp)), "Action") == null || !(raltaLia.Units.raltaLia.siGetObjectProp(Comp, Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Delphi.TObjectHelper.ClassInfo(Borland.Delphi.Units.System.GetClassReference(Comp)), "Action")) is System.ComponentModel.Component)) {
                                            AStrings.Add(TmpStr);
                                        }

                                        // A font added this way also gets its charset line in
                                        // FCharSets, made of the component key and the charset
                                        // text with its language slots.
                                        if (Borland.Delphi.Units.System.DelphiStringCompare(CharSetStr, "") != 0) {
                                            Self.FCharSets.Add(CompName + Delim + CharSetStr);
                                        }
                                    }
                                }
                                else if (Propty == TStringsType.stFonts && !Self.NotHandledProperty(CompName, "Charset")) {
                                    FoundIdx = -1;
                                    for (int K = 0; K < Self.FCharSets.Count; K++) {
                                        Borland.Delphi.AnsiString Key = new Borland.Delphi.AnsiString();
                                        Borland.Delphi.AnsiString Line = new Borland.Delphi.AnsiString();
                                        Key.Data = Borland.Delphi.Units.System.BytesOf(CompName + Delim);
                                        Line.Data = Borland.Delphi.Units.System.BytesOf(Self.FCharSets.get_Strings(K));
                                        // In this search the key may appear anywhere in a charset
                                        // line, not only at its start.
                                        if (Borland.Vcl.Units.SysUtils.AnsiPos(Key, Line) > 0) {
                                            FoundIdx = K;
                                            break;
                                        }
                                    }

                                    // A charset line is added only when none was found and the
                                    // charset number matched one of the table entries.
                                    if (FoundIdx == -1 && Borland.Delphi.Units.System.DelphiStringCompare(CharSetStr, "") != 0) {
                                        Self.FCharSets.Add(CompName + Delim + CharSetStr);
                                    }
                                }
                            }
                        }
                        finally {
                            PList2.Free();
                        }
                    }
                }
                else {
                    // Other-strings walk: every string property of every component is collected,
                    // apart from Name and the hooked properties. Keys are "Comp.Prop", and keys
                    // under a component's "Properties" object are "Comp.Properties.Prop".
                    OwnerComp = Borland.Vcl.TComponentHelper.get_Owner(Self);
                    int CompCount = Borland.Vcl.TComponentHelper.get_ComponentCount(OwnerComp);
                    // Index -1 stands for the owner itself. The owner is keyed by its class name,
                    // because it is not in its own component list.
                    for (int CompIdx = -1; CompIdx < CompCount; CompIdx++) {
                        if (CompIdx == -1) {
                            Comp = Borland.Vcl.TComponentHelper.get_Owner(Self);
                            CompName = Borland.Delphi.TObjectHelper.ClassName(Borland.Delphi.Units.System.GetClassReference(Comp));
                        }
                        else {
                            // Language components and dispatchers are skipped before a name is
                            // taken. FDoNotList is checked below against the chosen name, so the
                            // owner's class name can also be excluded.
                            if (Borland.Vcl.TComponentHelper.get_Components(OwnerComp, CompIdx) is TsiCustomLang || Borland.Vcl.TComponentHelper.get_Components(OwnerComp, CompIdx) is TsiLangDispatcher) {
                                continue;
                            }

                            Comp = Borland.Vcl.TComponentHelper.get_Components(OwnerComp, CompIdx);
                            CompName = Borland.Vcl.TComponentHelper.get_Name(Comp);
                        }

                        if (Self.FDoNotList.IndexOf(CompName) >= 0) {
                            continue;
                        }

                        PList2 = new TsiPropInfoList(Comp, PropertyKinds);
                        try {
                            for (int PropIdx = 0; PropIdx < PList2.Count; PropIdx++) {
                                PropKind = Borland.Vcl.TTypeInfoHelper.Kind(Borland.Vcl.TPropInfoHelper.PropType(PList2[PropIdx]));
                                if ((byte)PropKind < 32 && ((int)raltaLia.Units.raltaLia.tkStrings & (1 << (byte)PropKind)) != 0 && Borland.Delphi.Units.System.DelphiStringCompare(PList2[PropIdx].Name, "Name") != 0) {
                                    bP = false;
                                    // HookedProps has three entries, compared case-insensitively.
                                    // Those properties are skipped here, which keeps them out of
                                    // the other-strings list.
                                    for (int K = 1; K < 4; K++) {
                                        if (Borland.Vcl.Units.SysUtils.CompareText(PList2[PropIdx].Name, Borland.Delphi.Units.System.ShortStringToDelphiString(raltaLia.Units.raltaLia.HookedProps[K - 1])) == 0) {
                                            bP = true;
                                            break;
                                        }
                                    }

                                    if (bP) {
                                        continue;
                                    }

                                    // Excluded properties have their existing lines removed so
                                    // that stale entries do not stay in the list.
                                    if (Self.NotHandledProperty(CompName, PList2[PropIdx].Name)) {
                                        Self.RemoveSmartExcl(AStrings, CompName, PList2[PropIdx].Name, Propty);
                                        continue;
                                    }

                                    if (PList2[PropIdx] == null || Borland.Delphi.Units.System.DelphiStringCompare(CompName, "") == 0) {
                                        continue;
                                    }

                                    // A failing read is swallowed here, and the line below is
                                    // still built from TmpStr.
                                    try {
                                        TmpStr = Self.siGetStrprop(Comp, PList2[PropIdx]);
                                    }
                                    catch (System.Exception) {
                                    }

                                    bP = false;
                                    for (int K = 0; K < AStrings.Count; K++) {
                                        // The match includes the delimiter after "Comp.Prop", so a
                                        // key such as "Edit1.Text" does not match a line for
                                        // "Edit1.TextHint".
                                        if (Borland.Vcl.Units.SysUtils.AnsiPos(CompName + "." + PList2[PropIdx].Name + Delim, AStrings.get_Strings(K)) == 1) {
                                            bP = true;
                                            if (((int)Borland.Vcl.TComponentHelper.get_ComponentState(OwnerComp) & DesigningState) == 0 || Borland.Delphi.Units.System.DelphiStringCompare(Self.GetTextFromByIndex(AStrings, K, false), TmpStr) == 0 || Borland.Delphi.Units.System.DelphiStringCompare(Self.GetTextFromByIndex(AStrings, K, false), "") == 0 && Self.FActLang != 1) {
                                                break;
                                            }

                                            Str = CompName + "." + PList2[PropIdx].Name;
                                            Self.ReplaceStringValue(AStrings, TmpStr, Str, Self.FActLang);
                                            break;
                                        }
                                    }

                                    if (!bP) {
                                        Str = FindTmpStringByText(Self, TmpStr);
                                        if (Borland.Delphi.Units.System.DelphiStringCompare(Str, "") != 0) {
                                            // The stored line's translations are carried over
                                            // under this key, the same way as in the collection
                                            // walk.
                                            Str = CompName + "." + PList2[PropIdx].Name + Delim + Borland.Delphi.Units.System.Copy(Str, Borland.Vcl.Units.SysUtils.AnsiPos(Delim, Str) + 1, int.MaxValue);
                                            AStrings.Add(Str);
                                        }
                                        else {
                                            // A new line is the key, the delimiter and the value,
                                            // followed by FNumLang delimiters. With ';' and two
                                            // languages, "Edit1.Text;abc;;".
                                            TmpStr = CompName + "." + PList2[PropIdx].Name + Delim + TmpStr;
                                            for (int L = 1; L <= Self.FNumLang; L++) {
                                                TmpStr += Delim;
                                            }

                                            AStrings.Add(TmpStr);
                                        }
                                    }
                                }
                                else if (PropKind == Borland.Vcl.TTypeKind.tkClass && Borland.Delphi.Units.System.DelphiStringCompare(PList2[PropIdx].Name, "Properties") == 0) {
                                    // Only string-kind properties of the Properties object are
                                    // listed, using tkStrings converted to the TTypeKinds width.
                                    PList = new TsiPropInfoList(raltaLia.Units.raltaLia.siGetObjectProp(Comp, PList2[PropIdx]), (Borland.Vcl.TTypeKinds)(int)(uint)Borland.Delphi.Units.System.ResizeSmallSet((uint)raltaLia.Units.raltaLia.tkStrings, 4, 0, 4, 0));
                                    try {
                                        for (int K = 0; K < PList.Count; K++) {
                                            if (PList[K] == null) {
                                                continue;
                                            }

                                            // The exclusion path is prefixed with "Properties.".
                                            // Both the check and the removal take the name from
                                            // the component at CompIdx in the owner's list.
                                            if (Self.NotHandledProperty(Borland.Vcl.TComponentHelper.get_Name(Borland.Vcl.TComponentHelper.get_Components(OwnerComp, CompIdx)), "Properties." + PList[K].Name)) {
                                                Self.RemoveSmartExcl(AStrings, Borland.Vcl.TComponentHelper.get_Name(Borland.Vcl.TComponentHelper.get_Components(OwnerComp, CompIdx)), "Properties." + PList[K].Name, Propty);
                                                continue;
                                            }

                                            // TmpStr is cleared before each read, so a property
                                            // that cannot be read is collected as empty text
                                            // rather than carrying an earlier value.
                                            TmpStr = "";
                                            try {
                                                TmpStr = Self.siGetStrprop(raltaLia.Units.raltaLia.siGetObjectProp(Comp, PList2[PropIdx]), PList[K]);
                                            }
                                            catch (System.Exception) {
                                            }

                                            bP = false;
                                            for (int I = 0; I < AStrings.Count; I++) {
                                                // The key "Comp.Properties.Prop" plus the delimiter
                                                // is matched at the start of each line, and the
                                                // first match is the existing entry.
                                                if (Borland.Vcl.Units.SysUtils.AnsiPos(CompName + "." + PList2[PropIdx].Name + "." + PList[K].Name + Delim, AStrings.get_Strings(I)) == 1) {
                                                    bP = true;
                                                    if (((int)Borland.Vcl.TComponentHelper.get_ComponentState(OwnerComp) & DesigningState) == 0 || Borland.Delphi.Units.System.DelphiStringCompare(Self.GetTextFromByIndex(AStrings, I, false), TmpStr) == 0 || Borland.Delphi.Units.System.DelphiStringCompare(Self.GetTextFromByIndex(AStrings, I, false), "") == 0 && Self.FActLang != 1) {
                                                        break;
                                                    }

                                                    Str = CompName + "." + PList2[PropIdx].Name + "." + PList[K].Name;
                                                    Self.ReplaceStringValue(AStrings, TmpStr, Str, Self.FActLang);
                                                    break;
                                                }
                                            }

                                            if (!bP) {
                                                Str = FindTmpStringByText(Self, TmpStr);
                                                if (Borland.Delphi.Units.System.DelphiStringCompare(Str, "") != 0) {
                                                    Str = CompName + "." + PList2[PropIdx].Name + "." + PList[K].Name + Delim + Borland.Delphi.Units.System.Copy(Str, Borland.Vcl.Units.SysUtils.AnsiPos(Delim, Str) + 1, int.MaxValue);
                                                    AStrings.Add(Str);
                                                }
                                                else {
                                                    // Example line with ';' and two languages:
                                                    // "Edit1.Properties.Caption;Go;;".
                                                    TmpStr = CompName + "." + PList2[PropIdx].Name + "." + PList[K].Name + Delim + TmpStr;
                                                    for (int L = 1; L <= Self.FNumLang; L++) {
                                                        TmpStr += Delim;
                                                    }

                                                    AStrings.Add(TmpStr);
                                                }
                                            }
                                        }
                                    }
                                    finally {
                                        PList.Free();
                                    }
                                }
                            }
                        }
                        finally {
                            // PList2 is freed for every component in this walk, the owner's entry
                            // included, even when a property read fails.
                            PList2.Free();
                        }
                    }
                }
            }
            catch (System.Exception) {
            }
        }
    }
}
