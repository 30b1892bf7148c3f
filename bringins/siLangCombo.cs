// Bring-in for the translation editor: the smallest stand-ins of the language combo's classes that
// siLangCombo.TLanguageInfo (filed with the editor, in 002_raltaLia/src/siTransEditor/siTransEditor.cs) calls;
// another branch brings the combo in for real (002_raltaLia/src/siLangCombo). Drop this file at merge.
using System.ComponentModel;
using Borland.Vcl;

namespace siLangCombo
{
  public class TsiLangCombo : TCustomComboBox { public TsiLangCombo(Component AOwner) : base(AOwner) { } }

  public class TLanguageInfos : TCollection
  {
    internal Component FOwner;
    public TLanguageInfos(Component AOwner) : base(new TCollectionItem.__n60825413b35711fca7359582(typeof(TLanguageInfo))) { FOwner = AOwner; }
  }
}

namespace siLangCombo.Units { public sealed class siLangCombo { } }
