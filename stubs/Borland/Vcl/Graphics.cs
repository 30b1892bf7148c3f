// Stand-in for VCL.NET's Graphics unit (Borland.Vcl): colours, fonts and a canvas that draws nothing. Its text
// metrics are fixed and the same as stubs/win32's DrawText: 8 pixels a character, 16 pixels a line.
using System;
using Borland.Delphi;

namespace Borland.Vcl
{
  public enum TColor
  {
    clBlack = 0x000000, clRed = 0x0000FF, clFuchsia = 0xFF00FF, clWhite = 0xFFFFFF,
    clHighlight = unchecked((int)0xFF00000D), clHighlightText = unchecked((int)0xFF00000E),
    clBtnFace = unchecked((int)0xFF00000F), clBtnShadow = unchecked((int)0xFF000010), clGrayText = unchecked((int)0xFF000011),
    clBtnHighlight = unchecked((int)0xFF000014), clWindow = unchecked((int)0xFF000005), clWindowText = unchecked((int)0xFF000008)
  }

  public enum TFontCharset : byte
  {
    ANSI_CHARSET = 0, DEFAULT_CHARSET = 1, SYMBOL_CHARSET = 2, MAC_CHARSET = 77, SHIFTJIS_CHARSET = 128,
    HANGEUL_CHARSET = 129, JOHAB_CHARSET = 130, GB2312_CHARSET = 134, CHINESEBIG5_CHARSET = 136, GREEK_CHARSET = 161,
    TURKISH_CHARSET = 162, VIETNAMESE_CHARSET = 163, HEBREW_CHARSET = 177, ARABIC_CHARSET = 178, BALTIC_CHARSET = 186,
    RUSSIAN_CHARSET = 204, THAI_CHARSET = 222, EASTEUROPE_CHARSET = 238, OEM_CHARSET = 255
  }

  /// <summary>Marks a string that holds a font name (Delphi's TFontName).</summary>
  [AttributeUsage(AttributeTargets.All)] public sealed class TFontNameAttribute : Attribute { }

  public enum TFontStyle { fsBold, fsItalic, fsUnderline, fsStrikeOut }
  [Flags] public enum TFontStyles { fsBold = 1, fsItalic = 2, fsUnderline = 4, fsStrikeOut = 8 }

  public abstract class TGraphicsObject : MarshalByRefObject, IVclPersistent
  {
    public TNotifyEvent OnChange { get; set; }
    protected void Changed() => OnChange?.Invoke(this);
    public virtual void Assign(MarshalByRefObject Source) => TPersistentHelper.Assign(this, Source);
    public void Free() { }
    void IVclPersistent.AssignTo(MarshalByRefObject Dest) => TPersistentHelper.AssignTo(this, Dest);
    void IVclPersistent.DefineProperties(TFiler Filer) { }
    MarshalByRefObject IVclPersistent.GetOwner() => null;
  }

  public class TFont : TGraphicsObject
  {
    string FName = "MS Sans Serif";
    int FSize = 8;
    TFontCharset FCharset = TFontCharset.DEFAULT_CHARSET;
    TColor FColor = TColor.clWindowText;
    TFontStyles FStyle;

    public string Name { get => FName; set { FName = value; Changed(); } }
    public int Size { get => FSize; set { FSize = value; Changed(); } }
    public int Height { get => -FSize * 96 / 72; set { FSize = -value * 72 / 96; Changed(); } }
    public TFontCharset Charset { get => FCharset; set { FCharset = value; Changed(); } }
    public TColor Color { get => FColor; set { FColor = value; Changed(); } }
    public TFontStyles Style { get => FStyle; set { FStyle = value; Changed(); } }
    public int Handle => 1;

    public override void Assign(MarshalByRefObject Source)
    {
      if (Source is TFont F) { FName = F.FName; FSize = F.FSize; FCharset = F.FCharset; FColor = F.FColor; FStyle = F.FStyle; Changed(); }
      else base.Assign(Source);
    }
  }

  /// <summary>A picture: its size only, nothing is drawn.</summary>
  public class TGraphic : TGraphicsObject
  {
    public int Width { get; set; }
    public int Height { get; set; }
    public override void Assign(MarshalByRefObject Source)
    {
      if (Source is TGraphic G) { Width = G.Width; Height = G.Height; Changed(); }
      else base.Assign(Source);
    }
  }

  public class TBitmap : TGraphic
  {
    /// <summary>The module's bitmap resources are lost (none is linked into the stand-in), so every name is a
    /// missing resource: it gives a blank bitmap of one 16x16 image, the size of an image list's image.</summary>
    public void LoadFromResourceName(uint Instance, string ResName) { Width = 16; Height = 16; Changed(); }

    /// <summary>Takes the size from the file's BMP header (BITMAPINFOHEADER width and height).</summary>
    public void LoadFromFile(string FileName)
    {
      byte[] B = System.IO.File.ReadAllBytes(FileName);
      if (B.Length < 26 || B[0] != 'B' || B[1] != 'M') throw new System.IO.InvalidDataException("Bitmap image is not valid");
      Width = BitConverter.ToInt32(B, 18);
      Height = Math.Abs(BitConverter.ToInt32(B, 22));
      Changed();
    }
  }

  public enum TBrushStyle { bsSolid, bsClear }
  public class TBrush : TGraphicsObject { public TColor Color { get; set; } = TColor.clWhite; public TBrushStyle Style { get; set; } }
  public enum TPenStyle { psSolid, psDash, psDot, psDashDot, psDashDotDot, psClear, psInsideFrame }
  public class TPen : TGraphicsObject { public TColor Color { get; set; } = TColor.clBlack; public TPenStyle Style { get; set; } }

  /// <summary>A canvas that draws nothing and measures text with the fixed metrics.</summary>
  public class TCanvas : MarshalByRefObject, IDisposable
  {
    public const int CharWidth = 8, LineHeight = 16;
    readonly TFont FFont = new TFont();
    public TFont Font { get => FFont; set => FFont.Assign(value); }
    public TBrush Brush { get; } = new TBrush();
    public TPen Pen { get; } = new TPen();
    public uint Handle { get; set; } = 1;
    public TPoint PenPos;

    public int TextWidth(string Text) => (Text?.Length ?? 0) * CharWidth;
    public int TextHeight(string Text) => LineHeight;
    public void TextOut(int X, int Y, string Text) { PenPos.X = X + TextWidth(Text); PenPos.Y = Y; }
    public void TextRect(TRect Rect, int X, int Y, string Text) { }

    readonly System.Collections.Generic.List<(TRect R, TColor C)> Fills = new System.Collections.Generic.List<(TRect, TColor)>();

    /// <summary>Fills the rectangle with the brush: the canvas keeps the fills, the colour its pixels show.</summary>
    public void FillRect(TRect Rect)
    {
      Fills.RemoveAll(F => F.R.Left >= Rect.Left && F.R.Top >= Rect.Top && F.R.Right <= Rect.Right && F.R.Bottom <= Rect.Bottom);
      Fills.Add((Rect, Brush.Color));
    }

    /// <summary>The colour of a pixel: the last fill over it, else white.</summary>
    public TColor get_Pixels(int X, int Y)
    {
      for (int I = Fills.Count - 1; I >= 0; I--)
        if (X >= Fills[I].R.Left && X < Fills[I].R.Right && Y >= Fills[I].R.Top && Y < Fills[I].R.Bottom) return Fills[I].C;
      return TColor.clWhite;
    }

    public void Rectangle(int X1, int Y1, int X2, int Y2) { PenPos.X = X1; PenPos.Y = Y1; }
    public void DrawFocusRect(TRect Rect) { }
    public void MoveTo(int X, int Y) { PenPos.X = X; PenPos.Y = Y; }
    public void Draw(int X, int Y, TGraphic Graphic) { }
    public void LineTo(int X, int Y) { PenPos.X = X; PenPos.Y = Y; }
    public void Dispose() { }
    public void Free() { }
  }
}

namespace Borland.Vcl.Units
{
  public sealed class Graphics
  {
    public const TColor clBlack = TColor.clBlack, clWindow = TColor.clWindow, clWindowText = TColor.clWindowText,
      clHighlight = TColor.clHighlight, clHighlightText = TColor.clHighlightText, clBtnShadow = TColor.clBtnShadow,
      clBtnHighlight = TColor.clBtnHighlight;

    /// <summary>The identifier of a charset value (e.g. 204: RUSSIAN_CHARSET); false for an unknown value.</summary>
    public static bool CharsetToIdent(int Charset, ref string Ident)
    {
      if (Charset < 0 || Charset > 255 || !Enum.IsDefined(typeof(TFontCharset), (byte)Charset)) return false;
      Ident = ((TFontCharset)(byte)Charset).ToString();
      return true;
    }

    /// <summary>The charset value of an identifier (case-insensitive); false for an unknown one.</summary>
    public static bool IdentToCharset(string Ident, ref int Charset)
    {
      foreach (TFontCharset C in Enum.GetValues(typeof(TFontCharset)))
        if (string.Equals(C.ToString(), Ident, StringComparison.OrdinalIgnoreCase)) { Charset = (int)C; return true; }
      return false;
    }

    /// <summary>Passes the identifier of every known charset to Proc.</summary>
    public static void GetCharsetValues(TGetStrProc Proc)
    {
      foreach (TFontCharset C in Enum.GetValues(typeof(TFontCharset))) Proc(C.ToString());
    }

    /// <summary>A colour's name ("clRed"), or its value as "$00BBGGRR".</summary>
    public static string ColorToString(TColor Color) =>
      Enum.IsDefined(typeof(TColor), Color) ? Color.ToString() : "$" + ((int)Color).ToString("X8");

    /// <summary>A colour from its name or number (decimal, or hexadecimal after "$").</summary>
    public static TColor StringToColor(string S)
    {
      if (Enum.TryParse(S, true, out TColor C) && !char.IsDigit((S ?? " ")[0]) && (S ?? " ")[0] != '-') return C;
      return (TColor)SysUtils.StrToInt(S);
    }
  }
}
