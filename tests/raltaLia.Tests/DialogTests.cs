/*
 * Runs the language component's message and input dialogs in language 2 of the example's main
 * form, and checks how NeedAllDlgs grows and shrinks DlgsCaptions and which captions the
 * shared-strings option gives. Each test sets User before the call that opens a dialog. The
 * active-form hook then hands it every visible form that becomes active, so the action can read
 * the dialog and press a button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Borland.Vcl;
using Borland.Vcl.Units;
using Example;
using Xunit;

namespace raltaLia.Tests
{
  /// <summary>The language component's message and input dialogs, in language 2 of the example's main form; the user
  /// acts in each dialog that comes up.</summary>
  public class DialogTests : IDisposable
  {
    readonly TMainForm F = new TMainForm(Forms.Application);
    /// <summary>
    /// The action for the next dialog; it stays set until replaced, and while it is null dialogs
    /// are not acted on.
    /// </summary>
    Action<TCustomForm> User;

    public DialogTests()
    {
      Forms.Screen.OnActiveFormChange = S => { if (Forms.Screen.ActiveForm is TCustomForm D && D.Visible) User?.Invoke(D); };
      F.siLang1.ActiveLanguage = 2;
    }

    public void Dispose()
    {
      F.Free();
      Forms.Screen.OnActiveFormChange = null;
    }

    static IEnumerable<TControl> ControlsOf(TCustomForm D) => Enumerable.Range(0, D.ControlCount).Select(D.get_Controls);
    /// <summary>
    /// Clicks the first button whose ModalResult is the wanted result.
    /// </summary>
    static void Press(TCustomForm D, int Result) => ControlsOf(D).OfType<TButton>().First(B => B.ModalResult == Result).Click();

    [Fact]
    public void MessageDlgShowsTheActiveLanguageAndReturnsThePressedButton()
    {
      string Seen = null;
      User = D => { Seen = D.Caption + ": " + string.Join(", ", ControlsOf(D).OfType<TButton>().Select(B => B.Caption)); Press(D, Controls.mrNo); };
      // The umlaut checks that the caption text from DlgsCaptions is shown as it is stored.
      F.siLang1.DlgsCaptions.Text = F.siLang1.DlgsCaptions.Text.Replace("Bestaetigen", "Bestätigen");
      Assert.Equal(Controls.mrNo, F.siLang1.MessageDlg("Speichern?", TMsgDlgType.mtConfirmation, TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo | TMsgDlgButtons.mbCancel, 0, TMsgDlgBtn.mbOK, TMsgDlgBtn.mbCancel));
      // Captions come from the German column; Yes and No carry the "&" accelerator, Cancel does
      // not.
      Assert.Equal("Bestätigen: &Ja, &Nein, Abbrechen", Seen);
    }

    [Fact]
    public void InputQueryGivesTheEditedValueOnlyOnOk()
    {
      User = D => { ControlsOf(D).OfType<TEdit>().Single().Text = "typed"; Press(D, Controls.mrOk); };
      string Value = "old";
      Assert.True(F.siLang1.InputQuery("Name", "Your name", ref Value, '\0'));
      Assert.Equal("typed", Value);
      User = D => { ControlsOf(D).OfType<TEdit>().Single().Text = "dropped"; Press(D, Controls.mrCancel); };
      Assert.False(F.siLang1.InputQuery("Name", "Your name", ref Value, '\0'));
      // After Cancel, the ref value keeps its earlier text and the call returns false.
      Assert.Equal("typed", Value);
      // User still cancels here, so InputBox returns the default it was given.
      Assert.Equal("default", F.siLang1.InputBox("Name", "Your name", "default", '\0'));
    }

    [Fact]
    public void NeedAllDlgsAddsTheOtherDialogCaptionsAndTakesThemAway()
    {
      // Setting false first gives a known start; true then makes 86 captions, and false brings the
      // count back to 15.
      F.siLang1.NeedAllDlgs = false;
      F.siLang1.NeedAllDlgs = true;
      Assert.Equal(86, F.siLang1.DlgsCaptions.Count);
      F.siLang1.NeedAllDlgs = false;
      Assert.Equal(15, F.siLang1.DlgsCaptions.Count);
    }

    [Fact]
    public void SharedDialogCaptionsOfTheDispatchersFirstComponentAreItsOwn()
    {
      // With this option, siLang1, as the dispatcher's first component, answers the lookup from
      // its own German captions.
      F.siLang1.Options = TsiLangOptions.loUseExtCommonStrings;
      Assert.Equal("Abbrechen", F.siLang1.GetTextFrom(F.siLang1.DlgsCaptions, "Cancel", true));
    }
  }
}
