/*
 * Event handlers for the translation editor form, working on the string grid Grid1 in one of two
 * modes chosen by tabsTranslations: the main tree (TreeView) or the extended-translations tree
 * (tvExtended), with the visibility of tvExtended used throughout to tell which mode is active.
 * Most handlers that change data first call UpdateProperty to write pending grid edits back into
 * FComp, then change FComp's lists and rebuild the grid with BuildGrid. Any active filter
 * (FFilter, where 0 means none) is removed before rows are moved and reapplied afterwards, so row
 * indexes refer to the full grid. Grid repainting is suspended with LockWindowUpdate inside
 * try/finally, and WasChanged is set whenever the data is altered.
 */
using System;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using _langnames;
using _statistics;
using _deffonts;

namespace siTransEditor
{
	public partial class TsiTransEditFrm : TForm
	{
		#region sbDelClick
		public void sbDelClick(System.Object Sender)
		{
			// The whole handler does nothing while the remove-row action is disabled, so callers
			// such as sbClearClick depend on that action's state.
			if (this.acRemoveRow.Enabled)
			{
				int i;
				int j;
				TStringGrid wGrid;
				int k;
				int max_j;
				raltaLia.TsiExtendedItem wEx;
				TTreeNode wNode;
				int max_i;
				
				// Two paths follow: the main tree only shifts grid rows, while the extended tree
				// also frees the extended item and puts its property back under its parent node.
				if (!this.tvExtended.Visible)
				{
					wGrid = this.Grid1;
					
					if (wGrid.Row != 0)
					{
						// Confirmation text is formatted with the key from column 0 of the
						// selected row; row 0 is the header and is never deleted.
						if (Dialogs.MessageDlg(SysUtils.Format(siLangRT1.GetTextOrDefault("STR_48"), new System.Object[]{wGrid.get_Cells(0, wGrid.Row)}), TMsgDlgType.mtWarning, (TMsgDlgButtons) ((1 << (int) TMsgDlgBtn.mbYes) | (1 << (int) TMsgDlgBtn.mbNo)), 0) == TModalResult.mrYes)
						{
							Windows.LockWindowUpdate(wGrid.Handle);
							try
							{
								// The filter is dropped first so that Row and RowCount cover every
								// row while cells are shifted.
								if (this.FFilter != 0)
								{
									this.ApplyFilter(0);
								}

								// The grid always keeps at least one data row, so a lone data row
								// is blanked instead of removed.
								if (wGrid.Row == 1 && wGrid.RowCount == 2)
								{
									wGrid.get_Rows(1).Clear();
									this.WasChanged = true;
									return;
								}

								// Every later row moves up by one in every column. Example:
								// RowCount 5, deleting row 2 copies row 3 to 2 and row 4 to 3,
								// then clears row 4 and sets RowCount to 4.
								max_j = wGrid.ColCount - 1;
								for (j = 0; j <= max_j; j++)
								{
									k = wGrid.RowCount - 2;
									for (i = wGrid.Row; i <= k; i++)
									{
										wGrid.set_Cells(j, i, wGrid.get_Cells(j, i + 1));
									}
								} // Next j

								wGrid.get_Rows(wGrid.RowCount - 1).Clear();
								wGrid.RowCount = wGrid.RowCount - 1;
								this.AdjustRows();
								this.WasChanged = true;
								
								if (this.FFilter != 0)
								{
									this.ApplyFilter(this.FFilter);
								}
							}
							finally
							{
								Windows.LockWindowUpdate(0);
							}
							
						}
						
					}
					
				}
				else
				{
					wGrid = this.Grid1;
					
					if (wGrid.Row != 0)
					{
						// The prompt appears only when Sender is acRemoveRow, so other callers
						// such as sbClearClick delete without asking.
						if (Sender == this.acRemoveRow && Dialogs.MessageDlg(SysUtils.Format(siLangRT1.GetTextOrDefault("STR_48"), new System.Object[]{wGrid.get_Cells(0, wGrid.Row)}), TMsgDlgType.mtWarning, (TMsgDlgButtons) ((1 << (int) TMsgDlgBtn.mbYes) | (1 << (int) TMsgDlgBtn.mbNo)), 0) != TModalResult.mrYes)
						{
							return;
						}

						Windows.LockWindowUpdate(wGrid.Handle);
						try
						{
							if (this.FFilter != 0)
							{
								this.ApplyFilter(0);
							}
							
							// The extended item is located by the key in column 0 and freed before
							// the grid row is removed, because the row is the only place the key
							// is read from.
							wEx = this.FComp.ExtendedTranslations.Find(wGrid.get_Cells(0, wGrid.Row));

							
							if (wEx != null)
							{
								wEx.Free();
							}

							
							// The property name is re-added under its parent node and the children
							// re-sorted, so it can be chosen again in the tree.
							wNode = this.FindParentNode(wGrid.get_Cells(0, wGrid.Row), null);

							
							if (wNode != null)
							{
								this.tvExtended.Items.AddChild(wNode, this.GetPropertyName(wGrid.get_Cells(0, wGrid.Row)));
								wNode.AlphaSort(false);
							}

							// For the last remaining row, FComp is updated and the grid rebuilt
							// from it, in place of the row-shifting code below.
							if (wGrid.Row == 1 && wGrid.RowCount == 2)
							{
								wGrid.get_Rows(1).Clear();
								this.WasChanged = true;
								
								this.UpdateProperty(this.FCurrentProperty, true);
								this.BuildGrid(this.FCurrentProperty, true);
								return;
							}

							max_j = wGrid.ColCount - 1;
							for (j = 0; j <= max_j; j++)
							{
								max_i = wGrid.RowCount - 2;
								for (i = wGrid.Row; i <= max_i; i++)
								{
									wGrid.set_Cells(j, i, wGrid.get_Cells(j, i + 1));
								}
							} // Next j

							wGrid.get_Rows(wGrid.RowCount - 1).Clear();
							wGrid.RowCount = wGrid.RowCount - 1;
							this.AdjustRows();
							this.WasChanged = true;
							
							if (this.FFilter != 0)
							{
								this.ApplyFilter(this.FFilter);
							}
						}
						finally
						{
							Windows.LockWindowUpdate(0);
						}
						
					}
					
				}
				
			}
			
			return;
		}
		#endregion
		
		#region sbClearClick
		public void sbClearClick(System.Object Sender)
		{
			
			// Clearing always asks for confirmation once and removes any filter before any rows
			// are touched.
			if (Dialogs.MessageDlg(siLangRT1.GetTextOrDefault("STR_49"), TMsgDlgType.mtWarning, (TMsgDlgButtons) ((1 << (int) TMsgDlgBtn.mbYes) | (1 << (int) TMsgDlgBtn.mbNo)), 0) == TModalResult.mrYes)
			{
				this.WasChanged = true;
				this.ApplyFilter(0);
				
				if (this.tvExtended.Visible)
				{
					
					// In the extended tree, rows go one by one through sbDelClick so each extended
					// item is freed. The loop depends on sbDelClick blanking row 1 when it is the
					// last row, which leaves column 0 empty and ends the loop.
					while (!string.IsNullOrEmpty(this.Grid1.get_Cells(0, 1)))
					{
						this.Grid1.Row = 1;
						this.sbDelClick(Sender);
					}
				}
				else
				{
					// In the main tree, every data row is cleared and the grid is cut back to the
					// header plus one empty row.
					for (int i = 1; i <= this.Grid1.RowCount - 1; i++)
					{
						this.Grid1.get_Rows(i).Clear();
					}
					this.Grid1.RowCount = 2;
				}
				
				
				// FComp is updated from the now empty grid, and the grid rebuilt, for whichever
				// mode is active.
				this.UpdateProperty(this.FCurrentProperty, this.tvExtended.Visible);
				this.BuildGrid(this.FCurrentProperty, this.tvExtended.Visible);
				this.CallDummyOnSelectCell();
				this.CheckActions();
			}
			
			return;
		}
		#endregion
		
		#region sbDictManClick
		public void sbDictManClick(System.Object Sender)
		{
			return;
		}
		#endregion
		
		#region sbDictAddClick
		public void sbDictAddClick(System.Object Sender)
		{
			return;
		}
		#endregion
		
		#region sbDictAddAllClick
		public void sbDictAddAllClick(System.Object Sender)
		{
			return;
		}
		#endregion
		
		#region sbDictFindClick
		public void sbDictFindClick(System.Object Sender)
		{
			return;
		}
		#endregion
		
		#region sbDictSuggestClick
		public void sbDictSuggestClick(System.Object Sender)
		{
			return;
		}
		#endregion
		
		#region sbDictAutoClick
		public void sbDictAutoClick(System.Object Sender)
		{
			return;
		}
		#endregion
		
		#region TreeViewChanging
		/// <summary>
		/// Runs before the main tree selection moves: edits for the node being left are saved, and
		/// leaving can be refused.
		/// </summary>
		public void TreeViewChanging(System.Object Sender, TTreeNode Node, ref bool AllowChange)
		{
			raltaLia.TStringsType vPropType;
			
			// A node's StateIndex holds its TStringsType; a negative value marks a node with no
			// grid, and nothing is saved for it.
			if (this.TreeView.Selected != null && this.TreeView.Selected.StateIndex > - 1)
			{
				vPropType = (raltaLia.TStringsType) (byte) this.TreeView.Selected.StateIndex;
				
				if (vPropType == raltaLia.TStringsType.stStrings)
				{
					// Only string-table nodes are checked; CheckStringIDs returning false blocks
					// the change and skips the save.
					AllowChange = this.CheckStringIDs();
				}
				
				
				
				if (AllowChange)
				{
					this.UpdateProperty(vPropType, false);
				}
				
			}
			
			return;
		}
		#endregion
		
		#region Clearfield1Click
		/// <summary>
		/// The combo that opened popInplace is emptied and its change handler is called by hand, so
		/// the cleared value reaches the grid just as a user edit would.
		/// </summary>
		public void Clearfield1Click(System.Object Sender)
		{
			(this.popInplace.PopupComponent as Borland.Vcl.TComboBox).Text = SysUtils.EmptyStr;
			(this.popInplace.PopupComponent as Borland.Vcl.TComboBox).ItemIndex =  - 1;
			this.InplaceComboChange(this.popInplace.PopupComponent as Borland.Vcl.TComboBox);
			return;
		}
		#endregion
		
		#region pmiExcludeClick
		/// <summary>
		/// Exclude item from localization object
		/// </summary>
		public void pmiExcludeClick(System.Object Sender)
		{
			int hPropIndex;
			
			TExclActionResult wRes;
			
			// The exclusion dialog is created on first use and then reused.
			if (this.ExclActionForm == null)
			{
				this.ExclActionForm = new TExclActionForm(this);
			}
			
			// The index passed to the dialog depends only on whether the current kind is
			// stOtherStrings.
			if (this.FCurrentProperty == raltaLia.TStringsType.stOtherStrings)
			{
				hPropIndex = 2;
			}
			else
			{
				hPropIndex = 0;
			}
			
			Windows.LockWindowUpdate(this.Grid1.Handle);
			try
			{
				// Pending grid edits are saved before FComp's exclusion lists change and the grid
				// is rebuilt from them.
				this.UpdateProperty(this.FCurrentProperty, this.tvExtended.Visible);
				wRes = this.ExclActionForm.Dialog(this.FCompName, this.FPropName, hPropIndex);
				
				switch (wRes)
				{
					
					// In the main tree, each choice adds to a different FComp list: "Comp.Prop"
					// pairs, whole components, or property names. In the extended tree only the
					// matching Check call runs.
					case TExclActionResult.eaOnlyProperty:
						if (!this.tvExtended.Visible)
						{
							this.FComp.SmartExcludeProps.Add(this.FCompName + "." + this.FPropName);
						}
						
						this.CheckSmartExcludes(this.FCompName, this.FPropName);
						break;
					
					case TExclActionResult.eaNotTranslate:
						if (!this.tvExtended.Visible)
						{
							this.FComp.DoNotTranslate.Add(this.FCompName);
						}
						
						this.CheckDontTranslate(this.FCompName);
						break;
					
					case TExclActionResult.eaAll:
						if (!this.tvExtended.Visible)
						{
							this.FComp.ExcludedProperties.Add(this.FPropName);
						}
						
						this.CheckExcludedProps();
						break;
					
					
					// Any other result, such as a cancelled dialog, returns here; the finally
					// block still unlocks the grid.
					default:
						return;
						
						
				}

				
				// The extended tree is rebuilt so that excluded entries leave it too.
				if (this.tvExtended.Visible)
				{
					this.BuildExtendedTree(this.FSourceLang);
				}

				
				this.BuildGrid(this.FCurrentProperty, this.tvExtended.Visible);
				this.WasChanged = true;
				
				if (this.FFilter != 0)
				{
					this.ApplyFilter(this.FFilter);
				}
				
				this.CallDummyOnSelectCell();
			}
			finally
			{
				Windows.LockWindowUpdate(0);
			}
			
			return;
		}
		#endregion
		
		#region popGridPopup
		public void popGridPopup(System.Object Sender)
		{
			bool t;
			
			int hCols;
			
			int hRows;
			
			int temp_1;
			
			TPoint p;
			
			string s;
			
			byte bt;
			
			raltaLia.TStringsType wProp;
			
			hCols = 0;
			hRows = 0;
			// The cursor position is turned into grid cell coordinates; VCL's MouseToCell gives -1
			// for a point outside any cell.
			Windows.GetCursorPos(out p);
			p = this.Grid1.ScreenToClient(p);
			this.Grid1.MouseToCell(p.X, p.Y, ref hCols, ref hRows);
			
			// Clipboard items are enabled only over a non-fixed cell, and that cell becomes the
			// current one so they act on it.
			this.pmiCut.Enabled = (hRows > this.Grid1.FixedRows - 1 && hCols > this.Grid1.FixedCols - 1);
			
			
			this.pmiCopy.Enabled = this.pmiCut.Enabled;
			this.pmiPaste.Enabled = (this.pmiCut.Enabled && Clipbrd.Clipboard().HasFormat(1));
			this.pmiDelete.Enabled = this.pmiCut.Enabled;
			this.miUndo.Enabled = (this.Grid1.EditorMode && (this.Grid1 as THackGrid).InplaceEditor.Perform(198, 0, 0) != 0);
			
			if (this.pmiCut.Enabled)
			{
				this.Grid1.Row = hRows;
				this.Grid1.Col = hCols;
			}
			
			
			// Exclusion is set up only when the form is not shown at run time.
			if (((int)this.Flags & (int)(TShowFlags.sfRunTime)) == 0)
			{
				
				this.pmiExclude.Enabled = hRows > 0;
				
				if (this.tvExtended.Visible)
				{
					this.pmiExclude.Caption = siLangRT1.GetTextOrDefault("IDS_42");
				}
				else
				{
					this.pmiExclude.Caption = siLangRT1.GetTextOrDefault("IDS_43");
				}

				
				// FCompName and FPropName are set here and later read by pmiExcludeClick.
				if (hRows > 0)
				{
					s = this.Grid1.get_Cells(0, hRows);
					bt = (byte) this.FCurrentProperty;
					
					if (bt != (byte) raltaLia.TStringsType.stCollections)
					{
						// A key such as "Form1.Caption" splits at the first dot into component
						// "Form1" and property "Caption". Without a dot the whole key is the
						// component, and the property comes from the enum name minus its
						// two-letter prefix and plural "s", so "stHints" gives "Hint".
						temp_1 = Borland.Delphi.Units.System.Pos(".", s);
						
						if (temp_1 > 0)
						{
							this.FCompName = s.Substring(1 - 1, temp_1 - 1);
							this.FPropName = s.Substring(temp_1, s.Length - temp_1);
						}
						else
						{
							this.FCompName = s;
							s = TypInfo.GetEnumName(typeof(raltaLia.TStringsType), (byte)this.FCurrentProperty);
							this.FPropName = s.Substring(3 - 1, s.Length - 3);
						}
						
					}
					else
					{
						
						// Collection keys are split differently: text before the first dot is the
						// component, and the property runs up to the first "[". Example:
						// "Grid.Columns[0].Title" gives component "Grid" and, after removing
						// "Grid.", property "Columns".
						temp_1 = Borland.Delphi.Units.System.Pos(".", s);
						this.FCompName = s.Substring(1 - 1, temp_1 - 1);
						s = s.Remove(1 - 1, temp_1);
						temp_1 = Borland.Delphi.Units.System.Pos("[", s);
						this.FPropName = s.Substring(1 - 1, temp_1 - 1);
					}

					
					wProp = this.FCurrentProperty;
					// Excluding is allowed only for a non-blank component and for the kinds that hold
					// component properties: not dialog captions, strings, locales or list items.
					t = !string.IsNullOrEmpty(SysUtils.Trim(this.FCompName)) && !string.IsNullOrEmpty(SysUtils.Trim(this.FCompName)) && !((byte) wProp >= 5 && (byte) wProp < 7 || wProp == raltaLia.TStringsType.stLocales || wProp == raltaLia.TStringsType.stListView_TreeView_Items);
					this.pmiExclude.Enabled = t;
				}
				
			}
			
			return;
		}
		#endregion
		
		#region miExcludeBlanksClick
		public void miExcludeBlanksClick(System.Object Sender)
		{
			int i;
			int j;
			TStringGrid wGrid;
			int m;
			bool t;
			string s;
			string s2;
			int k;
			
			if (!this.tvExtended.Visible)
			{
				if (Dialogs.MessageDlg(siLangRT1.GetTextOrDefault("STR_56"), TMsgDlgType.mtWarning, (TMsgDlgButtons) ((1 << (int) TMsgDlgBtn.mbYes) | (1 << (int) TMsgDlgBtn.mbNo)), 0) == TModalResult.mrYes)
				{
					wGrid = this.Grid1;
					
					Windows.LockWindowUpdate(wGrid.Handle);
					try
					{
						this.UpdateProperty(this.FCurrentProperty, this.tvExtended.Visible);

						
						// A row is blank when every translation column (1 onward) is empty after
						// trimming; column 0 holds the key and is not checked.
						for (i = wGrid.RowCount - 1; i >= 1; i--)
						{
							t = true;
							
							for (j = 1; j <= wGrid.ColCount - 1; j++)
							{
								if (!string.IsNullOrEmpty(SysUtils.Trim(wGrid.get_Cells(j, i))))
								{
									t = false;
									break;
								}
								
							}
							
							
							if (t)
							{
								switch (this.FCurrentProperty)
								{
									
									// For stOtherStrings the key is already "Comp.Prop" and is
									// stored as is; it is split at the first dot for
									// CheckSmartExcludes, so "Form1.Hint" gives "Form1" and
									// "Hint".
									case raltaLia.TStringsType.stOtherStrings:
										this.FComp.SmartExcludeProps.Add(wGrid.get_Cells(0, i));
										k = SysUtils.AnsiPos(".", wGrid.get_Cells(0, i));
										
										if (k > 0)
										{
											s = wGrid.get_Cells(0, i).Substring(1 - 1, k - 1);
											s2 = wGrid.get_Cells(0, i).Substring(k);
											this.CheckSmartExcludes(s, s2);
										}
										
										break;
									
									
									default:
										// For other kinds, the IniNames entry for the current kind
										// loses its last character and is joined to the key.
										// Example: an entry of length 5 keeps its first 4
										// characters.
										s2 = raltaLia.Units.raltaLia.IniNames[(byte)this.FCurrentProperty];
										m = s2.Length - 1;
										s2 = s2.PadRight(m).Substring(0, m);
										this.FComp.SmartExcludeProps.Add(wGrid.get_Cells(0, i) + "." + s2);
										this.CheckSmartExcludes(wGrid.get_Cells(0, i), s2);
										break;
									
									
								}

								this.WasChanged = true;
							}
							
						} // Next i

						
						// The grid is rebuilt from FComp once, after all exclusions are recorded,
						// and the filter is reapplied.
						this.BuildGrid(this.FCurrentProperty, false);
						
						if (this.FFilter != 0)
						{
							this.ApplyFilter(this.FFilter);
						}
					}
					finally
					{
						Windows.LockWindowUpdate(0);
					}
					
				}
				
			}
			
			return;
		}
		#endregion
		
		#region ApplyFilterExecute
		public void ApplyFilterExecute(System.Object Sender)
		{
			int wFilter;
			
			// The menu item's Tag is the filter number; choosing the active filter again does
			// nothing.
			wFilter = Convert.ToInt32((Sender as Borland.Vcl.TMenuItem).Tag);

			
			if (wFilter != this.FFilter)
			{
				try
				{
					Windows.LockWindowUpdate(this.Grid1.Handle);
					
					// The old filter is removed before the new one is applied, since ApplyFilter
					// with a non-zero value works on the unfiltered grid.
					if (this.FFilter != 0)
					{
						this.ApplyFilter(0);
					}
					
					this.FFilter = wFilter;
					this.ApplyFilter(this.FFilter);
					(Sender as Borland.Vcl.TMenuItem).Checked = true;
				}
				finally
				{
					Windows.LockWindowUpdate(0);
				}
				
			}
			
			return;
		}
		#endregion
		
		#region UndoExecute
		public void UndoExecute(System.Object Sender)
		{
			
			// Undo goes to the grid's in-place editor, and only while a cell is being edited.
			if (this.Grid1.EditorMode)
			{
				(this.Grid1 as THackGrid).InplaceEditor.Perform(772, 0, 0);
			}

			
			return;
		}
		#endregion
		
		#region miFindClick
		/// <summary>
		/// Show Find dialog
		/// </summary>
		public void miFindClick(System.Object Sender)
		{
			this.fdOnGrid.Execute();
			return;
		}
		#endregion
		
		#region fdOnGridFind
		/// <summary>
		/// Find text
		/// </summary>
		public void fdOnGridFind(System.Object Sender)
		{
			TFindDialog wFindDialog;
			
			wFindDialog = this.fdOnGrid;
			// The Down and Match Case bits of the dialog's option set become the direction and
			// case arguments of DoFind.
			this.DoFind(wFindDialog.FindText, ((int) wFindDialog.Options & (1 << (int) TFindOption.frDown)) != 0, ((int) wFindDialog.Options & (1 << (int) TFindOption.frMatchCase)) != 0);
			return;
		}
		#endregion
		
		#region miFontClick
		public void miFontClick(System.Object Sender)
		{
			// The grid is repainted only if the default-fonts dialog was confirmed, so the new
			// fonts show.
			if (_deffonts.Units._deffonts.DefFontsDlg(_deffonts.Units._deffonts.DefFontsList) == TModalResult.mrOk)
			{
				this.Grid1.Repaint();
			}

			
			return;
		}
		#endregion
		
		#region miLanguagesClick
		public void miLanguagesClick(System.Object Sender)
		{
			int i;
			
			TStringList wList;
			
			wList = new TStringList();
			
			try
			{
				// Row 0 holds the column headers: column 0 is the key header and the rest are
				// language names, so index 0 is dropped before the list goes to the dialog.
				wList.Assign(this.Grid1.get_Rows(0));
				wList.Delete(0);
				
				// Only a result of 1 writes the edited names back to the headers and then into
				// FComp.LangNames, again without the key column.
				if (_langnames.Units._langnames.ChangeLanguagesDlg(wList) == 1)
				{
					
					for (i = 0; i <= wList.Count - 1; i++)
					{
						this.Grid1.set_Cells(i + 1, 0, wList.get_Strings(i));
					} // Next i

					this.FComp.LangNames.Assign(this.Grid1.get_Rows(0));
					this.FComp.LangNames.Delete(0);
					this.Grid1.Repaint();
					this.WasChanged = true;
				}
				
			}
			finally
			{
				wList.Free();
			}
			
			return;
		}
		#endregion
		
		#region miMultilineClick
		public void miMultilineClick(System.Object Sender)
		{
			
			TStringGrid wGrid;
			
			string s;
			
			TMemoReturnText wTextType;
			
			string n = null;
			
			byte sty = 0;
			
			// Locale cells are edited as comma text; all other kinds use plain text.
			if (this.FCurrentProperty == raltaLia.TStringsType.stLocales)
			{
				wTextType = TMemoReturnText.mrtCommaText;
			}
			else
			{
				wTextType = TMemoReturnText.mrtText;
			}

			
			
			wGrid = this.Grid1;
			
			s = wGrid.get_Cells(wGrid.Col, wGrid.Row);

			
			// The font name and style for the current cell are read so the multiline editor shows
			// the text the same way.
			this.GetFontSettings(wGrid.Col, wGrid.Row, ref n, ref sty);
			
			// The cell text is passed in and also receives the edited result; the cell and row
			// height change only when the editor reports acceptance.
			if (this.ShowMultilineEditor(s, wGrid.get_Cells(0, wGrid.Row), wTextType, n, sty, ref s))
			{
				wGrid.set_Cells(wGrid.Col, wGrid.Row, s);
				this.WasChanged = true;
				this.AdjustRowHeight(wGrid.Row);
			}

			return;
		}
		#endregion
		
		#region miCloseClick
		/// <summary>
		/// Close dialog
		/// </summary>
		public void miCloseClick(System.Object Sender)
		{
			this.Close();
			return;
		}
		#endregion
		
		#region miHelpTopicsClick
		/// <summary>
		/// Show help window
		/// </summary>
		public void miHelpTopicsClick(System.Object Sender)
		{
			
			// At design time help goes through DisplayHelpTopic with the form's handle; otherwise
			// through the application's help system.
			if (((int)this.Flags & (int)(TShowFlags.sfDesignTime)) != 0)
			{
				raltaLia.Units.raltaLia.DisplayHelpTopic(this.Handle, this.HelpContext);
			}
			else
			{
				Forms.Application.HelpContext(this.HelpContext);
			}
			
			return;
		}
		#endregion
		
		#region VSplitterMoved
		public void VSplitterMoved(System.Object Sender)
		{
			// After the splitter moves, the in-place combos are laid out again: the shared pCombos
			// when it exists, else, in the extended tree, the grid's first owned component if it
			// is a combo box.
			if (siTransEditor.Units.siTransEditor.pCombos != null)
			{
				this.SetupCombos(siTransEditor.Units.siTransEditor.pCombos);
			}
			else if (this.tvExtended.Visible && TComponentHelper.get_ComponentCount(this.Grid1) > 0 && TComponentHelper.get_Components(this.Grid1, 0) is Borland.Vcl.TComboBox)
			{
				this.SetupCombos(TComponentHelper.get_Components(this.Grid1, 0) as Borland.Vcl.TComboBox);
			}

			return;
		}
		#endregion
		
		#region TreeViewCollapsing
		public void TreeViewCollapsing(System.Object Sender, TTreeNode Node, ref bool AllowCollapse)
		{
			
			// Collapsing is always refused, so the main tree stays expanded.
			AllowCollapse = false;
			return;
		}
		#endregion
		
		#region popInplacePopup
		public void popInplacePopup(System.Object Sender)
		{
			
			// Propagate is offered only from the first data row, because Propagate1Click copies
			// row 1 downward.
			this.Propagate1.Enabled = this.Grid1.Row == 1;
			
		}
		#endregion
		
		#region Propagate1Click
		public void Propagate1Click(System.Object Sender)
		{
			int i;
			
			string s;
			
			// Only font and charset columns can be propagated; all other kinds fall through doing
			// nothing.
			switch (this.FCurrentProperty)
			{
				
				case raltaLia.TStringsType.stFonts:
				case raltaLia.TStringsType.stCharSets:
					if (this.FCurrentProperty == raltaLia.TStringsType.stFonts)
					{
						s = "Font Name";
					}
					else
					{
						s = "Charset";
					}
					
					if (Dialogs.MessageDlg(SysUtils.Format(siLangRT1.GetTextOrDefault("STR_57"), new System.Object[]{s}), TMsgDlgType.mtWarning, (TMsgDlgButtons) ((1 << (int) TMsgDlgBtn.mbYes) | (1 << (int) TMsgDlgBtn.mbNo)), 0) == TModalResult.mrYes)
					{
						
						// The current column's value in row 1 is copied into every later row.
						// Example: with RowCount 4, rows 2 and 3 receive row 1's value.
						for (i = 2; i <= this.Grid1.RowCount - 1; i++)
						{
							this.Grid1.set_Cells(this.Grid1.Col, i, this.Grid1.get_Cells(this.Grid1.Col, 1));
						} // Next i

						this.WasChanged = true;
					}
					
					break;
				
				
				default:
					break;
				
				
			}

			
			return;
		}
		#endregion
		
		#region miCheckFmtStrClick
		public void miCheckFmtStrClick(System.Object Sender)
		{
			
			int c;
			
			bool t;
			
			bool wError;

			TStringGrid wGrid;
			int i;
			string s1;
			string s2;
			wError = false;
			
			// Format checks run only for the string table; column 1 is the reference text that
			// each other language column must match.
			if (this.FCurrentProperty == raltaLia.TStringsType.stStrings)
			{
				wGrid = this.Grid1;
				
				try
				{
					Forms.Screen.Cursor = TCursor.crHourGlass;
					t = true;
					
					for (i = 1; i <= wGrid.RowCount - 1; i++)
					{
						s1 = wGrid.get_Cells(1, i);
						
						// t stays false once any column in the row fails, and is reset only after
						// the user chooses Ignore.
						for (c = 2; c <= wGrid.ColCount - 1; c++)
						{
							s2 = wGrid.get_Cells(c, i);
							t = t && raltaLia.Units.raltaLia.siMatchFmtStrings(s1, s2);
						} // Next c
						if (!t)
						{
							// Any answer but Ignore selects the bad row, scrolls it to the top and
							// stops checking; the finally block restores the cursor.
							if (siLangRT1.MessageDlg(SysUtils.Format(siLangRT1.GetTextOrDefault("STR_68") + "\r\n\r\n" + "\"%s\"" + "\r\n\r\n" + siLangRT1.GetTextOrDefault("STR_70"), new System.Object[]{wGrid.get_Cells(0, i), s1}), TMsgDlgType.mtWarning, (TMsgDlgButtons) ((1 << (int) TMsgDlgBtn.mbAbort) | (1 << (int) TMsgDlgBtn.mbIgnore)), 0, TMsgDlgBtn.mbOK, TMsgDlgBtn.mbCancel) != TModalResult.mrIgnore)
							{
								wGrid.Row = i;
								wGrid.TopRow = i;
								return;
							}
							else
							{
								t = true;
								wError = true;
							}
							
						}
						
					} // Next i

					
					// The closing message depends on whether any mismatch was ignored along the
					// way.
					if (wError)
					{
						siLangRT1.MessageDlg(siLangRT1.GetTextOrDefault("STR_71"), TMsgDlgType.mtWarning, (TMsgDlgButtons) (1 << (int) TMsgDlgBtn.mbOK), 0, TMsgDlgBtn.mbOK, TMsgDlgBtn.mbCancel);
					}
					else
					{
						siLangRT1.MessageDlg(siLangRT1.GetTextOrDefault("STR_72"), TMsgDlgType.mtInformation, (TMsgDlgButtons) (1 << (int) TMsgDlgBtn.mbOK), 0, TMsgDlgBtn.mbOK, TMsgDlgBtn.mbCancel);
					}
				}
				finally
				{
					Forms.Screen.Cursor = TCursor.crDefault;
				}
				
			}

			return;
		}
		#endregion
		
		#region Highlightduplicates1Click
		public void Highlightduplicates1Click(System.Object Sender)
		{
			
			// The menu check is toggled first, and the property is then set from it so both stay
			// in step.
			this.Highlightduplicates1.Checked = !this.Highlightduplicates1.Checked;
			this.HighlightDuplicates = this.Highlightduplicates1.Checked;
			return;
		}
		#endregion
		
		#region Autousedefaultfonts1Click
		public void Autousedefaultfonts1Click(System.Object Sender)
		{
			
			// As with highlighting duplicates, the menu item's check state drives the
			// AutoUseDefFonts setting.
			this.Autousedefaultfonts1.Checked = !this.Autousedefaultfonts1.Checked;
			this.AutoUseDefFonts = this.Autousedefaultfonts1.Checked;
			return;
		}
		#endregion
		
		#region Statistics1Click
		public void Statistics1Click(System.Object Sender)
		{
			// Grid edits are written back into FComp first, so that the statistics count them.
			this.UpdateProperty(this.FCurrentProperty, this.tvExtended.Visible);
			_statistics.Units._statistics.DisplayStatistics(this.FComp, this.CompOwnerName);
			return;
		}
		#endregion
		
		#region FormShow
		public void FormShow(System.Object Sender)
		{
			// Any exception while focusing the grid or firing the cell-select handler is
			// swallowed, so showing the form is never interrupted.
			try
			{
				if (this.Grid1.CanFocus())
				{
					this.Grid1.SetFocus();
				}
				
				this.CallDummyOnSelectCell();

			}
			catch (System.Exception)
			{
				return;
			}
			
			return;
		}
		#endregion
		
		#region TreeViewCustomDrawItem
		public void TreeViewCustomDrawItem(TCustomTreeView Sender, TTreeNode Node, TCustomDrawState State, ref bool DefaultDraw)
		{
			// The canvas font is reset for each item, since a bold style set for a top-level node
			// would otherwise carry over to the next one.
			Sender.Canvas.Font.Style = default(TFontStyles);
			
			if (Node != null && Node.Parent == null)
			{
				Sender.Canvas.Font.Style = (TFontStyles) (1 << (int) TFontStyle.fsBold);
			}

			return;
		}
		#endregion
		
		#region ShowSource1Click
		public void ShowSource1Click(System.Object Sender)
		{
			
			// Navigation is tried only when a NavigateToSource handler is assigned and the row's
			// key is not blank.
			if (siTransEditor.Units.siTransEditor.NavigateToSource != null)
			{
				
				this.StringIdToShow = SysUtils.Trim(this.Grid1.get_Cells(0, this.Grid1.Row));
				
				if (!string.IsNullOrEmpty(this.StringIdToShow))
				{
					
					// The form closes only when navigation succeeded; a failure shows an error and
					// keeps the editor open.
					if (!siTransEditor.Units.siTransEditor.NavigateToSource(this.StringIdToShow, false))
					{
						siLangRT1.MessageDlg(siLangRT1.GetTextOrDefault("IDS_45"), TMsgDlgType.mtError, (TMsgDlgButtons) (1 << (int) TMsgDlgBtn.mbOK), 0, TMsgDlgBtn.mbOK, TMsgDlgBtn.mbCancel);
					}
					else
					{
						this.Close();
					}
					
				}
				
			}
			
			return;
		}
		#endregion
		
		#region tabsTranslationsChange
		public void tabsTranslationsChange(System.Object Sender)
		{

			// Combos and any cell editor are closed before switching, so no edit is left open on a
			// grid about to be rebuilt.
			if (siTransEditor.Units.siTransEditor.pCombos != null)
			{
				siTransEditor.Units.siTransEditor.pCombos.Hide();

			}
			
			if (this.Grid1.EditorMode)
			{
				this.Grid1.EditorMode = false;
			}
			
			if (this.tabsTranslations.TabIndex == 0)
			{
				// Edits are saved for the mode being left: switching to tab 0 saves the extended
				// view (true), and the other branch saves the main view (false).
				this.UpdateProperty(this.FCurrentProperty, true);
				this.TreeView.Visible = true;
				this.tvExtended.Visible = false;
				this.TreeViewChange(this.TreeView, this.TreeView.Selected);
			}
			else
			{
				this.UpdateProperty(this.FCurrentProperty, false);
				this.tvExtended.Visible = true;
				this.TreeView.Visible = false;
				this.BuildGrid(this.FCurrentProperty, true);
				
				// The status bar is updated here only when no filter is active.
				if (this.FFilter == 0)
				{
					this.UpdateStatusBar();
				}
				
				
				this.Caption = SysUtils.Format(siLangRT1.GetTextOrDefault("STR_1"), new System.Object[]{siLangRT1.GetTextOrDefault("IDS_0")});
				this.CallDummyOnSelectCell();
			}
			
			
			this.CheckActions();

			return;
		}
		#endregion
		
		#region acGeneralLoadUpdate
		public void acGeneralLoadUpdate(System.Object Sender)
		{
			(Sender as Borland.Vcl.TAction).Enabled = (((int)this.Flags & (int)(TShowFlags.sfDisableLoad)) == 0);
			return;
		}
		#endregion
	}
}
