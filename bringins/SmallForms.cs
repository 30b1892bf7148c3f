// Bring-in for the translation editor: the smallest stand-ins of the units of the editor's smaller forms
// (_WidthsTooltip, _deffonts, _statistics, _langnames) and of the units siConsts and siLngLnk, which another
// branch brings in for real with those forms. Until they join: no width tooltip is shown, the default-fonts list
// is empty (no language has a default font or charset), and the statistics, language-names and default-fonts
// dialogs show nothing and answer as a dialog closed at once (mrCancel). Drop this file at merge.
using Borland.Vcl;

namespace _WidthsTooltip.Units
{
  public sealed class _WidthsTooltip
  {
    public static void ShowWidthTooltip(string[] ALanguages, string[] Values, TRect CellRect, int ActiveLanguage) { }
    public static void HideWidthTooltip() { }
    public static void UpdateLanguageWidthTooltip(int Index, string Value) { }
  }
}

namespace _deffonts
{
  public struct TLangName { public byte[] Data; }

  public class TDefFontsList
  {
    public string GetLangFontName(TLangName ALanguage) => "";
    public TFontCharset GetLangCharset(TLangName ALanguage) => TFontCharset.DEFAULT_CHARSET;
  }
}

namespace _deffonts.Units
{
  public sealed class _deffonts
  {
    public static global::_deffonts.TDefFontsList DefFontsList = new global::_deffonts.TDefFontsList();
    public static TModalResult DefFontsDlg(global::_deffonts.TDefFontsList List) => TModalResult.mrCancel;
  }
}

namespace _statistics.Units
{
  public sealed class _statistics
  {
    public static void DisplayStatistics(raltaLia.TsiCustomLang SiLang, string InfoName) { }
  }
}

namespace _langnames.Units
{
  public sealed class _langnames
  {
    public static ushort ChangeLanguagesDlg(TStrings ALangList) => (ushort)TModalResult.mrCancel;
  }
}

namespace siConsts.Units { public sealed class siConsts { } }
namespace siLngLnk.Units { public sealed class siLngLnk { } }
