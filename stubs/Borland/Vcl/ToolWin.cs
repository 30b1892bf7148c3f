// Stand-in for VCL.NET's tool bars and tab control (Borland.Vcl, ComCtrls and ToolWin units), written from what
// the translation editor calls: containers and buttons that follow their actions; nothing is drawn.
using System.ComponentModel;

namespace Borland.Vcl
{
  public class TToolBar : TWinControl
  {
    public TToolBar(Component AOwner) : base(AOwner) { }
    public TImageList Images { get; set; }
  }

  public class TToolButton : TControl
  {
    public TToolButton(Component AOwner) : base(AOwner) { }
    public int ImageIndex { get; set; } = -1;
  }

  /// <summary>A row of tabs; the user picking a tab sets TabIndex and raises OnChange.</summary>
  public class TTabControl : TWinControl
  {
    readonly TStringList FTabs = new TStringList();
    public TTabControl(Component AOwner) : base(AOwner) { }
    public TStrings Tabs { get => FTabs; set => FTabs.Assign(value); }
    public int TabIndex { get; set; }
    public TNotifyEvent OnChange { get; set; }
  }
}

namespace Borland.Vcl.Units
{
  public sealed class ComCtrls { }
  public sealed class ToolWin { }
}
