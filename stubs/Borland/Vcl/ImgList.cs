// Stand-in for VCL.NET's ImgList unit (Borland.Vcl): an image list that counts its images and draws nothing
// (the views' bitmaps are lost with their resources).
using System.ComponentModel;

namespace Borland.Vcl
{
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
}

namespace Borland.Vcl.Units
{
  public sealed class ImgList { }
}
