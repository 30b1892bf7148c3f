/*
 * Hosts a grid editor for translated strings, one column per language after an ID column, with a
 * tree that picks which kind of property is listed. FormCreate swaps the designed Grid1 for a
 * THackGrid that takes over its event handlers and writable properties, and FormDestroy saves
 * settings and frees the unit-level helpers. TreeViewChange sets FCurrentProperty and rebuilds the
 * grid; drawing, double-click and edit handlers then branch on that value and on whether
 * tvExtended is visible. Edits set WasChanged, which FormCloseQuery checks before it asks whether
 * to keep the changes.
 */
namespace siTransEditor
{
	using System.Reflection;

	using Borland.Delphi;
	using Borland.Vcl;
	using Borland.Vcl.Units;
	using _WidthsTooltip.Units;
	using raltaLia;
	using raltaLia.Units;

	[TUnitName("siTransEditor")]
	public partial class TsiTransEditFrm : TForm
	{
		public global::Borland.Vcl.TMainMenu MainMenu;
		public global::Borland.Vcl.TMenuItem File1;
		public global::Borland.Vcl.TMenuItem miLoad;
		public global::Borland.Vcl.TMenuItem miSave;
		public global::Borland.Vcl.TMenuItem SeparatorBeforeClose;
		public global::Borland.Vcl.TMenuItem miClose;
		public global::Borland.Vcl.TMenuItem Edit1;
		public global::Borland.Vcl.TMenuItem miUndo;
		public global::Borland.Vcl.TMenuItem SeparatorAfterUndo;
		public global::Borland.Vcl.TMenuItem miCut;
		public global::Borland.Vcl.TMenuItem miCopy;
		public global::Borland.Vcl.TMenuItem miPaste;
		public global::Borland.Vcl.TMenuItem SeparatorAfterPaste;
		public global::Borland.Vcl.TMenuItem miFind;
		public global::Borland.Vcl.TMenuItem miLanguages;
		public global::Borland.Vcl.TMenuItem miFont;
		public global::Borland.Vcl.TMenuItem View1;
		public global::Borland.Vcl.TMenuItem Dictionary1;
		public global::Borland.Vcl.TMenuItem miDictMan;
		public global::Borland.Vcl.TMenuItem SeparatorAfterDictionaryManager;
		public global::Borland.Vcl.TMenuItem miDictAdd;
		public global::Borland.Vcl.TMenuItem miDictAddAll;
		public global::Borland.Vcl.TMenuItem miDictFind;
		public global::Borland.Vcl.TMenuItem miDictSuggest;
		public global::Borland.Vcl.TMenuItem miDictAuto;
		public global::Borland.Vcl.TMenuItem Help1;
		public global::Borland.Vcl.TOpenDialog odLoad;
		public global::Borland.Vcl.TSaveDialog sdSave;
		public global::Borland.Vcl.TStatusBar StatusBar;
		public global::Borland.Vcl.TPopupMenu popInplace;
		public global::Borland.Vcl.TMenuItem Clearfield1;
		public global::Borland.Vcl.TPopupMenu popGrid;
		public global::Borland.Vcl.TMenuItem pmiExclude;
		public global::Borland.Vcl.TMenuItem SeparatorAfterPopupExclude;
		public global::Borland.Vcl.TMenuItem pmiCut;
		public global::Borland.Vcl.TMenuItem pmiCopy;
		public global::Borland.Vcl.TMenuItem pmiPaste;
		public global::Borland.Vcl.TMenuItem pmiDelete;
		public global::Borland.Vcl.TMenuItem SeparatorAfterPopupDelete;
		public global::Borland.Vcl.TMenuItem miViewDisplay;
		public global::Borland.Vcl.TMenuItem miAllEntries;
		public global::Borland.Vcl.TMenuItem miPartially;
		public global::Borland.Vcl.TMenuItem miUntranslated;
		public global::Borland.Vcl.TMenuItem SeparatorBeforeViewSort;
		public global::Borland.Vcl.TMenuItem miViewSort;
		public global::Borland.Vcl.TMenuItem miDelete;
		public global::Borland.Vcl.TFindDialog fdOnGrid;
		public global::Borland.Vcl.TMenuItem SeparatorBeforeAddRow;
		public global::Borland.Vcl.TMenuItem miAddRow;
		public global::Borland.Vcl.TMenuItem miDelRow;
		public global::Borland.Vcl.TMenuItem miClear;
		public global::Borland.Vcl.TMenuItem Tools1;
		public global::Borland.Vcl.TMenuItem SeparatorInTools;
		public global::Borland.Vcl.TMenuItem miMultiline;
		public global::Borland.Vcl.TMenuItem pmiUndo;
		public global::Borland.Vcl.TMenuItem miExcludeBlanks;
		public global::Borland.Vcl.TMenuItem SeparatorBeforeHelpTopics;
		public global::Borland.Vcl.TMenuItem miHelpTopics;
		public global::Borland.Vcl.TMenuItem SeparatorBeforePropagate;
		public global::Borland.Vcl.TMenuItem Propagate1;
		public global::Borland.Vcl.TMenuItem miCheckFmtStr;
		public global::Borland.Vcl.TImageList ImageList1;
		public global::Borland.Vcl.TMenuItem SeparatorBeforeHighlightDuplicates;
		public global::Borland.Vcl.TMenuItem Highlightduplicates1;
		public global::Borland.Vcl.TMenuItem SeparatorBeforeSettings;
		public global::Borland.Vcl.TMenuItem Settings1;
		public global::Borland.Vcl.TMenuItem Autousedefaultfonts1;
		public global::Borland.Vcl.TMenuItem SeparatorBeforeStatistics;
		public global::Borland.Vcl.TMenuItem Statistics1;
		public global::Borland.Vcl.TMenuItem Allnotcompleted1;
		public global::Borland.Vcl.TPanel Panel1;
		public global::Borland.Vcl.TTabControl tabsTranslations;
		public global::Borland.Vcl.TMenuItem ShowSource1;
		public global::Borland.Vcl.TSplitter VSplitter;
		public global::Borland.Vcl.TTreeView TreeView;
		public global::Borland.Vcl.TPanel pnlBackground;
		public global::Borland.Vcl.TStringGrid Grid1;
		public global::Borland.Vcl.TTreeView tvExtended;
		public global::Borland.Vcl.TActionList ActionList1;
		public global::Borland.Vcl.TAction acExtendedFindByName;
		public global::Borland.Vcl.TAction acExtendedFindNext;
		public global::Borland.Vcl.TAction acExtendedAddByName;
		public global::Borland.Vcl.TPopupMenu popExtended;
		public global::Borland.Vcl.TMenuItem SeparatorAtTopOfExtendedPopup;
		public global::Borland.Vcl.TMenuItem FindbyName1;
		public global::Borland.Vcl.TMenuItem FindNext1;
		public global::Borland.Vcl.TMenuItem AddbyName1;
		public global::Borland.Vcl.TAction acStringsFindInSource;
		public global::Borland.Vcl.TAction acGeneralClear;
		public global::Borland.Vcl.TAction acAddRow;
		public global::Borland.Vcl.TAction acRemoveRow;
		public global::Borland.Vcl.TAction acEditCut;
		public global::Borland.Vcl.TAction acEditCopy;
		public global::Borland.Vcl.TAction acEditPaste;
		public global::Borland.Vcl.TAction acEditDelete;
		public global::Borland.Vcl.TAction acGeneralLoad;
		public global::Borland.Vcl.TAction acGeneralSave;
		public global::Borland.Vcl.TAction acGeneralFind;
		public global::Borland.Vcl.TAction acDictionaryShow;
		public global::Borland.Vcl.TAction acDictionaryAddRow;
		public global::Borland.Vcl.TAction acDictionaryAddAll;
		public global::Borland.Vcl.TAction acDictionaryFindTranslation;
		public global::Borland.Vcl.TAction acDictionarySuggest;
		public global::Borland.Vcl.TAction acDictionaryAutoTranslate;
		public global::Borland.Vcl.TToolBar ToolBar1;
		public global::Borland.Vcl.TToolButton ToolButton1;
		public global::Borland.Vcl.TToolButton ToolButton2;
		public global::Borland.Vcl.TToolButton ToolButton3;
		public global::Borland.Vcl.TToolButton ToolButton4;
		public global::Borland.Vcl.TToolButton ToolButton5;
		public global::Borland.Vcl.TToolButton ToolButton6;
		public global::Borland.Vcl.TToolButton ToolButton7;
		public global::Borland.Vcl.TToolButton ToolButton8;
		public global::Borland.Vcl.TToolButton ToolButton9;
		public global::Borland.Vcl.TToolButton ToolButton10;
		public global::Borland.Vcl.TToolButton ToolButton11;
		public global::Borland.Vcl.TToolButton ToolButton12;
		public global::Borland.Vcl.TToolButton ToolButton13;
		public global::Borland.Vcl.TToolButton ToolButton14;
		public global::Borland.Vcl.TToolButton ToolButton15;
		public global::Borland.Vcl.TToolButton ToolButton16;
		public global::Borland.Vcl.TToolButton ToolButton17;
		public global::Borland.Vcl.TToolButton ToolButton18;
		public global::Borland.Vcl.TToolButton ToolButton19;
		public global::Borland.Vcl.TToolButton ToolButton20;
		public global::Borland.Vcl.TMenuItem AddRow1;
		public global::Borland.Vcl.TToolButton ToolButton21;
		public global::Borland.Vcl.TToolButton ToolButton22;
		public global::Borland.Vcl.TToolButton ToolButton23;
		public global::Borland.Vcl.TToolButton ToolButton24;
		public global::Borland.Vcl.TPopupMenu pmDropDown;
		public global::Borland.Vcl.TMenuItem EditasColor1;
		public global::Borland.Vcl.TBitBtn btDropDown;
		public global::Borland.Vcl.TColorDialog ColorDialog1;
		public global::Borland.Vcl.TMenuItem CloseSaved1;
		public global::Borland.Vcl.TMenuItem SeparatorBeforeAbout;
		public global::Borland.Vcl.TMenuItem About1;
		public global::Borland.Vcl.TImageList ImageList2;
		internal System.ComponentModel.Component FCompOwner;
		internal string FDraggedFile;
		internal int FActiveRow;
		internal int FActiveCol;
		internal int FLastLeft;
		internal int FLastTop;
		internal string FDefDelim;
		internal int FFilter;
		/// <summary>
		/// Header column that gets the sort arrow in Grid1DrawCell; FormCreate sets -2, which
		/// matches no column, so no arrow is drawn.
		/// </summary>
		internal int FSortedColumn;
		/// <summary>
		/// Header column drawn as pressed; -1 from FormCreate matches no column.
		/// </summary>
		internal int FColIsDown;
		internal TStringList List1;
		/// <summary>
		/// Kind of strings being edited, taken from the selected tree node's StateIndex; drawing,
		/// double-click and edit handling all branch on it.
		/// </summary>
		internal TStringsType FCurrentProperty;
		internal TStringsType FLastProperty;
		/// <summary>
		/// Background for empty translation cells that are not in a duplicate-ID row.
		/// </summary>
		internal TColor FHighlightColor;
		/// <summary>
		/// Text of an ID cell (column 0) when editing of it starts; Grid1GetEditText sets it and
		/// clears FLastSetStr at the same moment.
		/// </summary>
		internal string FLastGetStr;
		internal string FLastSetStr;
		internal string FBaseLanguage;
		internal string FCompName;
		internal string FPropName;
		internal int FItemsCount;
		internal TChangeStrIDEvent FOnChangeStrID;
		internal bool FNotToAllStrID;
		internal bool FHighlightDuplicates;
		internal bool FAutoUseDefFonts;
		internal int FLastTopUp;
		internal int FLastRowUp;
		internal int FLastTopDown;
		internal int FLastRowDown;
		internal int FLastIDsWidth;
		internal string CompOwnerName;
		internal string StringIdToShow;
		internal string FSearchedExtended;
		internal string FAddedExtended;
		/// <summary>
		/// Set when a cell is changed, for example by the multiline editor in Grid1DblClick;
		/// FormCloseQuery prompts only while it is true.
		/// </summary>
		protected internal bool WasChanged;
		protected internal TShowFlags Flags;
		protected internal TList HideArr;
		protected internal int HideCounter;
		/// <summary>
		/// While true, Grid1DrawCell keeps the width tooltip open even though the grid's in-place
		/// editor is closed.
		/// </summary>
		protected internal bool MemoEditor;
		protected internal string SortPrefix;
		protected internal bool NeedExtended;
		/// <summary>
		/// Sets defaults, restores settings, and replaces Grid1 with a THackGrid that takes over
		/// the old grid's handlers and properties.
		/// </summary>
		public void FormCreate(object Sender)
		{
			FDraggedFile = SysUtils.EmptyStr;
			FSortedColumn = -2;
			FColIsDown = -1;
			FActiveRow = 1;
			FActiveCol = 1;
			// Lets the window accept files dropped from the shell; FormDestroy turns this off
			// again.
			ShellAPI.DragAcceptFiles(Handle, true);
			RestoreSettings();
			global::siTransEditor.Units.siTransEditor.MyList1 = new TStringList();
			FLastTopUp = -1;
			FLastRowUp = -1;
			FLastTopDown = -1;
			FLastRowDown = -1;
			VSplitter.AutoSnap = false;
			HideArr = new TList();
			MemoEditor = false;
			int i;
			TsiPropInfoList ppl;
			// The replacement grid is owned by the form and placed in the same parent, so it
			// appears where the designed grid was.
			THackGrid hg = new THackGrid(this);
			hg.Parent = Grid1.Parent;
			// First pass copies the method properties, i.e. the event handlers, so the new grid
			// fires the same code as the designed one.
			ppl = new TsiPropInfoList(Grid1, TypInfo.tkMethods);
			for (i = 0; i < ppl.Count; i++)
			{
				TypInfo.SetMethodProp(hg, ppl[i].Name, TypInfo.GetMethodProp(Grid1, ppl[i]));
			}
			ppl.Free();
			ppl = new TsiPropInfoList(Grid1, TypInfo.tkProperties);
			for (i = 0; i < ppl.Count; i++)
			{
				// Name is skipped because two components with one owner cannot share a name; it is
				// set only after the old grid is freed. Read-only properties cannot be assigned.
				if (!ppl[i].Name.Equals("Name") && (ppl[i] as PropertyInfo).CanWrite)
				{
					// Only these type kinds are copied; properties of any other kind keep the new
					// grid's defaults.
					switch (TPropInfoHelper.TypeKind(ppl[i]))
					{
						case TTypeKind.tkInteger:
						TypInfo.SetOrdProp(hg, ppl[i].Name, TypInfo.GetOrdProp(Grid1, ppl[i]));
						break;
						case TTypeKind.tkEnumeration:
						TypInfo.SetEnumProp(hg, ppl[i].Name, TypInfo.GetEnumProp(Grid1, ppl[i]));
						break;
						case TTypeKind.tkString:
						case TTypeKind.tkLString:
						TypInfo.SetStrProp(hg, ppl[i].Name, TypInfo.GetStrProp(Grid1, ppl[i]));
						break;
						case TTypeKind.tkWString:
						TypInfo.SetWideStrProp(hg, ppl[i].Name, TypInfo.GetWideStrProp(Grid1, ppl[i]));
						break;
						case TTypeKind.tkSet:
						TypInfo.SetSetProp(hg, ppl[i].Name, TypInfo.GetSetProp(Grid1, ppl[i], false));
						break;
						case TTypeKind.tkClass:
						TypInfo.SetObjectProp(hg, ppl[i].Name, TypInfo.GetObjectProp(Grid1, ppl[i], null));
						break;
					}
				}
			}
			ppl.Free();
			// The old grid is freed only after both passes, because every value above is read from
			// it.
			Grid1.Free();
			Grid1 = hg;
			Grid1.Name = "Grid1";
			StringIdToShow = SysUtils.EmptyStr;
			SortPrefix = "IDS_";
			NeedExtended = false;
			FSearchedExtended = SysUtils.EmptyStr;
			FAddedExtended = SysUtils.EmptyStr;
			// Row height follows the form's text height plus 4 pixels; a 13-pixel "H" gives rows
			// 17 pixels high.
			Grid1.DefaultRowHeight = Canvas.TextHeight("H") + 4;
		}
		/// <summary>
		/// Undoes FormCreate's setup, saves settings and history, frees the unit-level objects and
		/// can ask for navigation to a source string.
		/// </summary>
		public void FormDestroy(object Sender)
		{
			HideArr.Free();
			ShellAPI.DragAcceptFiles(Handle, false);
			SaveSettings();
			SaveHistory();
			if (global::siTransEditor.Units.siTransEditor.MyList1 != null)
			{
				global::siTransEditor.Units.siTransEditor.MyList1.Free();
			}
			if (global::siTransEditor.Units.siTransEditor.ExtComboBox != null)
			{
				// The shared combo box and button are set to null after freeing, so later code
				// that tests them for null does not reach freed objects.
				global::siTransEditor.Units.siTransEditor.ExtComboBox.Free(); global::siTransEditor.Units.siTransEditor.ExtComboBox = null;
			}
			if (global::siTransEditor.Units.siTransEditor.ExtButton != null)
			{
				global::siTransEditor.Units.siTransEditor.ExtButton.Free(); global::siTransEditor.Units.siTransEditor.ExtButton = null;
			}
			// Runs only when a navigation callback is assigned and a string ID was chosen for
			// showing.
			if (global::siTransEditor.Units.siTransEditor.NavigateToSource != null && !string.IsNullOrEmpty(StringIdToShow))
			{
				global::siTransEditor.Units.siTransEditor.NavigateToSource(StringIdToShow, true);
			}
		}
		/// <summary>
		/// Shows the grid for the chosen property kind, or a background message when the node
		/// carries no kind.
		/// </summary>
		public void TreeViewChange(object Sender, TTreeNode Node)
		{
			// A StateIndex of -1 marks a node with no property kind; any other value is cast to
			// TStringsType.
			if (Node.StateIndex != -1)
			{
				FCurrentProperty = (TStringsType)Node.StateIndex;
				base.Caption = SysUtils.Format(siLangRT1.GetTextOrDefault("STR_1"), new object[] { global::raltaLia.Units.raltaLia.IniNames[(int)FCurrentProperty] });
				BuildGrid(FCurrentProperty, false);
				// The status bar is refreshed here only when no filter is active.
				if (FFilter == 0)
				{
					UpdateStatusBar();
				}
				// Duplicate highlighting applies only to the stStrings view, so its menu item is
				// shown only there.
				Highlightduplicates1.Visible = FCurrentProperty == TStringsType.stStrings;
			}
			else
			{
				// No property kind: the grid is hidden, the background panel shows a message and
				// the second status panel is cleared.
				base.Caption = siLangRT1.GetTextOrDefault("STR_6");
				pnlBackground.Caption = siLangRT1.GetTextOrDefault("STR_7");
				Grid1.Visible = false;
				StatusBar.Panels.get_Items(1).Text = SysUtils.EmptyStr;
			}
			CheckActions();
		}
		/// <summary>
		/// Paints one cell: its colours, its font, the header's pressed and sort marks, the text
		/// and the focus frame.
		/// </summary>
		public void Grid1DrawCell(object Sender, int ACol, int ARow, TRect Rect, TGridDrawState State)
		{
			// The width tooltip stays open only while an in-place or memo editor is active.
			if (!Grid1.EditorMode && !MemoEditor)
			{
				global::_WidthsTooltip.Units._WidthsTooltip.HideWidthTooltip();
			}
			TCanvas cc = Grid1.Canvas;
			if ((State & (TGridDrawState.gdSelected | TGridDrawState.gdFocused)) != 0)
			{
				cc.Brush.Color = Graphics.clHighlight;
				cc.Font.Color = Graphics.clHighlightText;
			}
			else
			{
				// дополнительная раскраска неизмененных строк !!!!!!!!!!
				cc.Brush.Color = Graphics.clWindow;
				cc.Font.Color = Graphics.clWindowText;
				// Duplicate check: the row's ID is compared without regard to case with the ID in
				// every other data row, and one match is enough to tint the row.
				if (FCurrentProperty == TStringsType.stStrings && ARow > 0 && !string.IsNullOrEmpty(Grid1.get_Cells(0, ARow)) && HighlightDuplicates)
				{
					for (int i = 1; i <= Grid1.RowCount - 1; i++)
					{
						if (SysUtils.AnsiCompareText(Grid1.get_Cells(0, ARow), Grid1.get_Cells(0, i)) == 0 && i != ARow)
						{
							cc.Brush.Color = (TColor)0xF0F0FF;
							break;
						}
					}
				}
				// An empty cell gets FHighlightColor unless its row is tinted as a duplicate; a
				// duplicate tint needs a non-empty ID, so the second test only matters when the
				// row is not a duplicate. Example: rows 3 and 5 both hold "ids_a", so an empty
				// cell in row 3 keeps the duplicate tint.
				if (string.IsNullOrEmpty(Grid1.get_Cells(ACol, ARow)))
				{
					if ((int)cc.Brush.Color != 0xF0F0FF || string.IsNullOrEmpty(Grid1.get_Cells(0, ARow)))
					{
						cc.Brush.Color = FHighlightColor;
					}
				}
				else if ((int)cc.Brush.Color != 0xF0F0FF)
				{
					cc.Brush.Color = Graphics.clWindow;
				}
			}
			cc.Brush.Style = TBrushStyle.bsSolid;
			// Fixed cells are filled with the form colour, get a raised 3D frame and use the
			// form's font.
			if ((State & TGridDrawState.gdFixed) != 0)
			{
				cc.Brush.Color = Color;
				cc.FillRect(Rect);
				ExtCtrls.Frame3D(Grid1.Canvas, ref Rect, Graphics.clBtnHighlight, Graphics.clBtnShadow, 1);
				cc.Font.Name = base.Font.Name;
				cc.Font.Charset = base.Font.Charset;
			}
			else
			{
				// Font, FontCharSet settings
				if ((FCurrentProperty == TStringsType.stFonts || FCurrentProperty == TStringsType.stCharSets) && !tvExtended.Visible)
				{
					cc.Font.Name = base.Font.Name;
					cc.Font.Charset = base.Font.Charset;
					cc.FillRect(Rect);
				}
				else
				{
					string FontName = null;
					byte FontCharSet = 0;
					GetFontSettings(ACol, ARow, ref FontName, ref FontCharSet);
					cc.Font.Name = FontName;
					cc.Font.Charset = (TFontCharset)FontCharSet;
					cc.FillRect(Rect);
				}
			}
			if (ARow == 0)
			{
				// The pressed header is drawn inset: the rectangle grows by 1, gets an outline,
				// and its text moves 2 pixels right and down.
				if (ACol == FColIsDown)
				{
					Windows.InflateRect(ref Rect, 1, 1);
					cc.Pen.Color = Graphics.clBtnShadow;
					cc.Rectangle(Rect.Left, Rect.Top, Rect.Right, Rect.Bottom);
					Rect.Left += 2;
					Rect.Top += 2;
				}
				if (ACol == FSortedColumn)
				{
					// A positive SortOrder draws a triangle with its base at Top+9 and its point
					// at Top+3; otherwise the base is at Top+4 and the point lower, near Top+10.
					// Both sit about 6 to 17 pixels in from the right edge.
					if (global::siTransEditor.Units.siTransEditor.SortOrder > 0)
					{
						cc.MoveTo(Rect.Right - 6, Rect.Top + 9);
						cc.Pen.Color = Graphics.clBtnHighlight;
						cc.LineTo(Rect.Right - 17, Rect.Top + 9);
						cc.MoveTo(Rect.Right - 16, Rect.Top + 8);
						cc.Pen.Color = Graphics.clBtnShadow;
						cc.LineTo(Rect.Right - 11, Rect.Top + 3);
						cc.MoveTo(Rect.Right - 11, Rect.Top + 4);
						cc.Pen.Color = Graphics.clBtnHighlight;
						cc.LineTo(Rect.Right - 6, Rect.Top + 9);
					}
					else
					{
						cc.MoveTo(Rect.Right - 6, Rect.Top + 4);
						cc.Pen.Color = Graphics.clBtnShadow;
						cc.LineTo(Rect.Right - 17, Rect.Top + 4);
						cc.MoveTo(Rect.Right - 16, Rect.Top + 4);
						cc.LineTo(Rect.Right - 10, Rect.Top + 10);
						cc.MoveTo(Rect.Right - 10, Rect.Top + 9);
						cc.Pen.Color = Graphics.clBtnHighlight;
						cc.LineTo(Rect.Right - 5, Rect.Top + 4);
					}
				}
			}
			// Text is drawn 2 pixels right and 1 pixel down on a clear brush, so the cell colour
			// shows through; the rectangle is then put back for the focus frame.
			Types.OffsetRect(ref Rect, 2, 1);
			Rect.Right -= 2;
			cc.Brush.Style = TBrushStyle.bsClear;
			Windows.DrawText(cc.Handle, Grid1.get_Cells(ACol, ARow), -1, ref Rect, Windows.DT_LEFT);
			Rect.Right += 2;
			Types.OffsetRect(ref Rect, -2, -1);
			cc.Brush.Color = Graphics.clBlack;
			cc.Brush.Style = TBrushStyle.bsSolid;
			if ((State & TGridDrawState.gdSelected) != 0)
			{
				cc.DrawFocusRect(Rect);
			}
			cc.Brush.Color = Graphics.clWindow;
		}
		/// <summary>
		/// Opens the editor that suits the cell: the multiline editor, the font and charset combos,
		/// or the extended button for set-typed rows.
		/// </summary>
		public void Grid1DblClick(object Sender)
		{
			TStringGrid Grd = Grid1;
			if (FCurrentProperty == TStringsType.stMultiLines || IsExtendedTStrings())
			{
				// Row 0 holds the headers and column 0 the IDs, so neither opens the multiline
				// editor.
				if (Grd.Col != 0 && Grd.Row != 0)
				{
					string sText = Grd.get_Cells(Grd.Col, Grd.Row);
					string sNewText = sText;
					string fnt = null;
					byte cst = 0;
					GetFontSettings(Grd.Col, Grd.Row, ref fnt, ref cst);
					// The editor gets the cell text, the row's ID, comma text as the return format
					// and the cell's font; only on a true result is the cell rewritten, marked
					// changed and its row height adjusted.
					if (ShowMultilineEditor(sText, Grd.get_Cells(0, Grd.Row), TMemoReturnText.mrtCommaText, fnt, cst, ref sNewText))
					{
						Grd.set_Cells(Grd.Col, Grd.Row, sNewText);
						WasChanged = true;
						AdjustRowHeight(Grd.Row);
					}
					Grid1.SetFocus();
					// The cell-select call is made only when the grid itself raised the
					// double-click, not when another caller passed a different sender.
					if (object.Equals(Sender, Grid1))
					{
						CallDummyOnSelectCell();
					}
				}
			}
			else
			{
				// In the font and charset views, when the extended tree is hidden, the shared
				// combo panel is shown and focused if it can take focus.
				if ((FCurrentProperty == TStringsType.stFonts || FCurrentProperty == TStringsType.stCharSets) && (global::siTransEditor.Units.siTransEditor.pCombos != null) && !tvExtended.Visible)
				{
					global::siTransEditor.Units.siTransEditor.pCombos.Show();
					if (global::siTransEditor.Units.siTransEditor.pCombos.CanFocus())
					{
						global::siTransEditor.Units.siTransEditor.pCombos.SetFocus();
					}
				}
				else
				{
					// Column 0 objects hold the row's type kind, and tkUnknown stands in when none
					// is stored; only set-typed rows in the extended view click the extended
					// button.
					if ((tvExtended.Visible && (TTypeKind)(Grid1.get_Objects(0, Grid1.Row) ?? TTypeKind.tkUnknown) == TTypeKind.tkSet && global::siTransEditor.Units.siTransEditor.ExtButton != null))
					{
						global::siTransEditor.Units.siTransEditor.ExtButton.Click();
					}
				}
			}
		}
		/// <summary>
		/// When a cell is edited, sets the editor's font and shows a tooltip that holds the row's
		/// text in every language; for ID cells it records the text before editing.
		/// </summary>
		public void Grid1GetEditText(object Sender, int ACol, int ARow, ref string Value)
		{
			string ef = null;
			byte ecs = 0;
			CheckActions();
			if (ACol > 0)
			{
				if (ACol != 0 && ARow != 0)
				{
					// Font and charset cells get no tooltip and no font change.
					switch (FCurrentProperty)
					{
						case TStringsType.stFonts:
						case TStringsType.stCharSets:
						return;
					}
					if (tvExtended.Visible)
					{
						TTypeKind tk = (TTypeKind)(Grid1.get_Objects(0, ARow) ?? TTypeKind.tkUnknown);
						// Bit test against the tkStrings mask: a kind with value 5 checks bit 5
						// (value 32). Kinds of 32 and above count as not in the mask, and such
						// rows get no tooltip.
						if ((((byte)tk < 32 ? ((int)global::raltaLia.Units.raltaLia.tkStrings & 1 << (byte)tk) : 0) == 0))
						{
							return;
						}
					}
					// The grid font is set to the cell's font, so the in-place editor shows the
					// text in the right font.
					GetFontSettings(ACol, ARow, ref ef, ref ecs);
					Grid1.Font.Name = ef;
					Grid1.Font.Charset = (TFontCharset)ecs;
					// One entry per language column (1 to ColCount-1); the clamp keeps the array
					// size from going negative when there are no columns.
					int LangCount = Grid1.ColCount - 1;
					if (LangCount < 0)
					{
						LangCount = 0;
					}
					string[] Captions = new string[LangCount];
					string[] Texts = new string[LangCount];
					for (int i = 1; i <= Grid1.ColCount - 1; i++)
					{
						Captions[i - 1] = Grid1.get_Cells(i, 0);
						Texts[i - 1] = GetWideCells(i, ARow);
					}
					global::_WidthsTooltip.Units._WidthsTooltip.ShowWidthTooltip(Captions, Texts, Types.Rect(0, 0, 1, 1), siLangRT1.ActiveLanguage);
				}
			}
			if (ACol == 0)
			{
				FLastGetStr = Value;
				FLastSetStr = SysUtils.EmptyStr;
			}
		}
		/// <summary>
		/// Ends editing and, if anything changed, asks whether to keep the changes before the form
		/// may close.
		/// </summary>
		public void FormCloseQuery(object Sender, ref bool CanClose)
		{
			// The in-place editor is closed first, so the prompt follows only after it is gone.
			Grid1.EditorMode = false;
			global::_WidthsTooltip.Units._WidthsTooltip.HideWidthTooltip();
			if (WasChanged)
			{
				// Yes: in the strings view, closing is allowed only if CheckStringIDs passes, and
				// ModalResult becomes mrOk. No: closes with mrCancel. Cancel, or any other result,
				// keeps the form open.
				switch (siLangRT1.MessageDlg(siLangRT1.GetTextOrDefault("STR_14"), TMsgDlgType.mtWarning, Dialogs.mbYesNoCancel, 0, TMsgDlgBtn.mbOK, TMsgDlgBtn.mbCancel))
				{
					case TModalResult.mrYes:
					if (FCurrentProperty == TStringsType.stStrings)
					{
						CanClose = CheckStringIDs();
					}
					ModalResult = TModalResult.mrOk;
					break;
					case TModalResult.mrNo:
					ModalResult = TModalResult.mrCancel;
					break;
					default:
					CanClose = false;
					break;
				}
				// When closing goes ahead, focus moves to the language tabs if they are visible.
				if (CanClose)
				{
					if (tabsTranslations.Visible)
					{
						ActiveControl = tabsTranslations;
					}
				}
			}
		}
	}
}
