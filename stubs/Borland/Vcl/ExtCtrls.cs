// Stand-in for VCL.NET's ExtCtrls unit (Borland.Vcl): panels, splitters, bevels and radio groups, written from
// what the translation editor calls; nothing is drawn.
using System.ComponentModel;

namespace Borland.Vcl
{
  public class TPanel : TWinControl
  {
    public TPanel(Component AOwner) : base(AOwner) { }
    public TBevelCut BevelOuter { get; set; } = TBevelCut.bvRaised;
    public TBevelCut BevelInner { get; set; }
  }

  public class TSplitter : TGraphicControl
  {
    public TSplitter(Component AOwner) : base(AOwner) { }
    public bool AutoSnap { get; set; } = true;
    public TNotifyEvent OnMoved { get; set; }
  }

  public class TBevel : TGraphicControl { public TBevel(Component AOwner) : base(AOwner) { } }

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
    /// <summary>Draws a 3-D frame of Width pixels inside Rect and shrinks Rect by it.</summary>
    public static void Frame3D(TCanvas Canvas, ref TRect Rect, TColor TopColor, TColor BottomColor, int Width)
    {
      Rect.Left += Width; Rect.Top += Width; Rect.Right -= Width; Rect.Bottom -= Width;
    }
  }
}
