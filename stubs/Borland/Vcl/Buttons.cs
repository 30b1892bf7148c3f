// Stand-in for VCL.NET's Buttons unit (Borland.Vcl): bitmap and speed buttons, written from what the translation
// editor's forms call; they click like buttons.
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
