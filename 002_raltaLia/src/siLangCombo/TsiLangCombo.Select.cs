// The part of TsiLangCombo that neither part holds: its links and info collection, what a picked row does,
// and its class reference (the one the IDE registration names).
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;

namespace siLangCombo
{
  public partial class TsiLangCombo
  {
    internal raltaLia.TsiCustomLang FsiLang;
    internal raltaLia.TsiLangDispatcher FsiLangDispatcher;
    internal TLanguageInfos FLanguageInfos;

    /// <summary>
    /// Picking a row switches to its language: on the dispatcher when one is linked, else on the language
    /// component (rows are the languages in order, so row 0 is language 1). Then OnSelect (OnChange) runs.
    /// </summary>
    protected internal override void Select()
    {
      if (ItemIndex >= 0)
      {
        if (FsiLangDispatcher != null)
          FsiLangDispatcher.ActiveLanguage = ItemIndex + 1;
        else if (FsiLang != null)
          FsiLang.ActiveLanguage = ItemIndex + 1;
      }
      base.Select();
    }

    [ComVisible(false), CLSCompliant(false)]
    public class LangComboFactory : TControl.TControlClass
    {
      public static LangComboFactory Instance = new LangComboFactory();

      public LangComboFactory() { FInstanceTypeHandle = typeof(TsiLangCombo).TypeHandle; }

      public override object Create(Component AOwner) => new TsiLangCombo(AOwner);
    }
  }
}
