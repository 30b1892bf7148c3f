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
    public TStatusPanels() : base(new TCollectionItem.__n60825413b35711fca7359582(typeof(TStatusPanel))) { }
    public TStatusPanel this[int Index] => (TStatusPanel)get_Items(Index);
  }

  public class TStatusBar : TWinControl
  {
    public TStatusBar(Component AOwner) : base(AOwner) { }
    public TStatusPanels Panels { get; } = new TStatusPanels();
    public bool SimplePanel { get; set; }
    public string SimpleText { get; set; } = "";
  }

  public class TTreeNode : System.MarshalByRefObject
  {
    internal TTreeNode(TTreeNodes Owner, TTreeNode Parent, string Text) { this.Owner = Owner; this.Parent = Parent; this.Text = Text ?? ""; }
    public TTreeNodes Owner { get; }
    public TTreeNode Parent { get; }
    public string Text { get; set; }
    public int Level => Parent == null ? 0 : Parent.Level + 1;
    /// <summary>The position of the node among all nodes of the tree.</summary>
    public int AbsoluteIndex => Owner.FNodes.IndexOf(this);
  }

  /// <summary>The nodes of a tree view; Item[Index] counts every node in display order.</summary>
  public class TTreeNodes : System.MarshalByRefObject
  {
    internal readonly List<TTreeNode> FNodes = new List<TTreeNode>();
    public int Count => FNodes.Count;
    public TTreeNode this[int Index] => FNodes[Index];

    int End(TTreeNode Parent)
    {
      if (Parent == null) return FNodes.Count;
      int I = Parent.AbsoluteIndex + 1;
      while (I < FNodes.Count && FNodes[I].Level > Parent.Level) I++;
      return I;
    }

    /// <summary>Adds a node as the last child of Parent (a root node when Parent is nil).</summary>
    public TTreeNode AddChild(TTreeNode Parent, string S)
    {
      TTreeNode N = new TTreeNode(this, Parent, S);
      FNodes.Insert(End(Parent), N);
      return N;
    }

  }

  public class TTreeView : TWinControl
  {
    public TTreeView(Component AOwner) : base(AOwner) { }
    public TTreeNodes Items { get; } = new TTreeNodes();
  }

  public class TListItem : System.MarshalByRefObject
  {
    internal TListItem(TListItems Owner) { this.Owner = Owner; }
    public TListItems Owner { get; }
    public string Caption { get; set; } = "";
  }

  public class TListItems : System.MarshalByRefObject
  {
    internal readonly List<TListItem> FItems = new List<TListItem>();
    public int Count => FItems.Count;
    public TListItem this[int Index] => FItems[Index];
    public TListItem Add() { TListItem I = new TListItem(this); FItems.Add(I); return I; }
  }

  public class TListView : TWinControl
  {
    public TListView(Component AOwner) : base(AOwner) { }
    public TListItems Items { get; } = new TListItems();
  }
}

namespace Borland.Vcl.Units
{
  public sealed class ComCtrls { }
}
