/*
 * Supports a grid-based translation editor: it orders and swaps grid rows for sorting, searches
 * grid cells, places in-place combo boxes and buttons over the current cell, and saves two display
 * options to the registry. It also builds the extended-property tree from the language component's
 * owner and its named components, resolves dotted identifiers against that tree, and runs a modal
 * checklist dialog for editing set-typed values. CompareRows and ExchangeRows read and move only
 * the text in Grid1's cells. FSortedColumn, FCurrentProperty, SortPrefix and the unit-level
 * SortOrder, CellCol and CellRow decide how comparisons and in-place editors behave.
 */
using System;
using System.ComponentModel;
using Borland.Vcl;
using Borland.Vcl.Units;
using Borland.Delphi;
using raltaLia;
using DelphiSystem = Borland.Delphi.Units.System;
using EditorUnit = siTransEditor.Units.siTransEditor;

namespace siTransEditor
{
public partial class TsiTransEditFrm : TForm
{
 /// <summary>
 /// Returns a signed value whose sign is flipped by SortOrder to reverse the order. When no column
 /// is sorted (FSortedColumn is -1), column 0 is compared with everything up to and including its
 /// first dot removed, so "Form1.Button1.Caption" compares as "Button1.Caption". Text with no dot
 /// is kept whole, because IndexOf gives -1 and Substring starts at 0.
 /// </summary>
 internal int CompareRows( int Index1, int Index2 )
{
	int Result;
	int TranslatingColumn;

	if ( FSortedColumn == -1 )
	{
  TranslatingColumn = 0;
	}
	else
	{
  TranslatingColumn = FSortedColumn;
	}
	int idx1;
	int idx2;
	string S1 = Grid1.get_Cells(TranslatingColumn, Index1);
	S1 = Menus.StripHotkey( S1 );
	string S2 = Grid1.get_Cells(TranslatingColumn, Index2);
	S2 = Menus.StripHotkey( S2 );
	if ( FSortedColumn == -1 )
	{
  S1 = S1.Substring(S1.IndexOf(".") + 1, S1.Length - S1.IndexOf(".")-1);
  S2 = S2.Substring(S2.IndexOf(".") + 1, S2.Length - S2.IndexOf(".")-1);
 	}
	// On column 0 of a stStrings list, values that both begin with SortPrefix are compared by the
	// number after it. With a prefix "P", "P10" against "P9" gives 10 - 9 = 1, so P9 sorts first
	// where plain text order would put it after. A suffix that is not a number counts as 0.
	if ( FSortedColumn == 0 && FCurrentProperty == TStringsType.stStrings )
	{
  if ( (DelphiSystem.Pos(SortPrefix, S1) == 1) && 
   (DelphiSystem.Pos(SortPrefix, S2) == 1) )
  {
   S1 = S1.Substring(SortPrefix.Length, S1.Length-SortPrefix.Length);
   S2 = S2.Substring(SortPrefix.Length, S2.Length-SortPrefix.Length);
   idx1 = SysUtils.StrToIntDef( S1, 0 );
   idx2 = SysUtils.StrToIntDef( S2, 0 );
   Result = EditorUnit.SortOrder * (idx1 - idx2);
  }
  else
  {
   Result = EditorUnit.SortOrder * SysUtils.AnsiCompareText( S1, S2 );
  }
	}
	else
	{
  Result = EditorUnit.SortOrder * SysUtils.AnsiCompareText( S1, S2 );
	}
	return Result;

}
	
/// <summary>
/// Swaps the text of every column, fixed ones included. Anything stored in Objects is not moved by
/// this method.
/// </summary>
internal void ExchangeRows( int Index1, int Index2 )
{
	string TmpS;
	for(int C = 0; C <= Grid1.ColCount - 1; C++)
	{
  TmpS = Grid1.get_Cells(C, Index1);
  Grid1.set_Cells(C, Index1, Grid1.get_Cells(C, Index2));
  Grid1.set_Cells(C, Index2, TmpS);
	}

}

internal void SetBaseLanguage(string Value)
{
	FBaseLanguage = Value;
}

/// <summary>
/// Without match case, both the search text and each cell are uppercased, and hotkey ampersands are
/// stripped from the cell. Downward search first scans the rest of the current row, where a hit
/// only moves Col. It then scans the following rows from FixedCols, where a hit goes through
/// SelectCell. Upward search mirrors this and stops at row 1.
/// </summary>
internal void DoFind( string AText, bool ADown, bool AMatchCase )
{
	int FRow, FCol, R, C;
	string Txt, CellTxt;

	if ( AMatchCase )
	{
  Txt = AText;
	}
	else
	{
  Txt = SysUtils.AnsiUpperCase( AText );
	}
	//with Grid1 do
	{
  TStringGrid g = Grid1;
  if ( ADown )
  {
   // Already on the bottom-right cell, so there is nothing further to search.
   if ( g.Row == g.RowCount-1 &&
    g.Col == g.ColCount-1 )
   {
    Dialogs.MessageDlg( SysUtils.Format("Search string '%s' not found.", new object[] { AText }), 
     TMsgDlgType.mtInformation, 
     (TMsgDlgButtons)(1 << (int)TMsgDlgBtn.mbOK), 
     0);
    return;
   }
   if ( g.Col == g.ColCount-1 )
   {
    FRow = g.Row+1;
    FCol = g.FixedCols;
   }
   else
   {
    for( C = g.Col+1; C <= g.ColCount-1; C++ )
    {
     if ( AMatchCase )
     {
      CellTxt = g.get_Cells(C, g.Row);
     }
     else
     {
      CellTxt = SysUtils.AnsiUpperCase( g.get_Cells(C, g.Row) );
     }
     CellTxt = Menus.StripHotkey( CellTxt );
     if ( SysUtils.AnsiPos( Txt, CellTxt ) > 0 )
     {
      g.Col = C;
      return;
     }
    }
    FRow = g.Row+1;
    FCol = g.FixedCols;
   }

   for( R = FRow; R <= g.RowCount-1; R++ )
   {
    for( C = FCol; C <= g.ColCount-1; C++ )
    {
     if ( AMatchCase )
     {
      CellTxt = g.get_Cells(C, R);
     }
     else
     {
      CellTxt = SysUtils.AnsiUpperCase( g.get_Cells(C, R) );
     }
     CellTxt = Menus.StripHotkey( CellTxt );
     if ( SysUtils.AnsiPos( Txt, CellTxt ) > 0 )
     {
      SelectCell(this, C, R);
      return;
     }
    }
   }
  }
  else
  {
   // Going up, row 1, column 1 is treated as the first searchable cell.
   if ( g.Row == 1 && g.Col == 1 )
   {
    Dialogs.MessageDlg( SysUtils.Format("Search string '%s' not found.", new object[] { AText }), 
     TMsgDlgType.mtInformation, 
     (TMsgDlgButtons)(1 << (int)TMsgDlgBtn.mbOK), 
     0);
    return;
   }
   if ( g.Col == g.FixedCols )
   {
    FRow = g.Row-1;
    FCol = g.ColCount-1;
   }
   else
   {
    for( C = g.Col-1; C >= g.FixedCols; C-- )
    {
     if ( AMatchCase )
     {
      CellTxt = g.get_Cells(C, g.Row);
     }
     else
     {
      CellTxt = SysUtils.AnsiUpperCase( g.get_Cells(C, g.Row) );
     }
     CellTxt = Menus.StripHotkey( CellTxt );
     if ( SysUtils.AnsiPos( Txt, CellTxt ) > 0 )
     {
      g.Col = C;
      return;
     }
    }
    FRow = g.Row-1;
    FCol = g.ColCount-1;
   }
   for( R = FRow; R >= 1; R-- )
   {
    for( C = FCol; C >= g.FixedCols; C-- )
    {
     if ( AMatchCase )
     {
      CellTxt = g.get_Cells(C, R);
     }
     else
     {
      CellTxt = SysUtils.AnsiUpperCase( g.get_Cells(C, R) );
     }
     CellTxt = Menus.StripHotkey( CellTxt );
     if ( SysUtils.AnsiPos( Txt, CellTxt ) > 0 )
     {
      SelectCell(this, C, R);
      return;
     }
    }
   }
	
  }
  // Reached only when every scanned cell failed to match.
  Dialogs.MessageDlg( SysUtils.Format("Search string '%s' not found.", new object[] { AText }), 
   TMsgDlgType.mtInformation, 
   (TMsgDlgButtons)(1 << (int)TMsgDlgBtn.mbOK), 
   0  );

	}//with

}

/// <summary>
/// Hides the control, then fits it to the cell at CellCol/CellRow. The cell rectangle is converted
/// from grid client coordinates through screen coordinates into this form's client coordinates. A
/// combo box fills the whole cell and selects the item equal to the cell text (-1 if none). A
/// button takes a 24-pixel strip at the cell's right edge. The control is not shown again here.
/// </summary>
internal void SetupCombos( TControl Control )
{
	if ( Control != null )
	{
  //with Grid1 do
  {
   TStringGrid g = Grid1;
   Control.Hide();
   //adjust controls dimensions and position to current cell
   TRect R = g.CellRect(EditorUnit.CellCol, EditorUnit.CellRow);
   TPoint P;
   P.X = R.Left;
   P.Y = R.Top;
   TPoint P2;
   P2.X = R.Right;
   P2.Y = R.Bottom;

   P = g.ClientToScreen( P );
   P = ScreenToClient( P );
   P2 = g.ClientToScreen( P2 );
   P2 = ScreenToClient( P2 );
   R.Left = P.X;
   R.Top = P.Y;
   R.Right = P2.X;
   R.Bottom = P2.Y;
   if ( (Control is TComboBox) )
   {
    Control.SetBounds(R.Left, R.Top, R.Right-R.Left, R.Bottom-R.Top );
    (Control as TComboBox).ItemIndex = 
     (Control as TComboBox).Items.IndexOf( g.get_Cells(EditorUnit.CellCol, EditorUnit.CellRow) );
    (Control as TComboBox).ItemHeight = R.Bottom - R.Top;
   }
   else if ( Control is TButton )
   {
	Control.SetBounds(R.Right - 24, R.Top, 24, R.Bottom-R.Top );
   }
   if ( Control == EditorUnit.pCombos )
   {
    popInplace.PopupComponent = Control;
   }
  }
	}

}

/// <summary>
/// Stores the option under HKEY_CURRENT_USER, creating the key if it is missing, then repaints the
/// grid so the change in highlighting shows at once.
/// </summary>
internal void SetHighlightDuplicates( bool Value )
{
	FHighlightDuplicates = Value;
	TRegistry Reg = new TRegistry();
	      try
	{
  Reg.RootKey = 0x80000001; // HKEY_CURRENT_USER
  Reg.OpenKey( "\\Software\\LanveVel\\TsiLang\\EditorForm", true );
  Reg.WriteBool( "HighlightDuplicates", FHighlightDuplicates );
	}
	      finally
	{
  Reg.Free();
	}

	Grid1.Repaint();

}

/// <summary>
/// Same registry key as SetHighlightDuplicates, but no repaint is needed here.
/// </summary>
internal void SetAutoUseDefFonts( bool Value )
{
	FAutoUseDefFonts = Value;
	TRegistry Reg = new TRegistry();
	try
	{
		Reg.RootKey = 0x80000001; // HKEY_CURRENT_USER
  		Reg.OpenKey( "\\Software\\LanveVel\\TsiLang\\EditorForm", true );
  		Reg.WriteBool( "AutoUseDefFonts", FAutoUseDefFonts );
	}
	finally
	{
  		Reg.Free();
	}

}

internal string GetWideCells( int ACol, int ARow )
{
	string Result;
	Result = Grid1.get_Cells(ACol, ARow);
	return Result;
}

/// <summary>
/// The dialog opens with the current prefix filled in. A blank or cancelled entry leaves SortPrefix
/// unchanged. An accepted entry is stored untrimmed and shown in the menu caption through the
/// IDS_12 format.
/// </summary>
internal void miSortPrefixClick( object Sender )
{
	string S;
	TMenuItem M;
	S = SortPrefix;
	if ( siLangRT1.InputQuery( siLangRT1.GetTextOrDefault("IDS_19"), 
	siLangRT1.GetTextOrDefault("IDS_20"), ref S, '\0' ) 
	    && (SysUtils.Trim(S) != ""))
	{
  SortPrefix = S;
  M = FindComponent("miSortPrefix") as TMenuItem;

  M.Caption = SysUtils.Format(siLangRT1.GetTextOrDefault("IDS_12"), new object[] { SortPrefix });
	}

}

/// <summary>
/// Clears tvExtended and adds one root node for the owner, labelled with its type name. Every other
/// owned component with a non-blank name gets its own root node with StateIndex 1, except language
/// components, dispatchers and names listed in DoNotTranslate. BuildPropertyTree fills each node,
/// skipping Caption, Hint, DisplayLabel and Font. AlphaSort(true) sorts the whole tree, and the
/// skip list is freed even if building fails.
/// </summary>
internal void BuildExtendedTree( TsiCustomLang ASiLang )
{
	int I;
	TTreeNode Node;
	Component AOwner, Comp;

	// reset tree
	tvExtended.Items.Clear();

	PropertySkipList SkipList = new PropertySkipList();
	SkipList.SkipProps = new TStringList();

    try
    {
		SkipList.SkipProps.Text = "Caption\nHint\nDisplayLabel\nFont\n";

		AOwner = TComponentHelper.get_Owner( ASiLang );

		// add base component
		Node = 
         tvExtended.Items.AddChild( null, AOwner.GetType().Name );
		BuildPropertyTree( this, ref SkipList, Node, AOwner );
		
		for(I = 0; I <= TComponentHelper.get_ComponentCount(AOwner)-1; I++)
		{
			Comp = TComponentHelper.get_Components( AOwner, I );
			if ( (Comp is TsiCustomLang) == false &&
				(Comp is TsiLangDispatcher) == false &&
				SysUtils.Trim(TComponentHelper.get_Name(Comp)) != "" )
			{
			if ( ASiLang.DoNotTranslate.IndexOf(TComponentHelper.get_Name(Comp)) <= -1 )
			{
				Node = tvExtended.Items.AddChild( null, 
                                                  TComponentHelper.get_Name(Comp) );
				Node.StateIndex = 1;
				BuildPropertyTree( this, ref SkipList, Node, Comp );
			}
		}
		}

		tvExtended.AlphaSort( true );
    } 
    finally
    {
		SkipList.SkipProps.Free();
    }

}

/// <summary>
/// Walks a dotted path one segment at a time, matching without regard to case, and returns the node
/// for the segment before the last. For "Form1.Button1.Caption", "Form1" is matched among the
/// top-level nodes and "Button1" among its children. "Caption" has no dot, so the Button1 node is
/// returned. Gives null if any segment is not found, or if S has no dot while ANode is null.
/// </summary>
internal TTreeNode FindParentNode( string S, TTreeNode ANode )
{
	TTreeNode Result;
	int I, C, P;
	Result = null;
	P = SysUtils.AnsiPos( ".", S );
	if ( P == 0 )
	{
  Result = ANode;
	}
	else
	{
  string FirstPart;
  FirstPart = S.Substring(0, P - 1);
  if ( ANode == null )
  {
   C = tvExtended.Items.Count;
   for ( I = 0; I <= C-1; I++ )
   {
    if ( SysUtils.AnsiCompareText(FirstPart, tvExtended.Items[I].Text) == 0 )
    {
     // AnsiPos is 1-based, so Substring(P) starts just after the dot.
     Result = FindParentNode( S.Substring(P), tvExtended.Items[I] );
     break;
    }
   }
  }
  else
  {
   C = ANode.Count;
   for ( I = 0; I <= C-1; I++ )
   {
    if ( SysUtils.AnsiCompareText(FirstPart, ANode[I].Text) == 0 )
    {
     Result = FindParentNode( S.Substring(P), ANode[I] );
     break;
    }
   }
  }
	}
	return Result;

}

/// <summary>
/// Returns the text after the last dot by reversing the string. "Form1.Font.Name" reverses to
/// "emaN.tnoF.1mroF", the part before its first dot is "emaN", and reversing that again gives
/// "Name". An identifier with no dot is returned whole.
/// </summary>
internal string GetPropertyName( string Identifier )
{
  string Result;
  string S;
  S = StrUtils.ReverseString(Identifier);
  int P = S.IndexOf(".");
  if ( P >= 0 )
  {
   S = S.Substring( 0, P );
  }
  Result = StrUtils.ReverseString( S );
  return Result;
}

/// <summary>
/// Moves to the next node, in GetNext depth-first order after the selection, whose text contains S
/// regardless of case. Does nothing if nothing is selected, and does not wrap around to the top.
/// </summary>
internal void FindExtendedByString( string S )
{
	//with TreeView1 do
	{
  TTreeView tv = tvExtended;
  TTreeNode Node;
  Node = tv.Selected;
  if ( Node != null )
  {
   Node = Node.GetNext();
   while ( Node != null )
   {
    if ( DelphiSystem.Pos(SysUtils.AnsiLowerCase(S), SysUtils.AnsiLowerCase(Node.Text)) > 0 )
    {
     Node.MakeVisible();
     tv.Selected =  Node;
     break;
    }
    Node = Node.GetNext();
   }
  }
	}//with
	
}

/// <summary>
/// Selects each later matching node in turn and runs acAddRow for it. Node is advanced before the
/// action runs, so the loop continues from where it was. The last match is left selected.
/// </summary>
internal void AddExtendedByString( string S )
{ 
	//with TreeView1 do
	{
  TTreeView tv = tvExtended;
  TTreeNode Node;
  TAction Action;
  Node = tv.Selected;
  if ( Node != null )
  {
   Node = Node.GetNext();
   while ( Node != null )
   {
    if ( DelphiSystem.Pos(SysUtils.AnsiLowerCase(S), SysUtils.AnsiLowerCase(Node.Text)) > 0 )
    {
     tv.Selected = Node;
     Node = Node.GetNext();
     Action = acAddRow;
     Action.Execute();
    }
    else
    {
     Node = Node.GetNext();
    }
   }
  }
	}

}


/// <summary>
/// Multi-line and extended TStrings values are edited through Grid1DblClick. Any other value is
/// treated as a set: its members are read from the property's type information, using the object
/// and property named by the row's extended item. The cell's comma text is preselected, and on OK
/// the new comma text is written back and WasChanged is set. Either way the in-place button is
/// shown and focused again.
/// </summary>
internal void InplaceButtonClick(object Sender)
{
	TsiExtendedItem Item;
	TStringList List1, List2;
	if ( (FCurrentProperty == TStringsType.stMultiLines || IsExtendedTStrings()) )
	{
  Grid1DblClick( null );
  (Sender as TControl).Show();
  if ( (Sender as TWinControl).CanFocus() )
  {
   (Sender as TWinControl).SetFocus();
  }
	}
	else
	{
  List1 = new TStringList();
  List2 = new TStringList();
  try
  {
   Item = FComp.ExtendedTranslations.Find( Grid1.get_Cells(0, Grid1.Row) );
   raltaLia.Units.raltaLia.GetSetMembers(TypInfo.GetPropInfo(FSourceLang.GetObjByPath(Item.Identifier), 
    GetPropertyName(Item.Identifier)), List1);
   List2.CommaText = Grid1.get_Cells(Grid1.Col, Grid1.Row);
   if ( ShowSetEditor(List1, List2, Grid1.get_Cells(0, Grid1.Row)) )
   {
    Grid1.set_Cells(Grid1.Col, Grid1.Row, List2.CommaText);
	WasChanged = true;
   }
   (Sender as TControl).Show();
   if ( (Sender as TWinControl).CanFocus() )
   {
    (Sender as TWinControl).SetFocus();
   }
  }
  finally
  {
   List1.Free();
   List2.Free();
  }
	}

}

internal bool IsExtendedTStrings()
{
	// A row whose Objects entry in column 0 is null counts as tkUnknown.
	if ( tvExtended.Visible && 
	((TTypeKind)(Grid1.get_Objects(0, Grid1.Row) ?? TTypeKind.tkUnknown) == TTypeKind.tkClass) )
 	{
	 return true;
	}
	else
	{
	 return false;
	}

}

/// <summary>
/// Builds a modal dialog at runtime whose width is twice the caption's text width, with OK and
/// Cancel placed either side of the panel's midpoint. Items found in SelectedValues start checked.
/// On OK, SelectedValues is rebuilt from the checked items only, so values missing from ListMembers
/// are dropped, and true is returned. On Cancel the list is untouched. Freeing the form also frees
/// the controls it owns.
/// </summary>
internal bool ShowSetEditor( TStrings ListMembers, TStrings SelectedValues, string PropertyName )
{
	bool Result = false;
	TForm F = new TForm( Forms.Application, 0, default(FormCreateOptions) );
	TCheckListBox L;
	int I, Index;
	try
	{
		F.Caption = PropertyName;
		F.BorderStyle = TFormBorderStyle.bsDialog;
		F.Position = TPosition.poScreenCenter;
		F.ClientHeight = 300;
		F.ClientWidth = F.Canvas.TextWidth(PropertyName)*2;
		F.BorderWidth = 4;
		TPanel P = new TPanel( F );
		P.Parent = F;
		P.BevelOuter = TBevelCut.bvNone;
		P.Align = TAlign.alBottom;
		P.Height = 23;
		TButton B2 = new TButton( F );
		B2.Parent = P;
		B2.ModalResult = (TModalResult)Controls.mrOk;
		B2.Caption = siLangRT1.GetTextOrDefault("STR_38");
		B2.Default = true;
		B2.Top = 3;
		B2.Height = 20;
		B2.Width = 60;
		B2.Left = P.Width/2 -B2.Width -4;
		TButton B = new TButton( F );
		B.Parent = P;
		B.ModalResult = (TModalResult)Controls.mrCancel;
		B.Caption = siLangRT1.GetTextOrDefault("STR_52");
		B.Cancel = true;
		B.Top = 3;
		B.Height = 20;
		B.Width = 60;
		B.Left = P.Width /2+4;
		L = new TCheckListBox( F );
		L.Parent = F;
		L.Align = TAlign.alClient;
		L.Items.Assign( ListMembers );
		for(I = 0; I <= SelectedValues.Count-1; I++)
		{
			Index = L.Items.IndexOf( SelectedValues.get_Strings(I) );
			if ( Index > -1 )
			{
				L.set_Checked(Index, true);
			}
		}
		
		F.ActiveControl = L;
		if ( F.ShowModal() == Controls.mrOk )
		{
			Result = true;
			SelectedValues.Clear();
			for(I = 0; I <= L.Items.Count-1; I++)
			{
				if ( L.get_Checked(I) )
				{
					SelectedValues.Add( L.Items.get_Strings(I) );
				}
			}
		}
	}
	finally
	{
		F.Free();
	}
	return Result;

}

/// <summary>
/// Reruns the grid's select-cell handler for the current cell; the CanSelect result is discarded.
/// Skipped while the grid is hidden.
/// </summary>
internal void CallDummyOnSelectCell()
{
	bool CanSelect = false;
	if (Grid1.Visible)
	{
		Grid1SelectCell(Grid1, Grid1.Col, Grid1.Row, ref CanSelect );
	}

}

/// <summary>
/// Counts non-empty cells from column 1 onward; column 0 is ignored. A row with at most one filled
/// cell counts as untranslated. With columns 1 to 3 and only column 1 filled, Cnt is 1 and the
/// result is true.
/// </summary>
protected internal bool IsRowUntranslated( int ARow )
{
	int J, Cnt;
	Cnt = 0;
	for( J = 1; J <= Grid1.ColCount-1; J++ )
	{
  if ( Grid1.get_Cells(J, ARow) != SysUtils.EmptyStr )
  {
   Cnt = Cnt + 1;
  }
	}
	//for
	if ( Cnt <= 1 )
	{
  return true;
	}
	return false;
}



}//class

}//namespace
