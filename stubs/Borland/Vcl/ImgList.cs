// Stand-in for VCL.NET's ImgList unit (Borland.Vcl): an image list that holds no images (the views' bitmaps
// are lost with their resources).
using System.ComponentModel;

namespace Borland.Vcl
{
  public class TImageList : TComponent
  {
    public TImageList(Component AOwner) : base(AOwner) { }
    public int Width { get; set; } = 16;
    public int Height { get; set; } = 16;
    public int Count => 0;
  }
}

namespace Borland.Vcl.Units
{
  public sealed class ImgList { }
}
