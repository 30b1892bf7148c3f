using System.ComponentModel;
using Borland.Vcl;

namespace raltaLia.Tests
{
  /// <summary>A second form of the host with its own language component (view: TSecondForm.nfm), for files that hold several forms.</summary>
  public class TSecondForm : TForm
  {
    public TLabel Label1;
    public TsiLang siLang1;

    public TSecondForm(Component AOwner) : base(AOwner) { }
  }
}
