// Stand-in for VCL.NET's Grids unit (Borland.Vcl): the draw grid and the string grid with their cells, rows,
// columns, current cell and selection, scrolling, the in-place editor and cell painting, written from what this
// project calls. Nothing appears on a screen: painting runs the cell drawing on the grid's canvas, which keeps
// what is filled (TCanvas.get_Pixels).
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Borland.Vcl
{
  public enum TGridOption
  {
    goFixedVertLine, goFixedHorzLine, goVertLine, goHorzLine, goRangeSelect, goDrawFocusSelected, goRowSizing,
    goColSizing, goRowMoving, goColMoving, goEditing, goTabs, goRowSelect, goAlwaysShowEditor, goThumbTracking
  }

  [Flags]
  public enum TGridOptions
  {
    goFixedVertLine = 1 << 0, goFixedHorzLine = 1 << 1, goVertLine = 1 << 2, goHorzLine = 1 << 3, goRangeSelect = 1 << 4,
    goDrawFocusSelected = 1 << 5, goRowSizing = 1 << 6, goColSizing = 1 << 7, goRowMoving = 1 << 8, goColMoving = 1 << 9,
    goEditing = 1 << 10, goTabs = 1 << 11, goRowSelect = 1 << 12, goAlwaysShowEditor = 1 << 13, goThumbTracking = 1 << 14
  }

  [Flags] public enum TGridDrawState { gdSelected = 1, gdFocused = 2, gdFixed = 4 }

  public delegate void TDrawCellEvent(object Sender, int ACol, int ARow, TRect Rect, TGridDrawState State);
  public delegate void TSelectCellEvent(object Sender, int ACol, int ARow, ref bool CanSelect);
  public delegate void TGetEditEvent(object Sender, int ACol, int ARow, ref string Value);
  public delegate void TSetEditEvent(object Sender, int ACol, int ARow, string Value);

  public class EInvalidGridOperation : Exception { public EInvalidGridOperation(string Msg) : base(Msg) { } }

  /// <summary>The grid's in-place editor: a child edit over the current cell; what is typed goes to the grid.</summary>
  public class TInplaceEdit : TCustomEdit
  {
    readonly TCustomGrid FGrid;
    internal bool Loading;

    public TInplaceEdit(Component AOwner) : base(AOwner)
    {
      FGrid = AOwner as TCustomGrid;
      OnChange = S => { if (!Loading && FGrid.FInplaceCol >= 0) FGrid.SetEditText(FGrid.FInplaceCol, FGrid.FInplaceRow, Text); };
    }
  }

  /// <summary>A grid of columns and rows, the first ones fixed, with a current cell, a selection and a top-left
  /// visible cell; it measures cells with its column widths and row heights.</summary>
  public class TCustomGrid : TWinControl
  {
    int FColCount = 5, FRowCount = 5, FFixedCols = 1, FFixedRows = 1, FDefaultColWidth = 64, FDefaultRowHeight = 24;
    readonly List<int> FColWidths = new List<int>(), FRowHeights = new List<int>();
    TPoint FCurrent, FAnchor, FTopLeft;
    bool FEditorMode;
    TInplaceEdit FInplaceEdit;
    internal int FInplaceCol = -1, FInplaceRow = -1;

    public TCustomGrid(Component AOwner) : base(AOwner)
    {
      Width = 320;
      Height = 120;
      Color = TColor.clWindow;
      for (int I = 0; I < FColCount; I++) FColWidths.Add(FDefaultColWidth);
      for (int I = 0; I < FRowCount; I++) FRowHeights.Add(FDefaultRowHeight);
      Initialize();
    }

    [System.ComponentModel.Browsable(false)] public TCanvas Canvas { get; } = new TCanvas();
    public TGridOptions Options { get; set; } = TGridOptions.goFixedVertLine | TGridOptions.goFixedHorzLine | TGridOptions.goVertLine | TGridOptions.goHorzLine | TGridOptions.goRangeSelect;
    public bool DefaultDrawing { get; set; } = true;
    public int GridLineWidth { get; set; } = 1;
    public TNotifyEvent OnTopLeftChanged { get; set; }

    void Initialize()
    {
      FTopLeft = new TPoint { X = FFixedCols, Y = FFixedRows };
      FCurrent = FTopLeft;
      FAnchor = FCurrent;
    }

    public int ColCount
    {
      get => FColCount;
      set
      {
        if (value < 1) value = 1;
        if (value <= FixedCols) FixedCols = value - 1;
        FColCount = value;
        while (FColWidths.Count < value) FColWidths.Add(FDefaultColWidth);
        FColWidths.RemoveRange(value, FColWidths.Count - value);
        SizeChanged();
      }
    }

    public int RowCount
    {
      get => FRowCount;
      set
      {
        if (value < 1) value = 1;
        if (value <= FixedRows) FixedRows = value - 1;
        FRowCount = value;
        while (FRowHeights.Count < value) FRowHeights.Add(FDefaultRowHeight);
        FRowHeights.RemoveRange(value, FRowHeights.Count - value);
        SizeChanged();
      }
    }

    /// <summary>The current cell, the selection's anchor and the top-left cell stay inside the grid.</summary>
    protected virtual void SizeChanged()
    {
      if (FInplaceCol >= FColCount || FInplaceRow >= FRowCount) { FInplaceCol = FInplaceRow = -1; FEditorMode = false; }
      FCurrent.X = Math.Min(FCurrent.X, FColCount - 1); FCurrent.Y = Math.Min(FCurrent.Y, FRowCount - 1);
      FAnchor.X = Math.Min(FAnchor.X, FColCount - 1); FAnchor.Y = Math.Min(FAnchor.Y, FRowCount - 1);
      FTopLeft.X = Math.Max(FFixedCols, Math.Min(FTopLeft.X, FColCount - 1));
      FTopLeft.Y = Math.Max(FFixedRows, Math.Min(FTopLeft.Y, FRowCount - 1));
    }

    public int FixedCols
    {
      get => FFixedCols;
      set
      {
        if (value == FFixedCols) return;
        if (value < 0 || value >= ColCount) throw new EInvalidGridOperation("Fixed column count must be less than column count");
        FFixedCols = value;
        Initialize();
      }
    }

    public int FixedRows
    {
      get => FFixedRows;
      set
      {
        if (value == FFixedRows) return;
        if (value < 0 || value >= RowCount) throw new EInvalidGridOperation("Fixed row count must be less than row count");
        FFixedRows = value;
        Initialize();
      }
    }

    public int DefaultColWidth
    {
      get => FDefaultColWidth;
      set { FDefaultColWidth = value; for (int I = 0; I < FColWidths.Count; I++) FColWidths[I] = value; }
    }

    public int DefaultRowHeight
    {
      get => FDefaultRowHeight;
      set { FDefaultRowHeight = value; for (int I = 0; I < FRowHeights.Count; I++) FRowHeights[I] = value; }
    }

    public int get_ColWidths(int Index) => FColWidths[Index];
    public void set_ColWidths(int Index, int Value) { FColWidths[Index] = Value; }
    public int get_RowHeights(int Index) => FRowHeights[Index];
    public void set_RowHeights(int Index, int Value) { FRowHeights[Index] = Value; }

    public int Col { get => FCurrent.X; set { if (value != FCurrent.X) FocusCell(value, FCurrent.Y); } }
    public int Row { get => FCurrent.Y; set { if (value != FCurrent.Y) FocusCell(FCurrent.X, value); } }

    /// <summary>Makes a cell current when the grid lets it be selected: the editor is closed (keeping its text),
    /// the selection collapses to the cell and the cell is scrolled into view.</summary>
    void FocusCell(int ACol, int ARow)
    {
      if (ACol < 0 || ARow < 0 || ACol >= ColCount || ARow >= RowCount) throw new EInvalidGridOperation("Grid index out of range");
      if (!SelectCell(ACol, ARow)) return;
      FCurrent = new TPoint { X = ACol, Y = ARow };
      if ((Options & TGridOptions.goAlwaysShowEditor) == 0) HideEditor();
      FAnchor = FCurrent;
      ClampInView();
    }

    void ClampInView()
    {
      // Rows are scrolled both ways to bring the current cell into view, but columns only to the
      // left: a current column right of the visible ones leaves LeftCol as it is, unlike VCL,
      // which scrolls columns both ways as well.
      if (FCurrent.Y >= FFixedRows && (FCurrent.Y < TopRow || FCurrent.Y >= TopRow + Math.Max(1, VisibleRowCount)))
        TopRow = FCurrent.Y < TopRow ? FCurrent.Y : FCurrent.Y - Math.Max(1, VisibleRowCount) + 1;
      if (FCurrent.X >= FFixedCols && FCurrent.X < LeftCol) LeftCol = FCurrent.X;
    }

    protected virtual bool SelectCell(int ACol, int ARow) => true;

    /// <summary>The selected range (columns Left..Right, rows Top..Bottom).</summary>
    public TRect Selection
    {
      get => new TRect { Left = Math.Min(FAnchor.X, FCurrent.X), Top = Math.Min(FAnchor.Y, FCurrent.Y), Right = Math.Max(FAnchor.X, FCurrent.X), Bottom = Math.Max(FAnchor.Y, FCurrent.Y) };
      set { FAnchor = new TPoint { X = value.Left, Y = value.Top }; FCurrent = new TPoint { X = value.Right, Y = value.Bottom }; }
    }

    public int TopRow
    {
      get => FTopLeft.Y;
      set
      {
        value = Math.Max(FFixedRows, Math.Min(value, RowCount - 1));
        if (value == FTopLeft.Y) return;
        FTopLeft.Y = value;
        OnTopLeftChanged?.Invoke(this);
      }
    }

    public int LeftCol
    {
      get => FTopLeft.X;
      set
      {
        value = Math.Max(FFixedCols, Math.Min(value, ColCount - 1));
        if (value == FTopLeft.X) return;
        FTopLeft.X = value;
        OnTopLeftChanged?.Invoke(this);
      }
    }

    /// <summary>The scrollable rows that fit whole below the fixed rows.</summary>
    public int VisibleRowCount
    {
      get
      {
        int Y = 0, N = 0;
        for (int R = 0; R < FFixedRows; R++) Y += FRowHeights[R] + GridLineWidth;
        for (int R = TopRow; R < RowCount && (Y += FRowHeights[R] + GridLineWidth) <= ClientHeight; R++) N++;
        return N;
      }
    }

    /// <summary>A cell's rectangle in the grid's client area; empty when the cell is scrolled out of view.</summary>
    public TRect CellRect(int ACol, int ARow)
    {
      int X = Offset(ACol, FFixedCols, LeftCol, FColWidths), Y = Offset(ARow, FFixedRows, TopRow, FRowHeights);
      if (X < 0 || Y < 0 || X >= ClientWidth || Y >= ClientHeight) return new TRect();
      return new TRect { Left = X, Top = Y, Right = Math.Min(X + FColWidths[ACol], ClientWidth), Bottom = Math.Min(Y + FRowHeights[ARow], ClientHeight) };
    }

    int Offset(int Index, int Fixed, int First, List<int> Sizes)
    {
      if (Index < 0 || Index >= Sizes.Count || (Index >= Fixed && Index < First)) return -1;
      int P = 0;
      for (int I = 0; I < Math.Min(Index, Fixed); I++) P += Sizes[I] + GridLineWidth;
      for (int I = First; I < Index; I++) P += Sizes[I] + GridLineWidth;
      return P;
    }

    /// <summary>The cell under a point of the client area, or -1, -1.</summary>
    public void MouseToCell(int X, int Y, ref int ACol, ref int ARow)
    {
      ACol = ARow = -1;
      for (int C = 0; C < ColCount; C++) { TRect R = CellRect(C, 0 < FFixedRows ? 0 : TopRow); if (R.Right > R.Left && X >= R.Left && X < R.Right + GridLineWidth) ACol = C; }
      for (int Rw = 0; Rw < RowCount; Rw++) { TRect R = CellRect(0 < FFixedCols ? 0 : LeftCol, Rw); if (R.Bottom > R.Top && Y >= R.Top && Y < R.Bottom + GridLineWidth) ARow = Rw; }
      if (ACol < 0 || ARow < 0) ACol = ARow = -1;
    }

    protected TInplaceEdit InplaceEditor => FInplaceEdit;

    /// <summary>Editing the current cell: its text goes into the in-place editor; closing the editor gives
    /// the editor's text back to the cell.</summary>
    public bool EditorMode
    {
      get => FEditorMode;
      set
      {
        if (!value) { HideEditor(); return; }
        if ((Options & (TGridOptions.goEditing | TGridOptions.goRowSelect)) != TGridOptions.goEditing || FEditorMode) return;
        FEditorMode = true;
        if (FInplaceEdit == null) FInplaceEdit = new TInplaceEdit(this) { Parent = this };
        FInplaceCol = Col;
        FInplaceRow = Row;
        FInplaceEdit.Loading = true;
        try { FInplaceEdit.Text = GetEditText(Col, Row); } finally { FInplaceEdit.Loading = false; }
        FInplaceEdit.ClearUndo();
        FInplaceEdit.BoundsRect = CellRect(Col, Row);
        FInplaceEdit.Visible = true;
      }
    }

    void HideEditor()
    {
      FEditorMode = false;
      if (FInplaceEdit == null || FInplaceCol < 0) return;
      try { SetEditText(FInplaceCol, FInplaceRow, FInplaceEdit.Text); }
      finally { FInplaceCol = FInplaceRow = -1; FInplaceEdit.Visible = false; }
    }

    protected internal virtual string GetEditText(int ACol, int ARow) => "";
    protected internal virtual void SetEditText(int ACol, int ARow, string Value) { }

    /// <summary>Moves a row to another index; the rows between shift by one, as do the current cell and the
    /// selection's anchor.</summary>
    protected void MoveRow(int FromIndex, int ToIndex)
    {
      if (FromIndex == ToIndex) return;
      int H = FRowHeights[FromIndex];
      FRowHeights.RemoveAt(FromIndex);
      FRowHeights.Insert(ToIndex, H);
      MoveAdjust(ref FCurrent.Y, FromIndex, ToIndex);
      MoveAdjust(ref FAnchor.Y, FromIndex, ToIndex);
      MoveAdjust(ref FInplaceRow, FromIndex, ToIndex);
      RowMoved(FromIndex, ToIndex);
    }

    static void MoveAdjust(ref int Pos, int From, int To)
    {
      if (Pos == From) Pos = To;
      else if (Pos >= Math.Min(From, To) && Pos <= Math.Max(From, To)) Pos += From > To ? 1 : -1;
    }

    protected virtual void RowMoved(int FromIndex, int ToIndex) { }

    public virtual void DeleteRow(int ARow)
    {
      MoveRow(ARow, RowCount - 1);
      RowCount = RowCount - 1;
    }

    /// <summary>Paints every cell in view: DrawCell with the cell's rectangle and state.</summary>
    public new void Repaint()
    {
      // Only DrawCell runs here: no grid lines are drawn and no cell background is filled, unlike
      // VCL's Paint, which draws the lines and, with DefaultDrawing, fills each cell before
      // DrawCell.
      for (int R = 0; R < RowCount; R++)
        for (int C = 0; C < ColCount; C++)
        {
          TRect Rect = CellRect(C, R);
          if (Rect.Right <= Rect.Left || Rect.Bottom <= Rect.Top) continue;
          TGridDrawState State = 0;
          if (C < FixedCols || R < FixedRows) State |= TGridDrawState.gdFixed;
          else
          {
            TRect S = Selection;
            if (C >= S.Left && C <= S.Right && R >= S.Top && R <= S.Bottom) State |= TGridDrawState.gdSelected;
            if (C == Col && R == Row) State |= TGridDrawState.gdFocused;
          }
          DrawCell(C, R, Rect, State);
        }
    }

    /// <summary>
    /// Invalidate paints every cell at once here, while in VCL it only marks the grid to be painted
    /// later, so here OnDrawCell runs before Invalidate returns.
    /// </summary>
    public new void Invalidate() => Repaint();

    protected virtual void DrawCell(int ACol, int ARow, TRect ARect, TGridDrawState AState) { }
  }

  public class TCustomDrawGrid : TCustomGrid
  {
    public TCustomDrawGrid(Component AOwner) : base(AOwner) { }
    public TDrawCellEvent OnDrawCell { get; set; }
    public TSelectCellEvent OnSelectCell { get; set; }
    public TGetEditEvent OnGetEditText { get; set; }
    public TSetEditEvent OnSetEditText { get; set; }

    protected override bool SelectCell(int ACol, int ARow)
    {
      bool Result = true;
      OnSelectCell?.Invoke(this, ACol, ARow, ref Result);
      return Result;
    }

    protected internal override string GetEditText(int ACol, int ARow)
    {
      string Result = "";
      OnGetEditText?.Invoke(this, ACol, ARow, ref Result);
      return Result;
    }

    protected internal override void SetEditText(int ACol, int ARow, string Value) => OnSetEditText?.Invoke(this, ACol, ARow, Value);

    protected override void DrawCell(int ACol, int ARow, TRect ARect, TGridDrawState AState) => OnDrawCell?.Invoke(this, ACol, ARow, ARect, AState);
  }

  public class TDrawGrid : TCustomDrawGrid { public TDrawGrid(Component AOwner) : base(AOwner) { } }

  /// <summary>A draw grid that keeps a string and an object for each cell.</summary>
  public class TStringGrid : TDrawGrid
  {
    readonly List<string[]> FCells = new List<string[]>();
    readonly List<object[]> FObjects = new List<object[]>();

    public TStringGrid(Component AOwner) : base(AOwner) { SizeChanged(); }

    protected override void SizeChanged()
    {
      base.SizeChanged();
      if (FCells == null) return;
      while (FCells.Count < RowCount) { FCells.Add(new string[0]); FObjects.Add(new object[0]); }
      FCells.RemoveRange(RowCount, FCells.Count - RowCount);
      FObjects.RemoveRange(RowCount, FObjects.Count - RowCount);
      for (int R = 0; R < RowCount; R++)
      {
        string[] C = FCells[R]; Array.Resize(ref C, ColCount); FCells[R] = C;
        object[] O = FObjects[R]; Array.Resize(ref O, ColCount); FObjects[R] = O;
      }
    }

    public string get_Cells(int ACol, int ARow) => FCells[ARow][ACol] ?? "";
    public void set_Cells(int ACol, int ARow, string Value) { FCells[ARow][ACol] = Value ?? ""; }
    public object get_Objects(int ACol, int ARow) => FObjects[ARow][ACol];
    public void set_Objects(int ACol, int ARow, object Value) { FObjects[ARow][ACol] = Value; }
    public TStrings get_Rows(int Index) => new TStringGridStrings(this, true, Index);
    public TStrings get_Cols(int Index) => new TStringGridStrings(this, false, Index);

    protected override void RowMoved(int FromIndex, int ToIndex)
    {
      string[] C = FCells[FromIndex]; FCells.RemoveAt(FromIndex); FCells.Insert(ToIndex, C);
      object[] O = FObjects[FromIndex]; FObjects.RemoveAt(FromIndex); FObjects.Insert(ToIndex, O);
    }

    protected internal override string GetEditText(int ACol, int ARow)
    {
      string Result = get_Cells(ACol, ARow);
      OnGetEditText?.Invoke(this, ACol, ARow, ref Result);
      return Result;
    }

    protected internal override void SetEditText(int ACol, int ARow, string Value)
    {
      if (Value != get_Cells(ACol, ARow)) set_Cells(ACol, ARow, Value);
      base.SetEditText(ACol, ARow, Value);
    }

    protected override void DrawCell(int ACol, int ARow, TRect ARect, TGridDrawState AState)
    {
      if (DefaultDrawing) Canvas.TextRect(ARect, ARect.Left + 2, ARect.Top + 2, get_Cells(ACol, ARow));
      base.DrawCell(ACol, ARow, ARect, AState);
    }
  }

  /// <summary>A row or a column of a string grid as a string list: its cells and their objects.</summary>
  public class TStringGridStrings : TStrings
  {
    readonly TStringGrid G;
    readonly bool IsRow;
    readonly int Index;

    public TStringGridStrings(TStringGrid Grid, bool IsRow, int Index) { G = Grid; this.IsRow = IsRow; this.Index = Index; }

    public override int Count => IsRow ? G.ColCount : G.RowCount;
    public override string get_Strings(int I) => IsRow ? G.get_Cells(I, Index) : G.get_Cells(Index, I);
    public override void set_Strings(int I, string S) { if (IsRow) G.set_Cells(I, Index, S); else G.set_Cells(Index, I, S); }
    public override object get_Objects(int I) => IsRow ? G.get_Objects(I, Index) : G.get_Objects(Index, I);
    public override void set_Objects(int I, object O) { if (IsRow) G.set_Objects(I, Index, O); else G.set_Objects(Index, I, O); }

    /// <summary>Adding fills the first empty cell (an empty string as a blank).</summary>
    public override int AddObject(string S, object O)
    {
      for (int I = 0; I < Count; I++)
        if (get_Strings(I) == "") { set_Strings(I, S == "" ? " " : S); set_Objects(I, O); return I; }
      return -1;
    }

    public override void InsertObject(int I, string S, object O) => throw new EInvalidGridOperation("Grid index out of range");
    public override void Delete(int I) => throw new EInvalidGridOperation("Grid index out of range");
    public override void Clear() { for (int I = 0; I < Count; I++) { set_Strings(I, ""); set_Objects(I, null); } }

    /// <summary>Assigning sets the first cells to the source's strings and objects.</summary>
    public override void Assign(MarshalByRefObject Source)
    {
      if (!(Source is TStrings S)) { base.Assign(Source); return; }
      for (int I = 0; I < Math.Min(S.Count, Count); I++) { set_Strings(I, S.get_Strings(I)); set_Objects(I, S.get_Objects(I)); }
    }
  }
}

namespace Borland.Vcl.Units
{
  public sealed class Grids { }
}
