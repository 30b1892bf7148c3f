// Stand-in for VCL.NET's StdCtrls unit (Borland.Vcl): check boxes and radio buttons, written from what the
// translation editor's forms call; a click checks them.
using System.ComponentModel;

namespace Borland.Vcl
{
  public class TCheckBox : TButtonControl
  {
    public TCheckBox(Component AOwner) : base(AOwner) { }
    public bool Checked { get; set; }
    public override void Click() { Checked = !Checked; base.Click(); }
  }

  public class TRadioButton : TButtonControl
  {
    public TRadioButton(Component AOwner) : base(AOwner) { }
    public bool Checked { get; set; }
    public override void Click() { Checked = true; base.Click(); }
  }
}
