/*
 * Tests the run-time language component and its dispatcher on the example's main form. They cover
 * switching languages, fallbacks, exclusions, the change events, range errors, lookups by ID,
 * adding, moving and deleting language columns, test mode and the nag. The constructor builds a
 * fresh main form for each test and Dispose frees it. The screen's active-form hook records the
 * caption of each visible form that becomes active, and that record is how the nag dialog is seen.
 */
using System;
using System.Collections.Generic;
using Borland.Vcl;
using Borland.Vcl.Units;
using Example;
using raltaLia;
using Xunit;

// the stand-in's screen, application and atom table are one per process
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace raltaLia.Tests
{
  /// <summary>The core's jobs on the example's main form (its view holds the language components).</summary>
  public class CoreTests : IDisposable
  {
    /// <summary>
    /// Captions of the visible forms that become the screen's active form during one test, in the
    /// order they came up.
    /// </summary>
    readonly List<string> Dialogs = new List<string>();
    readonly TMainForm F;

    public CoreTests()
    {
      // The hook is set before the form is built, so a dialog raised while the form is being
      // constructed is recorded too.
      Forms.Screen.OnActiveFormChange = S => { if (Forms.Screen.ActiveForm is TCustomForm D && D.Visible) Dialogs.Add(D.Caption); };
      F = new TMainForm(Forms.Application);
    }

    public void Dispose()
    {
      F.Free();
      // Clearing the hook keeps a later test from adding to this instance's list.
      Forms.Screen.OnActiveFormChange = null;
    }

    /// <summary>
    /// Each row of Captions and Strings is an ID followed by one text per language, and each field
    /// ends in this character; setting LangDelim to 9 turns every one of them into a tab.
    /// </summary>
    const char D = '\x01';

    [Fact]
    public void SwitchingTheLanguageRewritesTheForm()
    {
      Assert.Equal(("English", "English"), (F.siLang1.Language, F.siLangDispatcher1.Language));
      // Putting an umlaut into the German cell lets the later switch to language 2 check that
      // non-ASCII text reaches the button unchanged.
      F.siLang1.Captions.Text = F.siLang1.Captions.Text.Replace("Druecken", "Drücken");
      // Setting the dispatcher's language by name carries over to siLang1, which lands on column
      // 3, because languages count from 1 in the order English, Deutsch, Francais.
      F.siLangDispatcher1.Language = "Francais";
      Assert.Equal(3, F.siLang1.ActiveLanguage);
      Assert.Equal("Exemple", F.Caption);
      Assert.Equal("Bonjour", F.Label1.Caption);
      Assert.Equal("Appuyez sur le bouton", F.Button1.Hint);
      Assert.Equal("Nom", F.Field1.DisplayLabel);
      // Font name and charset are per language as well; switching back to English restores Courier
      // New.
      Assert.Equal(("Tahoma", TFontCharset.EASTEUROPE_CHARSET), (F.Memo1.Font.Name, F.Memo1.Font.Charset));
      Assert.Equal("\"Premiere ligne\",\"Deuxieme ligne\"", F.Memo1.Lines.CommaText);
      Assert.Equal("Tapez ici", F.Edit1.Text);
      Assert.Equal("Pret", F.StatusBar1.Panels[0].Text);
      Assert.Equal("NAME_FR", F.Field1.FieldName);

      // ActiveLanguage takes the 1-based column number, while Language takes the name.
      F.siLang1.ActiveLanguage = 2;
      Assert.Equal(("Beispiel", "Hallo", "Drücken"), (F.Caption, F.Label1.Caption, F.Button1.Caption));
      F.siLang1.Language = "English";
      Assert.Equal(("Example", "Hello", "Courier New"), (F.Caption, F.Label1.Caption, F.Memo1.Font.Name));
    }

    [Fact]
    public void EmptyTranslationsFallBackToTheDefaultLanguageWhenAsked()
    {
      // Swaps the Label1 row for one whose German field is empty (two delimiters in a row).
      F.siLang1.Captions.set_Strings(F.siLang1.Captions.IndexOf("Label1" + D + "Hello" + D + "Hallo" + D + "Bonjour" + D), "Label1" + D + "Hello" + D + D + "Bonjour" + D);
      F.siLang1.ActiveLanguage = 2;
      // With no fallback, the empty German cell leaves Label1 at its English text.
      Assert.Equal("Hello", F.Label1.Caption);
      F.siLang1.UseDefaultLanguage = true;
      F.siLang1.DefaultLanguage = 3;
      // Going through language 1 makes the step to 2 a real change, so the empty German cell now
      // takes the text of default language 3.
      F.siLang1.ActiveLanguage = 1;
      F.siLang1.ActiveLanguage = 2;
      Assert.Equal("Bonjour", F.Label1.Caption);
    }

    [Fact]
    public void DoNotTranslateAndExcludedPropertiesAreLeftAlone()
    {
      // DoNotTranslate names whole components; ExcludedProperties names properties on any
      // component.
      F.siLang1.DoNotTranslate = new TStringList { Text = "Label1" };
      F.siLang1.ExcludedProperties = new TStringList { Text = "Hint" };
      F.siLang1.ActiveLanguage = 2;
      Assert.Equal("Hello", F.Label1.Caption);
      Assert.Equal("Press the button", F.Button1.Hint);
      // Button1's caption still turns German; only its Hint is skipped.
      Assert.Equal("Druecken", F.Button1.Caption);
    }

    [Fact]
    public void LanguageChangeEventsCanVetoAndReport()
    {
      int Changed = 0;
      F.siLang1.OnChangeLanguage += S => Changed++;
      F.siLang1.OnLanguageChanging += (object S, int NewLanguage, ref bool AllowChange) => AllowChange = NewLanguage != 3;
      F.siLang1.ActiveLanguage = 3;
      // The vetoed switch leaves language 1 and the English caption, and OnChangeLanguage is not
      // raised.
      Assert.Equal((1, "Example", 0), (F.siLang1.ActiveLanguage, F.Caption, Changed));
      F.siLang1.ActiveLanguage = 2;
      Assert.Equal((2, "Beispiel", 1), (F.siLang1.ActiveLanguage, F.Caption, Changed));
    }

    [Fact]
    public void ALanguageOutOfRangeRaisesTheComponentsError()
    {
      // Valid numbers run from 1 to NumOfLanguages (3 here); both sides throw, and the language
      // stays as it was.
      Assert.Throws<ELanguageError>(() => F.siLang1.ActiveLanguage = 4);
      Assert.Throws<ELanguageError>(() => F.siLang1.ActiveLanguage = 0);
      Assert.Equal(1, F.siLang1.ActiveLanguage);
    }

    [Fact]
    public void StringsById()
    {
      F.siLang1.ActiveLanguage = 2;
      Assert.Equal("Guten Tag", F.siLang1.GetText("Greeting"));
      // The upper-case ID still finds the Greeting row, so IDs match without regard to case.
      Assert.Equal("Guten Tag", F.siLang1.GetTextFrom(F.siLang1.Strings, "GREETING", false));
      Assert.True(F.siLang1.AddString("42", "forty-two", ""));
      // The German cell of the new row is empty, so the plain lookup gives "", and the OrDefault
      // and OrDefined variants fall back to the English text.
      Assert.Equal("", F.siLang1.GetTextbyInt(42));
      Assert.Equal("forty-two", F.siLang1.GetTextOrDefault("42"));
      Assert.Equal("forty-two", F.siLang1.GetTextOrDefined("42", 1));
      Assert.True(F.siLang1.DeleteString("42"));
      Assert.Equal("", F.siLang1.GetTextOrDefault("42"));
      // A second delete finds no row and returns false.
      Assert.False(F.siLang1.DeleteString("42"));
      // An unknown ID gives an empty string unless DoRaiseExceptions is set.
      Assert.Equal("", F.siLang1.GetText("Missing"));
      F.siLang1.DoRaiseExceptions = true;
      Assert.Throws<ELanguageError>(() => F.siLang1.GetText("Missing"));
    }

    [Fact]
    public void ManagingLanguagesMovesTheColumnsOfEveryList()
    {
      // The new column goes in at position 2 and shifts the rest right; every row gets an empty
      // cell there, as the Label1 row shows.
      F.siLang1.InsertLanguage(2, "Italiano");
      Assert.Equal(4, F.siLang1.NumOfLanguages);
      Assert.Equal("English,Italiano,Deutsch,Francais", F.siLang1.LangNames.CommaText);
      Assert.True(F.siLang1.Captions.IndexOf("Label1" + D + "Hello" + D + D + "Hallo" + D + "Bonjour" + D) >= 0);
      // Moving column 4 to 1 reorders both the names and each row's cells, so French comes first.
      F.siLang1.MoveLanguage(4, 1);
      Assert.Equal("Francais,English,Italiano,Deutsch", F.siLang1.LangNames.CommaText);
      Assert.Equal("Greeting" + D + "Bonjour" + D + "Good day" + D + D + "Guten Tag" + D, F.siLang1.Strings[0]);
      F.siLang1.DeleteLanguage(3);
      Assert.Equal("Francais,English,Deutsch", F.siLang1.LangNames.CommaText);
      Assert.Equal("Greeting" + D + "Bonjour" + D + "Good day" + D + "Guten Tag" + D, F.siLang1.Strings[0]);
      F.siLang1.LangDelim = 9;
      Assert.Equal("Greeting\tBonjour\tGood day\tGuten Tag\t", F.siLang1.Strings[0]);
      // After the reordering Deutsch is column 3, so its texts and field name are applied.
      F.siLang1.ActiveLanguage = 3;
      Assert.Equal(("Hallo", "NAME_DE"), (F.Label1.Caption, F.Field1.FieldName));
    }

    [Fact]
    public void TestModeFillsUntranslatedStrings()
    {
      F.siLang1.AddString("Untranslated", "Some text", "", "");
      // The test-mode settings belong to the dispatcher and act on the lookups of siLang1.
      TTestModeInfo T = F.siLangDispatcher1.TestModeInfo;
      T.Active = true;
      F.siLangDispatcher1.ActiveLanguage = 2;
      T.Kind = TTestModeKind.tmkFlipCase;
      // Flip case swaps the case of an untranslated string; a translated one such as Greeting
      // comes back as it is.
      Assert.Equal("sOME TEXT", F.siLang1.GetText("Untranslated"));
      T.Kind = TTestModeKind.tmkExpandChars;
      T.ExpandCharsPercent = 50;
      string Expanded = F.siLang1.GetText("Untranslated");
      // At 50 percent, asterisks are added so that the 9 characters of "Some text" become 13.
      Assert.Equal(("Some text", 13), (Expanded.Replace("*", ""), Expanded.Length));
      T.Kind = TTestModeKind.tmkExpandWidth;
      T.ExpandWidthPercent = 50;
      Expanded = F.siLang1.GetText("Untranslated");
      // The width variant also upper-cases the text: 9 characters become 14 with the asterisks.
      Assert.Equal(("SOME TEXT", 14), (Expanded.Replace("*", ""), Expanded.Length));
      Assert.Equal("Guten Tag", F.siLang1.GetText("Greeting"));
    }

    [Fact]
    public void TheSharewareNagShowsAtRunTime()
    {
      // Drops whatever was recorded while the main form was built, so only the new component's nag
      // counts.
      Dialogs.Clear();
      TForm Other = new TForm(Forms.Application);
      new TsiLang(Other);
      Assert.Equal(new[] { "Warning" }, Dialogs);
      // A second language component on the same form raises an exception.
      Assert.Throws<Exception>(() => new TsiLang(Other));
      Other.Free();
    }
  }
}
