/*
 * Drives the translation editor, a modal dialog, over the example main form's siLang1. The tests
 * check what the editor shows and what ends up in the component, its storage file or other files.
 * A test first queues steps with On, OnEditor, Answer, Input or PickFile, then opens the editor
 * with Edit or one of the component's Edit methods. For each visible form that becomes active, the
 * hook runs the first queued step that matches. Assert.Empty(Steps) then shows that every expected
 * dialog appeared.
 */
using System;
using System.Collections.Generic;
using Borland.Vcl;
using Borland.Vcl.Units;
using Example;
using raltaLia;
using siTransEditor;
using Xunit;
using EditorUnit = siTransEditor.Units.siTransEditor;

namespace raltaLia.Tests
{
  /// <summary>The translation editor's jobs on the example's main form, the user acting on each dialog as it shows.</summary>
  public class TranslationEditorTests : IDisposable
  {
    /// <summary>
    /// Grid columns follow the fields of a line: column 0 is the id, then English, Deutsch and
    /// Francais. So Label1 D Hello D Hallo D Bonjour D fills one row.
    /// </summary>
    const char D = '\x01';
    readonly TMainForm M;
    /// <summary>What the user does: the first step whose dialog shows runs, once.</summary>
    readonly List<(Func<TCustomForm, bool> Is, Action<TCustomForm> Do)> Steps = new List<(Func<TCustomForm, bool>, Action<TCustomForm>)>();

    public TranslationEditorTests()
    {
      // Deleting the key in the constructor makes each test start with no values under it.
      new TRegistry().DeleteKey("\\Software\\LanveVel\\TsiLang");
      Forms.Screen.OnActiveFormChange = S =>
      {
        if (!(Forms.Screen.ActiveForm is TCustomForm F) || !F.Visible) return;
        int I = Steps.FindIndex(St => St.Is(F));
        if (I < 0) return;
        var Step = Steps[I];
        // The step is removed before it runs. Its action may open another modal dialog, which
        // re-enters this handler, and that dialog must match a later step, not this one again.
        Steps.RemoveAt(I);
        Step.Do(F);
      };
      M = new TMainForm(Forms.Application);
      // Dispose clears this before freeing M, so the application is not left pointing at a freed
      // form.
      Forms.Application.MainForm = M;
    }

    public void Dispose()
    {
      Forms.Screen.OnActiveFormChange = null;
      Forms.Application.MainForm = null;
      M.Free();
    }

    void On(Func<TCustomForm, bool> Is, Action<TCustomForm> Do) => Steps.Add((Is, Do));
    void OnEditor(Action<TsiTransEditFrm> Do) => Steps.Add((F => F is TsiTransEditFrm, F => Do((TsiTransEditFrm)F)));
    /// <summary>Answers the next message dialog (not the shareware nag, which nobody answers) that has this button.</summary>
    void Answer(string Button) => On(F => F.FindComponent(Button) is TButton && F.FindComponent("Message") is TLabel L && !L.Caption.StartsWith("Shareware"),
      F => ((TButton)F.FindComponent(Button)).Click());

    /// <summary>
    /// Opens the editor on M.siLang1 at one list and starting row. In these tests, true follows a
    /// close through CloseSaved1, and false follows a cancel or a close that discards changes.
    /// </summary>
    bool Edit(TShowFlags Flags, TStringsType Property = TStringsType.stCaptions, int Row = 0) =>
      EditorUnit.TransEditorDlg(M.siLang1, Property, Row, Flags, null);

    /// <summary>Types into a cell: the cell becomes current, its in-place editor (the grid's child) takes the text.</summary>
    static void Type(TsiTransEditFrm E, int Col, int Row, string Text)
    {
      // Col and Row are set first so the in-place editor opens on that cell. Turning EditorMode
      // off afterwards stores the typed text in the cell.
      E.Grid1.Col = Col;
      E.Grid1.Row = Row;
      E.Grid1.EditorMode = true;
      ((TCustomEdit)E.Grid1.get_Controls(0)).Text = Text;
      E.Grid1.EditorMode = false;
    }

    [Fact]
    public void TheEditorShowsTheListsAndWritesTheEditsBackOnOk()
    {
      OnEditor(E =>
      {
        Assert.Equal("siLang1", E.TreeView.Items[0].Text);
        Assert.Contains("Captions", E.TreeView.Items[1].Text);
        Assert.Equal("Component,English,Deutsch,Francais", E.Grid1.get_Rows(0).CommaText);
        // The starting row passed to Edit, 3, is selected when the editor opens.
        Assert.Equal(3, E.Grid1.Row);
        Assert.Equal("Label1,Hello,Hallo,Bonjour", E.Grid1.get_Rows(RowOf(E, "Label1")).CommaText);
        Type(E, 2, RowOf(E, "Label1"), "Servus");
        E.CloseSaved1.Click();
      });
      Assert.True(Edit(TShowFlags.sfFull | TShowFlags.sfRunTime, TStringsType.stCaptions, 3));
      Assert.Contains("Label1" + D + "Hello" + D + "Servus" + D + "Bonjour" + D, M.siLang1.Captions.Text);
    }

    [Fact]
    public void CancelLeavesTheComponentAsItWas()
    {
      string Before = M.siLang1.Captions.Text;
      // Closing with an unsaved change brings up a question. Answering No discards the change, so
      // Edit returns false.
      OnEditor(E => { Type(E, 2, 2, "Servus"); E.miClose.Click(); });
      Answer("No");
      Assert.False(Edit(TShowFlags.sfFull | TShowFlags.sfRunTime));
      Assert.Equal(Before, M.siLang1.Captions.Text);
    }

    /// <summary>
    /// Column 0 holds the ids under the header Component, so a found id gives a row of 1 or more
    /// and a missing one gives -1.
    /// </summary>
    static int RowOf(TsiTransEditFrm E, string Id) => E.Grid1.get_Cols(0).IndexOf(Id);

    [Fact]
    public void RowsAreAddedAndDeletedAndFieldsCleared()
    {
      OnEditor(E =>
      {
        E.acAddRow.Execute();
        int New = E.Grid1.RowCount - 1;
        Type(E, 0, New, "Farewell");
        Type(E, 1, New, "Goodbye");
        E.Grid1.Row = RowOf(E, "Greeting");
        // acRemoveRow deletes the selected Greeting row. The Yes step below answers the message
        // that comes up on the way.
        E.acRemoveRow.Execute();
        E.CloseSaved1.Click();
      });
      Answer("Yes");
      Assert.True(Edit(TShowFlags.sfSelected | TShowFlags.sfRunTime, TStringsType.stStrings));
      // Only the new row remains: Farewell, with English Goodbye and two empty translations.
      Assert.Equal("Farewell" + D + "Goodbye" + D + D + D + "\r\n", M.siLang1.Strings.Text);

      OnEditor(E =>
      {
        E.Grid1.Col = 2;
        E.Grid1.Row = 1;
        // Clearfield1 belongs to the in-place popup, so the popup opens first. Clearing Deutsch in
        // row 1 leaves Memo1's font line as Courier New, an empty field, then Tahoma.
        E.popInplace.Popup(0, 0);
        E.Clearfield1.Click();
        E.CloseSaved1.Click();
      });
      Assert.True(Edit(TShowFlags.sfSelected | TShowFlags.sfRunTime, TStringsType.stFonts));
      Assert.Equal("Memo1" + D + "Courier New" + D + D + "Tahoma" + D + "\r\n", M.siLang1.Fonts.Text);
    }

    [Fact]
    public void AStringIdTwiceKeepsTheEditorOpen()
    {
      OnEditor(E =>
      {
        E.acAddRow.Execute();
        // GREETING differs from Greeting only in case, so the ids clash. CloseSaved1 leaves
        // ModalResult at 0 and moves to column 0. The message it raises is answered by the OK step
        // while this step is still running.
        Type(E, 0, E.Grid1.RowCount - 1, "GREETING");
        E.CloseSaved1.Click();
        Assert.Equal((TModalResult)0, E.ModalResult);
        Assert.Equal(0, E.Grid1.Col);
        E.ModalResult = TModalResult.mrCancel;
      });
      Answer("OK");
      Assert.False(Edit(TShowFlags.sfSelected | TShowFlags.sfRunTime, TStringsType.stStrings));
      Assert.Empty(Steps);
    }

    void AddStrings()
    {
      // Half lacks only its Francais field, and Untr lacks both translations, so the filters can
      // tell them apart.
      M.siLang1.Strings.Add("Half" + D + "one" + D + "zwei" + D + D);
      M.siLang1.Strings.Add("Untr" + D + "only" + D + D + D);
    }

    static string Ids(TsiTransEditFrm E)
    {
      List<string> L = new List<string>();
      // Row 0 is the header. The result lists the ids of the visible rows in display order.
      for (int R = 1; R < E.Grid1.RowCount; R++) L.Add(E.Grid1.get_Cells(0, R));
      return string.Join(",", L);
    }

    [Fact]
    public void FindFilterAndSort()
    {
      AddStrings();
      OnEditor(E =>
      {
        // The find dialog is answered by the step queued after this one. ZWEI matches Half's zwei
        // in column 2 regardless of case.
        E.miFind.Click();
        Assert.Equal((2, RowOf(E, "Half")), (E.Grid1.Col, E.Grid1.Row));
        E.miPartially.Click();
        Assert.Equal("Half", Ids(E));
        // Untranslated keeps the rows with no translation, and All not completed keeps both
        // partial and untranslated rows.
        E.miUntranslated.Click();
        Assert.Equal("Untr", Ids(E));
        E.Allnotcompleted1.Click();
        Assert.Equal("Half,Untr", Ids(E));
        E.miAllEntries.Click();
        Assert.Equal("Greeting,Half,Untr", Ids(E));
        // Clicking the third sort item a second time reverses the order it gave.
        E.miViewSort.get_Items(2).Click();
        Assert.Equal("Untr,Greeting,Half", Ids(E));
        E.miViewSort.get_Items(2).Click();
        Assert.Equal("Half,Greeting,Untr", Ids(E));
        E.ModalResult = TModalResult.mrCancel;
      });
      On(F => F.FindComponent("FindText") != null, F =>
      {
        ((TEdit)F.FindComponent("FindText")).Text = "ZWEI";
        ((TButton)F.FindComponent("FindNext")).Click();
      });
      Edit(TShowFlags.sfSelected | TShowFlags.sfRunTime, TStringsType.stStrings);
      Assert.Empty(Steps);
    }

    /// <summary>
    /// Depth-first search for the first T that passes Is, or any T when Is is null. Each child
    /// container is searched before the next sibling, and the result is null when nothing matches.
    /// </summary>
    static T Control<T>(TWinControl Parent, Func<T, bool> Is = null) where T : TControl
    {
      for (int I = 0; I < Parent.ControlCount; I++)
      {
        if (Parent.get_Controls(I) is T C && (Is == null || Is(C))) return C;
        if (Parent.get_Controls(I) is TWinControl W && Control(W, Is) is T Found) return Found;
      }
      return null;
    }

    /// <summary>Types into the next input dialog (an edit, but not a file or find dialog's) and presses OK.</summary>
    void Input(string Text) => On(F => !(F is TsiTransEditFrm) && F.FindComponent("FileName") == null && F.FindComponent("FindText") == null && Control<TEdit>(F) != null,
      F => { Control<TEdit>(F).Text = Text; ClickOk(F); });

    /// <summary>
    /// OK is found by its modal result, so the caption's language does not matter.
    /// </summary>
    static void ClickOk(TCustomForm F) => Control<TButton>(F, B => B.ModalResult == TModalResult.mrOk).Click();

    [Fact]
    public void MultiLineCellsEditInAMemo()
    {
      OnEditor(E =>
      {
        E.Grid1.Col = 2;
        E.Grid1.Row = 1;
        // A double-click on a multi-line cell opens a memo dialog captioned with the row's id,
        // which the step below answers.
        E.Grid1.DblClick();
        E.CloseSaved1.Click();
      });
      On(F => F.Caption == "Memo1.Lines", F =>
      {
        TMemo Memo = Control<TMemo>(F);
        Assert.Equal("Erste Zeile\r\nZweite Zeile\r\n", Memo.Lines.Text);
        Memo.Text = "Erste\r\nZweite\r\nDritte";
        ClickOk(F);
      });
      Assert.True(Edit(TShowFlags.sfSelected | TShowFlags.sfRunTime, TStringsType.stMultiLines));
      // The lines are stored as comma text. The new German lines have no spaces and are written
      // bare, while the other languages' lines keep their quotes.
      Assert.Equal("Memo1.Lines" + D + "\"First line\",\"Second line\"" + D + "Erste,Zweite,Dritte" + D + "\"Premiere ligne\",\"Deuxieme ligne\"" + D + "\r\n", M.siLang1.MultiLines.Text);
    }

    [Fact]
    public void ExtendedTranslationsAreAddedFoundAndEditedBySetsToo()
    {
      OnEditor(E =>
      {
        // Under the Untranslated filter the extended tab shows no rows, and miAllEntries brings
        // back Field1.FieldName.
        E.miUntranslated.Click();
        E.tabsTranslations.TabIndex = 1;
        E.tabsTranslationsChange(E.tabsTranslations);
        Assert.Equal("", Ids(E));
        E.Grid1.Col = 2;
        E.Grid1.DblClick();
        E.miAllEntries.Click();
        Assert.Equal("Field1.FieldName", Ids(E));
        Type(E, 2, 1, "NAME_X");
        // acExtendedAddByName asks for a property name, and the first Input step gives Anchors,
        // adding Label1.Anchors. Both Input steps match the same dialogs, so their queue order
        // decides which answer goes where.
        E.acExtendedAddByName.Execute();
        int Row = RowOf(E, "Label1.Anchors");
        Assert.True(Row > 0);
        E.Grid1.Col = 1;
        E.Grid1.Row = Row;
        // The ... button opens a set editor captioned with the id. Its step unchecks akTop and
        // checks akRight, which gives akLeft,akRight.
        Control<TButton>(E, B => B.Caption == "...").Click();
        Assert.Equal("akLeft,akRight", E.Grid1.get_Cells(1, Row));
        // The find prompt receives enabled in lower case and still selects the Enabled node.
        E.acExtendedFindByName.Execute();
        Assert.Equal("Enabled", E.tvExtended.Selected.Text);
        E.CloseSaved1.Click();
      });
      Input("Anchors");
      On(F => F.Caption == "Label1.Anchors", F =>
      {
        TCheckListBox L = Control<TCheckListBox>(F);
        Assert.True(L.get_Checked(L.Items.IndexOf("akTop")));
        L.set_Checked(L.Items.IndexOf("akTop"), false);
        L.set_Checked(L.Items.IndexOf("akRight"), true);
        ClickOk(F);
      });
      Input("enabled");
      Assert.True(Edit(TShowFlags.sfFull | TShowFlags.sfRunTime));
      Assert.Equal("NAME" + D + "NAME_X" + D + "NAME_FR" + D, M.siLang1.ExtendedTranslations.Find("Field1.FieldName").Values);
      Assert.StartsWith("akLeft,akRight" + D, M.siLang1.ExtendedTranslations.Find("Label1.Anchors").Values);
    }

    /// <summary>Shows the list of that kind: the user picks its node in the tree.</summary>
    static void ShowList(TsiTransEditFrm E, TStringsType Kind)
    {
      // Selects each node whose StateIndex equals the kind's value; if several match, the last one
      // stays selected.
      for (int I = 0; I < E.TreeView.Items.Count; I++)
        if (E.TreeView.Items[I].StateIndex == (int)Kind) E.TreeView.Selected = E.TreeView.Items[I];
    }

    /// <summary>A right click on a cell: the mouse moves over it and the grid's popup menu opens.</summary>
    static void RightClick(TsiTransEditFrm E, int Col, int Row)
    {
      // The cell's centre is ((Left+Right)/2, (Top+Bottom)/2), converted from grid to screen
      // coordinates before the cursor moves there.
      TRect R = E.Grid1.CellRect(Col, Row);
      TPoint P = E.Grid1.ClientToScreen(new TPoint { X = (R.Left + R.Right) / 2, Y = (R.Top + R.Bottom) / 2 });
      Controls.Mouse.CursorPos = P;
      E.Grid1.PopupMenu.Popup(P.X, P.Y);
    }

    // Excluding at design time: this property of this component, the whole component, or this property of all
    [Theory]
    [InlineData(0, "Edit1.Text", "", false)]
    [InlineData(1, "", "Edit1", false)]
    [InlineData(2, "", "", true)]
    public void ARowIsExcludedAsTheUserChooses(int Choice, string SmartExcluded, string NotTranslated, bool TextExcluded)
    {
      OnEditor(E =>
      {
        ShowList(E, TStringsType.stOtherStrings);
        // The row leaves the grid at once. The exclusion dialog that comes up is answered with the
        // theory's Choice.
        RightClick(E, 1, RowOf(E, "Edit1.Text"));
        E.pmiExclude.Click();
        Assert.Equal(-1, RowOf(E, "Edit1.Text"));
        E.CloseSaved1.Click();
      });
      On(F => F is TExclActionForm, F => { Control<TRadioGroup>(F).ItemIndex = Choice; ClickOk(F); });
      Assert.True(Edit(TShowFlags.sfFull | TShowFlags.sfDesignTime));
      // Choice 0 adds Edit1.Text to SmartExcludeProps, 1 adds Edit1 to DoNotTranslate, and 2 adds
      // Text to ExcludedProperties. In every case OtherStrings ends up empty.
      Assert.Equal((SmartExcluded, NotTranslated, TextExcluded), (M.siLang1.SmartExcludeProps.Text.Trim(), M.siLang1.DoNotTranslate.Text.Trim(), M.siLang1.ExcludedProperties.IndexOf("Text") >= 0));
      Assert.Equal("", M.siLang1.OtherStrings.Text);
    }

    // A row keyed by the component alone (a caption) is excluded as its property, Caption
    [Fact]
    public void ACaptionRowIsExcludedAsItsProperty()
    {
      OnEditor(E =>
      {
        RightClick(E, 1, RowOf(E, "Label1"));
        E.pmiExclude.Click();
        E.CloseSaved1.Click();
      });
      On(F => F is TExclActionForm, F => { Control<TRadioGroup>(F).ItemIndex = 0; ClickOk(F); });
      Assert.True(Edit(TShowFlags.sfFull | TShowFlags.sfDesignTime));
      Assert.Equal("Label1.Caption", M.siLang1.SmartExcludeProps.Text.Trim());
    }

    [Fact]
    public void TheExclusionDialogReturnsTheChosenActionOrUndefinedOnCancel()
    {
      // The exclusion dialog is built on its own, owned by an editor that is never shown, and
      // Dialog returns the chosen action.
      TsiTransEditFrm E = new TsiTransEditFrm(Forms.Application);
      TExclActionForm X = new TExclActionForm(E);
      On(F => F == X, F => { Control<TRadioGroup>(F).ItemIndex = 1; ClickOk(F); });
      // Item 1 gives eaNotTranslate, and cancelling gives eaUndefined.
      Assert.Equal(TExclActionResult.eaNotTranslate, X.Dialog("Edit1", "Text", 2));
      On(F => F == X, F => Control<TButton>(F, B => B.ModalResult == TModalResult.mrCancel).Click());
      Assert.Equal(TExclActionResult.eaUndefined, X.Dialog("Edit1", "Text", 0));
      Assert.Empty(Steps);
      E.Free();
    }

    [Fact]
    public void BlankRowsAreExcluded()
    {
      // A Hint line whose language fields are all empty counts as blank.
      M.siLang1.OtherStrings.Add("Label1.Hint" + D + D + D + D);
      OnEditor(E =>
      {
        ShowList(E, TStringsType.stOtherStrings);
        // The blank row goes and only Edit1.Text remains. Yes answers the resulting message, and
        // the id moves into SmartExcludeProps.
        E.miExcludeBlanks.Click();
        Assert.Equal("Edit1.Text", Ids(E));
        E.CloseSaved1.Click();
      });
      Answer("Yes");
      Assert.True(Edit(TShowFlags.sfFull | TShowFlags.sfDesignTime));
      Assert.Equal("Label1.Hint", M.siLang1.SmartExcludeProps.Text.Trim());
      Assert.DoesNotContain("Label1.Hint", M.siLang1.OtherStrings.Text);
    }

    /// <summary>Picks a file in the next open or save dialog: its name, and the first file type (text).</summary>
    void PickFile(string FileName) => On(F => F.FindComponent("FileName") is TEdit, F =>
    {
      ((TEdit)F.FindComponent("FileName")).Text = FileName;
      ((TComboBox)F.FindComponent("FileType")).ItemIndex = 0;
      ClickOk(F);
    });

    [Fact]
    public void TheGridIsSavedToAFileAndLoadedFromOne()
    {
      // One temp file is used for the save and then for the load.
      string File = System.IO.Path.GetTempFileName();
      try
      {
        OnEditor(E =>
        {
          Type(E, 3, RowOf(E, "Label1"), "Salut");
          // Save goes through the first PickFile step, then asks for a delimiter, answered with |.
          // After Coucou is typed over Salut, Load goes through the second PickFile step and the
          // Yes answer and brings back Salut.
          E.miSave.Click();
          Type(E, 3, RowOf(E, "Label1"), "Coucou");
          E.miLoad.Click();
          Assert.Equal("Salut", E.Grid1.get_Cells(3, RowOf(E, "Label1")));
          E.CloseSaved1.Click();
        });
        PickFile(File);
        Input("|");
        PickFile(File);
        Answer("Yes");
        Assert.True(Edit(TShowFlags.sfSelected | TShowFlags.sfRunTime));
        // Each saved line is keyed by form class and id, with the values joined and ended by the
        // chosen delimiter.
        Assert.Contains("TMainForm.Label1=Hello|Hallo|Salut|", System.IO.File.ReadAllText(File));
        Assert.Contains("Label1" + D + "Hello" + D + "Hallo" + D + "Salut" + D, M.siLang1.Captions.Text);
      }
      finally { System.IO.File.Delete(File); }
    }

    [Fact]
    public void FormatStringsAreCheckedAndDuplicateIdsHighlighted()
    {
      M.siLang1.Strings.Add("Count" + D + "%d items" + D + "%s Stueck" + D + "%d articles" + D);
      M.siLang1.Strings.Add("GREETING" + D + "Hi" + D + D + D);
      OnEditor(E =>
      {
        E.miCheckFmtStr.Click();
        // Count's Deutsch field uses %s where the other languages use %d, so the check stops on
        // its row. The Abort step answers the message the check raises.
        Assert.Equal(RowOf(E, "Count"), E.Grid1.Row);
        E.Grid1.Row = RowOf(E, "Greeting");
        // With Greeting selected, the duplicate GREETING row (the last one) is drawn in a
        // highlight colour, while the unrelated Count row keeps clWindow.
        E.Grid1.Repaint();
        TRect Dup = E.Grid1.CellRect(1, E.Grid1.RowCount - 1), Own = E.Grid1.CellRect(1, RowOf(E, "Count"));
        Assert.Equal((TColor)0xF0F0FF, E.Grid1.Canvas.get_Pixels(Dup.Left + 1, Dup.Top + 1));
        Assert.Equal(TColor.clWindow, E.Grid1.Canvas.get_Pixels(Own.Left + 1, Own.Top + 1));
        E.ModalResult = TModalResult.mrCancel;
      });
      Answer("Abort");
      Edit(TShowFlags.sfSelected | TShowFlags.sfRunTime, TStringsType.stStrings);
      Assert.Empty(Steps);
    }

    [Fact]
    public void StatisticsLanguageNamesDefaultFontsAndTheWidthsTooltipOpenFromTheEditor()
    {
      List<string> Opened = new List<string>();
      OnEditor(E =>
      {
        // Blanking Button1's Francais leaves one field untranslated: 31 of 32 fields is 96.88%.
        Type(E, 3, RowOf(E, "Button1"), "");
        E.Statistics1.Click();
        E.miLanguages.Click();
        E.miFont.Click();
        // the widths tooltip comes up with a text cell's in-place editor
        E.Grid1.Col = 2;
        E.Grid1.Row = RowOf(E, "Label1");
        E.Grid1.EditorMode = true;
        // The tooltip is reached through its unit's global, and row 3 describes Francais.
        // Replacing the decimal separator with a dot keeps the expected text the same under any
        // locale.
        TStringGrid G = _WidthsTooltip.Units._WidthsTooltip.frmWidthsTooltip.sgInfo;
        Opened.Add(G.get_Cells(0, 3) + " " + G.get_Cells(1, 3).Replace(SysUtils.DecimalSeparator, "."));
        E.Grid1.EditorMode = false;
        E.ModalResult = TModalResult.mrCancel;
      });
      // Each dialog is matched by its type and closed. Opened records them in the order they
      // appear.
      On(F => F is _statistics.TfrmStatistics, F => { Opened.Add(((_statistics.TfrmStatistics)F).edLanguages.Text + " " + ((_statistics.TfrmStatistics)F).labTranslatedStd.Caption.Replace(SysUtils.DecimalSeparator, ".")); F.ModalResult = TModalResult.mrCancel; });
      On(F => F is _langnames.TfrmLangNames, F => { Opened.Add(((_langnames.TfrmLangNames)F).lbLanguages.Items.CommaText); ((_langnames.TfrmLangNames)F).btnCancel.Click(); });
      On(F => F is _deffonts.TfrmDefFonts, F => { Opened.Add(F.GetType().Name); ((_deffonts.TfrmDefFonts)F).btnCancel.Click(); });
      // The editor ends with mrCancel, so Edit returns false. Once the editor is gone the tooltip
      // global is null again.
      Assert.False(Edit(TShowFlags.sfFull | TShowFlags.sfRunTime));
      Assert.Equal(new[] { "English,Deutsch,Francais 31 (96.88%)", "English,Deutsch,Francais", "TfrmDefFonts", "Francais 56 (x 1.40)" }, Opened);
      Assert.Null(_WidthsTooltip.Units._WidthsTooltip.frmWidthsTooltip);
    }

    [Fact]
    public void CellsAreCutCopiedAndPastedThroughTheClipboard()
    {
      OnEditor(E =>
      {
        // The selection covers English and Deutsch of rows 1 and 2. A copy gives tab-separated
        // columns and CRLF-ended rows.
        E.Grid1.Selection = new TRect { Left = 1, Top = 1, Right = 2, Bottom = 2 };
        E.miCopy.Click();
        Assert.Equal("Example\tBeispiel\r\nPress\tDruecken\r\n", Clipbrd.Clipboard().AsText);
        E.Grid1.Selection = new TRect { Left = 2, Top = 3, Right = 3, Bottom = 3 };
        // A one-row target starting at column 2 of row 3 receives the first copied row, so Example
        // and Beispiel land in Deutsch and Francais.
        E.miPaste.Click();
        Assert.Equal("Label1,Hello,Example,Beispiel", E.Grid1.get_Rows(3).CommaText);
        E.Grid1.Selection = new TRect { Left = 1, Top = 2, Right = 1, Bottom = 2 };
        // Cut copies Press and empties the cell, so Button1's English field is saved empty.
        E.miCut.Click();
        Assert.Equal("Press", Clipbrd.Clipboard().AsText);
        E.CloseSaved1.Click();
      });
      Assert.True(Edit(TShowFlags.sfSelected | TShowFlags.sfRunTime));
      Assert.Contains("Button1" + D + D + "Druecken" + D + "Appuyer" + D, M.siLang1.Captions.Text);
      Assert.Contains("Label1" + D + "Hello" + D + "Example" + D + "Beispiel" + D, M.siLang1.Captions.Text);
    }

    // TsiLangRT's run-time editing: after OK the component and its storage file hold the edits.
    [Theory]
    [InlineData("EditAll")]
    [InlineData("EditProperty")]
    [InlineData("EditExtended")]
    public void TheRunTimeEditorSavesToTheStorageFile(string How)
    {
      // Each case gets its own temp storage file, deleted in finally, and | as the delimiter the
      // saved text is checked for.
      M.siLang1.StorageFile = System.IO.Path.GetTempFileName();
      M.siLang1.StorageDelimiter = "|";
      try
      {
        OnEditor(E =>
        {
          if (How == "EditExtended")
          {
            Type(E, 2, RowOf(E, "Field1.FieldName"), "NAME_X");
            // EditExtended opens on the extended tab. Switching to tab 0 shows the ordinary
            // captions unchanged.
            E.tabsTranslations.TabIndex = 0;
            E.tabsTranslationsChange(E.tabsTranslations);
            Assert.Equal("Label1,Hello,Hallo,Bonjour", E.Grid1.get_Rows(RowOf(E, "Label1")).CommaText);
          }
          else Type(E, 2, RowOf(E, "Label1"), "Servus");
          E.CloseSaved1.Click();
        });
        // Each of the three calls returns true after CloseSaved1 and writes the storage file,
        // which Saved then reads.
        Assert.True(How == "EditAll" ? M.siLang1.EditAll() : How == "EditProperty" ? M.siLang1.EditProperty(TStringsType.stCaptions) : M.siLang1.EditExtended());
        string Saved = System.IO.File.ReadAllText(M.siLang1.StorageFile);
        if (How == "EditExtended") Assert.Equal("NAME" + D + "NAME_X" + D + "NAME_FR" + D, M.siLang1.ExtendedTranslations.Find("Field1.FieldName").Values);
        else Assert.Contains("Label1" + D + "Hello" + D + "Servus" + D, M.siLang1.Captions.Text);
        Assert.Contains(How == "EditExtended" ? "NAME|NAME_X|NAME_FR|" : "TMainForm.Label1=Hello|Servus|Bonjour|", Saved);
      }
      finally { System.IO.File.Delete(M.siLang1.StorageFile); }
    }

    [Fact]
    public void TheRunTimeEditorOptionsDisableLoadAndSaveOrMakeSaveClose()
    {
      M.siLang1.RTEditorActionsOptions = siLangRT.TRTEditorOptions.eoDisableLoad | siLangRT.TRTEditorOptions.eoDisableSave;
      OnEditor(E =>
      {
        // The popup is opened before its items are read. With load and save disabled, all three
        // items are off.
        RightClick(E, 1, 1);
        Assert.Equal((false, false, false), (E.miLoad.Enabled, E.miSave.Enabled, E.pmiExclude.Enabled));
      });
      Assert.False(M.siLang1.EditAll());
      // Save stays enabled but now closes the editor with mrCancel, and miClose is hidden, so
      // EditAll returns false.
      M.siLang1.RTEditorActionsOptions = siLangRT.TRTEditorOptions.eoSaveWorksAsClose;
      OnEditor(E =>
      {
        Assert.Equal((true, true, false), (E.miLoad.Enabled, E.miSave.Enabled, E.miClose.Visible));
        E.miSave.Click();
        Assert.Equal(TModalResult.mrCancel, (int)E.ModalResult);
      });
      Assert.False(M.siLang1.EditAll());
      Assert.Empty(Steps);
    }

    [System.Runtime.InteropServices.DllImport("kernel32.dll")] static extern uint GlobalAlloc(uint Flags, UIntPtr Bytes);
    [System.Runtime.InteropServices.DllImport("kernel32.dll")] static extern IntPtr GlobalLock(uint Mem);

    /// <summary>The shell's part of a file dropped on a window: a drop handle (DROPFILES and the name) in WM_DROPFILES.</summary>
    static void DropFile(TCustomForm F, string FileName)
    {
      byte[] Name = System.Text.Encoding.UTF8.GetBytes(FileName);
      // The block holds the 20-byte header, the name's bytes and two more bytes.
      uint H = GlobalAlloc(0x42, (UIntPtr)(20 + Name.Length + 2));
      IntPtr P = GlobalLock(H);
      // The header's first field gives the offset of the names, 20, right after the header. The
      // name is copied to that offset.
      System.Runtime.InteropServices.Marshal.WriteInt32(P, 20);
      System.Runtime.InteropServices.Marshal.Copy(Name, 0, P + 20, Name.Length);
      // Perform sends the message straight to the form, with the block's handle as its first
      // parameter.
      F.Perform(0x233, (int)H, 0);
    }

    [Fact]
    public void AFileDroppedOnTheEditorIsLoadedOnce()
    {
      string File = System.IO.Path.GetTempFileName();
      // The captions are saved with | and Bonjour is replaced by Salut, so the dropped file shows
      // up as Salut in Label1's Francais cell.
      M.siLang1.SaveToFile(TStringsType.stCaptions, File, "|");
      System.IO.File.WriteAllText(File, System.IO.File.ReadAllText(File).Replace("Bonjour", "Salut"));
      try
      {
        OnEditor(E =>
        {
          DropFile(E, File);
          Assert.Equal("Salut", E.Grid1.get_Cells(3, RowOf(E, "Label1")));
          // After the drop, Load asks for a file again. That open dialog's step only records that
          // it appeared.
          E.miLoad.Click();
          E.ModalResult = TModalResult.mrCancel;
        });
        Answer("Yes");
        bool OpenDialogShown = false;
        On(F => F.FindComponent("FileName") != null, F => OpenDialogShown = true);
        Edit(TShowFlags.sfSelected | TShowFlags.sfRunTime);
        Assert.True(OpenDialogShown);
      }
      finally { System.IO.File.Delete(File); }
    }
  }
}
