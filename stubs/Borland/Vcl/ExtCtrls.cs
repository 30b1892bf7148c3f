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

  public enum TDrawingStyle { dsFocus, dsSelected, dsNormal, dsTransparent }

  /// <summary>A list of images of one size (Width x Height); it keeps their count, nothing is drawn.</summary>
  public class TImageList : TComponent
  {
    public TImageList(Component AOwner) : base(AOwner) { }
    public int Width { get; set; } = 16;
    public int Height { get; set; } = 16;
    public TDrawingStyle DrawingStyle { get; set; } = TDrawingStyle.dsNormal;
    public int Count { get; private set; }
    public void Clear() => Count = 0;

    /// <summary>Cuts the bitmap into images of the list's width (the mask colour only marks transparency);
    /// returns the index of the first one added, -1 when none fits.</summary>
    public int AddMasked(TBitmap Image, TColor MaskColor)
    {
      int N = Width > 0 ? Image.Width / Width : 0;
      if (N == 0) return -1;
      Count += N;
      return Count - N;
    }

    /// <summary>Image Index into Image, sized as the list's images; false for an index out of the list.</summary>
    public bool GetBitmap(int Index, TBitmap Image)
    {
      if (Index < 0 || Index >= Count || Image == null) return false;
      Image.Width = Width;
      Image.Height = Height;
      return true;
    }

    public void Draw(TCanvas Canvas, int X, int Y, int Index, bool Enabled) { }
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
    public TStrings Items { get => FItems; set => FItems.Assign(value); }
    public int ItemIndex { get => FItemIndex < FItems.Count ? FItemIndex : -1; set => FItemIndex = value >= -1 && value < FItems.Count ? value : -1; }
  }
}
