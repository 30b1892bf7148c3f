// Stand-in for VCL.NET's actions (Borland.Vcl, ActnList unit): an action that updates its state through OnUpdate
// and runs OnExecute when enabled; the controls and menu items linked to it take its caption and state.
using System.ComponentModel;

namespace Borland.Vcl
{
  public class TAction : TBasicAction
  {
    public TAction(Component AOwner) { TComponentHelper.Create(this, AOwner); }
    public string Caption { get; set; } = "";
    public string Hint { get; set; } = "";
    public bool Enabled { get; set; } = true;
    public bool Checked { get; set; }
    public bool Visible { get; set; } = true;

    /// <summary>Updates the action first; runs it only when it is then enabled.</summary>
    public override bool Execute()
    {
      Update();
      return Enabled && base.Execute();
    }
  }

  public class TActionList : TComponent { public TActionList(Component AOwner) : base(AOwner) { } }
}
