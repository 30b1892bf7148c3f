// Stand-in for VCL.NET's Menus unit (Borland.Vcl): main and popup menus and their items, written from what this
// project calls. Nothing is shown: a click on an item (Click) runs its action or OnClick, as choosing it does;
// Popup runs OnPopup and leaves the choice to the user, who clicks an item.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Borland.Vcl
{
  public enum TMenuAutoFlag { maAutomatic, maManual, maParent }

  public class TMenuItem : TComponent
  {
    readonly List<TMenuItem> FItems = new List<TMenuItem>();
    TBasicAction FAction;
    bool FChecked;

    public TMenuItem(Component AOwner) : base(AOwner) { }

    public TMenuItem Parent { get; private set; }
    public string Caption { get; set; } = "";
    public string Hint { get; set; } = "";
    public bool Enabled { get; set; } = true;
    public bool Visible { get; set; } = true;
    public bool RadioItem { get; set; }
    public bool Default { get; set; }
    public bool AutoCheck { get; set; }
    public int GroupIndex { get; set; }
    public int ImageIndex { get; set; } = -1;
    public TNotifyEvent OnClick { get; set; }

    /// <summary>A checked radio item unchecks the other radio items of its group.</summary>
    public bool Checked
    {
      get => FChecked;
      set
      {
        FChecked = value;
        if (value && RadioItem && Parent != null)
          foreach (TMenuItem I in Parent.FItems)
            if (I != this && I.RadioItem && I.GroupIndex == GroupIndex) I.FChecked = false;
      }
    }

    /// <summary>The item follows its action: caption, enabled, visible and checked come from it.</summary>
    public TBasicAction Action
    {
      get => FAction;
      set { FAction?.UnregisterClient(this); FAction = value; FAction?.RegisterClient(this); }
    }

    public int Count => FItems.Count;
    public TMenuItem get_Items(int Index) => FItems[Index];
    public TMenuItem this[int Index] => FItems[Index];

    public void Add(TMenuItem Item) => Insert(FItems.Count, Item);

    public void Insert(int Index, TMenuItem Item)
    {
      Item.Parent?.Remove(Item);
      FItems.Insert(Index, Item);
      Item.Parent = this;
    }

    public void Remove(TMenuItem Item) { if (FItems.Remove(Item)) Item.Parent = null; }
    public void Delete(int Index) => Remove(FItems[Index]);
    public int IndexOf(TMenuItem Item) => FItems.IndexOf(Item);

    /// <summary>Choosing the item: its own OnClick where it differs from the action's, else the action.</summary>
    public virtual void Click()
    {
      // the action has updated itself since the user last acted, as VCL's actions do when the application is idle
      FAction?.Update();
      if (!Enabled) return;
      if (AutoCheck) Checked = !Checked;
      if (OnClick != null && (FAction == null || OnClick != FAction.OnExecute)) OnClick(this);
      else if (FAction != null) FAction.Execute();
      else OnClick?.Invoke(this);
    }

    protected internal override void SetParentComponent(Component Value)
    {
      if (Value is TMenuItem M) M.Add(this);
      else if (Value is TMenu Menu) Menu.Items.Add(this);
    }

    public override void Destroy()
    {
      foreach (TMenuItem I in FItems.ToArray()) I.Free();
      Parent?.Remove(this);
      Action = null;
      base.Destroy();
    }
  }

  public class TMenu : TComponent
  {
    public TMenu(Component AOwner) : base(AOwner) { Items = new TMenuItem(null); }
    public TMenuItem Items { get; }
    public TMenuAutoFlag AutoHotkeys { get; set; }
    public TImageList Images { get; set; }
  }

  public class TMainMenu : TMenu { public TMainMenu(Component AOwner) : base(AOwner) { } }

  public class TPopupMenu : TMenu
  {
    public TPopupMenu(Component AOwner) : base(AOwner) { }
    public TComponent PopupComponent { get; set; }
    public TNotifyEvent OnPopup { get; set; }
    public TPoint PopupPoint { get; private set; }

    /// <summary>Opens the menu at a screen point: OnPopup runs; the user then clicks one of its items.</summary>
    public void Popup(int X, int Y)
    {
      PopupPoint = new TPoint { X = X, Y = Y };
      OnPopup?.Invoke(this);
    }
  }
}

namespace Borland.Vcl.Units
{
  public sealed partial class Menus
  {
    /// <summary>A caption without its hotkey ampersands ("&amp;&amp;" stays one ampersand).</summary>
    public static string StripHotkey(string Text)
    {
      System.Text.StringBuilder B = new System.Text.StringBuilder();
      for (int I = 0; I < (Text ?? "").Length; I++)
      {
        if (Text[I] == '&' && I + 1 < Text.Length) I++;
        else if (Text[I] == '&') continue;
        B.Append(Text[I]);
      }
      return B.ToString();
    }
  }
}
