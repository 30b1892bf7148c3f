// New project file (no file declared it): the translated message dialog's companion that CreateMessageDialog uses.
using Borland.Delphi;
using Borland.Vcl;
using System;
using System.Runtime.CompilerServices;

namespace raltaLia
{
  /// <summary>
  /// Companion of a translated message dialog: holds the dialog form and shows its help topic
  /// when the dialog's Help button is used.
  /// </summary>
  [TUnitName("raltaLia")]
  public class TMessageForm
  {
    public TForm MessageForm;

    static TMessageForm()
    {
      RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.raltaLia).TypeHandle);
    }

    public TMessageForm(TForm AForm)
    {
      MessageForm = AForm;
    }

    /// <summary>
    /// Shows the help topic named by the dialog's HelpContext.
    /// </summary>
    public void HelpButtonClick(object Sender)
    {
      raltaLia.Units.raltaLia.DisplayHelpTopic(MessageForm.Handle, MessageForm.HelpContext);
    }
  }
}
