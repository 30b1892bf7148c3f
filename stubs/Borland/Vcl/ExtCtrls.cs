// Stand-in for VCL.NET's ExtCtrls and Buttons units (Borland.Vcl): panels, bevels, splitters and speed buttons
// as plain controls; nothing is drawn.
using System.ComponentModel;

namespace Borland.Vcl
{
  public class TPanel : TWinControl { public TPanel(Component AOwner) : base(AOwner) { } }
  public class TBevel : TGraphicControl { public TBevel(Component AOwner) : base(AOwner) { } }
  public class TSplitter : TGraphicControl { public TSplitter(Component AOwner) : base(AOwner) { } }
  public class TSpeedButton : TGraphicControl { public TSpeedButton(Component AOwner) : base(AOwner) { } }
}

namespace Borland.Vcl.Units
{
  public sealed class Buttons { }
}
