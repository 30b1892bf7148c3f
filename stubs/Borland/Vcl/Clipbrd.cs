// Stand-in for VCL.NET's Clipbrd unit (Borland.Vcl): an in-memory clipboard of this process holding text,
// offered as CF_TEXT, CF_OEMTEXT and CF_UNICODETEXT as Windows offers text.
namespace Borland.Vcl
{
  public class TClipboard : System.MarshalByRefObject
  {
    public const uint CF_TEXT = 1, CF_OEMTEXT = 7, CF_UNICODETEXT = 13;
    string FText;

    public bool HasFormat(uint Format) => FText != null && (Format == CF_TEXT || Format == CF_OEMTEXT || Format == CF_UNICODETEXT);
    public string AsText { get => FText ?? ""; set => FText = value; }
    public void SetTextBuf(string Buffer) => AsText = Buffer;
    public void Clear() => FText = null;
  }
}

namespace Borland.Vcl.Units
{
  public sealed class Clipbrd
  {
    static readonly TClipboard TheClipboard = new TClipboard();
    public static TClipboard Clipboard() => TheClipboard;
  }
}
