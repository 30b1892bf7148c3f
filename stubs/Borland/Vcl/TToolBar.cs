// Stand-in for VCL.NET's tool bars (Borland.Vcl, ComCtrls unit): plain controls; nothing is drawn.
using System.ComponentModel;

namespace Borland.Vcl
{
  public class TToolBar : TWinControl { public TToolBar(Component AOwner) : base(AOwner) { } }
  public class TToolButton : TGraphicControl { public TToolButton(Component AOwner) : base(AOwner) { } }
}
