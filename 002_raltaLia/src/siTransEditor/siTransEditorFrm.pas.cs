/*
 * Provides the translation editor form's action handlers, settings persistence and grid helpers.
 * Update handlers enable and relabel commands from the form's flags and which view is visible, and
 * Execute handlers run find and add in the extended-translation tree and the closing step. Window
 * settings and per-owner history are kept in the registry, and history entries older than 30 days
 * are dropped. Font and charset lookups resolve a cell through row, owner and per-language
 * defaults. SetProperties copies the edited component back into a target component and then asks
 * it to reapply its language.
 */
namespace siTransEditor
{
	#pragma warning disable 1587
	/// ********************************************************************<summary>
	/// User interface for String Translation Editor.
	/// </summary>
	#pragma warning restore 1587



	using System.Linq;

	using System.ComponentModel;



	using System;

	using System.Runtime.InteropServices;

	using Borland.Delphi;

	using Borland.Vcl;

	using raltaLia;

	using _deffonts;

	using _WidthsTooltip;

	using siTransEditor;

	#region Unit siTransEditor.siTransEditorFrm

	/// ********************************************************************<summary>
	/// TsiTransEditFrm declaration
	/// </summary>
	public partial class TsiTransEditFrm : Borland.Vcl.TForm
	{
		#pragma warning disable 1591

		/// <summary>
		/// The Save action is enabled whenever sfDisableSave is not among Flags.
		/// </summary>
		public void acGeneralSaveUpdate(System.Object Sender)
		{
			(Sender as Borland.Vcl.TAction).Enabled = !((this.Flags & siTransEditor.TShowFlags.sfDisableSave) != 0);
		}

		/// <summary>
		/// The caption depends on whether the extended-translation tree is showing, so the same
		/// action reads differently for tree items and grid rows.
		/// </summary>
		public void acAddRowUpdate(System.Object Sender)
		{
			if (this.tvExtended.Visible)
			{
				(Sender as Borland.Vcl.TAction).Caption = this.siLangRT1.GetTextOrDefault("IDS_47");
			}
			else
			{
				(Sender as Borland.Vcl.TAction).Caption = this.siLangRT1.GetTextOrDefault("IDS_48");
			}
		}

		public void acRemoveRowUpdate(System.Object Sender)
		{
			if (this.tvExtended.Visible)
			{
				(Sender as Borland.Vcl.TAction).Caption = this.siLangRT1.GetTextOrDefault("IDS_49");
			}
			else
			{
				(Sender as Borland.Vcl.TAction).Caption = this.siLangRT1.GetTextOrDefault("IDS_50");
			}
		}

		/// <summary>
		/// Find Next needs both the tree view and an earlier search term, which the find-by-name
		/// dialog stores in FSearchedExtended.
		/// </summary>
		public void acExtendedFindNextUpdate(System.Object Sender)
		{
			Borland.Vcl.TAction ac;
			ac = (Sender as Borland.Vcl.TAction);
			ac.Enabled = this.tvExtended.Visible && !string.IsNullOrEmpty(this.FSearchedExtended);
		}

		public void acExtendedFindByNameExecute(System.Object Sender)
		{
			string tmpSearchStr;
			// InputQuery edits FSearchedExtended in place, so the previous term is kept here to
			// restore it if the user confirms an empty string.
			tmpSearchStr = this.FSearchedExtended;
			if (this.siLangRT1.InputQuery(this.siLangRT1.GetTextOrDefault("IDS_51"), this.siLangRT1.GetTextOrDefault("IDS_52"), ref this.FSearchedExtended, '\0'))
			{
				if (string.IsNullOrEmpty(this.FSearchedExtended))
				{
					this.FSearchedExtended = tmpSearchStr;
				}
				else
				{
					// With nothing selected, the first node is selected so the search has a
					// starting node.
					if ((this.tvExtended.Selected == null) && (this.tvExtended.Items.Count > 0))
					{
						this.tvExtended.Selected = this.tvExtended.Items[0];
						this.tvExtended.SetFocus();
					}

					this.FindExtendedByString(this.FSearchedExtended);
				}
			}
		}

		public void acExtendedFindNextExecute(System.Object Sender)
		{
			this.FindExtendedByString(this.FSearchedExtended);
		}

		public void acExtendedAddByNameExecute(System.Object Sender)
		{
			string tmpSearchStr;
			// Follows the same pattern as find-by-name: an empty confirmed input restores the
			// previous name, and otherwise the first node is selected when nothing is.
			tmpSearchStr = this.FAddedExtended;
			if (this.siLangRT1.InputQuery(this.siLangRT1.GetTextOrDefault("IDS_23"), this.siLangRT1.GetTextOrDefault("IDS_24"), ref this.FAddedExtended, '\0'))
			{
				if (string.IsNullOrEmpty(this.FAddedExtended))
				{
					this.FAddedExtended = tmpSearchStr;
				}
				else
				{
					if ((this.tvExtended.Selected == null) && (this.tvExtended.Items.Count > 0))
					{
						this.tvExtended.Selected = this.tvExtended.Items[0];
						this.tvExtended.SetFocus();
					}

					this.AddExtendedByString(this.FAddedExtended);
				}
			}
		}

		public void tvExtendedChange(System.Object Sender, Borland.Vcl.TTreeNode Node)
		{
			this.CheckActions();
		}

		public void tvExtendedDblClick(System.Object Sender)
		{
			// A double click on a tree node acts like the Add Row action.
			acAddRow.Execute();
		}

		public void acExtendedFindByNameUpdate(System.Object Sender)
		{
			(Sender as Borland.Vcl.TAction).Enabled = this.tvExtended.Visible;
		}

		public void btDropDownClick(System.Object Sender)
		{
			// Places the popup menu under the button's bottom-left corner, converting form client
			// coordinates to screen coordinates for Popup.
			Borland.Vcl.TPoint pp;
			pp.X = this.btDropDown.Left;
			pp.Y = this.btDropDown.Top + this.btDropDown.Height;
			pp = this.ClientToScreen(pp);
			this.pmDropDown.Popup(pp.X, pp.Y);
		}

		public void EditasColor1Click(System.Object Sender)
		{
			// The cell text is parsed as an integer color, so a non-numeric or empty cell starts
			// the dialog at 0, and the chosen color is stored back as decimal text.
			this.ColorDialog1.Color = (Borland.Vcl.TColor)Borland.Vcl.Units.SysUtils.StrToIntDef(this.Grid1.get_Cells(this.Grid1.Col, this.Grid1.Row), 0);
			if (this.ColorDialog1.Execute())
			{
				this.Grid1.set_Cells(this.Grid1.Col, this.Grid1.Row, Borland.Vcl.Units.SysUtils.IntToStr((int)this.ColorDialog1.Color));
				this.WasChanged = true;
			}
		}

		public void CloseSaved1Click(System.Object Sender)
		{
			// Turning off EditorMode ends any in-place edit, so typed text reaches the grid before
			// the change check.
			this.Grid1.EditorMode = false;
			_WidthsTooltip.Units._WidthsTooltip.HideWidthTooltip();
			if (!this.WasChanged)
			{
				// With no changes, an ordinary Close is used, which still goes through
				// OnCloseQuery.
				this.Close();
			}
			else
			{
				bool check;
				check = true;
				if (this.FCurrentProperty == raltaLia.TStringsType.stStrings)
				{
					// Only the stStrings property has its IDs checked, and a failed check keeps
					// the form open.
					check = this.CheckStringIDs();
				}

				if (check)
				{
					// OnCloseQuery is cleared so that the modal close with result 1 (mrOk) is not
					// questioned again.
					this.OnCloseQuery = null;
					this.ModalResult = (Borland.Vcl.TModalResult)1;
				}
			}
		}

		public void About1Click(System.Object Sender)
		{
			// The about box is an optional callback held at unit level and is skipped when
			// unassigned.
			if (siTransEditor.Units.siTransEditor.ShowAboutBox != null)
			{
				siTransEditor.Units.siTransEditor.ShowAboutBox.Invoke(Sender);
			}
		}

		public void FormResize(System.Object Sender)
		{
			this.CallDummyOnSelectCell();
		}

		public void acStringsFindInSourceUpdate(System.Object Sender)
		{
			Borland.Vcl.TAction ac;
			ac = (Sender as Borland.Vcl.TAction);
			// Finding in source needs string IDs, a visible tree and a non-empty ID in column 0 of
			// the current row.
			ac.Enabled = (this.FCurrentProperty == raltaLia.TStringsType.stStrings) && this.TreeView.Visible && !string.IsNullOrEmpty(this.Grid1.get_Cells(0, this.Grid1.Row));
		}

		#pragma warning restore 1591
	}

	#pragma warning disable 1591

	public partial class TsiTransEditFrm
	{
		private const uint HKeyClassesRoot = 0x80000000u;
		private const uint HKeyCurrentUser = 0x80000001u;
		private const uint DtCalcRect = 0x400;

		/// <summary>
		/// Builds a 256-byte length-prefixed buffer: byte 0 holds the length and the ANSI text
		/// follows it. A 7-byte name gives data[0]=7 and bytes 1 to 7, and any text longer than 255
		/// bytes is truncated to 255. Null becomes an empty name with length 0.
		/// </summary>
		private static byte[] LangNameData(string value)
		{
			byte[] data = new byte[256];
			byte[] text = Borland.Delphi.Ansi.Default.GetBytes(value ?? string.Empty);
			int length = System.Math.Min(text.Length, 255);
			data[0] = (byte)length;
			System.Array.Copy(text, 0, data, 1, length);
			return data;
		}

		internal void UpdateStatusBar()
		{
			// HideCounter appears to be offset by one, so values above 1 mean rows are hidden.
			// With FItemsCount 10 and HideCounter 4, the status bar shows 7 visible and 3 hidden.
			if (this.HideCounter > 1)
			{
				this.StatusBar.Panels.get_Items(1).Text = Borland.Vcl.Units.SysUtils.Format(this.siLangRT1.GetTextOrDefault("STR_19"), new System.Object [] { this.FItemsCount - this.HideCounter + 1, this.HideCounter - 1 });
			}
			else
			{
				this.StatusBar.Panels.get_Items(1).Text = Borland.Vcl.Units.SysUtils.Format(this.siLangRT1.GetTextOrDefault("STR_25"), new System.Object [] {this.FItemsCount});
			}
		}

		internal void SetProperties([System.Runtime.InteropServices.InAttribute()] raltaLia.TsiCustomLang AComp)
		{
			int i;
			#region local function StringsAssign

			// Copies one string list from the editor's component FComp into the target, and does
			// nothing if either side has no list of that type. Str is not used.
			void StringsAssign(string Str, raltaLia.TStringsType Type)
			{
				Borland.Vcl.TStrings L1;
				Borland.Vcl.TStrings L2;

				L1 = this.FComp.GetPropListByType(Type);
				L2 = AComp.GetPropListByType(Type);
				if ((L1 != null) && (L2 != null))
				{
					L2.Assign(L1);
				}
			}
			#endregion

			// Language names, count and delimiter are copied first so the target's lists line up
			// with the same languages.
			AComp.LangNames = this.FComp.LangNames;
			AComp.NumOfLanguages = this.FComp.NumOfLanguages;
			AComp.LangDelim = this.FComp.LangDelim;
			if ((this.Flags & siTransEditor.TShowFlags.sfDesignTime) != 0)
			{
				// assign lists which are modifed at designtime
				AComp.DoNotTranslate.Assign(this.FComp.DoNotTranslate);
				AComp.SmartExcludeProps.Assign(this.FComp.SmartExcludeProps);
				AComp.ExcludedProperties.Assign(this.FComp.ExcludedProperties);
			}

			// update current TStrings property
			this.UpdateProperty(this.FCurrentProperty, this.tvExtended.Visible);
			// UpdateProperty runs before any list is copied, so unsaved grid edits for the current
			// property reach FComp and are included.
			if ((this.Flags & siTransEditor.TShowFlags.sfFull) != 0)
			{
				// copy all TStrings
				for (i = (int)raltaLia.TStringsType.stCaptions; i <= (int)raltaLia.TStringsType.stListView_TreeView_Items; i++)
				{
					// Walks every TStringsType value from stCaptions to stListView_TreeView_Items,
					// so this range must stay contiguous in the enum.
					StringsAssign(string.Empty, (raltaLia.TStringsType)i);
				}

				// assign extended translations
				AComp.ExtendedTranslations.Assign(this.FComp.ExtendedTranslations);
			}
			else
			{
				if (!this.NeedExtended)
				{
					// assign only lists to current TStrings property
					StringsAssign(string.Empty, this.FCurrentProperty);
				}
				else
				{
					// assign only extended translations
					AComp.ExtendedTranslations.Assign(this.FComp.ExtendedTranslations);
				}
			}

			if ((this.Flags & siTransEditor.TShowFlags.sfRunTime) != 0)
			{
				// update collections in compiled program at runtime
				AComp.UpdateStrCollections();
			}

			// init component with new data
			AComp.ChangeLanguage();
		}

		/// <summary>
		/// Any exception stops restoring at that point and is swallowed, so values set before it
		/// stay and the rest keep their earlier values.
		/// </summary>
		internal void RestoreSettings()
		{
			TRegistry R;

			try
			{
				R = new TRegistry();
				try
				{
					R.RootKey = HKeyClassesRoot;
					// If the dictionary class is not registered, the dictionary commands are
					// disabled. They are hidden below in either case.
					if (!R.OpenKey("dicmngr.TsiLangDicMngr", false))
					{
						this.Dictionary1.Enabled = false;
						this.acDictionaryShow.Enabled = false;
						this.acDictionaryAddRow.Enabled = false;
						this.acDictionaryAddAll.Enabled = false;
						this.acDictionaryFindTranslation.Enabled = false;
						this.acDictionaryAutoTranslate.Enabled = false;
						this.acDictionarySuggest.Enabled = false;
					}
					else
					{
						R.CloseKey();
					}

					// always hide
					this.Dictionary1.Enabled = false;
					this.Dictionary1.Visible = false;
					this.acDictionaryShow.Visible = false;
					this.acDictionaryAddRow.Visible = false;
					this.acDictionaryAddAll.Visible = false;
					this.acDictionaryFindTranslation.Visible = false;
					this.acDictionaryAutoTranslate.Visible = false;
					this.acDictionarySuggest.Visible = false;
					R.RootKey = HKeyCurrentUser;
					// The key is opened with create set to true, so reads see an empty new key on
					// first run and every value falls back to its default.
					R.OpenKey("\\Software\\LanveVel\\TsiLang", true);
					if (R.ValueExists("Delimiter"))
					{
						this.FDefDelim = R.ReadString("Delimiter");
					}
					else
					{
						this.FDefDelim = "~!@#";
					}

					R.CloseKey();
					// Each value that is missing falls back to a fixed default: position 0,0, size
					// 640x480, normal window state, tree width 180, last ID width 180.
					R.OpenKey("\\Software\\LanveVel\\TsiLang\\EditorForm", true);
					if (R.ValueExists("HighlightColor"))
					{
						this.FHighlightColor = Borland.Vcl.Units.Graphics.StringToColor(R.ReadString("HighlightColor"));
					}
					else
					{
						this.FHighlightColor = unchecked((Borland.Vcl.TColor)(14745599));
					}

					if (R.ValueExists("BaseLanguage"))
					{
						this.BaseLanguage = R.ReadString("BaseLanguage");
					}

					if (R.ValueExists("Left"))
					{
						this.Left = R.ReadInteger("Left");
					}
					else
					{
						this.Left = 0;
					}

					if (R.ValueExists("Top"))
					{
						this.Top = R.ReadInteger("Top");
					}
					else
					{
						this.Top = 0;
					}

					if (R.ValueExists("Width"))
					{
						this.Width = R.ReadInteger("Width");
					}
					else
					{
						this.Width = 640;
					}

					if (R.ValueExists("Height"))
					{
						this.Height = R.ReadInteger("Height");
					}
					else
					{
						this.Height = 480;
					}

					if (R.ValueExists("WindowState"))
					{
						// The stored integer is cut to a byte before the cast to TWindowState.
						this.WindowState = (Borland.Vcl.TWindowState)(unchecked((byte)(R.ReadInteger("WindowState"))));
					}
					else
					{
						this.WindowState = Borland.Vcl.TWindowState.wsNormal;
					}

					if (R.ValueExists("TreeViewWidth"))
					{
						this.TreeView.Width = R.ReadInteger("TreeViewWidth");
					}
					else
					{
						this.TreeView.Width = 180;
					}

					// Both option flags default before reading, and their menu items are then
					// synced to the result.
					this.FHighlightDuplicates = true;
					if (R.ValueExists("HighlightDuplicates"))
					{
						this.FHighlightDuplicates = R.ReadBool("HighlightDuplicates");
					}

					this.Highlightduplicates1.Checked = this.HighlightDuplicates;
					this.FAutoUseDefFonts = false;
					if (R.ValueExists("AutoUseDefFonts"))
					{
						this.FAutoUseDefFonts = R.ReadBool("AutoUseDefFonts");
					}

					this.Autousedefaultfonts1.Checked = this.AutoUseDefFonts;
					if (R.ValueExists("LastIDsWidth"))
					{
						this.FLastIDsWidth = R.ReadInteger("LastIDsWidth");
					}
					else
					{
						this.FLastIDsWidth = 180;
					}

					R.CloseKey();
				}
				finally
				{
					R.Free();
				}
			}
			catch (System.Exception)
			{
			}
		}

		internal void SaveSettings()
		{
			TRegistry R;

			// Unlike RestoreSettings, a registry failure here is not caught and reaches the
			// caller.
			R = new TRegistry();
			try
			{
				// save global options
				R.RootKey = HKeyCurrentUser;
				R.OpenKey("\\Software\\LanveVel\\TsiLang", true);
				R.WriteString("Delimiter", this.FDefDelim);
				R.CloseKey();
				R.OpenKey("\\Software\\LanveVel\\TsiLang\\EditorForm", true);
				R.WriteString("HighlightColor", Borland.Vcl.Units.Graphics.ColorToString(this.FHighlightColor));
				R.WriteString("BaseLanguage", this.BaseLanguage);
				R.WriteInteger("WindowState", (int)this.WindowState);
				R.WriteInteger("LastIDsWidth", this.FLastIDsWidth);
				// Position and size are written only in the normal state, so a maximized or
				// minimized window keeps its last normal bounds.
				if (this.WindowState == Borland.Vcl.TWindowState.wsNormal)
				{
					R.WriteInteger("Left", this.Left);
					R.WriteInteger("Top", this.Top);
					R.WriteInteger("Width", this.Width);
					R.WriteInteger("Height", this.Height);
				}

				R.WriteInteger("TreeViewWidth", this.TreeView.Width);
				R.CloseKey();
			}
			finally
			{
				R.Free();
			}
		}

		internal void SaveHistory()
		{
			// History is stored under the owner's type name, so all owners of the same class share
			// one entry, and nothing is saved without an owner.
			if (this.FCompOwner != null)
			{
				System.String S;
				TRegIniFile History;
				TStringList SL;
				System.Int32 I;
				System.Int32 LastAccess;
				S = this.FCompOwner.GetType().Name;
				// Dates are stored as whole day numbers from Trunc(Now), so the age test below
				// compares days. A section last accessed 31 days ago is erased, and one accessed
				// 30 days ago is kept.
				LastAccess = (int)Borland.Delphi.TDateTime.op_Trunc(Borland.Vcl.Units.SysUtils.Now());
				History = new TRegIniFile("\\Software\\LanveVel\\TsiLang\\EditorForm\\History");
				try
				{
					// remove all components older than 30 days from history
					SL = new TStringList();
					try
					{
						// Section names are first read into a separate list, so erasing sections
						// does not disturb the loop.
						History.ReadSections(SL);
						for (I = 0; I <= SL.Count - 1; I++)
						{
							if ((LastAccess - History.ReadInteger(SL.get_Strings(I), "Accessed", 0)) > 30)
							{
								History.EraseSection(SL.get_Strings(I));
							}
						}
					}
					finally
					{
						SL.Free();
					}

					// write new active settings
					History.WriteInteger(S, "LastProperty", unchecked((sbyte)((byte)this.FCurrentProperty)));
					History.WriteInteger(S, "LastCol", this.Grid1.Col);
					History.WriteInteger(S, "LastRow", this.Grid1.Row);
					History.WriteInteger(S, "LastFilter", this.FFilter);
					History.WriteInteger(S, "LeftCol", this.Grid1.LeftCol);
					History.WriteInteger(S, "TopRow", this.Grid1.TopRow);
					// Column 0 is skipped, so only language column widths are saved, keyed as
					// ColumnWidth1, ColumnWidth2 and so on.
					for (I = 1; I <= this.Grid1.ColCount - 1; I++)
					{
						History.WriteInteger(S, "ColumnWidth" + Borland.Vcl.Units.SysUtils.IntToStr(I), this.Grid1.get_ColWidths(I));
					}
				}
				finally
				{
					History.Free();
				}
			}
		}

		internal void RestoreHistory()
		{
			if (this.FCompOwner != null)
			{
				System.String S;
				TRegIniFile History;
				S = this.FCompOwner.GetType().Name;
				History = new TRegIniFile("\\Software\\LanveVel\\TsiLang\\EditorForm\\History");
				try
				{
					// Stamping Accessed on every restore keeps active owners from being pruned by
					// SaveHistory.
					History.WriteInteger(S, "Accessed", (int)Borland.Delphi.TDateTime.op_Trunc(Borland.Vcl.Units.SysUtils.Now()));
					this.FLastProperty = (raltaLia.TStringsType)(unchecked((byte)(History.ReadInteger(S, "LastProperty", 0))));
					this.FActiveCol = History.ReadInteger(S, "LastCol", 1);
					this.FActiveRow = History.ReadInteger(S, "LastRow", 1);
					this.FFilter = History.ReadInteger(S, "LastFilter", 0);
					this.FLastLeft = History.ReadInteger(S, "LeftCol", 0);
					this.FLastTop = History.ReadInteger(S, "TopRow", 0);
					// Restored widths apply to the columns the grid has now, and any column
					// without a saved width gets 200.
					for (int I = 1; I <= this.Grid1.ColCount - 1; I++)
					{
						this.Grid1.set_ColWidths(I, History.ReadInteger(S, "ColumnWidth" + Borland.Vcl.Units.SysUtils.IntToStr(I), 200));
					}
				}
				finally
				{
					History.Free();
				}
			}
		}

		internal void InplaceComboChange(System.Object Sender)
		{
			Borland.Vcl.TComboBox C;
			C = (Sender as Borland.Vcl.TComboBox);
			// The target cell comes from the unit-level CellCol and CellRow, which must point at
			// the edited cell before the combo is shown.
			this.Grid1.set_Cells(siTransEditor.Units.siTransEditor.CellCol, siTransEditor.Units.siTransEditor.CellRow, C.Text);
			this.WasChanged = true;
		}

		internal void InplaceComboExit(System.Object Sender)
		{
			// The combo is not hidden while the form is being destroyed.
			if (((int)Borland.Vcl.TComponentHelper.get_ComponentState(this) & ComponentStateDestroying) == 0)
			{
				// do not hide while the form is being destroyed
				(Sender as Borland.Vcl.TWinControl).Visible = false;
			}
		}

		internal void InplaceComboKeyDown(System.Object Sender, ref System.UInt16 Key, Borland.Vcl.TShiftState Shift)
		{
			switch (Key)
			{
				// Tab hides the combo and gives focus back to the grid, so focus moves off the
				// in-place editor.
				case VkTab:
				{
					(Sender as Borland.Vcl.TControl).Visible = false;
					this.Grid1.SetFocus();
				}
				break;
			}
		}

		/// <summary>
		/// Sets a row's height to fit its tallest cell: each non-empty cell is measured with
		/// DrawText and DT_CALCRECT at its current width, and 5 pixels of padding are added. The
		/// default row height is the minimum. Rows outside the grid are ignored, and the height is
		/// written only when it differs.
		/// </summary>
		internal void AdjustRowHeight(int ARow)
		{
			Borland.Vcl.TStringGrid G;

			G = this.Grid1;
			if (ARow < G.RowCount)
			{
				int H;
				int C;
				Borland.Vcl.TRect R;
				H = G.DefaultRowHeight;
				for (C = 0; C <= G.ColCount - 1; C++)
				{
					if (!string.IsNullOrEmpty(G.get_Cells(C, ARow)))
					{
						R = G.CellRect(C, ARow);
						Borland.Vcl.Units.Windows.DrawText(G.Canvas.Handle, G.get_Cells(C, ARow), -1, ref R, DtCalcRect);
						if (H < R.Bottom - R.Top + 5)
						{
							H = R.Bottom - R.Top + 5;
						}
					}
				}

				if (G.get_RowHeights(ARow) != H)
				{
					G.set_RowHeights(ARow, H);
				}
			}
		}

		internal void AdjustRows()
		{
			// Row 0 is the header row and is skipped.
			for (System.Int32 i = this.Grid1.RowCount - 1; i >= 1; i--)
			{
				this.AdjustRowHeight(i);
			}
		}

		/// <summary>
		/// Resolves a cell's font and charset. For locales, both come from the language defaults
		/// for the column's header in row 0. Otherwise the part of the row ID before the first dot
		/// is the key, so "Button1.Caption" looks up "Button1". The lookup falls back to the owner
		/// type name at this column, then at column 1. The charset falls back to DEFAULT_CHARSET.
		/// </summary>
		internal void GetFontSettings(int ACol, int ARow, ref string FontName, ref byte ChSet)
		{
			int I;
			Borland.Vcl.TStringGrid G;
			System.String CharSet;
			G = this.Grid1;
			switch (this.FCurrentProperty)
			{
				case raltaLia.TStringsType.stLocales:
				{
					ChSet = (byte)(_deffonts.Units._deffonts.DefFontsList.GetLangCharset(new _deffonts.TLangName {Data = LangNameData(G.get_Cells(ACol, 0))}));
					FontName = _deffonts.Units._deffonts.DefFontsList.GetLangFontName(new _deffonts.TLangName {Data = LangNameData(G.get_Cells(ACol, 0))});
				}
				break;
				default:
				{
					if (Borland.Delphi.Units.System.Pos(".", G.get_Cells(0, ARow)) > 0)
					{
						CharSet = this.FComp.GetStringValue(this.FComp.CharSets, G.get_Cells(0, ARow).Substring(0, Borland.Delphi.Units.System.Pos(".", G.get_Cells(0, ARow)) - 1), ACol);
					}
					else
					{
						CharSet = this.FComp.GetStringValue(this.FComp.CharSets, G.get_Cells(0, ARow), ACol);
					}

					if (string.IsNullOrEmpty(CharSet))
					{
						CharSet = this.FComp.GetStringValue(this.FComp.CharSets, this.FCompOwner.GetType().Name, ACol);
					}

					if (string.IsNullOrEmpty(CharSet))
					{
						CharSet = this.FComp.GetStringValue(this.FComp.CharSets, this.FCompOwner.GetType().Name, 1);
					}

					if (string.IsNullOrEmpty(CharSet))
					{
						CharSet = "DEFAULT_CHARSET";
					}

					if (Borland.Delphi.Units.System.Pos(".", this.Grid1.get_Cells(0, ARow)) > 0)
					{
						FontName = this.FComp.GetStringValue(this.FComp.Fonts, G.get_Cells(0, ARow).Substring(0, Borland.Delphi.Units.System.Pos(".", G.get_Cells(0, ARow)) - 1), ACol);
					}
					else
					{
						FontName = this.FComp.GetStringValue(this.FComp.Fonts, G.get_Cells(0, ARow), ACol);
					}

					// Charset 1 is used when the name is not among the 19 known names.
					ChSet = 1;
					// for default
					for (I = 1; I <= 19; I++)
					{
						if (raltaLia.Units.raltaLia.CHARSETSTR[I - 1] == CharSet)
						{
							ChSet = raltaLia.Units.raltaLia.CHARSETVALS[I - 1];
							break;
						}
					}

					if (string.IsNullOrEmpty(FontName))
					{
						FontName = this.FComp.GetStringValue(this.FComp.Fonts, this.FCompOwner.GetType().Name, ACol);
					}

					if (string.IsNullOrEmpty(FontName))
					{
						FontName = this.FComp.GetStringValue(this.FComp.Fonts, this.FCompOwner.GetType().Name, 1);
					}

					// When no font name is found, both the font and the charset come from the
					// defaults for the column's language, replacing the charset found above.
					if (string.IsNullOrEmpty(FontName))
					{
						ChSet = (byte)(_deffonts.Units._deffonts.DefFontsList.GetLangCharset(new _deffonts.TLangName {Data = LangNameData(G.get_Cells(ACol, 0))}));
						FontName = _deffonts.Units._deffonts.DefFontsList.GetLangFontName(new _deffonts.TLangName {Data = LangNameData(G.get_Cells(ACol, 0))});
					}
				}
				break;
			}
		}

		/// <summary>
		/// Follows the same charset lookup as GetFontSettings but never falls back to language
		/// defaults. Any name that is missing or unknown gives 1.
		/// </summary>
		internal byte GetAppropriateCharset([System.Runtime.InteropServices.InAttribute()] int ACol, [System.Runtime.InteropServices.InAttribute()] int ARow)
		{
			byte Result;
			int I;
			Borland.Vcl.TStringGrid G;
			System.String CharSet;
			G = this.Grid1;
			switch (this.FCurrentProperty)
			{
				case raltaLia.TStringsType.stLocales:
				{
					Result = (byte)(_deffonts.Units._deffonts.DefFontsList.GetLangCharset(new _deffonts.TLangName {Data = LangNameData(G.get_Cells(ACol, 0))}));
				}
				break;
				default:
				{
					Result = 1;
					if (Borland.Delphi.Units.System.Pos(".", G.get_Cells(0, ARow)) > 0)
					{
						CharSet = this.FComp.GetStringValue(this.FComp.CharSets, G.get_Cells(0, ARow).Substring(0, Borland.Delphi.Units.System.Pos(".", G.get_Cells(0, ARow)) - 1), ACol);
					}
					else
					{
						CharSet = this.FComp.GetStringValue(this.FComp.CharSets, G.get_Cells(0, ARow), ACol);
					}

					if (string.IsNullOrEmpty(CharSet))
					{
						CharSet = this.FComp.GetStringValue(this.FComp.CharSets, this.FCompOwner.GetType().Name, ACol);
					}

					if (string.IsNullOrEmpty(CharSet))
					{
						CharSet = this.FComp.GetStringValue(this.FComp.CharSets, this.FCompOwner.GetType().Name, 1);
					}

					if (!string.IsNullOrEmpty(CharSet))
					{
						for (I = 1; I <= 19; I++)
						{
							if (raltaLia.Units.raltaLia.CHARSETSTR[I - 1] == CharSet)
							{
								Result = raltaLia.Units.raltaLia.CHARSETVALS[I - 1];
								break;
							}
						}
					}
				}
				break;
			}

			return Result;
		}

		internal void MemoChange(System.Object Sender)
		{
			// Each memo edit updates the line-count label and sets Tag to 1, which marks the memo
			// as modified.
			siTransEditor.Units.siTransEditor.CountLabel.Caption = Borland.Vcl.Units.SysUtils.Format(this.siLangRT1.GetTextOrDefault("STR_12"), new System.Object [] {siTransEditor.Units.siTransEditor.InputMemo.Lines.Count});
			siTransEditor.Units.siTransEditor.InputMemo.Tag = 1;
			// set modified
			_WidthsTooltip.Units._WidthsTooltip.UpdateLanguageWidthTooltip(this.Grid1.Col - 1, siTransEditor.Units.siTransEditor.InputMemo.Text);
		}

		internal void MemoKeyPress(System.Object Sender, ref char Key)
		{
			if (Key == '\u001B')
			{
				// Esc closes the memo dialog with ModalResult 2 (mrCancel).
				siTransEditor.Units.siTransEditor.frmInputMemo.ModalResult = (Borland.Vcl.TModalResult)2;
				// allow ESC to close memo
			}
		}

		/// <summary>
		/// Sorts grid rows L..R in place with a Hoare-style partition. The pivot is a row index
		/// rather than a copied value, so when an exchange moves the pivot row, P follows it. The
		/// left part is sorted by recursion and the right part by looping with L = I. For example,
		/// sorting rows 1 to 5 starts with P = 3.
		/// </summary>
		internal void QuickSort(int L, int R)
		{
			int I;
			int J;
			int P;

			do
			{
				I = L;
				J = R;
				P = (L + R) >> 1;
				do
				{
					while (this.CompareRows(I, P) < 0)
					{
						I++;
					}

					while (this.CompareRows(J, P) > 0)
					{
						J--;
					}

					if (I <= J)
					{
						this.ExchangeRows(I, J);
						if (P == I)
						{
							P = J;
						}
						else
						{
							if (P == J)
							{
								P = I;
							}
						}

						I++;
						J--;
					}
				}
				while (!(I > J));
				if (L < J)
				{
					this.QuickSort(L, J);
				}

				L = I;
			}
			while (!(I >= R));
		}
	}

	#pragma warning restore 1591

	#endregion
}
