// Stand-in for VCL.NET's ActnList unit (Borland.Vcl): actions, their lists and the clients that follow them,
// written from what the translation editor calls. Brought in with the editor: another branch brings the
// actions too; keep one of the two at merge.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Borland.Vcl
{
  /// <summary>An action: OnExecute runs when it is executed, OnUpdate when it is asked to update itself.</summary>
  public partial class TBasicAction
  {
    readonly List<TComponent> FClients = new List<TComponent>();
    public TNotifyEvent OnExecute { get; set; }
    public TNotifyEvent OnUpdate { get; set; }
    public TComponent ActionComponent { get; set; }

    public virtual bool Execute()
    {
      if (OnExecute == null) return false;
      OnExecute(this);
      return true;
    }

    public virtual bool Update()
    {
      if (OnUpdate == null) return false;
      OnUpdate(this);
      return true;
    }

    internal void RegisterClient(TComponent Client) { FClients.Add(Client); Change(); }
    internal void UnregisterClient(TComponent Client) => FClients.Remove(Client);
    protected IEnumerable<TComponent> Clients => FClients;
    protected virtual void Change() { }
  }

  public class TContainedAction : TBasicAction
  {
    public TContainedAction(Component AOwner) : base(AOwner) { }
    public TActionList ActionList { get; set; }
    public string Category { get; set; } = "";
    protected internal override void SetParentComponent(Component Value) { ActionList = Value as TActionList; }
  }

  /// <summary>An action with the properties its clients (menu items, buttons) show.</summary>
  public class TCustomAction : TContainedAction
  {
    string FCaption = "", FHint = "";
    bool FEnabled = true, FVisible = true, FChecked;

    public TCustomAction(Component AOwner) : base(AOwner) { }

    public string Caption { get => FCaption; set { FCaption = value ?? ""; Change(); } }
    public string Hint { get => FHint; set { FHint = value ?? ""; Change(); } }
    public bool Enabled { get => FEnabled; set { FEnabled = value; Change(); } }
    public bool Visible { get => FVisible; set { FVisible = value; Change(); } }
    public bool Checked { get => FChecked; set { FChecked = value; Change(); } }
    public int ImageIndex { get; set; } = -1;
    public int ShortCut { get; set; }

    /// <summary>The action updates itself first; a disabled action does not run.</summary>
    public override bool Execute()
    {
      Update();
      return Enabled && base.Execute();
    }

    protected override void Change()
    {
      foreach (TComponent C in Clients)
        if (C is TMenuItem M) { M.Caption = Caption; M.Hint = Hint; M.Enabled = Enabled; M.Visible = Visible; M.Checked = Checked; }
        else if (C is TControl Ctl) { Ctl.Caption = Caption; Ctl.Hint = Hint; Ctl.Enabled = Enabled; Ctl.Visible = Visible; }
    }
  }

  public class TAction : TCustomAction { public TAction(Component AOwner) : base(AOwner) { } }

  public class TActionList : TComponent
  {
    public TActionList(Component AOwner) : base(AOwner) { }
    public TImageList Images { get; set; }
  }
}

namespace Borland.Vcl.Units
{
  public sealed class ActnList { }
}
