// Stand-in for VCL.NET's ExtCtrls controls (Borland.Vcl) that the project's forms use, with the progress bar;
// written from the callers. Nothing is drawn.
using System.ComponentModel;

namespace Borland.Vcl
{
  public class TBevel : TGraphicControl { public TBevel(Component AOwner) : base(AOwner) { } }

  public class TPanel : TWinControl
  {
    public TPanel(Component AOwner) : base(AOwner) { ControlStyle |= TControlStyle.csAcceptsControls; }
    public TBevelCut BevelOuter { get; set; } = TBevelCut.bvRaised;
    public TBevelCut BevelInner { get; set; }
    public TNotifyEvent OnResize { get; set; }
  }

  public class TSplitter : TGraphicControl
  {
    public TSplitter(Component AOwner) : base(AOwner) { }
    public bool AutoSnap { get; set; }
    public TNotifyEvent OnMoved { get; set; }
  }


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

    public TStrings Items { get => FItems; set { FItems.Assign(value); UpdateButtons(); } }
    public int Columns { get; set; } = 1;

    public int ItemIndex
    {
      get { UpdateButtons(); return FItemIndex; }
      set
      {
        UpdateButtons();
        FItemIndex = value >= -1 && value < FItems.Count ? value : -1;
        for (int I = 0; I < ControlCount; I++) ((TRadioButton)get_Controls(I)).Checked = I == FItemIndex;
      }
    }

    /// <summary>The group's buttons follow its items (VCL rebuilds them when Items changes).</summary>
    void UpdateButtons()
    {
      bool Same = ControlCount == FItems.Count;
      for (int I = 0; Same && I < FItems.Count; I++) Same = get_Controls(I).Caption == FItems[I];
      if (Same) return;
      while (ControlCount > 0) get_Controls(0).Free();
      for (int I = 0; I < FItems.Count; I++)
      {
        TRadioButton B = new TRadioButton(null) { Caption = FItems[I], Parent = this };
        int Index = I;
        B.OnClick = S => FItemIndex = Index;
      }
      if (FItemIndex >= FItems.Count) FItemIndex = -1;
    }
  }
}

namespace Borland.Vcl.Units
{
  public sealed partial class ExtCtrls
  {
    /// <summary>Draws a 3-D frame of Width pixels inside Rect (nothing is drawn) and shrinks Rect by it.</summary>
    public static void Frame3D(TCanvas Canvas, ref TRect Rect, TColor TopColor, TColor BottomColor, int Width)
    {
      Rect.Left += Width; Rect.Top += Width; Rect.Right -= Width; Rect.Bottom -= Width;
    }
  }
}
