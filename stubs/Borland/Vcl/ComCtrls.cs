// Stand-in for VCL.NET's common controls (Borland.Vcl) that this project and its example use; nothing is drawn.
// Tree and list views keep their items for real: tree nodes in display order (each parent before its children).
using System.Collections.Generic;
using System.ComponentModel;

namespace Borland.Vcl
{
  public class TStatusPanel : TCollectionItem
  {
    public TStatusPanel(TCollection Collection) : base(Collection) { }
    public string Text { get; set; } = "";
    public int Width { get; set; } = 50;
  }

  public class TStatusPanels : TCollection
  {
    public TStatusPanels() : base(new TCollectionItem.TCollectionItemClass(typeof(TStatusPanel))) { }
    public TStatusPanel this[int Index] => get_Items(Index);
    public new TStatusPanel get_Items(int Index) => (TStatusPanel)base.get_Items(Index);
  }

  public class TStatusBar : TWinControl
  {
    public TStatusBar(Component AOwner) : base(AOwner) { }
    public TStatusPanels Panels { get; } = new TStatusPanels();
  }

  public enum TItemChange { ctText, ctImage, ctState }
  public delegate void TLVChangeEvent(object Sender, TListItem Item, TItemChange Change);

  /// <summary>A row of a list view: its caption, its sub-items and whether it is selected.</summary>
  public class TListItem
  {
    bool FSelected;
    internal TListItems FOwner;
    public string Caption { get; set; } = "";
    public TStrings SubItems { get; } = new TStringList();

    /// <summary>Selecting a row (or unselecting it) is a state change the list view reports through OnChange.</summary>
    public bool Selected
    {
      get => FSelected;
      set
      {
        if (FSelected == value) return;
        if (value && FOwner != null && !FOwner.FListView.MultiSelect)
          foreach (TListItem I in FOwner.FItems) if (I != this) I.Selected = false;
        FSelected = value;
        FOwner?.FListView.Change(this, TItemChange.ctState);
      }
    }
  }

  public class TListItems
  {
    internal readonly System.Collections.Generic.List<TListItem> FItems = new System.Collections.Generic.List<TListItem>();
    internal readonly TListView FListView;
    internal TListItems(TListView ListView) { FListView = ListView; }
    public int Count => FItems.Count;
    public TListItem this[int Index] => FItems[Index];
    public TListItem Add() { TListItem I = new TListItem { FOwner = this }; FItems.Add(I); return I; }
    public void Delete(int Index) { FItems[Index].FOwner = null; FItems.RemoveAt(Index); }
    public void Clear() { while (FItems.Count > 0) Delete(FItems.Count - 1); }
    public void BeginUpdate() { }
    public void EndUpdate() { }
  }

  /// <summary>A list view of rows; Selected is the first selected row.</summary>
  public class TListView : TWinControl
  {
    public TListView(Component AOwner) : base(AOwner) { Items = new TListItems(this); }
    public TListItems Items { get; }
    public bool MultiSelect { get; set; }
    public bool RowSelect { get; set; }
    public TLVChangeEvent OnChange { get; set; }
    public TListItem Selected => Items.FItems.Find(I => I.Selected);
    public int SelCount => Items.FItems.FindAll(I => I.Selected).Count;
    internal void Change(TListItem Item, TItemChange Change) => OnChange?.Invoke(this, Item, Change);
  }
}
