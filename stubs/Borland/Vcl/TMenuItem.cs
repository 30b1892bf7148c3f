// Stand-in for VCL.NET's menu items (Borland.Vcl, Menus unit): items with sub-items, linked to an action
// (whose caption and state they take), clicked by the user through Click. Nothing is drawn.
using System.Collections.Generic;
using System.ComponentModel;

namespace Borland.Vcl
{
  public enum TMenuAutoFlag { maAutomatic, maManual, maParent }

  public class TMenuItem : TComponent
  {
    readonly List<TMenuItem> FItems = new List<TMenuItem>();
    TBasicAction FAction;

    public TMenuItem(Component AOwner) : base(AOwner) { }

    public TMenuItem Parent { get; private set; }
    public string Caption { get; set; } = "";
    public bool Enabled { get; set; } = true;
    public bool Visible { get; set; } = true;
    public bool Checked { get; set; }
    public bool Default { get; set; }
    public TNotifyEvent OnClick { get; set; }

    /// <summary>Linking an action gives the item the action's caption and state.</summary>
    public TBasicAction Action
    {
      get => FAction;
      set
      {
        FAction = value;
        if (value is TAction A) { Caption = A.Caption; Enabled = A.Enabled; Checked = A.Checked; Visible = A.Visible; }
      }
    }

    public int Count => FItems.Count;
    public TMenuItem get_Items(int Index) => FItems[Index];
    public TMenuItem this[int Index] => FItems[Index];

    public void Add(TMenuItem Item) { Item.Parent?.Remove(Item); FItems.Add(Item); Item.Parent = this; }
    public void Remove(TMenuItem Item) { FItems.Remove(Item); Item.Parent = null; }
    public void Delete(int Index) => Remove(FItems[Index]);

    /// <summary>The user picks the item: its OnClick, or else its action.</summary>
    public virtual void Click()
    {
      if (!Enabled) return;
      if (OnClick != null) OnClick(this); else FAction?.Execute();
    }

    /// <summary>In a view, an item written inside a menu or another item is one of its items.</summary>
    protected internal override void SetParentComponent(Component Value)
    {
      if (Value is TMenuItem M) M.Add(this); else if (Value is TPopupMenu P) P.Items.Add(this);
    }

    public override void Destroy() { Parent?.Remove(this); base.Destroy(); }
  }
}
