// Stand-in for VCL.NET's page control (Borland.Vcl, ComCtrls unit): its pages are the tab sheets placed on it, in
// order; setting ActivePage from code raises no OnChange, as in VCL. Nothing is drawn.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Borland.Vcl
{
  public class TTabSheet : TWinControl
  {
    public TTabSheet(Component AOwner) : base(AOwner) { ControlStyle |= TControlStyle.csAcceptsControls; }
  }

  public class TPageControl : TWinControl
  {
    public TPageControl(Component AOwner) : base(AOwner) { }
    List<TTabSheet> Pages => FControls.OfType<TTabSheet>().ToList();
    public int PageCount => Pages.Count;
    public TTabSheet get_Pages(int Index) => Pages[Index];
    public TTabSheet ActivePage { get; set; }
    public TNotifyEvent OnChange { get; set; }
  }
}
