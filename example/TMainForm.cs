using System.ComponentModel;
using Borland.Vcl;
using raltaLia;

namespace Example
{
  /// <summary>The host application's main form; its controls and language components come from TMainForm.nfm.</summary>
  public class TMainForm : TForm
  {
    public TLabel Label1;
    public TButton Button1;
    public TEdit Edit1;
    public TMemo Memo1;
    public TStatusBar StatusBar1;
    public TStringField Field1;
    public TsiLangDispatcher siLangDispatcher1;
    public siLangRT.TsiLangRT siLang1;  // run-time language component: `app --edit` opens its translation editor

    public TMainForm(Component AOwner) : base(AOwner) { }
  }
}
