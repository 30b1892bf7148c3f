// Stand-in for VCL.NET's ExtCtrls controls (Borland.Vcl) that the project's forms use, with the progress bar;
// written from the callers. Nothing is drawn.
using System.ComponentModel;

namespace Borland.Vcl
{
  public class TBevel : TGraphicControl { public TBevel(Component AOwner) : base(AOwner) { } }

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

  public class TImageList : TComponent { public TImageList(Component AOwner) : base(AOwner) { } }

  /// <summary>A progress bar: Position stays within 0..Max.</summary>
  public class TProgressBar : TWinControl
  {
    int FMax = 100, FPosition;
    public TProgressBar(Component AOwner) : base(AOwner) { }
    public int Max { get => FMax; set { FMax = value; Position = FPosition; } }
    public int Position { get => FPosition; set => FPosition = System.Math.Max(0, System.Math.Min(FMax, value)); }
  }

  /// <summary>A group of radio buttons, one per item; ItemIndex is the checked one.</summary>
  public class TRadioGroup : TWinControl
  {
    readonly TStringList FItems = new TStringList();
    int FItemIndex = -1;
    public TRadioGroup(Component AOwner) : base(AOwner) { }
    public TStrings Items { get => FItems; set => FItems.Assign(value); }
    public int ItemIndex { get => FItemIndex < FItems.Count ? FItemIndex : -1; set => FItemIndex = value >= -1 && value < FItems.Count ? value : -1; }
  }
}
