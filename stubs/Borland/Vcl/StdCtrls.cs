// Stand-in for VCL.NET's StdCtrls list boxes and buttons (Borland.Vcl), written from the project's callers:
// owner-draw events, multi-selection, sorting; nothing is drawn.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Borland.Vcl
{
  [Flags]
  public enum TOwnerDrawState
  {
    odSelected = 1 << 0, odGrayed = 1 << 1, odDisabled = 1 << 2, odChecked = 1 << 3, odFocused = 1 << 4,
    odDefault = 1 << 5, odHotLight = 1 << 6, odInactive = 1 << 7, odNoAccel = 1 << 8, odNoFocusRect = 1 << 9,
    odReserved1 = 1 << 10, odReserved2 = 1 << 11, odComboBoxEdit = 1 << 12
  }

  public enum TListBoxStyle { lbStandard, lbOwnerDrawFixed, lbOwnerDrawVariable, lbVirtual, lbVirtualOwnerDraw }

  public delegate void TDrawItemEvent(TWinControl Control, int Index, TRect Rect, TOwnerDrawState State);
  public delegate void TMeasureItemEvent(TWinControl Control, int Index, ref int Height);

  /// <summary>A list control whose items can be selected several at a time; an item's selection moves with it.</summary>
  public class TCustomMultiSelectListControl : TCustomListControl
  {
    /// <summary>The items, with the selection of each.</summary>
    protected class TSelectableStrings : TStringList
    {
      internal readonly List<bool> Selected = new List<bool>();
      public override void InsertObject(int Index, string S, object O) { base.InsertObject(Index, S, O); Selected.Insert(Index, false); }
      public override int AddObject(string S, object O)
      {
        int N = Count, Result = base.AddObject(S, O);
        if (Count > N && Selected.Count < Count) Selected.Insert(Result, false);
        return Result;
      }
      public override void Delete(int Index) { base.Delete(Index); Selected.RemoveAt(Index); }
      public override void Clear() { base.Clear(); Selected.Clear(); }
      public override void Sort() { base.Sort(); for (int I = 0; I < Selected.Count; I++) Selected[I] = false; }
    }

    protected readonly TSelectableStrings FSelectable;
    public TCustomMultiSelectListControl(Component AOwner) : this(AOwner, new TSelectableStrings()) { }
    TCustomMultiSelectListControl(Component AOwner, TSelectableStrings AItems) : base(AOwner, AItems) { FSelectable = AItems; }
    public bool MultiSelect { get; set; }
    /// <summary>
    /// Without MultiSelect this gives 1 or 0 from ItemIndex, whereas the VCL list box asks Windows
    /// for the count and gets -1 for a single-selection list box.
    /// </summary>
    public int SelCount => MultiSelect ? FSelectable.Selected.FindAll(B => B).Count : (ItemIndex >= 0 ? 1 : 0);
  }

  public class TCustomListBox : TCustomMultiSelectListControl
  {
    public TCustomListBox(Component AOwner) : base(AOwner) { }
    public TListBoxStyle Style { get; set; }
    public int ItemHeight { get; set; } = 13;
    [System.ComponentModel.Browsable(false)] public TCanvas Canvas { get; } = new TCanvas();
    public bool Sorted { get => ((TStringList)Items).Sorted; set => ((TStringList)Items).Sorted = value; }
    public TDrawItemEvent OnDrawItem { get; set; }
    public TMeasureItemEvent OnMeasureItem { get; set; }

    /// <summary>An item is selected: one of the multi-selection, or the item index.</summary>
    public bool get_Selected(int Index) => MultiSelect ? FSelectable.Selected[Index] : Index == ItemIndex;

    public void set_Selected(int Index, bool Value)
    {
      if (MultiSelect) FSelectable.Selected[Index] = Value;
      else if (Value) ItemIndex = Index;
      else if (Index == ItemIndex) ItemIndex = -1;
    }
  }

  public class TRadioButton : TButtonControl
  {
    public TRadioButton(Component AOwner) : base(AOwner) { }
    public bool Checked { get; set; }
    public override void Click() { Checked = true; base.Click(); }
  }
}

namespace Borland.Vcl
{
  public class TGroupBox : TWinControl { public TGroupBox(System.ComponentModel.Component AOwner) : base(AOwner) { } }
}
