// Stand-in for VCL.NET's tree view (Borland.Vcl, ComCtrls unit): nodes in a tree, the selected node with its
// change events, sorting, written from what the project calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Borland.Vcl
{
  [Flags] public enum TCustomDrawState { cdsSelected = 1, cdsGrayed = 2, cdsDisabled = 4, cdsChecked = 8, cdsFocused = 16, cdsDefault = 32, cdsHot = 64, cdsMarked = 128, cdsIndeterminate = 256 }

  public delegate void TTVChangedEvent(object Sender, TTreeNode Node);
  public delegate void TTVChangingEvent(object Sender, TTreeNode Node, ref bool AllowChange);
  public delegate void TTVCollapsingEvent(object Sender, TTreeNode Node, ref bool AllowCollapse);
  public delegate void TTVCustomDrawItemEvent(TCustomTreeView Sender, TTreeNode Node, TCustomDrawState State, ref bool DefaultDraw);

  public class TTreeNode : MarshalByRefObject
  {
    internal readonly List<TTreeNode> FChildren = new List<TTreeNode>();

    internal TTreeNode(TTreeNodes Owner, TTreeNode Parent, string Text) { this.Owner = Owner; this.Parent = Parent; this.Text = Text ?? ""; }

    public TTreeNodes Owner { get; }
    public TTreeNode Parent { get; private set; }
    public string Text { get; set; }
    public object Data { get; set; }
    public int StateIndex { get; set; } = -1;
    public int ImageIndex { get; set; }
    public int SelectedIndex { get; set; }
    /// <summary>
    /// Expanded is a plain flag in this stub, and clearing it never raises OnCollapsing. In VCL,
    /// collapsing a node first asks OnCollapsing, which can refuse it.
    /// </summary>
    public bool Expanded { get; set; }
    public int Count => FChildren.Count;
    public TTreeNode this[int Index] => FChildren[Index];
    public bool HasChildren => FChildren.Count > 0;
    public int Level => Parent == null ? 0 : Parent.Level + 1;
    internal List<TTreeNode> Siblings => Parent?.FChildren ?? Owner.FRoots;
    public int Index => Siblings.IndexOf(this);
    public bool Selected => Owner.FView.Selected == this;

    /// <summary>The next node in tree order: the first child, else the next sibling of this node or of a parent.</summary>
    public TTreeNode GetNext()
    {
      if (FChildren.Count > 0) return FChildren[0];
      for (TTreeNode N = this; N != null; N = N.Parent)
        if (N.Index + 1 < N.Siblings.Count) return N.Siblings[N.Index + 1];
      return null;
    }

    public void MakeVisible() { for (TTreeNode N = Parent; N != null; N = N.Parent) N.Expanded = true; }
    public void Expand(bool Recurse) { Expanded = true; if (Recurse) foreach (TTreeNode N in FChildren) N.Expand(true); }

    public void AlphaSort(bool ARecurse) => TTreeNodes.Sort(FChildren, ARecurse);

    /// <summary>Deletes the node and its children; a deleted selected node passes the selection to a neighbour.</summary>
    public void Delete()
    {
      TTreeView View = Owner.FView;
      bool WasSelected = View.FSelected != null && (View.FSelected == this || View.FSelected.IsBelow(this));
      int I = Index;
      List<TTreeNode> S = Siblings;
      S.RemoveAt(I);
      if (WasSelected)
      {
        View.FSelected = I < S.Count ? S[I] : I > 0 ? S[I - 1] : Parent;
        View.OnChange?.Invoke(View, View.FSelected);
      }
      Parent = null;
    }

    bool IsBelow(TTreeNode Node) { for (TTreeNode N = Parent; N != null; N = N.Parent) if (N == Node) return true; return false; }
    public void Free() => Delete();
  }

  /// <summary>The nodes of a tree view; indexed in tree order.</summary>
  public class TTreeNodes : MarshalByRefObject
  {
    internal readonly List<TTreeNode> FRoots = new List<TTreeNode>();
    internal readonly TTreeView FView;
    internal TTreeNodes(TTreeView View) { FView = View; }

    IEnumerable<TTreeNode> All()
    {
      for (TTreeNode N = GetFirstNode(); N != null; N = N.GetNext()) yield return N;
    }

    public int Count { get { int N = 0; foreach (TTreeNode _ in All()) N++; return N; } }
    public TTreeNode this[int Index] { get { int I = 0; foreach (TTreeNode N in All()) if (I++ == Index) return N; throw new EListError($"List index out of bounds ({Index})"); } }
    public TTreeNode GetFirstNode() => FRoots.Count > 0 ? FRoots[0] : null;

    public TTreeNode AddChild(TTreeNode Parent, string S) => AddChildObject(Parent, S, null);

    public TTreeNode AddChildObject(TTreeNode Parent, string S, object Ptr)
    {
      TTreeNode N = new TTreeNode(this, Parent, S) { Data = Ptr };
      N.Siblings.Add(N);
      return N;
    }

    public TTreeNode Add(TTreeNode Sibling, string S) => AddChild(Sibling?.Parent, S);

    public void Clear()
    {
      FRoots.Clear();
      if (FView.FSelected != null) { FView.FSelected = null; FView.OnChange?.Invoke(FView, null); }
    }

    internal static void Sort(List<TTreeNode> Nodes, bool Recurse)
    {
      TTreeNode[] A = Nodes.ToArray();
      Nodes.Clear();
      Nodes.AddRange(System.Linq.Enumerable.OrderBy(A, N => N.Text, Comparer<string>.Create(Units.SysUtils.AnsiCompareText)));
      if (Recurse) foreach (TTreeNode N in Nodes) Sort(N.FChildren, true);
    }
  }

  public class TCustomTreeView : TWinControl
  {
    public TCustomTreeView(Component AOwner) : base(AOwner) { }
    [System.ComponentModel.Browsable(false)] public TCanvas Canvas { get; } = new TCanvas();
  }

  public class TTreeView : TCustomTreeView
  {
    internal TTreeNode FSelected;

    public TTreeView(Component AOwner) : base(AOwner) { Items = new TTreeNodes(this); }

    public TTreeNodes Items { get; }
    public bool ReadOnly { get; set; }
    public TImageList Images { get; set; }
    public TTVChangedEvent OnChange { get; set; }
    public TTVChangingEvent OnChanging { get; set; }
    public TTVCollapsingEvent OnCollapsing { get; set; }
    /// <summary>
    /// Nothing is painted in this stub, so this handler is never invoked. In VCL, when it is
    /// assigned, it is called for each node the tree view draws.
    /// </summary>
    public TTVCustomDrawItemEvent OnCustomDrawItem { get; set; }
    public TNotifyEvent OnDblClick { get; set; }
    public TPopupMenu PopupMenu { get; set; }

    /// <summary>Selecting a node asks OnChanging, then reports OnChange.</summary>
    public TTreeNode Selected
    {
      get => FSelected;
      set
      {
        if (value == FSelected) return;
        bool Allow = true;
        OnChanging?.Invoke(this, value, ref Allow);
        if (!Allow) return;
        FSelected = value;
        value?.MakeVisible();
        OnChange?.Invoke(this, value);
      }
    }

    public void AlphaSort(bool ARecurse) => TTreeNodes.Sort(Items.FRoots, ARecurse);
  }
}
