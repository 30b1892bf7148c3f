/*
 * Moves translation strings between the edited language component (FComp) and the string grid
 * Grid1, and keeps the form's menus and actions in step with the grid. BuildGrid fills the grid
 * for one property type or for the extended translations and rebuilds the sort menu.
 * CheckStringIDs validates the ID column, and UpdateProperty writes the edited grid back into
 * FComp. They share the form fields FFilter, FSortedColumn, FLastIDsWidth and FComp.LangDelim, and
 * the unit-level lists TmpList and MyList1. The remaining methods prune exclusion entries, handle
 * dropped files and menu hints, and set which actions are enabled.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Vcl;
using Borland.Vcl.Units;
using raltaLia;

namespace siTransEditor
{

public partial class TsiTransEditFrm : TForm
{
    /// <summary>
    /// Option sets are kept as numeric casts. BuildGrid starts from DefaultGridOptions and then
    /// sets or clears the GridEditingOption bit depending on the property type.
    /// </summary>
    private const TGridOptions DefaultGridOptions = (TGridOptions)19647;
    private const TGridOptions GridEditingOption = (TGridOptions)1024;
    /// <summary>
    /// CheckActions tests this bit of ComponentState so that it does nothing while the form is
    /// being torn down.
    /// </summary>
    private const int ComponentStateDestroying = 8;
    private static readonly TMsgDlgButtons OkButtonOnly = (TMsgDlgButtons)4;

    //Methods:

    protected internal void BuildGrid([In] TStringsType AProperty, [In, DefaultParameterValue(false)] bool IsExtended)
    {
        // The nested LoadStrings procedure reads AProperty and IsExtended through this record,
        // which is passed by ref to each call.
        PropertyFilter locals = new PropertyFilter(); // Local variables for nested procedures
        locals.IsExtended = IsExtended;
        locals.AProperty = AProperty;
        // The extended-editing combo and button are shared unit-level controls. They are freed and
        // cleared here so that no control from the previous property survives the rebuild.
        if (siTransEditor.Units.siTransEditor.ExtComboBox != null)
        {
            siTransEditor.Units.siTransEditor.ExtComboBox.Free();
            siTransEditor.Units.siTransEditor.ExtComboBox = null;
        }
        if (siTransEditor.Units.siTransEditor.ExtButton != null)
        {
            siTransEditor.Units.siTransEditor.ExtButton.Free();
            siTransEditor.Units.siTransEditor.ExtButton = null;
        }
        // Column 0 holds the identifiers and each language gets one more column, so two languages
        // give ColCount 3.
        Grid1.ColCount = FComp.NumOfLanguages+1;
        for (int col = 0, endCol = Grid1.ColCount - 1; col <= endCol; ++col)
            Grid1.get_Cols(col).Clear();
        Grid1.Options = DefaultGridOptions;
        acStringsFindInSource.Enabled = false;
        // List1 is replaced with a new empty list on every rebuild.
        List1 = new TStringList();
        if (!locals.IsExtended)
        {
            switch (locals.AProperty)
            {
                case TStringsType.stCaptions:
                    LoadStrings(ref locals, this, FComp.Captions);
                    break;
                case TStringsType.stHints:
                    LoadStrings(ref locals, this, FComp.Hints);
                    break;
                case TStringsType.stDisplayLabels:
                    LoadStrings(ref locals, this, FComp.DisplayLabels);
                    break;
                case TStringsType.stFonts:
                    LoadStrings(ref locals, this, FComp.Fonts);
                    break;
                case TStringsType.stMultiLines:
                    LoadStrings(ref locals, this, FComp.MultiLines);
                    break;
                case TStringsType.stDlgsCaptions:
                    LoadStrings(ref locals, this, FComp.DlgsCaptions);
                    break;
                case TStringsType.stStrings:
                    LoadStrings(ref locals, this, FComp.Strings);
                    break;
                case TStringsType.stOtherStrings:
                    LoadStrings(ref locals, this, FComp.OtherStrings);
                    break;
                case TStringsType.stLocales:
                    LoadStrings(ref locals, this, FComp.Locales);
                    break;
                case TStringsType.stCollections:
                    LoadStrings(ref locals, this, FComp.Collections);
                    break;
                case TStringsType.stCharSets:
                    LoadStrings(ref locals, this, FComp.CharSets);
                    break;
                case TStringsType.stListView_TreeView_Items:
                    // For list-view and tree-view items the component's own list is loaded through
                    // TmpList. Unlike in the extended branch, it is not freed afterwards.
                    siTransEditor.Units.siTransEditor.TmpList = FComp.GetPropListByType(TStringsType.stListView_TreeView_Items);
                    LoadStrings(ref locals, this, siTransEditor.Units.siTransEditor.TmpList);
                    break;
            }
        }
        else
        {
            // In extended mode TmpList is a temporary list and is freed in the finally block. It
            // exists only for the LoadStrings call.
            siTransEditor.Units.siTransEditor.TmpList = new TStringList();
            try
            {
                for (int e1 = 0, endE1 = FComp.ExtendedTranslations.Count - 1; e1 <= endE1; ++e1)
                {
                    // Each line is the identifier, then the delimiter char, then the stored Values
                    // string. The item's PropertyType rides along as the line's object.
                    string tmpStr = FComp.ExtendedTranslations[e1].Identifier+((char)FComp.LangDelim)+FComp.ExtendedTranslations[e1].Values;
                    siTransEditor.Units.siTransEditor.TmpList.AddObject(tmpStr, FComp.ExtendedTranslations[e1].PropertyType);
                }
                LoadStrings(ref locals, this, siTransEditor.Units.siTransEditor.TmpList);
            }
            finally
            {
                siTransEditor.Units.siTransEditor.TmpList.Free();
            }
        }

        // Fonts, multi-line strings and char sets are loaded with in-place editing switched off.
        // Every other type gets it switched on.
        switch (locals.AProperty)
        {
            case TStringsType.stFonts:
            case TStringsType.stMultiLines:
            case TStringsType.stCharSets:
                Grid1.Options = Grid1.Options & ~GridEditingOption;
                break;
            default:
                Grid1.Options = Grid1.Options | GridEditingOption;
                break;
        }
        // Existing sort items are freed from the last index down, so each Free leaves the lower
        // indices unchanged.
        for (int num = miViewSort.Count - 1; num >= 0; --num)
            miViewSort.get_Items(num).Free();
        // There is one radio item per grid column, captioned from the header cell. Tag is the
        // column index plus one, so column 0 has Tag 1. The item for FSortedColumn starts checked.
        for (int k1 = 0, endK1 = Grid1.ColCount - 1; k1 <= endK1; ++k1)
        {
            TMenuItem NewItem = new TMenuItem(this);
            NewItem.Caption = SysUtils.Format(siLangRT1.GetTextOrDefault("STR_3"), new object[] { Grid1.get_Cells(k1, 0) });
            NewItem.Tag = k1+1;
            NewItem.RadioItem = true;
            NewItem.Checked = FSortedColumn == k1;
            NewItem.OnClick = SortColumn;
            miViewSort.Add(NewItem);
        }
        // Only these types and the extended view get an extra sort entry, set apart by a separator
        // and tagged -1. It goes to the same SortColumn handler as the column items.
        if (locals.AProperty == TStringsType.stMultiLines || locals.AProperty == TStringsType.stOtherStrings ||
            locals.AProperty == TStringsType.stCollections || locals.IsExtended)
        {
            TMenuItem NewItem = new TMenuItem(this);
            NewItem.Caption = "-";
            miViewSort.Add(NewItem);
            NewItem = new TMenuItem(this);
            NewItem.Caption = siLangRT1.GetTextOrDefault("IDS_10");
            NewItem.Tag = -1;
            NewItem.OnClick = SortColumn;
            miViewSort.Add(NewItem);
        }
        // String tables restore the ID column width saved by UpdateProperty. They also enable
        // source search and add the prefix-sort entry, whose caption is formatted with SortPrefix.
        if (locals.AProperty == TStringsType.stStrings)
        {
            Grid1.set_ColWidths(0, FLastIDsWidth);
            acStringsFindInSource.Enabled = true;
            TMenuItem NewItem = new TMenuItem(this);
            NewItem.Caption = "-";
            miViewSort.Add(NewItem);
            NewItem = new TMenuItem(this);
            NewItem.Name = "miSortPrefix";
            NewItem.Caption = SysUtils.Format(siLangRT1.GetTextOrDefault("IDS_12"), new object[] { SortPrefix });
            NewItem.OnClick = miSortPrefixClick;
            miViewSort.Add(NewItem);
        }
        // The rows are adjusted after loading and before the emptiness test below reads row 1.
        AdjustRows();
        if (!locals.IsExtended)
        {
            // When row 1 is blank the grid is hidden and the background panel names the empty
            // property. String tables skip this test, so their grid stays visible even with no
            // data.
            if (locals.AProperty != TStringsType.stStrings && SysUtils.Trim(Grid1.get_Rows(1).Text) == SysUtils.EmptyStr)
            {
                pnlBackground.Caption = SysUtils.Format(siLangRT1.GetTextOrDefault("STR_4"), new object[] { raltaLia.Units.raltaLia.IniNames[(int)FCurrentProperty] });
                Grid1.Visible = false;
            }
            else
            {
                // A nonzero FFilter is applied again after each reload.
                if (FFilter != 0)
                    ApplyFilter(FFilter);
                Grid1.Visible = true;
            }
        }
        else
        {
            // The extended view uses the same rule as above, but with the fixed name
            // ExtendedTranslations in the message.
            if (SysUtils.Trim(Grid1.get_Rows(1).Text) == SysUtils.EmptyStr)
            {
                pnlBackground.Caption = SysUtils.Format(siLangRT1.GetTextOrDefault("STR_4"), new object[] { "ExtendedTranslations" });
                Grid1.Visible = false;
            }
            else
            {
                if (FFilter != 0)
                    ApplyFilter(FFilter);
                Grid1.Visible = true;
            }
        }
    }

    /// <summary>
    /// Returns true only when every non-blank row has an identifier and no two identifiers are
    /// equal ignoring case. On the first failure it focuses the offending cell, shows an error and
    /// returns false.
    /// </summary>
    protected internal bool CheckStringIDs()
    {
        // Rows are walked from the bottom up to row 1, so deleting a blank row does not shift rows
        // still to be visited. Row 0 is the header and is never touched.
        for (int num = Grid1.RowCount - 1; num >= 1; --num)
        {
            if (SysUtils.Trim(Grid1.get_Rows(num).Text) == SysUtils.EmptyStr)
            {
                ((object)Grid1 as THackGrid).DeleteRow(num);
            }
            else
                if (SysUtils.Trim(Grid1.get_Cells(0, num)) == SysUtils.EmptyStr)
                {
                    Grid1.Col = 0;
                    Grid1.Row = num;
                    if (Grid1.CanFocus())
                        Grid1.SetFocus();

                    siLangRT1.MessageDlg(SysUtils.Format(siLangRT1.GetTextOrDefault("STR_23")+"\r\n"+siLangRT1.GetTextOrDefault("STR_24"), new object[] { num }), TMsgDlgType.mtError, OkButtonOnly, 0, TMsgDlgBtn.mbOK, TMsgDlgBtn.mbCancel);
                    return false;
                }
        }
        TStringList tmpSList = new TStringList();
        try
        {
            // The ID column is copied without the header and sorted, so equal IDs end up adjacent.
            // A single pass over neighbours then finds them. With zero or one ID the loop does not
            // run.
            tmpSList.Assign(Grid1.get_Cols(0));
            tmpSList.Delete(0);
            tmpSList.Sort();
            for (int num = 0, endNum = tmpSList.Count - 2; num <= endNum; ++num)
            {
                // For example, the IDs "Ok" and "OK" compare as equal here and are reported as a
                // duplicate.
                if (SysUtils.AnsiCompareText(tmpSList.get_Strings(num), tmpSList.get_Strings(num+1)) == 0)
                {
                    Grid1.Col = 0;
                    // The grid row is located with IndexOf on the unsorted ID column, because the
                    // index in the sorted copy does not match the grid.
                    Grid1.Row = Grid1.get_Cols(0).IndexOf(tmpSList.get_Strings(num));
                    if (Grid1.CanFocus())
                        Grid1.SetFocus();

                    siLangRT1.MessageDlg(SysUtils.Format(siLangRT1.GetTextOrDefault("STR_26")+"\r\n"+siLangRT1.GetTextOrDefault("STR_27"), new object[] { tmpSList.get_Strings(num) }), TMsgDlgType.mtError, OkButtonOnly, 0, TMsgDlgBtn.mbOK, TMsgDlgBtn.mbCancel);
                    return false;
                }
            }
        }
        finally
        {
            tmpSList.Free();
        }
        return true;
    }

    /// <summary>
    /// Writes the grid's contents back into FComp. Window updates are locked for the duration.
    /// </summary>
    protected internal void UpdateProperty([In] TStringsType AProperty, [In] bool IsExtended)
    {
        Windows.LockWindowUpdate(Grid1.Handle);
        try
        {
            // The scroll position is saved before the grid is read back.
            FLastTop = Grid1.TopRow;
            FLastLeft = Grid1.LeftCol;
            int num;
            if (!IsExtended)
            {
                // The ID column width is remembered only for string tables; BuildGrid restores it
                // later.
                if (AProperty == TStringsType.stStrings)
                    FLastIDsWidth = Grid1.get_ColWidths(0);

                // Any active filter is cleared with ApplyFilter(0) before the rows are read.
                if (FFilter != 0)
                    ApplyFilter(0);

                // The header row minus its first cell becomes the component's language names.
                // MyList1 is then cleared and reused for the data lines.
                siTransEditor.Units.siTransEditor.MyList1.Clear();
                siTransEditor.Units.siTransEditor.MyList1.Assign(Grid1.get_Rows(0));
                siTransEditor.Units.siTransEditor.MyList1.Delete(0);
                FComp.LangNames.Assign(siTransEditor.Units.siTransEditor.MyList1);
                siTransEditor.Units.siTransEditor.MyList1.Clear();
                // Rows with an empty ID are skipped. Every other row becomes all of its cells,
                // each followed by the delimiter. With delimiter d, the cells "lbl1", "Yes", "Oui"
                // give "lbl1dYesdOuid", trailing delimiter included.
                for (int e1 = 1, endE1 = Grid1.RowCount - 1; e1 <= endE1; ++e1)
                {
                    if (Grid1.get_Cells(0, e1) != SysUtils.EmptyStr)
                    {
                        string tmp = SysUtils.EmptyStr;
                        for (int curLang = 0, endCurLang = Grid1.ColCount - 1; curLang <= endCurLang; ++curLang)
                            tmp = tmp+Grid1.get_Cells(curLang, e1)+((char)FComp.LangDelim);

                        siTransEditor.Units.siTransEditor.MyList1.Add(tmp);
                    }
                }
                if (AProperty == TStringsType.stFonts || AProperty == TStringsType.stCharSets)
                {
                    try
                    {
                        siTransEditor.Units.siTransEditor.pCombos.Free();
                        siTransEditor.Units.siTransEditor.pCombos = null;
                    }
                    catch (Exception)
                    {
                    }
                }
                // The collected lines replace the list that belongs to this property type in
                // FComp.
                FComp.GetPropListByType(AProperty).Assign(siTransEditor.Units.siTransEditor.MyList1);
            }
            else
            {
                if (FFilter != 0)
                    ApplyFilter(0);

                siTransEditor.Units.siTransEditor.MyList1.Clear();
                siTransEditor.Units.siTransEditor.MyList1.Assign(Grid1.get_Rows(0));
                siTransEditor.Units.siTransEditor.MyList1.Delete(0);
                FComp.LangNames.Assign(siTransEditor.Units.siTransEditor.MyList1);
                siTransEditor.Units.siTransEditor.MyList1.Clear();

                // Only the language cells, from column 1 onward, are joined. The ID in column 0 is
                // used to find the existing extended item whose Values get replaced. An ID with no
                // matching item is ignored.
                for (int e2 = 1, endE2 = Grid1.RowCount - 1; e2 <= endE2; ++e2)
                {
                    if (Grid1.get_Cells(0, e2) != SysUtils.EmptyStr)
                    {
                        string tmp = SysUtils.EmptyStr;
                        for (int curLang1 = 1, endCurLang1 = Grid1.ColCount - 1; curLang1 <= endCurLang1; ++curLang1)
                            tmp = tmp+Grid1.get_Cells(curLang1, e2)+((char)FComp.LangDelim);
                        
                        TsiExtendedItem PropItem = FComp.ExtendedTranslations.Find(Grid1.get_Cells(0, e2));
                        if (PropItem != null)
                            PropItem.Values = tmp;
                    }
                }
                // Extended items whose identifier no longer appears in the ID column are freed.
                // The loop runs backwards because each Free removes an item from the collection.
                siTransEditor.Units.siTransEditor.MyList1.Assign(Grid1.get_Cols(0));
                siTransEditor.Units.siTransEditor.MyList1.Delete(0);
                for (num = FComp.ExtendedTranslations.Count - 1; num >= 0; --num)
                {
                    if (siTransEditor.Units.siTransEditor.MyList1.IndexOf(FComp.ExtendedTranslations[num].Identifier) == -1)
                        FComp.ExtendedTranslations[num].Free();
                }
            }
            // The active row is reset to 1 after every write-back.
            FActiveRow = 1;
        }
        finally
        {
            Windows.LockWindowUpdate(0);
        }
        // Any column sort is dropped once the data has been written back, and the grid is
        // repainted to match.
        if (FSortedColumn != -1)
        {
            FSortedColumn = -1;
            Grid1.Repaint();
        }
    }

    protected internal void FreeServer()
    {
    }

    protected internal bool ReInitDictionary()
    {
        bool result = false;
        return result;
    }

    //Event handlers:

    [Borland.Delphi.MessageMethod(563)]
    public virtual void WMDropFiles(ref TMessage Msg)
    {
        int size = 0;
        // The first DragQueryFile call, given no buffer, returns the name length of the first
        // dropped file. One is added for the terminator, and the second call fills the buffer.
        // Only the file at index 0 is used.
        size = (int)ShellAPI.DragQueryFile(Msg.WParam, 0, null, (uint)size) + 1;
        System.Text.StringBuilder lpszFile = new System.Text.StringBuilder(size);
        ShellAPI.DragQueryFile(Msg.WParam, 0, lpszFile, (uint)size);
        // FDraggedFile is set only for the duration of the sbLoadClick call and cleared right
        // after it.
        FDraggedFile = lpszFile.ToString();
        sbLoadClick(acGeneralLoad);
        FDraggedFile = SysUtils.EmptyStr;
        ShellAPI.DragFinish(Msg.WParam);
    }

    [Borland.Delphi.MessageMethod(0x011F)]
    public virtual void WMMenuSelect(ref Borland.Vcl.TWMMenuSelect Message)
    {
        // After default handling, the application's current hint is shown in the first status-bar
        // panel.
        base.WMMenuSelect(ref Message);
        this.StatusBar.Panels.get_Items(0).Text = Forms.Application.Hint;
    }

    /// <summary>
    /// Sets the enabled state of menu items and actions from the grid's visibility, the current
    /// property type and the extended tree's selection.
    /// </summary>
    protected internal void CheckActions()
    {
        if (((int)TComponentHelper.get_ComponentState(this) & ComponentStateDestroying) == 0)
        {
            if (this.Grid1.Visible)
            {
                for (int i = 0, endi = this.View1.Count; i < endi; i++)
                {
                    this.View1.get_Items(i).Enabled = true;
                }
                this.miUndo.Enabled = (this.Grid1.EditorMode && ((object)Grid1 as THackGrid).InplaceEditor.Perform(0xC6, 0, 0) != 0);
                // The edit actions need at least one row below the fixed rows. Paste additionally
                // needs a matching clipboard format.
                this.acEditCut.Enabled = this.Grid1.RowCount > this.Grid1.FixedRows;
                this.acEditCopy.Enabled = this.acEditCut.Enabled;
                this.acEditPaste.Enabled = (this.acEditCut.Enabled && Clipbrd.Clipboard().HasFormat(1));
                this.acEditDelete.Enabled = this.acEditCut.Enabled;
                
                // A row can be added to string tables in the normal view. In the extended view it
                // needs a selected tree node with StateIndex other than 1 and no children.
                this.acAddRow.Enabled = ((this.FCurrentProperty == TStringsType.stStrings && !this.tvExtended.Visible) || (this.tvExtended.Visible && this.tvExtended.Selected != null && this.tvExtended.Selected.StateIndex != 1 && this.tvExtended.Selected.Count == 0));
                if (this.FCurrentProperty == TStringsType.stStrings)
                {
                    // For string tables, Remove row is disabled only when row 1 is selected and
                    // blank.
                    if ((this.Grid1.Row == 1) && (SysUtils.Trim(this.Grid1.get_Rows(1).Text) == ""))
                    {
                        this.acRemoveRow.Enabled = false;
                    }
                    else
                    {
                        this.acRemoveRow.Enabled = true;
                    }
                }
                else
                {
                    this.acRemoveRow.Enabled = this.tvExtended.Visible;
                }
                this.acGeneralClear.Enabled = true;
                this.miFind.Enabled = true;
                TStringsType multilineProp = this.FCurrentProperty;
                // This test and the one for miExcludeBlanks use ranges of TStringsType, so they
                // depend on the declaration order of that enum.
                this.miMultiline.Enabled = !(multilineProp >= TStringsType.stDisplayLabels && multilineProp < TStringsType.stStrings || (multilineProp >= TStringsType.stCharSets && multilineProp != TStringsType.stListView_TreeView_Items));
                this.miCheckFmtStr.Enabled = this.FCurrentProperty == TStringsType.stStrings;
                TStringsType blanksProp = this.FCurrentProperty;
                this.miExcludeBlanks.Enabled = !(blanksProp >= TStringsType.stDlgsCaptions && blanksProp < TStringsType.stOtherStrings || blanksProp >= TStringsType.stLocales && blanksProp < TStringsType.stCharSets || blanksProp == TStringsType.stListView_TreeView_Items);
                // The dictionary actions are only switched on here, while Dictionary1 is enabled.
                // Otherwise they keep whatever state they had.
                if (this.Dictionary1.Enabled)
                {
                    this.acDictionaryAddAll.Enabled = true;
                    this.acDictionaryAutoTranslate.Enabled = true;
                    // Adding the current row to the dictionary is offered only when
                    // IsRowUntranslated reports false for it.
                    this.acDictionaryAddRow.Enabled = !IsRowUntranslated(this.Grid1.Row);
                    this.acDictionaryFindTranslation.Enabled = true;
                    this.acDictionarySuggest.Enabled = true;
                }
            }
            else
            {
                for (int i = 0, endi = this.View1.Count; i < endi; i++)
                {
                    this.View1.get_Items(i).Enabled = false;
                }
                this.acEditCut.Enabled = false;
                this.acEditCopy.Enabled = false;
                this.acEditPaste.Enabled = false;
                this.acEditDelete.Enabled = false;
                this.acGeneralClear.Enabled = false;
                this.miMultiline.Enabled = false;
                this.miExcludeBlanks.Enabled = false;
                this.acAddRow.Enabled = false;
                this.acRemoveRow.Enabled = false;
                this.acAddRow.Enabled = (this.tvExtended.Visible && this.tvExtended.Selected != null && this.tvExtended.Selected.StateIndex != 1 && this.tvExtended.Selected.Count == 0);
                this.acRemoveRow.Enabled = (this.tvExtended.Visible && this.FComp.ExtendedTranslations.Count > 0);
                this.miAddRow.Enabled = false;
                this.miDelRow.Enabled = false;
                this.acDictionaryAddRow.Enabled = false;
                this.acDictionaryAddAll.Enabled = false;
                this.acDictionaryFindTranslation.Enabled = false;
                this.acDictionarySuggest.Enabled = false;
                this.acDictionaryAutoTranslate.Enabled = false;
            }
        }
    }

    /// <summary>
    /// Deletes stored translation lines for one component property of the current type. In the
    /// extended view it deletes matching extended items instead.
    /// </summary>
    protected internal void CheckSmartExcludes([In] string ACompName, [In] string APropName)
    {
        TsiCustomLang lang = this.FComp;
        if (!this.tvExtended.Visible)
        {
            char delim = (char)lang.LangDelim;
            TStrings list = lang.GetPropListByType(FCurrentProperty);
            if (list != null)
            {
                string prefix = "";
                TStringsType propType = FCurrentProperty;
                // The prefix depends on the type. Collections and list/tree items use "Comp.Prop"
                // with no delimiter, so longer names also match. Multi-lines and other strings use
                // "Comp.Prop" plus the delimiter. All other types use "Comp" plus the delimiter,
                // e.g. "Button1" followed by the delimiter for captions.
                if (propType == TStringsType.stCollections)
                {
                    prefix = ACompName+"."+APropName;
                }
                else
                    if (propType == TStringsType.stMultiLines || propType == TStringsType.stOtherStrings)
                    {
                        prefix = ACompName+"."+APropName+delim;
                    }
                    else
                        if (propType == TStringsType.stListView_TreeView_Items)
                        {
                            prefix = ACompName+"."+APropName;
                        }
                        else
                        {
                            prefix = ACompName+delim;
                        }
                for (int i = list.Count - 1; i >= 0; --i)
                {
                    // AnsiPos returns 1 only when the prefix starts the line. The backward scan
                    // stops at the first match, except for collections, where every match is
                    // removed.
                    if (SysUtils.AnsiPos(prefix, list.get_Strings(i)) == 1)
                    {
                        list.Delete(i);
                        if (FCurrentProperty != TStringsType.stCollections)
                            break;
                    }
                }
            }
        }
        else
        {
            for (int i = lang.ExtendedTranslations.Count - 1; i >= 0; --i)
            {
                // An extended item is removed when its identifier equals "Comp.Prop" exactly or
                // starts with "Comp.Prop.".
                if (Borland.Delphi.Units.System.Pos(ACompName+"."+APropName+".", lang.ExtendedTranslations[i].Identifier) == 1 ||
                    ACompName+"."+APropName == lang.ExtendedTranslations[i].Identifier)
                {
                    lang.ExtendedTranslations[i].Free();
                }
            }
        }
    }

    /// <summary>
    /// Removes every line of the named component from all property lists, and every extended item
    /// whose identifier starts with the component name and a dot.
    /// </summary>
    protected internal void CheckDontTranslate([In] string ACompName)
    {
        ComponentDelimiter locals = new ComponentDelimiter(); // Local variables for nested procedures
        locals.ACompName = ACompName;
        TsiCustomLang lang = this.FComp;

        locals.delim = (char)lang.LangDelim;
        // The loop walks TStringsType by declaration order from stCaptions to
        // stListView_TreeView_Items. Types that have no list in FComp are skipped.
        for (TStringsType propType = TStringsType.stCaptions; propType <= TStringsType.stListView_TreeView_Items; ++propType)
        {
            TStrings pList = lang.GetPropListByType(propType);
            if (pList != null)
                RemoveComponentLines(ref locals, pList);
        }
        for (int i = lang.ExtendedTranslations.Count - 1; i >= 0; --i)
        {
            if (SysUtils.AnsiPos(locals.ACompName+".", lang.ExtendedTranslations[i].Identifier) == 1)
            {
                lang.ExtendedTranslations[i].Free();
            }
        }
    }

    protected internal string Translate([In] string BaseLang, [In] string ToLang, [In] string BaseItem, [In] bool IsMultiline)
    {
        string result = SysUtils.EmptyStr;
        return result;
    }

    /// <summary>
    /// All three properties read their backing field directly, but writes go through the matching
    /// Set method instead of assigning the field.
    /// </summary>
    protected internal string BaseLanguage
    {
        get
        {
            string result = this.FBaseLanguage;
            return result;
        }
        [param: In] set
        {
            this.SetBaseLanguage(value);
        }
    }

    protected internal bool HighlightDuplicates
    {
        get
        {
            bool result = this.FHighlightDuplicates;
            return result;
        }
        [param: In] set
        {
            this.SetHighlightDuplicates(value);
        }
    }

    protected internal bool AutoUseDefFonts
    {
        get
        {
            bool result = this.FAutoUseDefFonts;
            return result;
        }
        [param: In] set
        {
            this.SetAutoUseDefFonts(value);
        }
    }

}

}
