// Stand-in for VCL.NET's panels, splitters, bevels and image lists (Borland.Vcl, ExtCtrls/ImgList units):
// plain controls and components; nothing is drawn.
using System.ComponentModel;

namespace Borland.Vcl
{
  public class TPanel : TWinControl
  {
    public TPanel(Component AOwner) : base(AOwner) { ControlStyle |= TControlStyle.csAcceptsControls; }
    public TNotifyEvent OnResize { get; set; }
  }

  public class TSplitter : TGraphicControl
  {
    public TSplitter(Component AOwner) : base(AOwner) { }
    public bool AutoSnap { get; set; }
    public TNotifyEvent OnMoved { get; set; }
  }

  public class TBevel : TGraphicControl { public TBevel(Component AOwner) : base(AOwner) { } }
  public class TImageList : TComponent { public TImageList(Component AOwner) : base(AOwner) { } }
}
