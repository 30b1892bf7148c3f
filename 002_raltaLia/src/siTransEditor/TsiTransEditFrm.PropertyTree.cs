/*
 * Shows translation strings in a string grid and helps edit them. The filter routine hides rows by
 * how many language cells are filled and can put them back later. Hidden rows are kept in HideArr,
 * each with its row index and its cells flattened to one text. HideCounter counts how many of
 * those records are live. Filter 0 must run after a hiding filter to restore what that filter
 * removed. The other routines build a tree of an object's properties, load delimited lines into
 * the grid, and centre the grid on a cell. They also drop excluded or per-component lines and turn
 * a selection into tab-separated text.
 */
namespace siTransEditor
{
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using Borland.Vcl;
    using Borland.Vcl.Units;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public partial class TsiTransEditFrm : TForm
    {
        /// <summary>
        /// Index 0 restores every hidden row. Indexes 1 to 3 hide rows using the count of non-empty
        /// cells in columns 1 to ColCount-1, and they also hide any row whose column 0 is empty.
        /// </summary>
        public void ApplyFilter(int AFilterIndex)
        {
            TStringGrid grid = this.Grid1;
            int row;
            int rowIndex;
            int col;
            int filledCount;
            string rowText;
            TRect cellRect;
            switch (AFilterIndex)
            {
                case 0:
                    // Hiding walks the grid bottom-up, so the last saved record has the smallest
                    // RowID. Restoring from that end re-inserts rows in ascending order, so each
                    // RowID points at its original place. For example, if rows 5 and 2 were
                    // hidden, row 2 goes back first, then row 5.
                    for (rowIndex = this.HideCounter - 1; rowIndex >= 0; rowIndex--)
                    {
                        row = (this.HideArr.get_Items(rowIndex) as THideRec).RowID;
                        // Inserts a row: a new row is appended at the end and then moved up to the
                        // saved index.
                        grid.RowCount = grid.RowCount + 1;
                        ((object)this.Grid1 as THackGrid).MoveRow(grid.RowCount - 1, row);
                        // RowText holds the row's cells, each followed by CRLF. Each pass takes
                        // the text up to the first CRLF for one column and then cuts that part
                        // off. If no CRLF is left, AnsiPos gives 0 and the cell becomes empty.
                        rowText = (this.HideArr.get_Items(rowIndex) as THideRec).RowText;
                        for (col = 0; col < grid.ColCount; col++)
                        {
                            grid.set_Cells(col, row, System.Copy(rowText, 1, SysUtils.AnsiPos("\r\n", rowText) - 1));
                            // Line breaks inside a cell were replaced by the \x19\x1a pair before
                            // saving, so they could not split the row text. Here they are turned
                            // back into CRLF.
                            grid.set_Cells(col, row, raltaLia.Units.raltaLia.ReplaceStr(grid.get_Cells(col, row), "\x19\x1a", "\r\n", true));
                            System.Delete(ref rowText, 1, SysUtils.AnsiPos("\r\n", rowText) + 1);
                        }
                        // Row height is recomputed for the restored row's contents.
                        this.AdjustRowHeight(row);
                        (this.HideArr.get_Items(rowIndex) as THideRec).RowText = "";
                    }
                    // Every record is freed, including any whose hide was rolled back, so HideArr
                    // is empty for the next filter.
                    while (this.HideArr.Count > 0)
                    {
                        (this.HideArr.get_Items(0) as THideRec).Free();
                        this.HideArr.Delete(0);
                    }
                    // HideCounter goes back to zero to match the now-empty HideArr.
                    this.HideCounter = 0;
                    // Removes the blank placeholder row that the hiding filters insert at row 1.
                    // It is only removed when other data rows remain below the header.
                    if (grid.RowCount > 2 && System.DelphiStringCompare(grid.get_Cells(0, 1), SysUtils.EmptyStr) == 0)
                    {
                        ((object)this.Grid1 as THackGrid).DeleteRow(1);
                    }
                    break;
                // Hides rows that are fully filled or have exactly one cell filled. With 3
                // language columns (ColCount 4), rows with 3 or 1 filled cells are hidden, and
                // rows with 0 or 2 are kept.
                case 1:
                    this.HideCounter = 0;
                    // A blank row goes in at row 1, right under the header. Its column 0 is empty,
                    // so the scan below hides it too. The scan reaches it last, so while data rows
                    // are being removed the grid still has at least header plus one row.
                    grid.RowCount = grid.RowCount + 1;
                    grid.get_Rows(grid.RowCount - 1).Text = SysUtils.EmptyStr;
                    ((object)this.Grid1 as THackGrid).MoveRow(grid.RowCount - 1, 1);
                    // The scan runs bottom-up, so deleting a row never shifts the rows still to be
                    // visited. Each stored RowID stays valid for rows above it.
                    for (rowIndex = grid.RowCount - 1; rowIndex >= 1; rowIndex--)
                    {
                        filledCount = 0;
                        // Column 0 holds the key, so only the language columns are counted.
                        for (col = 1; col < this.Grid1.ColCount; col++)
                        {
                            if (System.DelphiStringCompare(grid.get_Cells(col, rowIndex), SysUtils.EmptyStr) != 0)
                            {
                                filledCount++;
                            }
                        }
                        // filledCount == ColCount-1 means every language cell is filled.
                        if (filledCount == grid.ColCount - 1 || filledCount == 1 || System.DelphiStringCompare(grid.get_Cells(0, rowIndex), SysUtils.EmptyStr) == 0)
                        {
                            this.HideCounter++;
                            this.HideArr.Add(new THideRec());
                            (this.HideArr.get_Items(this.HideCounter - 1) as THideRec).RowID = rowIndex;
                            for (col = 1; col < grid.ColCount; col++)
                            {
                                // Embedded CRLFs are swapped for a marker pair before Rows.Text
                                // joins cells with CRLF. This lets the restore step split the row
                                // one cell per line.
                                grid.set_Cells(col, rowIndex, raltaLia.Units.raltaLia.ReplaceStr(grid.get_Cells(col, rowIndex), "\r\n", "\x19\x1a", true));
                            }
                            (this.HideArr.get_Items(this.HideCounter - 1) as THideRec).RowText = grid.get_Rows(rowIndex).Text;
                            // The last row below the fixed header is never deleted, because the
                            // grid needs a non-fixed row. Instead, the counter is rolled back so
                            // that restore skips this record.
                            if (grid.RowCount > 2)
                            {
                                ((object)this.Grid1 as THackGrid).DeleteRow(rowIndex);
                            }
                            else
                            {
                                this.HideCounter--;
                            }
                        }
                    }
                    break;
                // Hides rows with two or more filled language cells, keeping rows with 0 or 1. For
                // example, with ColCount 4, counts 2 and 3 are hidden.
                case 2:
                    this.HideCounter = 0;
                    grid.RowCount = grid.RowCount + 1;
                    grid.get_Rows(grid.RowCount - 1).Text = SysUtils.EmptyStr;
                    ((object)this.Grid1 as THackGrid).MoveRow(grid.RowCount - 1, 1);
                    for (rowIndex = grid.RowCount - 1; rowIndex >= 1; rowIndex--)
                    {
                        filledCount = 0;
                        for (col = 1; col < this.Grid1.ColCount; col++)
                        {
                            if (System.DelphiStringCompare(grid.get_Cells(col, rowIndex), SysUtils.EmptyStr) != 0)
                            {
                                filledCount++;
                            }
                        }
                        // Same save-and-delete steps as filter 1; only the test differs.
                        if (filledCount > 1 || System.DelphiStringCompare(grid.get_Cells(0, rowIndex), SysUtils.EmptyStr) == 0)
                        {
                            this.HideCounter++;
                            this.HideArr.Add(new THideRec());
                            (this.HideArr.get_Items(this.HideCounter - 1) as THideRec).RowID = rowIndex;
                            for (col = 1; col < grid.ColCount; col++)
                            {
                                grid.set_Cells(col, rowIndex, raltaLia.Units.raltaLia.ReplaceStr(grid.get_Cells(col, rowIndex), "\r\n", "\x19\x1a", true));
                            }
                            (this.HideArr.get_Items(this.HideCounter - 1) as THideRec).RowText = grid.get_Rows(rowIndex).Text;
                            if (grid.RowCount > 2)
                            {
                                ((object)this.Grid1 as THackGrid).DeleteRow(rowIndex);
                            }
                            else
                            {
                                this.HideCounter--;
                            }
                        }
                    }
                    break;
                // Hides only fully filled rows, keeping any row with at least one empty language
                // cell, plus the placeholder rule for an empty column 0.
                case 3:
                    this.HideCounter = 0;
                    grid.RowCount = grid.RowCount + 1;
                    grid.get_Rows(grid.RowCount - 1).Text = SysUtils.EmptyStr;
                    ((object)this.Grid1 as THackGrid).MoveRow(grid.RowCount - 1, 1);
                    for (rowIndex = grid.RowCount - 1; rowIndex >= 1; rowIndex--)
                    {
                        filledCount = 0;
                        for (col = 1; col < this.Grid1.ColCount; col++)
                        {
                            if (System.DelphiStringCompare(grid.get_Cells(col, rowIndex), SysUtils.EmptyStr) != 0)
                            {
                                filledCount++;
                            }
                        }
                        // With ColCount 4, only filledCount 3 hides a row.
                        if (filledCount == grid.ColCount - 1 || System.DelphiStringCompare(grid.get_Cells(0, rowIndex), SysUtils.EmptyStr) == 0)
                        {
                            this.HideCounter++;
                            this.HideArr.Add(new THideRec());
                            (this.HideArr.get_Items(this.HideCounter - 1) as THideRec).RowID = rowIndex;
                            for (col = 1; col < grid.ColCount; col++)
                            {
                                grid.set_Cells(col, rowIndex, raltaLia.Units.raltaLia.ReplaceStr(grid.get_Cells(col, rowIndex), "\r\n", "\x19\x1a", true));
                            }
                            (this.HideArr.get_Items(this.HideCounter - 1) as THideRec).RowText = grid.get_Rows(rowIndex).Text;
                            if (grid.RowCount > 2)
                            {
                                ((object)this.Grid1 as THackGrid).DeleteRow(rowIndex);
                            }
                            else
                            {
                                this.HideCounter--;
                            }
                        }
                    }
                    break;
            }
            // After any hiding filter on the fonts or charsets view without the extended tree, the
            // in-place combo is set up again at cell (1,1). Deleted rows may have moved its old
            // cell.
            if (AFilterIndex != 0)
            {
                raltaLia.TStringsType currentProperty = this.FCurrentProperty;
                if (currentProperty == raltaLia.TStringsType.stFonts || currentProperty == raltaLia.TStringsType.stCharSets)
                {
                    if (!this.tvExtended.Visible)
                    {
                        siTransEditor.Units.siTransEditor.CellCol = 1;
                        siTransEditor.Units.siTransEditor.CellRow = 1;
                        this.SetupCombos(siTransEditor.Units.siTransEditor.pCombos);
                    }
                }
            }
            this.UpdateStatusBar();
            // CellRect gives an all-zero rectangle for a cell that is not on screen. In that case
            // the grid scrolls so the current row shows just below the top.
            cellRect = grid.CellRect(grid.Col, grid.Row);
            if (cellRect.Left == 0 && cellRect.Top == 0)
            {
                grid.TopRow = grid.Row - 1;
            }
        }

        /// <summary>
        /// Forces the unit class's static constructor to run before the form is used, so unit-level
        /// values such as CellCol, CellRow and pCombos are set up.
        /// </summary>
        static TsiTransEditFrm()
        {
            RuntimeHelpers.RunClassConstructor(typeof(siTransEditor.Units.siTransEditor).TypeHandle);
        }

        public TsiTransEditFrm(Component AOwner) : base(AOwner)
        {
        }

        /// <summary>
        /// Passes Dummy and CreateOptions unchanged to the base form's CreateNew constructor.
        /// </summary>
        [TIdentifier("CreateNew")]
        public TsiTransEditFrm(Component AOwner, [DefaultParameterValue(0)] int Dummy, [In, DefaultParameterValue(default(FormCreateOptions))] FormCreateOptions CreateOptions) : base(AOwner, Dummy, CreateOptions)
        {
        }

        /// <summary>
        /// Adds a child node under ANode for each property of Obj that is kept, and recurses into
        /// owned class-typed values. ANode acts as a placeholder. It is freed when Obj is null, has
        /// no class info, is a collection, or has no properties, so callers must not rely on it
        /// after the call.
        /// </summary>
        private static void BuildPropertyTree([In] TsiTransEditFrm Self, [In] ref PropertySkipList ASkipList, TTreeNode ANode, object Obj)
        {
            if (Obj == null || TObjectHelper.ClassInfo(System.GetClassReference(Obj)) == null)
            {
                ANode.Free();
                return;
            }
            // A collection gets no node of its own. Each item becomes a sibling named like
            // Items[0], Items[1] under ANode's parent and is expanded there, and the placeholder
            // node is then freed.
            if (Obj is Borland.Vcl.TCollection)
            {
                Borland.Vcl.TCollection collection = Obj as Borland.Vcl.TCollection;
                for (int index = 0; index < collection.Count; index++)
                {
                    TTreeNode itemNode = ANode.Owner.AddChild(ANode.Parent, SysUtils.Format("%s[%d]", new object[]
                    {
                        ANode.Text,
                        index
                    }));
                    TsiTransEditFrm.BuildPropertyTree(Self, ref ASkipList, itemNode, collection.get_Items(index));
                }
                ANode.Free();
                return;
            }
            raltaLia.TsiPropInfoList props;
            try
            {
                props = new raltaLia.TsiPropInfoList(Obj, TTypeKinds.tkProperties);
            }
            catch
            {
                // If the property list cannot be built, ANode is left in the tree as it is.
                return;
            }
            try
            {
                if (props.Count == 0)
                {
                    ANode.Free();
                    return;
                }
                for (int index = 0; index < props.Count; index++)
                {
                    // At the root level, properties whose kind is in the tkStrings set are
                    // skipped. The bit test checks that kind's ordinal in the tkStrings mask, and
                    // the < 32 guard keeps the shift inside an int.
                    if (ANode.Level == 0)
                    {
                        if (ASkipList.SkipProps.IndexOf(props[index].Name) >= 0)
                        {
                            TTypeKind skippedKind = TTypeInfoHelper.Kind(TPropInfoHelper.PropType(props[index]));
                            if ((byte)skippedKind < 32 && ((int)raltaLia.Units.raltaLia.tkStrings & (1 << (byte)skippedKind)) != 0)
                            {
                                continue;
                            }
                        }
                        TTypeKind kind = TTypeInfoHelper.Kind(TPropInfoHelper.PropType(props[index]));
                        if ((byte)kind < 32 && ((int)raltaLia.Units.raltaLia.tkStrings & (1 << (byte)kind)) != 0)
                        {
                            continue;
                        }
                    }
                    // Properties are dropped by plain name, by ComponentName.PropName in
                    // SmartExcludeProps, or when ExtendedTranslations already has an entry for
                    // ComponentName.PropName.
                    if (Self.FComp.ExcludedProperties.IndexOf(props[index].Name) > -1)
                    {
                        continue;
                    }
                    if (Obj is Component && Self.FComp.SmartExcludeProps.IndexOf(TComponentHelper.get_Name(Obj as Component) + "." + props[index].Name) > -1)
                    {
                        continue;
                    }
                    if (Obj is Component && Self.FComp.ExtendedTranslations.Find(TComponentHelper.get_Name(Obj as Component) + "." + props[index].Name) != null)
                    {
                        continue;
                    }
                    bool isStrings = false;
                    // Class-typed values that are nil, or that are components owned by something
                    // other than Obj, are skipped. Recursion therefore only goes into owned
                    // sub-objects, not into references to other components.
                    if (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(props[index])) == TTypeKind.tkClass)
                    {
                        object value = raltaLia.Units.raltaLia.siGetObjectProp(Obj, props[index]);
                        if (value == null || (value is Component && !object.Equals(TComponentHelper.get_Owner(value as Component), Obj)))
                        {
                            continue;
                        }
                        // A TStrings value becomes a leaf node with no recursion.
                        isStrings = value is Borland.Vcl.TStrings;
                    }
                    TTreeNode propNode = ANode.Owner.AddChild(ANode, props[index].Name);
                    // Other class-typed values get StateIndex 1 and are expanded. If the value has
                    // no kept properties, the recursive call frees propNode again.
                    if (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(props[index])) == TTypeKind.tkClass && !isStrings)
                    {
                        propNode.StateIndex = 1;
                        TsiTransEditFrm.BuildPropertyTree(Self, ref ASkipList, propNode, raltaLia.Units.raltaLia.siGetObjectProp(Obj, props[index]));
                    }
                }
            }
            finally
            {
                // The property list is released on every path out of the loop, including early
                // returns and continue.
                props.Free();
            }
        }

        /// <summary>
        /// Takes the key of each line as the text before the first LangDelim and puts the keys in
        /// List1 and column 0. Headers and fixed rows and columns are set from the property kind,
        /// and every language cell is filled. Indexes are 16-bit shorts, so the loops cover lists
        /// of up to 32767 lines.
        /// </summary>
        private static void LoadStrings([In] ref PropertyFilter AFilter, [In] TsiTransEditFrm Self, [In] TStrings AStrings)
        {
            Self.FItemsCount = AStrings.Count;
            Self.List1.Clear();
            short lastIndex = (short)(AStrings.Count - 1);
            for (short index = 0; index <= lastIndex; index++)
            {
                string line = AStrings.get_Strings(index);
                // When a line has no delimiter, AnsiPos returns 0 and Copy(line, 1, -1) gives an
                // empty key.
                short delimPos = (short)SysUtils.AnsiPos(System.Char((char)Self.FComp.LangDelim), line);
                Self.List1.Add(System.Copy(line, 1, delimPos - 1));
            }
            raltaLia.TStringsType kind = AFilter.AProperty;
            if (kind == raltaLia.TStringsType.stFonts || kind == raltaLia.TStringsType.stCharSets)
            {
                // For fonts and charsets, a hidden drop-down-list combo is made to edit cells in
                // place. It is stored in the unit-level pCombos that the filter routine reuses,
                // and it holds the screen fonts or the first 19 CHARSETSTR entries.
                siTransEditor.Units.siTransEditor.pCombos = new TComboBox(null);
                siTransEditor.Units.siTransEditor.pCombos.Parent = Self;
                siTransEditor.Units.siTransEditor.pCombos.Visible = false;
                siTransEditor.Units.siTransEditor.pCombos.Style = TComboBoxStyle.csDropDownList;
                if (AFilter.AProperty == raltaLia.TStringsType.stFonts)
                {
                    siTransEditor.Units.siTransEditor.pCombos.Items = Borland.Vcl.Units.Forms.Screen.Fonts;
                }
                else
                {
                    for (short index = 1; index <= 19; index++)
                    {
                        siTransEditor.Units.siTransEditor.pCombos.Items.Add(raltaLia.Units.raltaLia.CHARSETSTR[index - 1]);
                    }
                }
                siTransEditor.Units.siTransEditor.pCombos.Hint = Self.siLangRT1.GetTextOrDefault("STR_2");
                siTransEditor.Units.siTransEditor.pCombos.OnExit = new TNotifyEvent(Self.InplaceComboExit);
                siTransEditor.Units.siTransEditor.pCombos.OnKeyDown = new TKeyEvent(Self.InplaceComboKeyDown);
                // The combo is sized to column 1's width plus one grid line and to row 1's height,
                // to fit over a cell.
                siTransEditor.Units.siTransEditor.pCombos.Width = Self.Grid1.get_ColWidths(1) + Self.Grid1.GridLineWidth;
                siTransEditor.Units.siTransEditor.pCombos.Height = Self.Grid1.get_RowHeights(1);
                siTransEditor.Units.siTransEditor.pCombos.OnChange = new TNotifyEvent(Self.InplaceComboChange);
                siTransEditor.Units.siTransEditor.pCombos.PopupMenu = Self.popInplace;
            }
            // One header row plus one row per key. With no keys, RowCount is raised to 2 in each
            // branch, because FixedRows must stay below RowCount.
            Self.Grid1.RowCount = Self.List1.Count + 1;
            if (!AFilter.IsExtended)
            {
                if (AFilter.AProperty != raltaLia.TStringsType.stStrings)
                {
                    Self.Grid1.set_Cells(0, 0, "Component");
                    Self.Grid1.FixedCols = 1;
                    if (Self.Grid1.RowCount == 1)
                    {
                        Self.Grid1.RowCount++;
                    }
                    Self.Grid1.FixedRows = 1;
                }
                else
                {
                    Self.Grid1.set_Cells(0, 0, "String ID");
                    // In the plain strings view, column 0 is not fixed, unlike the component and
                    // property views.
                    Self.Grid1.FixedCols = 0;
                    if (Self.Grid1.RowCount == 1)
                    {
                        Self.Grid1.RowCount++;
                    }
                    Self.Grid1.FixedRows = 1;
                }
                if (AFilter.AProperty == raltaLia.TStringsType.stDlgsCaptions)
                {
                    Self.Grid1.set_Cells(0, 0, "Dialog String");
                }
                if (AFilter.AProperty == raltaLia.TStringsType.stLocales)
                {
                    Self.Grid1.set_Cells(0, 0, "Locale String");
                }
                if (AFilter.AProperty == raltaLia.TStringsType.stMultiLines)
                {
                    // The multi-line view leaves goEditing out, so cells are not typed into
                    // directly. The hint points to double click or Enter instead.
                    Self.Grid1.Options = (TGridOptions.goFixedVertLine | TGridOptions.goFixedHorzLine | TGridOptions.goVertLine | TGridOptions.goHorzLine | TGridOptions.goRangeSelect | TGridOptions.goDrawFocusSelected | TGridOptions.goColSizing | TGridOptions.goTabs | TGridOptions.goThumbTracking);
                    Self.Grid1.Hint = "Double click (or press \"Enter\") for edit cell";
                }
            }
            else
            {
                Self.Grid1.set_Cells(0, 0, "Property");
                Self.Grid1.FixedCols = 1;
                if (Self.Grid1.RowCount == 1)
                {
                    Self.Grid1.RowCount++;
                }
                Self.Grid1.FixedRows = 1;
            }
            TStringGrid grid = Self.Grid1;
            // Column 0 starts at the header width plus 24 and then grows to the widest key plus 8.
            grid.set_ColWidths(0, grid.Canvas.TextWidth(grid.get_Cells(0, 0)) + 24);
            short itemCount = (short)Self.List1.Count;
            for (short index = 1; index <= itemCount; index++)
            {
                if (grid.Canvas.TextWidth(Self.List1.get_Strings(index - 1)) + 8 > grid.get_ColWidths(0))
                {
                    grid.set_ColWidths(0, grid.Canvas.TextWidth(Self.List1.get_Strings(index - 1)) + 8);
                }
                grid.set_Cells(0, index, Self.List1.get_Strings(index - 1));
            }
            short langCount = (short)Self.FComp.NumOfLanguages;
            // Only empty header cells are named. Each takes the matching LangNames entry when it
            // exists and is non-empty, otherwise Language N<k>. For example, with 3 languages and
            // 2 names, column 3 reads Language N3.
            for (short lang = 1; lang <= langCount; lang++)
            {
                if (System.DelphiStringCompare(Self.Grid1.get_Cells(lang, 0), SysUtils.EmptyStr) == 0)
                {
                    if (Self.FComp.LangNames.Count > lang - 1 && System.DelphiStringCompare(Self.FComp.LangNames.get_Strings(lang - 1), SysUtils.EmptyStr) != 0)
                    {
                        Self.Grid1.set_Cells(lang, 0, Self.FComp.LangNames.get_Strings(lang - 1));
                    }
                    else
                    {
                        Self.Grid1.set_Cells(lang, 0, "Language N" + SysUtils.IntToStr(lang));
                    }
                }
            }
            string translations = null;
            short stringCount = (short)AStrings.Count;
            for (short index = 1; index <= stringCount; index++)
            {
                short languages = (short)Self.FComp.NumOfLanguages;
                for (short lang = 1; lang <= languages; lang++)
                {
                    // If reading the line raises EListError, the value from the previous pass (or
                    // null) is used.
                    try
                    {
                        translations = AStrings.get_Strings(index - 1);
                    }
                    catch (EListError)
                    {
                    }
                    // Cell (lang, index) gets that language's part of line index-1. Column 0
                    // carries the source line's object, written again on each language pass.
                    string translation = MemIni.Units.MemIni.ExtractTranslation(translations, Self.FComp.LangDelim, lang);
                    Self.Grid1.set_Cells(lang, index, translation);
                    Self.Grid1.set_Objects(0, index, AStrings.get_Objects(index - 1));
                }
            }
        }

        /// <summary>
        /// Moves the focus to (ACol, ARow) and scrolls so that row sits mid-view. For example, with
        /// Row 50 and 20 visible rows, TopRow becomes 40, and it is held at 0 near the top.
        /// </summary>
        private static void SelectCell([In] TsiTransEditFrm Self, [In] int ACol, [In] int ARow)
        {
            TStringGrid grid = Self.Grid1;
            try
            {
                // Redraws of the grid are held back while Col, Row and TopRow change, and released
                // in finally even if a setter throws.
                Borland.Vcl.Units.Windows.LockWindowUpdate(grid.Handle);
                grid.Col = ACol;
                grid.Row = ARow;
                int topRow = grid.Row - grid.VisibleRowCount / 2;
                if (topRow < 0)
                {
                    topRow = 0;
                }
                grid.TopRow = topRow;
            }
            finally
            {
                Borland.Vcl.Units.Windows.LockWindowUpdate(0u);
            }
        }

        /// <summary>
        /// Returns true when the property should be left out: it is in ExcludedProperties,
        /// CompName.PropName is in SmartExcludeProps, or the name is Name. Callers delete lines
        /// when it is true.
        /// </summary>
        private static bool IsPropertyIncluded([In] TsiTransEditFrm Self, [In] string CompName, [In] string PropName)
        {
            return Self.FComp.ExcludedProperties.IndexOf(PropName) >= 0
                || Self.FComp.SmartExcludeProps.IndexOf(CompName + "." + PropName) >= 0
                || System.DelphiStringCompare(PropName, "Name") == 0;
        }

        /// <summary>
        /// Walks the list backwards so deletions do not skip entries. The first word is the
        /// component and the second is the property.
        /// </summary>
        private static void FilterExcludedLines([In] TsiTransEditFrm Self, [In] ref DelimiterSet ADelims, TStrings Lst, bool IsBrace)
        {
            if (Lst != null)
            {
                for (int index = Lst.Count - 1; index >= 0; index--)
                {
                    string propName = Lst.get_Strings(index);
                    string compName = raltaLia.Units.raltaLia.ExtractWord(1, propName, System.ResizeSet(ADelims.Delims, 32, 0, 32, 0));
                    propName = raltaLia.Units.raltaLia.ExtractWord(2, propName, System.ResizeSet(ADelims.Delims, 32, 0, 32, 0));
                    // For lines starting Comp.Properties., the property becomes Properties. plus
                    // the third word. For example, with '.' among the delimiters,
                    // Form1.Properties.Caption is checked as Properties.Caption.
                    if (System.Pos(compName + ".Properties.", Lst.get_Strings(index)) == 1)
                    {
                        propName = "Properties." + raltaLia.Units.raltaLia.ExtractWord(3, Lst.get_Strings(index), System.ResizeSet(ADelims.Delims, 32, 0, 32, 0));
                    }
                    if (TsiTransEditFrm.IsPropertyIncluded(Self, compName, propName))
                    {
                        Lst.Delete(index);
                    }
                    else
                    {
                        // When IsBrace is set and the line survived the first check, the fourth
                        // word is also tested as a property name.
                        if (IsBrace)
                        {
                            propName = raltaLia.Units.raltaLia.ExtractWord(4, Lst.get_Strings(index), System.ResizeSet(ADelims.Delims, 32, 0, 32, 0));
                            if (TsiTransEditFrm.IsPropertyIncluded(Self, compName, propName))
                            {
                                Lst.Delete(index);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes every line that starts with the component name followed by the delimiter or by
        /// '.'. For example, Button1.Caption goes, but Button10.Caption stays. BeginUpdate and
        /// EndUpdate batch the changes, and the backward loop keeps indexes valid.
        /// </summary>
        private static void RemoveComponentLines([In] ref ComponentDelimiter AComponent, [In] TStrings AStrings)
        {
            AStrings.BeginUpdate();
            try
            {
                for (int index = AStrings.Count - 1; index >= 0; index--)
                {
                    if (SysUtils.AnsiPos(AComponent.ACompName + System.Char(AComponent.delim), AStrings.get_Strings(index)) == 1 || SysUtils.AnsiPos(AComponent.ACompName + ".", AStrings.get_Strings(index)) == 1)
                    {
                        AStrings.Delete(index);
                    }
                }
            }
            finally
            {
                AStrings.EndUpdate();
            }
        }

        /// <summary>
        /// A single cell returns its raw text. A range gives cells joined by tabs and rows ended by
        /// CRLF, for example a\tb\r\nc\td\r\n for a 2×2 block.
        /// </summary>
        private static string GetSelectionText([In] TsiTransEditFrm Self)
        {
            string result = SysUtils.EmptyStr;
            TStringGrid grid = Self.Grid1;
            TRect selection = grid.Selection;
            if (selection.Left == selection.Right && selection.Top == selection.Bottom)
            {
                result = grid.get_Cells(grid.Col, grid.Row);
            }
            else
            {
                for (int row = selection.Top; row <= selection.Bottom; row++)
                {
                    for (int col = selection.Left; col <= selection.Right; col++)
                    {
                        result += raltaLia.Units.raltaLia.ReplaceStr(raltaLia.Units.raltaLia.ReplaceStr(grid.get_Cells(col, row), "\r\n", "\u001E", true), "\t", "\u001D", true);
                        if (col < selection.Right)
                        {
                            result += "\t";
                        }
                    }
                    result += "\r\n";
                }
            }
            return result;
        }
    }
}
