// Stand-in for VCL.NET's ActnList unit (Borland.Vcl): actions and action lists, written from what the
// project's language actions override and call. Executing (updating) an action asks its list, then its own
// OnExecute (OnUpdate), then, as the application dispatches an action, the active form (else the main form),
// which executes (updates) it as its target when the action handles that form.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Borland.Delphi;

namespace Borland.Vcl
{
  public delegate void TActionEvent(TBasicAction Action, ref bool Handled);

  public class TBasicAction : TComponent
  {
    public TBasicAction(Component AOwner) : base(AOwner) { }

    /// <summary>"class of TBasicAction", with the virtual constructor.</summary>
    public class ActionClass : ClassReference
    {
      public ActionClass() { }
      public ActionClass(Type InstanceType) : base(InstanceType) { }
      public virtual object CreateInstance(Component AOwner) => Activator.CreateInstance(InstanceType, AOwner);
    }

    public TNotifyEvent OnExecute { get; set; }
    public TNotifyEvent OnUpdate { get; set; }

    // the menu items and controls linked to the action
    readonly List<TComponent> FClients = new List<TComponent>();
    internal void RegisterClient(TComponent Client) { FClients.Add(Client); Change(); }
    internal void UnregisterClient(TComponent Client) => FClients.Remove(Client);
    protected IEnumerable<TComponent> Clients => FClients;
    protected virtual void Change() { }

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

    public virtual void ExecuteTarget(object Target) { }
    public virtual void UpdateTarget(object Target) { }
    public virtual bool HandlesTarget(object Target) => false;
  }

  public class TContainedAction : TBasicAction
  {
    TCustomActionList FActionList;
    public TContainedAction(Component AOwner) : base(AOwner) { }

    public TCustomActionList ActionList
    {
      get => FActionList;
      set
      {
        if (FActionList == value) return;
        FActionList?.FActions.Remove(this);
        FActionList = value;
        FActionList?.FActions.Add(this);
      }
    }

    public override bool Execute() => (FActionList != null && FActionList.ExecuteAction(this)) || base.Execute() || Dispatch(true);
    public override bool Update() => (FActionList != null && FActionList.UpdateAction(this)) || base.Update() || Dispatch(false);

    bool Dispatch(bool Executing)
    {
      TCustomForm Form = Units.Forms.Screen.ActiveForm ?? Units.Forms.Application.MainForm;
      if (Form == null) return false;
      return Executing ? TComponentHelper.ExecuteAction(Form, this) : TComponentHelper.UpdateAction(Form, this);
    }

    public override void Destroy()
    {
      ActionList = null;
      base.Destroy();
    }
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
    public string Category { get; set; } = "";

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

  public class TCustomActionList : TComponent
  {
    internal readonly List<TContainedAction> FActions = new List<TContainedAction>();
    public TCustomActionList(Component AOwner) : base(AOwner) { }

    public TActionEvent OnExecute { get; set; }
    public TActionEvent OnUpdate { get; set; }

    public virtual bool ExecuteAction(TBasicAction Action)
    {
      bool Handled = false;
      OnExecute?.Invoke(Action, ref Handled);
      return Handled;
    }

    public virtual bool UpdateAction(TBasicAction Action)
    {
      bool Handled = false;
      OnUpdate?.Invoke(Action, ref Handled);
      return Handled;
    }
  }

  public class TActionList : TCustomActionList
  {
    public TActionList(Component AOwner) : base(AOwner) { }
    public TImageList Images { get; set; }
  }
}

namespace Borland.Vcl.Units
{
  public sealed partial class ActnList { }
}
