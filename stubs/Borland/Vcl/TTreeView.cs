// Stand-in for VCL.NET's tree view (Borland.Vcl, ComCtrls unit): nodes with text, data and image indexes in a
// tree; Items[i] counts the nodes in display order. Selecting a node raises OnChange. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Borland.Vcl
{
  public delegate void TTVChangedEvent(object Sender, TTreeNode Node);
  public delegate void TTVCollapsingEvent(object Sender, TTreeNode Node, ref bool AllowCollapse);

  public class TTreeNode
  {
    internal readonly List<TTreeNode> FChildren = new List<TTreeNode>();
    internal TTreeNodes FOwner;

    public TTreeNode Parent { get; internal set; }
    public TTreeNodes Owner => FOwner;
    public int Level => Parent == null ? 0 : Parent.Level + 1;
    /// <summary>The position of the node among all nodes of the tree, in display order.</summary>
    public int AbsoluteIndex => FOwner.IndexOf(this);
    public string Text { get; set; } = "";
    public object Data { get; set; }
    public int ImageIndex { get; set; }
    public int SelectedIndex { get; set; }
    public int StateIndex { get; set; } = -1;
    public bool Expanded { get; set; }
    public int Count => FChildren.Count;
    public bool HasChildren => FChildren.Count > 0;
    public TTreeNode this[int Index] => FChildren[Index];

    List<TTreeNode> Siblings => Parent?.FChildren ?? FOwner.FRoots;

    /// <summary>The next node in display order (its first child, else the next sibling of it or an ancestor).</summary>
    public TTreeNode GetNext()
    {
      if (FChildren.Count > 0) return FChildren[0];
      for (TTreeNode N = this; N != null; N = N.Parent)
      {
        List<TTreeNode> S = N.Siblings;
        int I = S.IndexOf(N);
        if (I + 1 < S.Count) return S[I + 1];
      }
      return null;
    }

    public bool AlphaSort(bool ARecurse)
    {
      FChildren.Sort((A, B) => Units.SysUtils.AnsiCompareText(A.Text, B.Text));
      if (ARecurse) foreach (TTreeNode N in FChildren) N.AlphaSort(true);
      return true;
    }

    public void Expand(bool Recurse)
    {
      Expanded = true;
      if (Recurse) foreach (TTreeNode N in FChildren) N.Expand(true);
    }

    /// <summary>Removes the node with its children; a removed selection leaves nothing selected.</summary>
    public void Delete()
    {
      TTreeView T = FOwner.Owner;
      for (TTreeNode N = T.FSelected; N != null; N = N.Parent)
        if (N == this) { T.FSelected = null; break; }
      Siblings.Remove(this);
    }

    public void Free() => Delete();
  }

  public class TTreeNodes
  {
    internal readonly List<TTreeNode> FRoots = new List<TTreeNode>();
    internal TTreeNodes(TTreeView AOwner) { Owner = AOwner; }

    public TTreeView Owner { get; }

    IEnumerable<TTreeNode> All() => FRoots.SelectMany(Walk);
    static IEnumerable<TTreeNode> Walk(TTreeNode N) => new[] { N }.Concat(N.FChildren.SelectMany(Walk));

    public int Count => All().Count();
    public TTreeNode this[int Index] => All().ElementAt(Index);
    internal int IndexOf(TTreeNode N) => All().ToList().IndexOf(N);

    public TTreeNode AddChildObject(TTreeNode Parent, string S, object Data)
    {
      TTreeNode N = new TTreeNode { FOwner = this, Parent = Parent, Text = S ?? "", Data = Data };
      (Parent?.FChildren ?? FRoots).Add(N);
      return N;
    }

    public TTreeNode AddChild(TTreeNode Parent, string S) => AddChildObject(Parent, S, null);

    public void Clear() { FRoots.Clear(); Owner.FSelected = null; }
  }

  public class TTreeView : TWinControl
  {
    internal TTreeNode FSelected;

    public TTreeView(Component AOwner) : base(AOwner) { Items = new TTreeNodes(this); }

    public TTreeNodes Items { get; }
    public TTVChangedEvent OnChange { get; set; }
    public TTVCollapsingEvent OnCollapsing { get; set; }
    public TNotifyEvent OnDblClick { get; set; }
    public TPopupMenu PopupMenu { get; set; }

    /// <summary>Selecting another node raises OnChange.</summary>
    public TTreeNode Selected
    {
      get => FSelected;
      set
      {
        if (FSelected == value) return;
        FSelected = value;
        OnChange?.Invoke(this, value);
      }
    }
  }
}
