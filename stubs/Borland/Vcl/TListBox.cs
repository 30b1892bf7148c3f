// Stand-in for VCL.NET's list box (Borland.Vcl, StdCtrls unit): its items keep their selection (several where
// MultiSelect) as a list box does: a deleted item takes its selection with it. Nothing is drawn.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Borland.Vcl
{
  public partial class TListBox
  {
    /// <summary>The list box's items with their selection flags.</summary>
    sealed class TListBoxStrings : TStringList
    {
      internal readonly List<bool> FSelected = new List<bool>();
      public override void InsertObject(int Index, string S, object O) { base.InsertObject(Index, S, O); FSelected.Insert(Index, false); }
      public override int AddObject(string S, object O)
      {
        int N = Count, I = base.AddObject(S, O);
        if (Count > N) FSelected.Insert(I, false);
        return I;
      }
      public override void Delete(int Index) { base.Delete(Index); FSelected.RemoveAt(Index); }
      public override void Clear() { base.Clear(); FSelected.Clear(); }
      public override void Sort() { base.Sort(); for (int I = 0; I < FSelected.Count; I++) FSelected[I] = false; }
    }

    readonly TListBoxStrings FLBItems = new TListBoxStrings();

    int FLBItemIndex = -1;

    public new TStrings Items { get => FLBItems; set => FLBItems.Assign(value); }
    public new int ItemIndex { get => FLBItemIndex < FLBItems.Count ? FLBItemIndex : -1; set => FLBItemIndex = value >= -1 && value < FLBItems.Count ? value : -1; }
    public TCanvas Canvas { get; } = new TCanvas();
    public bool MultiSelect { get; set; }
    public bool Sorted { get => FLBItems.Sorted; set => FLBItems.Sorted = value; }
    public int SelCount => FLBItems.FSelected.Count(S => S);
    public bool get_Selected(int Index) => FLBItems.FSelected[Index];
    public void set_Selected(int Index, bool Value) { FLBItems.FSelected[Index] = Value; }
    public TNotifyEvent OnDblClick { get; set; }
    public TDragOverEvent OnDragOver { get; set; }
    public TDragDropEvent OnDragDrop { get; set; }
    public TMeasureItemEvent OnMeasureItem { get; set; }
    public TDrawItemEvent OnDrawItem { get; set; }
    public TPopupMenu PopupMenu { get; set; }
  }
}
