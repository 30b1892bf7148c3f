/*
 * Opens the editor's smaller dialogs through their entry functions: language names, statistics,
 * default fonts, the widths tooltip and the combo settings. It then acts in them through User<T>.
 * Each User call adds an answer for one form class and installs the active-form hook. A form is
 * answered once, on its first activation, with the earliest remaining answer for exactly its
 * class, and forms of other classes are left alone. Answers can be added from inside another
 * answer for the dialogs it opens, and Dispose removes the hook.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Borland.Vcl;
using Borland.Vcl.Units;
using Example;
using Xunit;
using Tooltip = _WidthsTooltip.Units._WidthsTooltip;

namespace raltaLia.Tests
{
  /// <summary>The editor's smaller forms, each through its entry function; the user acts on each dialog as it comes up.</summary>
  public class EditorFormsTests : IDisposable
  {
    /// <summary>
    /// Pending answers with the form class each one is for; an answer is removed once used.
    /// </summary>
    readonly List<(Type Form, Action<TCustomForm> Act)> Answers = new List<(Type, Action<TCustomForm>)>();
    /// <summary>
    /// Forms already met; a form that becomes active again, after a nested dialog closes, is
    /// skipped.
    /// </summary>
    readonly HashSet<TCustomForm> Seen = new HashSet<TCustomForm>();

    /// <summary>The user answers each dialog once, as it first comes up, with the next answer given for its class;
    /// other dialogs (the nag) stay unanswered.</summary>
    void User<T>(Action<T> Act) where T : TCustomForm
    {
      Answers.Add((typeof(T), F => Act((T)F)));
      Forms.Screen.OnActiveFormChange = S =>
      {
        TCustomForm F = Forms.Screen.ActiveForm;
        if (F == null || !F.Visible || !Seen.Add(F)) return;
        // The class must match exactly, so an answer for TForm only serves plain TForm dialogs.
        int I = Answers.FindIndex(A => A.Form == F.GetType());
        if (I < 0) return;
        Action<TCustomForm> A = Answers[I].Act;
        Answers.RemoveAt(I);
        A(F);
      };
    }

    public void Dispose() { Forms.Screen.OnActiveFormChange = null; }

    /// <summary>
    /// Fails with the button's name when the button is disabled, instead of clicking it.
    /// </summary>
    static void Click(TButton B) { Assert.True(B.Enabled, B.Name + " is disabled"); B.Click(); }
    /// <summary>
    /// Expected numbers are written with "." and turned into the current decimal separator.
    /// </summary>
    static string Num(string S) => S.Replace(".", SysUtils.DecimalSeparator);

    [Fact]
    public void RenamingLanguages()
    {
      // The second name is empty.
      TStrings Names = new TStringList { CommaText = "English,\"\",Francais" };
      User<_langnames.TfrmLangNames>(F =>
      {
        Assert.False(F.btnOK.Enabled);
        // Picking a row loads its name into the edit.
        F.lbLanguages.ItemIndex = 2; F.lbLanguages.Click();
        Assert.Equal("Francais", F.edName.Text);
        F.edName.Text = "French";
        Click(F.btnModify);
        Assert.False(F.btnOK.Enabled); // a name is still empty
        F.lbLanguages.ItemIndex = 1; F.lbLanguages.Click();
        // Right after the empty row is picked, Modify is disabled.
        Assert.False(F.btnModify.Enabled);
        F.edName.Text = "German";
        Click(F.btnModify);
        Click(F.btnOK);
      });
      // OK writes the new names back into the list it was given.
      Assert.Equal(Controls.mrOk, _langnames.Units._langnames.ChangeLanguagesDlg(Names));
      Assert.Equal("English,German,French", Names.CommaText);

      User<_langnames.TfrmLangNames>(F =>
      {
        Assert.False(F.btnOK.Enabled); // nothing changed yet
        F.edName.Text = "Anglais";
        Click(F.btnModify);
        Assert.True(F.btnOK.Enabled);
        Click(F.btnCancel);
      });
      Assert.Equal(Controls.mrCancel, _langnames.Units._langnames.ChangeLanguagesDlg(Names));
      // Cancel leaves the list as it was, even after a Modify.
      Assert.Equal("English,German,French", Names.CommaText);

      // no row selected: a typed name has no row to go to
      User<_langnames.TfrmLangNames>(F =>
      {
        F.lbLanguages.ItemIndex = -1; F.lbLanguages.Click();
        F.edName.Text = "Anglais";
        // With no row selected, Modify stays disabled whatever is typed.
        Assert.False(F.btnModify.Enabled);
        Click(F.btnCancel);
      });
      Assert.Equal(Controls.mrCancel, _langnames.Units._langnames.ChangeLanguagesDlg(Names));
    }

    [Fact]
    public void StatisticsOfTheMainFormsLanguageComponent()
    {
      TMainForm M = new TMainForm(Forms.Application);
      const char D = '\x01';
      M.siLang1.DlgsCaptions.Clear();
      // TMainForm is fully translated, Label1 lacks German and Button1 is empty; DlgsCaptions is
      // cleared so it does not add to the counts.
      M.siLang1.Captions.Text = "TMainForm" + D + "Example" + D + "Beispiel" + D + "Exemple" + D + "\r\n"
        + "Label1" + D + "Hello" + D + D + "Bonjour" + D + "\r\nButton1" + D + D + D + D;
      _splash.TfrmSplash Splash = null;
      List<string> Shown = new List<string>();
      User<_splash.TfrmSplash>(F => Splash = F);
      User<_statistics.TfrmStatistics>(F =>
      {
        // The splash is gone by the time the statistics form shows.
        Assert.Null(_splash.Units._splash.frmSplash);
        Shown.AddRange(new[] { F.Caption, F.labLanguages.Caption, F.edLanguages.Text, F.labHandled.Caption, F.labStandard.Caption,
          F.labTranslatedStd.Caption, F.labPartialStd.Caption, F.labEmptyStd.Caption, F.labExtended.Caption, F.labTranslatedExt.Caption,
          F.labEmptyExt.Caption, F.labTotal.Caption, F.labTranslatedTotal.Caption });
        for (int I = 0; I < 2; I++)
        {
          // Index 0 is English, so I + 1 picks Deutsch and then Francais; OnChange is called
          // directly after setting ItemIndex.
          F.cbLanguages.ItemIndex = I + 1; F.cbLanguages.OnChange(F.cbLanguages);
          F.cbTranslations.ItemIndex = I; F.cbTranslations.OnChange(F.cbTranslations);
          Shown.AddRange(new[] { F.cbLanguages.Text, F.labNonEmpty.Caption, F.labEmpty.Caption, F.labWordCount.Caption, F.cbTranslations.Text,
            F.labTransTranslatedItems.Caption, F.labTransTranslatedWords.Caption, F.labTransRemainingWords.Caption });
        }
      });
      _statistics.Units._statistics.DisplayStatistics(M.siLang1, "MainForm");
      // Percentages are of their own total: 7 of 9 standard items is 77.78 percent, 8 of 10 in all
      // is 80 percent, and 2 empty of 10 for Deutsch is 20 percent.
      Assert.Equal(new[] { "MainForm", "3", "English,Deutsch,Francais", "11", "9", Num("7 (77.78%)"), Num("1 (11.11%)"),
        Num("1 (11.11%)"), "1", Num("1 (100.00%)"), Num("0 (0.00%)"), "10", Num("8 (80.00%)"),
        "Deutsch", "Non-empty: 8", Num("Empty: 2 (20.00%)"), "Words Count: 14", "English -> Deutsch", Num("Translated: 8 (80.00%)"),
        "Words Count in Translation: 14", "Remaining Words to Translate: 1",
        "Francais", "Non-empty: 9", Num("Empty: 1 (10.00%)"), "Words Count: 15", "English -> Francais", Num("Translated: 9 (90.00%)"),
        "Words Count in Translation: 15", "Remaining Words to Translate: 0" }, Shown);
      // The progress bar ends full, at 12 of 12.
      Assert.Equal(("Getting translations statistics...", 12, 12), (Splash.lbText.Caption, Splash.ProgressBar1.Max, Splash.ProgressBar1.Position));
      // The wait cursor is put back.
      Assert.Equal(TCursor.crDefault, Forms.Screen.Cursor);
      M.Free();
    }

    // A row with one translation only is neither translated, partial nor empty; without progress no splash shows.
    [Fact]
    public void StatisticsCountARowWithOneTranslationNowhere()
    {
      TMainForm M = new TMainForm(Forms.Application);
      M.siLang1.DlgsCaptions.Clear();
      M.siLang1.Captions.Text = "TMainForm\u0001Example\u0001Beispiel\u0001Exemple\u0001\r\nLabel1\u0001Hello\u0001\u0001\u0001";
      User<_splash.TfrmSplash>(F => Assert.Fail("no splash without progress"));
      _statistics.TTranslationsStats S = _statistics.Units._statistics.GetStatistics(M.siLang1, "", false);
      // Label1 has only its English text, so of 8 items 7 are translated and none partial or
      // empty: one row is counted nowhere.
      Assert.Equal((8, 7, 0, 0), (S.StdItems, S.TranslatedStd, S.PartialSdt, S.EmptyStd));
      S.Free();
      M.Free();
    }

    /// <summary>
    /// Picks font and charset (calling OnChange, as choosing in the box would), types the language
    /// and presses Add.
    /// </summary>
    static void AddRow(_deffonts.TfrmDefFonts F, string Language, string Font, string Charset)
    {
      F.cbFontName.ItemIndex = F.cbFontName.Items.IndexOf(Font); F.cbFontName.OnChange(F.cbFontName);
      F.cbCharset.ItemIndex = F.cbCharset.Items.IndexOf(Charset); F.cbCharset.OnChange(F.cbCharset);
      F.edLanguage.Text = Language;
      Click(F.btnAdd);
    }

    static string Rows(_deffonts.TfrmDefFonts F) =>
      string.Join(";", Enumerable.Range(0, F.ListView1.Items.Count).Select(I => F.ListView1.Items[I].Caption + "," + F.ListView1.Items[I].SubItems.CommaText));

    [Fact]
    public void DefaultFontsPerLanguage()
    {
      _deffonts.TDefFontsList List = new _deffonts.TDefFontsList();
      User<_deffonts.TfrmDefFonts>(F =>
      {
        AddRow(F, "Deutsch", "Arial", "ANSI_CHARSET");
        AddRow(F, "Russian", "Tahoma", "RUSSIAN_CHARSET");
        AddRow(F, "Greek", "Arial", "GREEK_CHARSET");
        F.edLanguage.Text = "deutsch";
        // Add is disabled for a language already listed; the test's "deutsch" and the listed
        // "Deutsch" differ only in case.
        Assert.False(F.btnAdd.Enabled); // listed already
        F.ListView1.Items[0].Selected = true;
        Assert.Equal(("Deutsch", "Arial", "ANSI_CHARSET"), (F.edLanguage.Text, F.cbFontName.Text, F.cbCharset.Text));
        F.cbFontName.ItemIndex = F.cbFontName.Items.IndexOf("Courier New");
        // Replace writes the picked font into the selected row.
        Click(F.btnReplace);
        F.ListView1.Items[0].Selected = false;
        F.ListView1.Items[2].Selected = true;
        // Deletes the third row, Greek.
        Click(F.btnDelete);
        Click(F.btnOK);
      });
      Assert.Equal(Controls.mrOk, (int)_deffonts.Units._deffonts.DefFontsDlg(List));
      List.Free(); // the changed list goes to the registry

      string Before = null;
      User<_deffonts.TfrmDefFonts>(F =>
      {
        Before = Rows(F);
        // The confirmation that Clear opens is answered Yes.
        User<TForm>(Confirm => ((TButton)TComponentHelper.FindComponent(Confirm, "Yes")).Click());
        Click(F.btnClear);
        Assert.Equal(0, F.ListView1.Items.Count);
        // Cancel drops the clearing, so the list read back afterwards still has its two rows.
        Click(F.btnCancel);
      });
      List = new _deffonts.TDefFontsList();
      Assert.Equal(Controls.mrCancel, (int)_deffonts.Units._deffonts.DefFontsDlg(List));
      Assert.Equal("Deutsch,\"Courier New\",ANSI_CHARSET;Russian,Tahoma,RUSSIAN_CHARSET", Before);
      Assert.Equal(2, List.Count);
      List.Free();
    }

    // Rows selected together show their common values; a field that differs shows "<multiple values>" and
    // Replace then keeps each row's own value of it.
    [Fact]
    public void DefaultFontsEditSeveralRowsAtOnce()
    {
      _deffonts.TDefFontsList List = new _deffonts.TDefFontsList();
      User<_deffonts.TfrmDefFonts>(F =>
      {
        F.ListView1.Items.Clear();
        AddRow(F, "Deutsch", "Arial", "ANSI_CHARSET");
        AddRow(F, "Francais", "Tahoma", "ANSI_CHARSET");
        F.ListView1.Items[0].Selected = true;
        F.ListView1.Items[1].Selected = true;
        // Languages and fonts differ, so the language shows the placeholder and is disabled and
        // the font box is blank; the shared charset is shown.
        Assert.Equal(("<multiple values>", false, "", "ANSI_CHARSET"), (F.edLanguage.Text, F.edLanguage.Enabled, F.cbFontName.Text, F.cbCharset.Text));
        Assert.False(F.btnAdd.Enabled);
        F.cbFontName.ItemIndex = F.cbFontName.Items.IndexOf("Courier New");
        Click(F.btnReplace);
        // Only the picked font is written; each row keeps its own language.
        Assert.Equal("Deutsch,\"Courier New\",ANSI_CHARSET;Francais,\"Courier New\",ANSI_CHARSET", Rows(F));
      });
      _deffonts.Units._deffonts.DefFontsDlg(List);
      List.Free();
    }

    [Fact]
    public void TheWidthsTooltipComparesTheTextsOfEachLanguage()
    {
      // Row 0 is the header; each following row is read as one comma-separated line.
      string Table() { var G = Tooltip.frmWidthsTooltip.sgInfo; return string.Join(";", Enumerable.Range(1, G.RowCount - 1).Select(R => G.get_Rows(R).CommaText)); }
      Tooltip.ShowWidthTooltip(new[] { "English", "Deutsch", "Francais" }, new[] { "Hello", "Guten Tag", "Bon\r\njour" }, new TRect { Right = 1, Bottom = 1 }, 1);
      _WidthsTooltip.TfrmWidthsTooltip F = Tooltip.frmWidthsTooltip;
      Assert.Equal((true, 4 * 20 + 24), (F.Visible, F.ClientHeight));
      // Each text's width and height are compared with the smallest: Francais's 32 wide and the
      // one-line height of 16, so Deutsch at 72 shows 72/32 = 2.25.
      Assert.Equal(Num("English,\"40 (x 1.25)\",\"16 (x 1.00)\";Deutsch,\"72 (x 2.25)\",\"16 (x 1.00)\";Francais,32,\"32 (x 2.00)\""), Table());
      // Language index 1, Deutsch, gets the text "Tag", now the narrowest at 24, so English shows
      // 40/24 = 1.67 and Francais 32/24 = 1.33.
      Tooltip.UpdateLanguageWidthTooltip(1, "Tag");
      Assert.Equal(Num("English,\"40 (x 1.67)\",\"16 (x 1.00)\";Deutsch,24,\"16 (x 1.00)\";Francais,\"32 (x 1.33)\",\"32 (x 2.00)\""), Table());
      (F.Width, F.Height) = (300, 200); // the user resizes it
      int Count = TComponentHelper.get_ComponentCount(Forms.Application);
      Tooltip.HideWidthTooltip();
      Assert.Null(Tooltip.frmWidthsTooltip);
      // Hiding frees the form: the global is cleared and the application owns one component fewer.
      Assert.Equal(Count - 1, TComponentHelper.get_ComponentCount(Forms.Application));
      // it comes back beside the next cell, with the size the user gave it
      Tooltip.ShowWidthTooltip(new[] { "English" }, new[] { "Hi" }, new TRect { Left = 10, Top = 20, Right = 50, Bottom = 40 }, 1);
      F = Tooltip.frmWidthsTooltip;
      // The new form sits at the cell's right and bottom edges, 50 and 40, and keeps the 300 by
      // 200 the user set on the one that was freed.
      Assert.Equal((50, 40, 300, 200), (F.Left, F.Top, F.Width, F.Height));
      Tooltip.HideWidthTooltip();
    }

    [Fact]
    public void ComboSettingsEditEachLanguagesNameFontAndCharset()
    {
      TMainForm M = new TMainForm(Forms.Application);
      siLangCombo.TLanguageInfos L = M.siLangCombo1.LanguageInfos;
      string Infos() => string.Join(";", Enumerable.Range(0, L.Count).Select(I => $"{L[I].LanguageName},{L[I].FontName},{L[I].FontCharset}"));
      void Pick(TComboBox C, string S) => C.ItemIndex = C.Items.IndexOf(S);
      User<_siComboPropEd.TfrmSiLangComboEditor>(F =>
      {
        // The language names come from the dispatcher; the first row starts with an empty name,
        // Tahoma and the default charset.
        Assert.Equal("English,Deutsch,Francais", F.lbLanguages.Items.CommaText); // the dispatcher's names
        Assert.Equal(("", "Tahoma", "DEFAULT_CHARSET"), (F.edLangName.Text, F.cbLangFont.Text, F.cbLangCharset.Text));
        F.edLangName.Text = "English (UK)";
        Pick(F.cbLangFont, "Arial");
        Pick(F.cbLangCharset, "ANSI_CHARSET");
        // Moving to another row keeps the edits made on the first, as the result shows.
        F.lbLanguages.ItemIndex = 2; F.lbLanguages.Click();
        Assert.Equal("Fran\u00e7ais", F.edLangName.Text);
        Pick(F.cbLangCharset, "EASTEUROPE_CHARSET");
        Click(F.btOK);
      });
      Assert.Equal(Controls.mrOk, (int)_siComboPropEd.Units._siComboPropEd.EditComboSettings(M.siLangCombo1));
      // The middle row was never touched and keeps its empty name.
      string Edited = "English (UK),Arial,ANSI_CHARSET;,Tahoma,DEFAULT_CHARSET;Fran\u00e7ais,Tahoma,EASTEUROPE_CHARSET";
      Assert.Equal(Edited, Infos());

      User<_siComboPropEd.TfrmSiLangComboEditor>(F => { F.edLangName.Text = "Anglais"; Click(F.btCancel); });
      Assert.Equal(Controls.mrCancel, (int)_siComboPropEd.Units._siComboPropEd.EditComboSettings(M.siLangCombo1));
      // Cancel leaves the infos as the earlier OK wrote them.
      Assert.Equal(Edited, Infos());
      M.Free();
    }
  }
}
