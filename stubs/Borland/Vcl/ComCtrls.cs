// Stand-in for VCL.NET's common controls (Borland.Vcl) that this project and its example use; nothing is drawn.
using System.ComponentModel;

namespace Borland.Vcl
{
  public class TStatusPanel : TCollectionItem
  {
    public TStatusPanel(TCollection Collection) : base(Collection) { }
    public string Text { get; set; } = "";
    public int Width { get; set; } = 50;
  }

  public class TStatusPanels : TCollection
  {
    public TStatusPanels() : base(new TCollectionItem.__n60825413b35711fca7359582(typeof(TStatusPanel))) { }
    public TStatusPanel this[int Index] => (TStatusPanel)get_Items(Index);
    public new TStatusPanel get_Items(int Index) => (TStatusPanel)base.get_Items(Index);
  }

  public class TStatusBar : TWinControl
  {
    public TStatusBar(Component AOwner) : base(AOwner) { }
    public TStatusPanels Panels { get; } = new TStatusPanels();
    public bool SimplePanel { get; set; }
    public string SimpleText { get; set; } = "";
  }
}
