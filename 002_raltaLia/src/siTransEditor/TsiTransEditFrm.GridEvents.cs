/*
 * Handles the translation grid's keyboard, mouse, selection and edit events, plus the load, save
 * and add-row actions. The handlers share form state: FCurrentProperty picks the kind of strings
 * shown, tvExtended.Visible switches to the extended-property view, and the ExtComboBox,
 * ExtButton, CellCol and CellRow globals hold the single in-place editor that Grid1SelectCell
 * rebuilds on each selection. Page Up and Page Down store the position they leave, so the opposite
 * key can jump straight back. Each FComp file operation runs between InsertComponent and
 * RemoveComponent on FCompOwner, and a load ends by rebuilding the grid.
 */
namespace siTransEditor
{
  public partial class TsiTransEditFrm : Borland.Vcl.TForm
  {
    /// <summary>
    /// Windows virtual-key codes compared against Key in Grid1KeyDown and Grid1KeyUp.
    /// </summary>
    private const ushort VkTab = 9;
    private const ushort VkReturn = 13;
    private const ushort VkShift = 16;
    private const ushort VkEscape = 27;
    private const ushort VkPrior = 33;
    private const ushort VkNext = 34;
    private const ushort VkDown = 40;
    private const ushort VkInsert = 45;
    private const ushort VkDelete = 46;
    /// <summary>
    /// WM_UNDO, sent to the in-place editor on Escape to revert the text typed into the cell.
    /// </summary>
    private const uint WmUndo = 0x0304;
    /// <summary>
    /// Bit tested against the form's ComponentState so Grid1SelectCell creates no editors while
    /// that bit is set.
    /// </summary>
    private const int CsDestroyingFlag = 8;
    /// <summary>
    /// Dialog results compared with MessageDlg's return value: 6 is Yes and 9 is No to all.
    /// </summary>
    private const int MrYes = 6;
    private const int MrNoToAll = 9;
    /// <summary>
    /// Shift states are compared with ==, so a combined state such as Ctrl+Shift matches none of
    /// these and the shortcuts below ignore it.
    /// </summary>
    private const Borland.Vcl.TShiftState NoShift = 0;
    private const Borland.Vcl.TShiftState ShiftOnly = (Borland.Vcl.TShiftState)1;
    private const Borland.Vcl.TShiftState CtrlOnly = (Borland.Vcl.TShiftState)4;
    /// <summary>
    /// Set value with only the goEditing bit; it is OR'ed into Grid1.Options to allow cell editing
    /// and masked out with &amp; ~ to forbid it.
    /// </summary>
    private const Borland.Vcl.TGridOptions EditingOption = (Borland.Vcl.TGridOptions)(1 << (int)Borland.Vcl.TGridOption.goEditing);
    private const Borland.Vcl.TMsgDlgButtons YesNoButtons = (Borland.Vcl.TMsgDlgButtons)((1 << (int)Borland.Vcl.TMsgDlgBtn.mbYes) | (1 << (int)Borland.Vcl.TMsgDlgBtn.mbNo));
    private const Borland.Vcl.TMsgDlgButtons YesNoNoToAllButtons = (Borland.Vcl.TMsgDlgButtons)((1 << (int)Borland.Vcl.TMsgDlgBtn.mbYes) | (1 << (int)Borland.Vcl.TMsgDlgBtn.mbNo) | (1 << (int)Borland.Vcl.TMsgDlgBtn.mbNoToAll));

    /// <summary>
    /// Treats null and empty as equal: StrEquals(null, "") is true, so the identifier checks in
    /// Grid1SetEditText behave the same for unset and cleared fields.
    /// </summary>
    private static bool StrEquals(string Left, string Right)
    {
      return (Left ?? string.Empty) == (Right ?? string.Empty);
    }

    public void Grid1KeyDown(object Sender, ref ushort Key, Borland.Vcl.TShiftState Shift)
    {
      CheckActions();
      switch(Key)
      {
        case VkReturn:
          Grid1DblClick(Sender);
          break;
        case VkTab:
          // Only Ctrl+Tab exactly, with no other modifier, moves focus to the tree.
          if(Shift == CtrlOnly)
          {
            if(TreeView.CanFocus())
              TreeView.SetFocus();
          }
          break;
        case VkDown:
          // In stStrings mode, pressing Down on the last row appends a new row through acAddRow
          // instead of stopping.
          if(FCurrentProperty == raltaLia.TStringsType.stStrings && Grid1.Row == Grid1.RowCount - 1 && TreeView.Visible)
            acAddRow.Execute();
          break;
        case VkDelete:
          // The clipboard shortcuts act only when no in-place editor is open, so inside an edit
          // Delete and Insert keep their normal text meaning.
          if(!Grid1.EditorMode)
          {
            if(Shift == NoShift)
              EditExecute(miDelete);
            else if(Shift == ShiftOnly)
              EditExecute(miCut);
          }
          break;
        case VkInsert:
          if(!Grid1.EditorMode)
          {
            if(Shift == CtrlOnly)
              EditExecute(miCopy);
            else if(Shift == ShiftOnly)
              EditExecute(miPaste);
          }
          break;
        case VkEscape:
          if(Grid1.EditorMode)
            ((object)Grid1 as THackGrid).InplaceEditor.Perform(WmUndo, 0, 0);
          break;
        // Page Up and Page Down form a pair. Example: on row 40 with top row 30, Page Down stores
        // (30, 40) and scrolls normally to, say, row 55; Page Up then stores its own start
        // position and, finding (30, 40), restores it, clears that pair and sets Key to 0 so the
        // grid does not also scroll.
        case VkPrior:
          if(Grid1.Row > 1)
          {
            FLastTopUp = Grid1.TopRow;
            FLastRowUp = Grid1.Row;
            if(FLastTopDown != -1 && FLastRowDown != -1)
            {
              Grid1.TopRow = FLastTopDown;
              Grid1.Row = FLastRowDown;
              FLastTopDown = -1;
              FLastRowDown = -1;
              Key = 0;
            }
          }
          else
          {
            // Row 1 is the first row under the single fixed row, so Page Up cannot move and any
            // stored return position is dropped.
            FLastTopUp = -1;
            FLastRowUp = -1;
          }
          break;
        case VkNext:
          if(Grid1.Row < Grid1.RowCount - 1)
          {
            FLastTopDown = Grid1.TopRow;
            FLastRowDown = Grid1.Row;
            if(FLastTopUp != -1 && FLastRowUp != -1)
            {
              Grid1.TopRow = FLastTopUp;
              Grid1.Row = FLastRowUp;
              FLastTopUp = -1;
              FLastRowUp = -1;
              Key = 0;
            }
          }
          else
          {
            // On the last row Page Down cannot move, so the stored return position is dropped.
            FLastTopDown = -1;
            FLastRowDown = -1;
          }
          break;
      }
    }
    public void Grid1KeyUp(object Sender, ref ushort Key, Borland.Vcl.TShiftState Shift)
    {
      // Releasing Shift turns cell editing back on outside editor mode; for fonts and character
      // sets this happens only in the extended view, and for every other kind it always happens.
      if(Key == VkShift)
      {
        if(Grid1.EditorMode)
          return;
        switch(FCurrentProperty)
        {
          case raltaLia.TStringsType.stFonts:
          case raltaLia.TStringsType.stCharSets:
            if(tvExtended.Visible)
              Grid1.Options = Grid1.Options | EditingOption;
            break;
          default:
            Grid1.Options = Grid1.Options | EditingOption;
            break;
        }
      }
      CheckActions();
    }
    public void Grid1MouseDown(object Sender, Borland.Vcl.TMouseButton Button, Borland.Vcl.TShiftState Shift, int X, int Y)
    {
      int ACol = default(int), ARow = default(int);
      // A non-right press within the top 18 pixels counts as a header press; the column under it
      // is kept in FColIsDown and the grid repainted with it.
      if(Button != Borland.Vcl.TMouseButton.mbRight && Y <= 18)
      {
        Grid1.MouseToCell(X, Y, ref ACol, ref ARow);
        FColIsDown = ACol;
        Grid1.Repaint();
      }
    }
    public void Grid1MouseUp(object Sender, Borland.Vcl.TMouseButton Button, Borland.Vcl.TShiftState Shift, int X, int Y)
    {
      if(Button != Borland.Vcl.TMouseButton.mbRight)
      {
        if(Y <= 18 && Y > 0)
        {
          // The sort column is handed to SortColumn through Tag, offset by one: a release over
          // column 2's header sets Tag to 3, and if no header press was recorded, FColIsDown is -1
          // and Tag becomes 0.
          base.Tag = FColIsDown + 1;
          SortColumn(this);
        }
        // Any non-right release clears the pressed-header state and repaints if one was recorded.
        if(FColIsDown != -1)
        {
          FColIsDown = -1;
          Grid1.Repaint();
        }
        CheckActions();
      }
    }
    public void Grid1SelectCell(object Sender, int ACol, int ARow, ref bool CanSelect)
    {
      raltaLia.TsiExtendedItem lExtendedItem;
      Borland.Vcl.TBitBtn lBitbtn;
      // Each selection change first frees the previous combo box or button and hides btDropDown,
      // so at most one in-place editor exists; a new one is built only for fonts, multi-line
      // strings, character sets or the extended view.
      if(((int)Borland.Vcl.TComponentHelper.get_ComponentState(this) & CsDestroyingFlag) == 0)
      {
        CheckActions();
        if(siTransEditor.Units.siTransEditor.ExtComboBox != null)
        {
          siTransEditor.Units.siTransEditor.ExtComboBox.Free();
          siTransEditor.Units.siTransEditor.ExtComboBox = null;
        }
        if(siTransEditor.Units.siTransEditor.ExtButton != null)
        {
          siTransEditor.Units.siTransEditor.ExtButton.Free();
          siTransEditor.Units.siTransEditor.ExtButton = null;
        }
        btDropDown.Hide();
        if(FCurrentProperty == raltaLia.TStringsType.stFonts || FCurrentProperty == raltaLia.TStringsType.stMultiLines || FCurrentProperty == raltaLia.TStringsType.stCharSets || tvExtended.Visible)
        {
          // Outside the extended view the grid itself never edits these cells: multi-line strings
          // get a "..." button that opens an editor on click, and fonts and character sets show
          // the shared pCombos control.
          if(!tvExtended.Visible)
          {
            Grid1.Options = Grid1.Options & ~EditingOption;
            siTransEditor.Units.siTransEditor.CellCol = ACol;
            siTransEditor.Units.siTransEditor.CellRow = ARow;
            if(FCurrentProperty == raltaLia.TStringsType.stMultiLines)
            {
              siTransEditor.Units.siTransEditor.ExtButton = new Borland.Vcl.TButton(null);
              siTransEditor.Units.siTransEditor.ExtButton.Parent = this;
              siTransEditor.Units.siTransEditor.ExtButton.Caption = "...";
              siTransEditor.Units.siTransEditor.ExtButton.Hint = siLangRT1.GetTextOrDefault("IDS_15");
              siTransEditor.Units.siTransEditor.ExtButton.ShowHint = true;
              SetupCombos(siTransEditor.Units.siTransEditor.ExtButton);
              siTransEditor.Units.siTransEditor.ExtButton.OnExit = this.InplaceComboExit;
              siTransEditor.Units.siTransEditor.ExtButton.OnKeyDown = this.InplaceComboKeyDown;
              siTransEditor.Units.siTransEditor.ExtButton.OnClick = this.InplaceButtonClick;
              siTransEditor.Units.siTransEditor.ExtButton.Show();
              // Focus moves to the new editor only if the grid had it, so a selection made while
              // another control is focused does not pull focus away.
              if(Grid1.Focused())
                siTransEditor.Units.siTransEditor.ExtButton.SetFocus();
            }
            else
            {
              SetupCombos(siTransEditor.Units.siTransEditor.pCombos);
              siTransEditor.Units.siTransEditor.pCombos.Show();
              if(Grid1.Focused())
                siTransEditor.Units.siTransEditor.pCombos.SetFocus();
            }
          }
          else
          {
            siTransEditor.Units.siTransEditor.CellCol = ACol;
            siTransEditor.Units.siTransEditor.CellRow = ARow;
            // In the extended view, column 0 of each row holds the property's type kind, which was
            // stored as the row object when the row was added. That kind decides the editor: plain
            // text editing, a number with a narrow side button, a "..." dialog button, or a fixed
            // combo list. A row without a kind (a blank row, or one a filter put back) reads as
            // tkUnknown, as in Delphi.
            Borland.Vcl.TTypeKind lTypeKind = (Borland.Vcl.TTypeKind)(Grid1.get_Objects(0, ARow) ?? Borland.Vcl.TTypeKind.tkUnknown);
            switch(lTypeKind)
            {
              // A row with no type kind leaves the grid options as they were.
              case Borland.Vcl.TTypeKind.tkUnknown:
                break;
              case Borland.Vcl.TTypeKind.tkString:
              case Borland.Vcl.TTypeKind.tkLString:
              case Borland.Vcl.TTypeKind.tkWString:
                Grid1.Options = Grid1.Options | EditingOption;
                break;
              // Numeric and character kinds are edited in the cell; integer kinds also get
              // btDropDown narrowed to 13 pixels and moved right by 24 - 13 = 11, so its right
              // edge ends 24 pixels past the left position SetupCombos gave it.
              case Borland.Vcl.TTypeKind.tkInteger:
              case Borland.Vcl.TTypeKind.tkChar:
              case Borland.Vcl.TTypeKind.tkFloat:
              case Borland.Vcl.TTypeKind.tkWChar:
              case Borland.Vcl.TTypeKind.tkInt64:
                Grid1.Options = Grid1.Options | EditingOption;
                if(lTypeKind == Borland.Vcl.TTypeKind.tkInteger || lTypeKind == Borland.Vcl.TTypeKind.tkInt64)
                {
                  lBitbtn = btDropDown;
                  SetupCombos(btDropDown);
                  lBitbtn.Width = 13;
                  lBitbtn.Left = lBitbtn.Left + 24 - lBitbtn.Width;
                  lBitbtn.OnExit = this.InplaceComboExit;
                  lBitbtn.OnKeyDown = this.InplaceComboKeyDown;
                  lBitbtn.Show();
                }
                break;
              // Sets and classes cannot be typed into the cell; a "..." button with
              // InplaceButtonClick is shown instead.
              case Borland.Vcl.TTypeKind.tkSet:
              case Borland.Vcl.TTypeKind.tkClass:
                Grid1.Options = Grid1.Options & ~EditingOption;
                siTransEditor.Units.siTransEditor.ExtButton = new Borland.Vcl.TButton(null);
                siTransEditor.Units.siTransEditor.ExtButton.Parent = this;
                siTransEditor.Units.siTransEditor.ExtButton.Caption = "...";
                siTransEditor.Units.siTransEditor.ExtButton.Hint = siLangRT1.GetTextOrDefault("IDS_15");
                siTransEditor.Units.siTransEditor.ExtButton.ShowHint = true;
                SetupCombos(siTransEditor.Units.siTransEditor.ExtButton);
                siTransEditor.Units.siTransEditor.ExtButton.OnExit = this.InplaceComboExit;
                siTransEditor.Units.siTransEditor.ExtButton.OnKeyDown = this.InplaceComboKeyDown;
                siTransEditor.Units.siTransEditor.ExtButton.OnClick = this.InplaceButtonClick;
                siTransEditor.Units.siTransEditor.ExtButton.Show();
                if(Grid1.Focused())
                  siTransEditor.Units.siTransEditor.ExtButton.SetFocus();
                break;
              // Enumerations get a drop-down list that allows only listed values. Its items come
              // from the enum members of the property: the row's identifier in cell 0 finds the
              // extended item, whose path gives the object in FSourceLang and the property name.
              // The box stays hidden until it is filled and placed.
              case Borland.Vcl.TTypeKind.tkEnumeration:
                Grid1.Options = Grid1.Options & ~EditingOption;
                siTransEditor.Units.siTransEditor.ExtComboBox = new Borland.Vcl.TComboBox(null);
                siTransEditor.Units.siTransEditor.ExtComboBox.Visible = false;
                siTransEditor.Units.siTransEditor.ExtComboBox.Parent = this;
                lExtendedItem = FComp.ExtendedTranslations.Find(Grid1.get_Cells(0, ARow));
                raltaLia.Units.raltaLia.GetEnumMembers(Borland.Vcl.Units.TypInfo.GetPropInfo(Borland.Delphi.TObjectHelper.ClassInfo(Borland.Delphi.Units.System.GetClassReference(FSourceLang.GetObjByPath(lExtendedItem.Identifier))), GetPropertyName(lExtendedItem.Identifier)), siTransEditor.Units.siTransEditor.ExtComboBox.Items);
                SetupCombos(siTransEditor.Units.siTransEditor.ExtComboBox);
                siTransEditor.Units.siTransEditor.ExtComboBox.Style = Borland.Vcl.TComboBoxStyle.csDropDownList;
                siTransEditor.Units.siTransEditor.ExtComboBox.OnExit = this.InplaceComboExit;
                siTransEditor.Units.siTransEditor.ExtComboBox.OnKeyDown = this.InplaceComboKeyDown;
                siTransEditor.Units.siTransEditor.ExtComboBox.OnChange = this.InplaceComboChange;
                siTransEditor.Units.siTransEditor.ExtComboBox.Show();
                if(Grid1.Focused())
                  siTransEditor.Units.siTransEditor.ExtComboBox.SetFocus();
                break;
            }
          }
        }
      }
    }
    public void Grid1SetEditText(object Sender, int ACol, int ARow, [System.Runtime.InteropServices.In] string Value)
    {
      CheckActions();
      WasChanged = true;
      // Column 0 holds string identifiers, and a change there may be offered as an identifier
      // rename.
      if(ACol == 0)
      {
        Grid1.Invalidate();
        // The rename prompt needs two identical sets in a row. Example: FLastGetStr is "A" and the
        // user enters "B"; the first call only stores "B" in FLastSetStr (else branch), and a
        // second call with "B" passes if the trimmed row text is not "B".
        if(!StrEquals(FLastSetStr, Borland.Vcl.Units.SysUtils.EmptyStr) &&
           !StrEquals(FLastGetStr, Borland.Vcl.Units.SysUtils.EmptyStr) &&
           !StrEquals(FLastGetStr, FLastSetStr) &&
           StrEquals(FLastSetStr, Value) &&
           !StrEquals(Borland.Vcl.Units.SysUtils.Trim(Grid1.get_Rows(ARow).Text), Value))
        {
          // The dialog appears only when a rename callback is assigned and "No to all" was not
          // chosen before.
          if(FOnChangeStrID != null && !FNotToAllStrID)
          {
            string Message = siLangRT1.GetTextOrDefault("STR_16") + "\r\n" + siLangRT1.GetTextOrDefault("STR_17") + "\r\n" +
                     siLangRT1.GetTextOrDefault("STR_18") + "\r\n" + siLangRT1.GetTextOrDefault("STR_17") + "\r\n" + siLangRT1.GetTextOrDefault("STR_20");
            int Choice = siLangRT1.MessageDlg(Borland.Vcl.Units.SysUtils.Format(Message, new object[] {FLastGetStr, FLastSetStr})
            , Borland.Vcl.TMsgDlgType.mtWarning, YesNoNoToAllButtons, 0, Borland.Vcl.TMsgDlgBtn.mbOK,
            Borland.Vcl.TMsgDlgBtn.mbCancel);
            // "No to all" turns later prompts off, and any other answer turns them back on.
            FNotToAllStrID = Choice == MrNoToAll;
            if(Choice == MrYes)
            {
              // The old and new identifiers are copied and both fields cleared before
              // FOnChangeStrID runs with the owner component's name.
              string OldStrID = FLastGetStr; string NewStrID = FLastSetStr;
              FLastGetStr = Borland.Vcl.Units.SysUtils.EmptyStr;
              FLastSetStr = Borland.Vcl.Units.SysUtils.EmptyStr;
              FOnChangeStrID(Borland.Vcl.TComponentHelper.get_Name(FCompOwner), OldStrID, ref NewStrID);
            }
          }
          // After a matched pair both fields are cleared, whether or not a dialog was shown, so
          // the next edit starts a new pair.
          FLastGetStr = Borland.Vcl.Units.SysUtils.EmptyStr;
          FLastSetStr = Borland.Vcl.Units.SysUtils.EmptyStr;
        }
        else
          FLastSetStr = Value;
      }
      else
      {
        // For language columns the width tooltip for language ACol - 1 is updated, except in the
        // extended view on rows whose type kind is not in the tkStrings set, tested by the bit at
        // the kind's ordinal.
        if(!tvExtended.Visible ||
           ((uint)raltaLia.Units.raltaLia.tkStrings & (1u << (int)(Borland.Vcl.TTypeKind)(Grid1.get_Objects(0, ARow) ?? Borland.Vcl.TTypeKind.tkUnknown))) != 0)
          _WidthsTooltip.Units._WidthsTooltip.UpdateLanguageWidthTooltip(ACol - 1, GetWideCells(ACol, ARow));
      }
      // Every edit, in any column, re-fits the row height.
      AdjustRowHeight(ARow);
    }
    public void Grid1TopLeftChanged(object Sender)
    {
      // Scrolling hides pCombos, since it was placed over the selected cell before the scroll.
      if(siTransEditor.Units.siTransEditor.pCombos != null)
          siTransEditor.Units.siTransEditor.pCombos.Visible = false;
    }
    public void sbLoadClick(object Sender)
    {
      // Sender must be a TAction, whose Enabled state gates the whole load.
      if((Sender as Borland.Vcl.TAction).Enabled)
      {
        if(!tvExtended.Visible)
          odLoad.Filter = siLangRT1.GetTextOrDefault("IDS_30");
        else
          odLoad.Filter = siLangRT1.GetTextOrDefault("IDS_31");
        // A dragged file name, if present, is used instead of showing the open dialog, which is
        // then not shown at all.
        if(!string.IsNullOrEmpty(FDraggedFile) || odLoad.Execute())
        {
          if(!string.IsNullOrEmpty(FDraggedFile))
            odLoad.FileName = FDraggedFile;
          // In full mode, with a tree node whose StateIndex is -1 selected outside the extended
          // view, every property is loaded after a confirmation; otherwise only the current
          // property or the extended translations are loaded.
          if(((Flags & TShowFlags.sfFull) != 0) && TreeView.Selected != null && TreeView.Selected.StateIndex == -1 && !tvExtended.Visible)
          {
            if(Borland.Vcl.Units.Dialogs.MessageDlg(siLangRT1.GetTextOrDefault("STR_41"), Borland.Vcl.TMsgDlgType.mtWarning, YesNoButtons, 0) != MrYes)
              return;
            // FComp is owned by FCompOwner only during the load, and the finally block removes it
            // again even if loading raises.
            Borland.Vcl.TComponentHelper.InsertComponent(FCompOwner, FComp);
            try
            {
              // Filter index 1 reads the text format; any other index reads the binary format.
              if(odLoad.FilterIndex == 1)
                FComp.LoadAllFromFile(odLoad.FileName, true);
              else
                FComp.LoadAllFromBinaryFile(odLoad.FileName);
            }
            finally
            {
              Borland.Vcl.TComponentHelper.RemoveComponent(FCompOwner, FComp);
            }
          }
          else
          {
            string PropertyName;
            if(tvExtended.Visible)
              PropertyName = siLangRT1.GetTextOrDefault("IDS_0");
            else
              PropertyName = raltaLia.Units.raltaLia.IniNames[(int)FCurrentProperty];
            
            if(Borland.Vcl.Units.Dialogs.MessageDlg(Borland.Vcl.Units.SysUtils.Format(siLangRT1.GetTextOrDefault("STR_42"), new object[] {PropertyName}), Borland.Vcl.TMsgDlgType.mtWarning
            , YesNoButtons, 0) != MrYes)
              return;
            Borland.Vcl.TComponentHelper.InsertComponent(FCompOwner, FComp);
            try
            {
              if(odLoad.FilterIndex == 1)
              {
                if(!tvExtended.Visible)
                  FComp.LoadFromFile(FCurrentProperty, odLoad.FileName, true);
                else
                  FComp.LoadExtendedFromFile(odLoad.FileName, true);
              }
              else
                FComp.LoadPropFromBinaryFile(FCurrentProperty, odLoad.FileName);
            }
            finally
            {
              Borland.Vcl.TComponentHelper.RemoveComponent(FCompOwner, FComp);
            }
          }
          // The grid is rebuilt from FComp and the form marked changed only after a confirmed
          // load.
          BuildGrid(FCurrentProperty, tvExtended.Visible);
          WasChanged = true;
        }
      }
    }
    public void sbSaveClick(object Sender)
    {
      MemIni.TMemIniFile DelimIni;
      string Delimiter;
      // The filter is picked without the full-mode flag, unlike the save-all test below.
      if(TreeView.Selected != null && TreeView.Selected.StateIndex == -1 && !tvExtended.Visible)
        sdSave.Filter = siLangRT1.GetTextOrDefault("IDS_30");
      else
        sdSave.Filter = siLangRT1.GetTextOrDefault("IDS_31");
      if(sdSave.Execute())
      {
        if(sdSave.FilterIndex == 1)
        {
          // For the text format, an existing target file is read as an INI file for a stored
          // Options/Delimiter; when none exists, FDefDelim is offered, and cancelling the input
          // box aborts the save.
          DelimIni = new MemIni.TMemIniFile(sdSave.FileName);
          try
          {
            string StoredDelimiter = DelimIni.ReadString("Options", "Delimiter", Borland.Vcl.Units.SysUtils.EmptyStr);
            if(string.IsNullOrEmpty(StoredDelimiter))
              Delimiter = FDefDelim;
            else
              Delimiter = StoredDelimiter;
            
            if(!Borland.Vcl.Units.Dialogs.InputQuery(siLangRT1.GetTextOrDefault("STR_43"), siLangRT1.GetTextOrDefault("STR_44"), ref Delimiter))
              return;
            
            // Choosing a delimiter that differs from the one already in the file needs a second
            // confirmation.
            if(!string.IsNullOrEmpty(StoredDelimiter) && !StrEquals(StoredDelimiter, Delimiter))
            {
              string Message = siLangRT1.GetTextOrDefault("STR_45") + "\r\n" + siLangRT1.GetTextOrDefault("STR_46") + "\r\n" + siLangRT1.GetTextOrDefault("STR_47");
              if(Borland.Vcl.Units.Dialogs.MessageDlg(Borland.Vcl.Units.SysUtils.Format(Message, new object[] {StoredDelimiter}), Borland.Vcl.TMsgDlgType.mtWarning, 
              YesNoButtons, 0) != MrYes)
                return;
            }
            // UpdateProperty runs for the current property and view before FComp is written.
            UpdateProperty(FCurrentProperty, tvExtended.Visible);
            Borland.Vcl.TComponentHelper.InsertComponent(FCompOwner, FComp);
            try
            {
              // The same full-mode test as in loading chooses between saving everything, the
              // current property or the extended translations.
              if(((Flags & TShowFlags.sfFull) != 0) && TreeView.Selected != null && TreeView.Selected.StateIndex == -1 && !tvExtended.Visible)
                FComp.SaveAllToFile(sdSave.FileName, Delimiter);
              else if(!tvExtended.Visible)
                FComp.SaveToFile(FCurrentProperty, sdSave.FileName, Delimiter);
              else
                FComp.SaveExtendedToFile(sdSave.FileName, Delimiter);
            }
            finally
            {
              Borland.Vcl.TComponentHelper.RemoveComponent(FCompOwner, FComp);
            }
          }
          finally
          {
            // The outer finally frees DelimIni also when the user cancels and the method returns
            // early.
            DelimIni.Free();
          }
        }
        else
        {
          // The binary format always saves every property, whatever node is selected.
          UpdateProperty(FCurrentProperty, tvExtended.Visible);
          Borland.Vcl.TComponentHelper.InsertComponent(FCompOwner, FComp);
          try
          {
            FComp.SaveAllToBinaryFile(sdSave.FileName);
          }
          finally
          {
            Borland.Vcl.TComponentHelper.RemoveComponent(FCompOwner, FComp);
          }
        }
      }
    }
    public void sbAddClick(object Sender)
    {
      Borland.Vcl.TTreeNode TreeNode;
      Borland.Vcl.TStringGrid StrGrid;
      raltaLia.TsiExtendedItem siExtItem;
      if(acAddRow.Enabled)
      {
        if(!tvExtended.Visible)
        {
          Borland.Vcl.TStringGrid AddGrid = Grid1;
          // Redraw of the grid is suspended while the row is added and always resumed in the
          // finally block.
          Borland.Vcl.Units.Windows.LockWindowUpdate(AddGrid.Handle);
          try
          {
            // The filter is switched off while the row count grows and reapplied afterwards; cell
            // 0 holds a single space during that step, and then the whole row is emptied.
            if(FFilter != 0)
              ApplyFilter(0);
            
            AddGrid.RowCount = AddGrid.RowCount + 1;
            AddGrid.set_Cells(0, AddGrid.RowCount - 1, " ");
            if(FFilter != 0)
              ApplyFilter(FFilter);
            
            AddGrid.get_Rows(AddGrid.RowCount - 1).Text = Borland.Vcl.Units.SysUtils.EmptyStr;
            // FixedRows is set to 1 again after the row count change, and the new last row is
            // selected at column 0.
            AddGrid.FixedRows = 1;
            AddGrid.Row = AddGrid.RowCount - 1;
            AddGrid.Col = 0;
            // The appended row is not in sorted order, so the grid is marked as unsorted.
            FSortedColumn = -1;
          }
          finally
          {
            Borland.Vcl.Units.Windows.LockWindowUpdate(0);
          }
          AddGrid.Repaint();
        }
        else
        {
          StrGrid = Grid1;
          Borland.Vcl.Units.Windows.LockWindowUpdate(StrGrid.Handle);
          try
          {
            if(FFilter != 0)
              ApplyFilter(0);
            
            StrGrid.RowCount = StrGrid.RowCount + 1;
            StrGrid.set_Cells(0, StrGrid.RowCount - 1, " ");
            if(FFilter != 0)
              ApplyFilter(FFilter);
            
            StrGrid.get_Rows(StrGrid.RowCount - 1).Text = Borland.Vcl.Units.SysUtils.EmptyStr;
            StrGrid.FixedRows = 1;
            StrGrid.Col = 1;
            FSortedColumn = -1;
            // Builds the dotted path from the selected tree node up to the root: a node "Caption"
            // under "Button1" under "Form1" gives "Form1.Button1.Caption".
            string ItemName = "";
            TreeNode = tvExtended.Selected;
            if(TreeNode != null)
              do 
              {
                if(ItemName != "")
                  ItemName = "." + ItemName;
                
                ItemName = TreeNode.Text + ItemName;
                TreeNode = TreeNode.Parent;
              }
              while(!(TreeNode == null));
            StrGrid.set_Cells(0, StrGrid.RowCount - 1, ItemName);
            // A new extended item gets the path, the source property's type and a Values string of
            // the source value followed by one delimiter per language; with three languages that
            // is the value plus three delimiters.
            siExtItem = FComp.ExtendedTranslations.Add();
            siExtItem.Identifier = ItemName;
            siExtItem.PropertyType = FSourceLang.GetPropTypeByPath(siExtItem.Identifier);
            siExtItem.Values = FSourceLang.GetPropValueByPath(siExtItem.Identifier) + ((char)FSourceLang.LangDelim).ToString();
            // Only the active language column shows the source value.
            StrGrid.set_Cells(FSourceLang.ActiveLanguage, StrGrid.RowCount - 1, FSourceLang.GetPropValueByPath(siExtItem.Identifier));
            for(int LangIndex = 2, LangCount = FSourceLang.NumOfLanguages; LangIndex <= LangCount; LangIndex++)
              siExtItem.Values = siExtItem.Values + ((char)FSourceLang.LangDelim).ToString();
            // The type kind is stored as the row object; Grid1SelectCell reads it to choose the
            // in-place editor.
            StrGrid.set_Objects(0, StrGrid.RowCount - 1, siExtItem.PropertyType);
            // The node is removed from tvExtended once its property has a row.
            tvExtended.Selected.Free();
            if(!Grid1.Visible)
              BuildGrid(FCurrentProperty, true);
            else
            {
              Borland.Vcl.TStringGrid ColGrid = Grid1;
              // Column 0 is widened to fit the path plus 8 pixels, and is never narrowed.
              if(ColGrid.get_ColWidths(0) < ColGrid.Canvas.TextWidth(ItemName) + 8)
                ColGrid.set_ColWidths(0, ColGrid.Canvas.TextWidth(ItemName) + 8);
            }
            CallDummyOnSelectCell();
            CheckActions();
            WasChanged = true;
          }
          finally
          {
            Borland.Vcl.Units.Windows.LockWindowUpdate(0);
          }
          StrGrid.Repaint();
        }
      }
    }
  }
}
