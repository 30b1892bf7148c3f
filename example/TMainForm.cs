/*
 * Public fields of the main form, which Program reads and drives directly: it sets the language
 * through siLangDispatcher1 or siLang1, then prints the controls' captions, hints and texts.
 */
using System.ComponentModel;
using Borland.Vcl;
using raltaLia;
using siActns;
using siDialog;
using siLangCombo;
using siLangRT;

namespace Example
{
  /// <summary>The host application's main form; its controls and language components come from TMainForm.nfm.</summary>
  public class TMainForm : TForm
  {
    public TLabel Label1;
    public TsiLabel siLabel1;
    public TButton Button1;
    public TEdit Edit1;
    public TMemo Memo1;
    public TStatusBar StatusBar1;
    public TStringField Field1;
    public TsiLangDispatcher siLangDispatcher1;
    public TsiLangRT siLang1;
    public TLabel Label2;
    public TsiLangCombo siLangCombo1;
    public TActionList ActionList1;
    public TsiLangChangeLanguage siLangChangeLanguage1;
    public TsiOpenDialog OpenDialog1;

    /// <summary>
    /// Program passes Forms.Application as the owner, and the constructor only hands it on to
    /// TForm.
    /// </summary>
    public TMainForm(Component AOwner) : base(AOwner) { }
  }
}
