// Stand-in for VCL.NET's Buttons unit (Borland.Vcl): the speed button; nothing is drawn.
using System.ComponentModel;

namespace Borland.Vcl
{
  public class TBitBtn : TButton { public TBitBtn(Component AOwner) : base(AOwner) { } }
  public class TSpeedButton : TGraphicControl { public TSpeedButton(Component AOwner) : base(AOwner) { } }
}

namespace Borland.Vcl.Units
{
  public sealed class Buttons { }
}
