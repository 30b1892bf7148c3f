// New project file: the members of TsiTransEditFrm (and THideRec's class reference) that the other files use but
// none declares, written from their callers: the edited component and its working copy, the form's own language
// component, the exclusion dialog, and GetProperties, ShowMultilineEditor, SortColumn, EditExecute and
// CheckExcludedProps.
namespace siTransEditor
{
	using System;
	using System.ComponentModel;
	using Borland.Delphi;
	using Borland.Vcl;
	using Borland.Vcl.Units;
	using raltaLia;
	using EditorUnit = siTransEditor.Units.siTransEditor;

	public partial class TsiTransEditFrm
	{
		/// <summary>The working copy that the editor changes; SetProperties copies it back on OK.</summary>
		internal TsiCustomLang FComp;
		/// <summary>The component being edited.</summary>
		internal TsiCustomLang FSourceLang;
		/// <summary>The editor's own language component (in the view): the texts of its interface.</summary>
		public siLangRT.TsiLangRT siLangRT1;
		internal TExclActionForm ExclActionForm;

		/// <summary>
		/// The mirror of SetProperties: copies AComp into a working copy of the same class, restores the
		/// history of AComp's owner, fills the tree of list kinds (all of them for sfFull, the one asked for
		/// otherwise), shows the extended-translations tab as the flags say and selects the list to show,
		/// which builds the grid; then puts back the cell (the row ARow, when above 0) and the scroll position of
		/// the last visit.
		/// </summary>
		internal void GetProperties(TsiCustomLang AComp, int ARow)
		{
			FSourceLang = AComp;
			FCompOwner = TComponentHelper.get_Owner(AComp);
			FComp = (TsiCustomLang)TComponentHelper.CreateFromClass(TObjectHelper.ClassType(AComp), null);
			FComp.LangDelim = AComp.LangDelim;
			FComp.NumOfLanguages = AComp.NumOfLanguages;
			FComp.LangNames = AComp.LangNames;
			for (TStringsType T = TStringsType.stCaptions; T <= TStringsType.stListView_TreeView_Items; T++)
				if (FComp.GetPropListByType(T) != null && AComp.GetPropListByType(T) != null)
					FComp.GetPropListByType(T).Assign(AComp.GetPropListByType(T));
			FComp.DoNotTranslate.Assign(AComp.DoNotTranslate);
			FComp.SmartExcludeProps.Assign(AComp.SmartExcludeProps);
			FComp.ExcludedProperties.Assign(AComp.ExcludedProperties);
			FComp.ExtendedTranslations.Assign(AComp.ExtendedTranslations);

			Grid1.ColCount = FComp.NumOfLanguages + 1;
			RestoreHistory();
			// A row of 0 or less keeps the history's active row.
			if (ARow > 0) FActiveRow = ARow;

			TreeView.Items.Clear();
			TTreeNode Root = null, Last = null, Current = null, First = null;
			bool Full = (Flags & TShowFlags.sfFull) != 0;
			if (Full)
			{
				Root = TreeView.Items.AddChild(null, TComponentHelper.get_Name(AComp));
				Root.StateIndex = -1;
			}
			for (TStringsType T = TStringsType.stCaptions; T <= TStringsType.stListView_TreeView_Items; T++)
				if ((Full || T == FCurrentProperty) && FComp.GetPropListByType(T) != null)
				{
					TTreeNode Node = TreeView.Items.AddChild(Root, global::raltaLia.Units.raltaLia.IniNames[(int)T]);
					Node.StateIndex = (int)T;
					if (T == FLastProperty) Last = Node;
					if (T == FCurrentProperty) Current = Node;
					First = First ?? Node;
				}
			Root?.Expand(true);
			TTreeNode Show = (Full ? Last : null) ?? Current ?? First ?? Root;

			for (int I = 0; I < miViewDisplay.Count; I++)
				if (Convert.ToInt32(miViewDisplay.get_Items(I).Tag) == FFilter && miViewDisplay.get_Items(I).RadioItem)
					miViewDisplay.get_Items(I).Checked = true;

			tabsTranslations.Visible = NeedExtended || Full && (Flags & TShowFlags.sfHideExtended) == 0;
			if (tabsTranslations.Visible) BuildExtendedTree(FSourceLang);
			TreeView.Selected = Show;
			if (NeedExtended)
			{
				tabsTranslations.TabIndex = 1;
				TreeView.Visible = false;
				tvExtended.Visible = true;
				BuildGrid(FCurrentProperty, true);
				UpdateStatusBar();
				Caption = SysUtils.Format(siLangRT1.GetTextOrDefault("STR_1"), new object[] { siLangRT1.GetTextOrDefault("IDS_0") });
			}
			else
				tabsTranslations.TabIndex = 0;

			if (Grid1.Visible)
			{
				Grid1.TopRow = FLastTop;
				Grid1.LeftCol = FLastLeft;
				if (FActiveCol >= Grid1.FixedCols && FActiveCol < Grid1.ColCount) Grid1.Col = FActiveCol;
				if (FActiveRow >= Grid1.FixedRows && FActiveRow < Grid1.RowCount) Grid1.Row = FActiveRow;
			}
			CheckActions();
		}

		/// <summary>
		/// Edits a cell's text in a memo: the unit's memo form (frmInputMemo with InputMemo, the count label in
		/// TopPanel and OK/Cancel in InputPanel), in the cell's font and charset. The text is a comma list of
		/// lines or the plain text, as Mode says. True when the memo was changed and closed with OK; Result then
		/// holds the new text.
		/// </summary>
		internal bool ShowMultilineEditor(string Text, string ID, TMemoReturnText Mode, string FontName, byte Charset, ref string Result)
		{
			bool Changed = false;
			EditorUnit.frmInputMemo = new TForm(Forms.Application, 0, default(FormCreateOptions));
			try
			{
				TForm F = EditorUnit.frmInputMemo;
				F.Caption = ID;
				F.Tag = this;
				F.Position = TPosition.poScreenCenter;
				F.ClientWidth = 400;
				F.ClientHeight = 240;
				EditorUnit.TopPanel = new TPanel(F) { Parent = F, Align = TAlign.alTop, Height = 20, BevelOuter = TBevelCut.bvNone };
				EditorUnit.CountLabel = new TLabel(F) { Parent = EditorUnit.TopPanel, Left = 4, Top = 2 };
				EditorUnit.InputPanel = new TPanel(F) { Parent = F, Align = TAlign.alBottom, Height = 32, BevelOuter = TBevelCut.bvNone };
				EditorUnit.btOK = new TButton(F) { Parent = EditorUnit.InputPanel, Caption = siLangRT1.GetTextOrDefault("STR_38"), ModalResult = TModalResult.mrOk, Default = true, Left = 240, Top = 4, Width = 75, Height = 23 };
				EditorUnit.btCancel = new TButton(F) { Parent = EditorUnit.InputPanel, Caption = siLangRT1.GetTextOrDefault("STR_52"), ModalResult = TModalResult.mrCancel, Cancel = true, Left = 320, Top = 4, Width = 75, Height = 23 };
				EditorUnit.InputMemo = new TInputMemo(F) { Parent = F, Align = TAlign.alClient, WordWrap = false };
				EditorUnit.InputMemo.Font.Name = FontName;
				EditorUnit.InputMemo.Font.Charset = (TFontCharset)Charset;
				if (Mode == TMemoReturnText.mrtCommaText) EditorUnit.InputMemo.Lines.CommaText = Text;
				else EditorUnit.InputMemo.Text = Text;
				EditorUnit.InputMemo.OnChange = MemoChange;
				EditorUnit.InputMemo.OnKeyPress = MemoKeyPress;
				MemoChange(EditorUnit.InputMemo);
				EditorUnit.InputMemo.Tag = 0;
				F.ActiveControl = EditorUnit.InputMemo;
				MemoEditor = true;
				if (F.ShowModal() == TModalResult.mrOk && Convert.ToInt32(EditorUnit.InputMemo.Tag) == 1)
				{
					Result = Mode == TMemoReturnText.mrtCommaText ? EditorUnit.InputMemo.Lines.CommaText : EditorUnit.InputMemo.Text;
					Changed = true;
				}
			}
			finally
			{
				MemoEditor = false;
				EditorUnit.frmInputMemo.Free();
				EditorUnit.frmInputMemo = null;
				EditorUnit.InputMemo = null;
			}
			return Changed;
		}

		/// <summary>
		/// Sorts the rows by a column: Sender's Tag is the column plus one, or -1 for the IDs without their
		/// component prefix, or 0 for none. Sorting the sorted column again turns the order round. Hidden
		/// (filtered) rows are sorted with the others.
		/// </summary>
		internal void SortColumn(object Sender)
		{
			int Tag = Convert.ToInt32(((TComponent)Sender).Tag);
			if (Tag == 0) return;
			int Column = Tag > 0 ? Tag - 1 : -1;
			EditorUnit.SortOrder = Column == FSortedColumn ? -EditorUnit.SortOrder : 1;
			FSortedColumn = Column;
			Grid1.EditorMode = false;
			Windows.LockWindowUpdate(Grid1.Handle);
			try
			{
				if (FFilter != 0) ApplyFilter(0);
				if (Grid1.RowCount > Grid1.FixedRows + 1) QuickSort(Grid1.FixedRows, Grid1.RowCount - 1);
				AdjustRows();
				if (FFilter != 0) ApplyFilter(FFilter);
			}
			finally
			{
				Windows.LockWindowUpdate(0);
			}
			for (int I = 0; I < miViewSort.Count; I++)
				if (miViewSort.get_Items(I).OnClick == SortColumn)
					miViewSort.get_Items(I).Checked = Convert.ToInt32(miViewSort.get_Items(I).Tag) == Tag;
			Grid1.Repaint();
		}

		/// <summary>
		/// Cut, copy, paste or delete on the grid's selection, by the item or action that Sender is: copy puts
		/// the selected cells on the clipboard (tab-separated, a line per row), paste spreads the clipboard's
		/// text over the selection from its top-left cell, delete empties the selected cells, cut does both.
		/// </summary>
		internal void EditExecute(object Sender)
		{
			bool Cut = Sender == miCut || Sender == pmiCut || Sender == acEditCut;
			bool Copy = Cut || Sender == miCopy || Sender == pmiCopy || Sender == acEditCopy;
			bool Delete = Cut || Sender == miDelete || Sender == pmiDelete || Sender == acEditDelete;
			bool Paste = Sender == miPaste || Sender == pmiPaste || Sender == acEditPaste;
			if (Copy)
				EditorUnit.SetClipboardWideText(GetSelectionText(this));
			if (Delete)
			{
				TRect S = Grid1.Selection;
				for (int R = S.Top; R <= S.Bottom; R++)
				{
					for (int C = S.Left; C <= S.Right; C++)
						Grid1.set_Cells(C, R, SysUtils.EmptyStr);
					AdjustRowHeight(R);
				}
				WasChanged = true;
			}
			if (Paste && Clipbrd.Clipboard().HasFormat(1))
			{
				FillGridFromText(this, EditorUnit.ClipbrdHasUnicode() ? EditorUnit.GetClipboardWideText() : Clipbrd.Clipboard().AsText);
				WasChanged = true;
			}
			CheckActions();
		}

		/// <summary>
		/// Drops from the working copy what ExcludedProperties now excludes: the lines of the lists that name a
		/// property ("Comp.Prop" lines; collection lines also by their item's property) and the extended items
		/// of such a property.
		/// </summary>
		internal void CheckExcludedProps()
		{
			DelimiterSet Delims = new DelimiterSet();
			Delims.Delims = new byte[32];
			foreach (char C in new[] { '.', '[', ']', (char)FComp.LangDelim })
				Delims.Delims[C / 8] |= (byte)(1 << (C % 8));
			FilterExcludedLines(this, ref Delims, FComp.MultiLines, false);
			FilterExcludedLines(this, ref Delims, FComp.OtherStrings, false);
			FilterExcludedLines(this, ref Delims, FComp.Collections, true);
			for (int I = FComp.ExtendedTranslations.Count - 1; I >= 0; I--)
			{
				string Id = FComp.ExtendedTranslations[I].Identifier;
				int P = Id.IndexOf('.');
				if (P > 0 && IsPropertyIncluded(this, Id.Substring(0, P), GetPropertyName(Id)))
					FComp.ExtendedTranslations[I].Free();
			}
		}
	}

	public partial class THideRec
	{
		/// <summary>"class of THideRec".</summary>
		public class HideRecFactory : ClassReference
		{
			public HideRecFactory() : base(typeof(THideRec)) { }
		}
	}
}
