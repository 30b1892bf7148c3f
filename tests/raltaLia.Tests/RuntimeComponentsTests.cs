/*
 * Drives the run-time language components through the example's main form and through extra forms
 * built in the tests. The tests cover caption translation, the 3D label's painting, storage-file
 * loading, linked containers, tree and list item harvesting, the language combo, the
 * change-language action and the translated dialogs. Modal dialogs are handled through
 * Screen.OnActiveFormChange, which passes each visible dialog that becomes active to User; a test
 * sets User before calling Execute. NewForm keeps extra forms in Forms2, and Dispose frees them
 * before the main form and clears the hook.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Borland.Vcl;
using Borland.Vcl.Units;
using Example;
using siActns;
using siDialog;
using siLangCombo;
using siLangRT;
using siLngLnk;
using siLngTLV;
using Xunit;

namespace raltaLia.Tests
{
  /// <summary>The run-time components' jobs: the example's main form (its language component is a TsiLangRT that
  /// loads TMainForm.sil, copied beside the tests), and further forms built as a host builds them.</summary>
  public class RuntimeComponentsTests : IDisposable
  {
    /// <summary>
    /// Field delimiter of the list lines: an id followed by one field per language, each ended by
    /// D, as in Label9 D Nine D Neun D for two languages.
    /// </summary>
    const char D = '\x01';
    readonly TMainForm F;
    readonly List<TForm> Forms2 = new List<TForm>();
    /// <summary>What the user does when a dialog other than the shareware nag comes up.</summary>
    Action<TCustomForm> User;

    public RuntimeComponentsTests()
    {
      // Execute does not return until its dialog closes, so User acts from this handler. The
      // caption check skips the one titled Warning.
      Forms.Screen.OnActiveFormChange = S =>
      {
        if (Forms.Screen.ActiveForm is TCustomForm Dlg && Dlg.Visible && Dlg.Caption != "Warning") User?.Invoke(Dlg);
      };
      F = new TMainForm(Forms.Application);
    }

    /// <summary>
    /// Extra forms are freed while the main form and its dispatcher still exist. Clearing the
    /// shared Screen hook keeps a later test's dialogs away from this instance's User.
    /// </summary>
    public void Dispose()
    {
      foreach (TForm X in Forms2) X.Free();
      F.Free();
      Forms.Screen.OnActiveFormChange = null;
    }

    /// <summary>
    /// A test that frees one of these forms itself removes it from Forms2 first, so Dispose does
    /// not free it twice.
    /// </summary>
    TForm NewForm()
    {
      TForm X = new TForm(Forms.Application, 0, 0);
      Forms2.Add(X);
      return X;
    }

    /// <summary>
    /// Finds a component on the form by name. The result is null if there is none or it is not a T.
    /// </summary>
    static T Control<T>(TCustomForm Form, string Name) where T : class => TComponentHelper.FindComponent(Form, Name) as T;

    [Fact]
    public void TheMainFormComesUpTranslatedFromItsStorageFile()
    {
      Assert.Equal("Language:", F.Label2.Caption);
      // Language 2 is German, and the switch retranslates both labels.
      F.siLangDispatcher1.ActiveLanguage = 2;
      Assert.Equal(("Sprache:", "Hallo"), (F.Label2.Caption, F.Label1.Caption));
    }

    [Fact]
    public void TheThreeDLabelPaintsWhenItsFormShowsAndWhenItsTextStyleChanges()
    {
      TsiLabel L = F.siLabel1;
      F.Show();
      Assert.Equal(TColor.clBtnFace, L.Canvas.get_Pixels(0, 0)); // opaque: filled with its Color
      // Each pass sets Color before TextStyle. The style change repaints the label, so the corner
      // pixel shows the new Color under every style.
      foreach (var (Style, Color) in new[] { (TTextStyle.tsRaised, TColor.clRed), (TTextStyle.tsShadow, TColor.clFuchsia), (TTextStyle.tsNone, TColor.clBlack) })
      {
        L.Color = Color;
        L.TextStyle = Style;
        Assert.Equal(Color, L.Canvas.get_Pixels(0, 0));
      }
      Assert.Equal(TColor.clWindowText, L.Font.Color); // the effects' colours were the canvas's
    }

    // Loaded reads the storage file only with LoadOnCreate; ".SIB" (any case) is the binary format.
    [Fact]
    public void TheStorageFilesExtensionPicksItsFormat()
    {
      // A uniquely named directory, removed in finally, holds both storage formats written from
      // one source component.
      string Dir = Path.Combine(Path.GetTempPath(), "raltaLia.Tests." + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(Dir);
      try
      {
        TsiLangRT Source = new TsiLangRT(NewForm()) { NumOfLanguages = 2 };
        TComponentHelper.SetName(Source, "siLang1");
        Source.Captions.Add("Label9" + D + "Nine" + D + "Neun" + D);
        Source.SaveAllToFile(Path.Combine(Dir, "t.sil"), "~!@#");
        Source.SaveAllToBinaryFile(Path.Combine(Dir, "t.sib"));

        // BeginLoading and EndLoading wrap the settings the way form streaming does, so Loaded
        // runs after StorageFile and LoadOnCreate are both set. Each case looks for the single
        // caption line saved above.
        foreach (var (Name, Load, Loaded) in new[] { ("t.sil", true, true), ("t.sib", true, true), ("t.sil", false, false) })
        {
          TsiLangRT RT = new TsiLangRT(NewForm());
          TComponentHelper.BeginLoading(RT);
          RT.StorageFile = Path.Combine(Dir, Name);
          RT.LoadOnCreate = Load;
          TComponentHelper.EndLoading(RT);
          Assert.Equal(Loaded, RT.Captions.IndexOf("Label9" + D + "Nine" + D + "Neun" + D) >= 0);
        }
      }
      finally { Directory.Delete(Dir, true); }
    }

    [Fact]
    public void ALinkedComponentTakesItsContainersDialogCaptionsAndLocales()
    {
      TsiLangLinked L = new TsiLangLinked(NewForm());
      L.CommonContainer = F.siLang1;
      Assert.Equal(F.siLang1.DlgsCaptions.Text, L.DlgsCaptions.Text);
      Assert.Equal(F.siLang1.Locales.Text, L.Locales.Text);

      // another container, whose lists use another delimiter: the lines come over in the linked one's
      TsiLang C = new TsiLang(NewForm()) { LangDelim = 2 };
      C.DlgsCaptions.Text = "OK\u0002OK\u0002Jawohl\u0002";
      L.CommonContainer = C;
      Assert.Equal("OK" + D + "OK" + D + "Jawohl" + D + "\r\n", L.DlgsCaptions.Text);
    }

    [Fact]
    public void TreeAndListItemsAreHarvestedAndTranslated()
    {
      TForm X = NewForm();
      TTreeView TV = new TTreeView(X) { Name = "TV1" };
      TTreeNode Root = TV.Items.AddChild(null, "Root");
      TV.Items.AddChild(Root, "Leaf");
      TListView LV = new TListView(X) { Name = "LV1" };
      LV.Items.Add().Caption = "Item";
      TsiLangTLV T = new TsiLangTLV(X) { NumOfLanguages = 2 };

      // Each node and item becomes a line keyed by control name, item index and property. Its
      // current text goes in the first language field and the other fields are empty.
      T.BuildList();
      Assert.Equal(new[] { "TV1.Items[0].Text" + D + "Root" + D + D + D, "TV1.Items[1].Text" + D + "Leaf" + D + D + D,
        "LV1.Items[0].Caption" + D + "Item" + D + D + D }, T.ListView_TreeView_Items.Text.Split("\r\n", StringSplitOptions.RemoveEmptyEntries));

      // the translator fills language 2; switching rewrites the items, and a rebuild keeps what they show
      T.ListView_TreeView_Items.Text = "TV1.Items[0].Text" + D + "Root" + D + "Wurzel" + D + "\r\nLV1.Items[0].Caption" + D + "Item" + D + "Eintrag" + D;
      T.ActiveLanguage = 2;
      Assert.Equal(("Wurzel", "Leaf", "Eintrag"), (TV.Items[0].Text, TV.Items[1].Text, LV.Items[0].Caption));
      // The item is renamed after the switch. The rebuild takes Posten from the item, so switching
      // to 1 and back to 2 still shows Posten.
      LV.Items[0].Caption = "Posten";
      T.BuildList();
      T.ActiveLanguage = 1;
      T.ActiveLanguage = 2;
      Assert.Equal("Posten", LV.Items[0].Caption);

      // Freeing the tree view drops all its lines, and the list view's line stays.
      TV.Free();
      Assert.DoesNotContain("TV1.", T.ListView_TreeView_Items.Text);
      Assert.Contains("LV1.Items[0].Caption", T.ListView_TreeView_Items.Text);
    }

    [Fact]
    public void TheComboListsTheLanguagesAndPickingOneSwitchesThem()
    {
      Assert.Equal("English,Deutsch,Français", F.siLangCombo1.Items.CommaText);
      Assert.Equal("English", F.siLangCombo1.Text);
      // SelectItem's index is 0-based and languages are 1-based, so item 2 sets language 3,
      // French, on both the dispatcher and the form's component.
      F.siLangCombo1.SelectItem(2);
      Assert.Equal((3, 3), (F.siLangDispatcher1.ActiveLanguage, F.siLang1.ActiveLanguage));
      Assert.Equal(("Bonjour", "Langue :"), (F.Label1.Caption, F.Label2.Caption));

      // three more forms joined to the dispatcher (a linked component with a combo, a TLV, an RT); freed one by one,
      // each leaves the others switching, and the dialog and action that used its component forget it
      TsiLangLinked L = new TsiLangLinked(NewForm()) { NumOfLanguages = 3, CommonContainer = F.siLang1 };
      // This combo is owned by L's form, so the loop's first pass frees it with that form.
      new TsiLangCombo(TComponentHelper.get_Owner(L)) { siLangDispatcher = F.siLangDispatcher1 };
      raltaLia.TsiCustomLang[] Langs = { L, new TsiLangTLV(NewForm()) { NumOfLanguages = 3 }, new TsiLangRT(NewForm()) { NumOfLanguages = 3 } };
      foreach (raltaLia.TsiCustomLang Lang in Langs) Lang.LangDispatcher = F.siLangDispatcher1;
      (F.OpenDialog1.siLang, F.siLangChangeLanguage1.siLang) = (L, Langs[2]);
      for (int I = 0; I < 3; I++)
      {
        TForm X = (TForm)TComponentHelper.get_Owner(Langs[I]);
        // The form is taken out of Forms2 before it is freed, so Dispose skips it.
        Forms2.Remove(X);
        X.Free();
        F.siLangCombo1.SelectItem(I);
        Assert.All(Langs[(I + 1)..], Lang => Assert.Equal(I + 1, Lang.ActiveLanguage));
      }
      Assert.Equal((null, null), (F.OpenDialog1.siLang, F.siLangChangeLanguage1.siLang));
    }

    // Without a dispatcher the combo lists and switches its language component, and forgets it when its form is freed;
    // language infos assigned to it are copied, so the caller may free its own.
    [Fact]
    public void AComboWithoutADispatcherSwitchesItsLanguageComponent()
    {
      TForm X = NewForm();
      TsiLang L = new TsiLang(X) { NumOfLanguages = 2 };
      // The combo sits on the main form while L is on X, so freeing X tests a reference that
      // crosses forms.
      TsiLangCombo C = new TsiLangCombo(F) { siLang = L };
      Assert.Equal(2, C.Items.Count);
      // Item 1 sets language 2.
      C.SelectItem(1);
      Assert.Equal(2, L.ActiveLanguage);
      TLanguageInfos Infos = new TLanguageInfos(TLanguageInfo.LanguageInfoFactory.Instance, null);
      Infos.Add().LanguageName = "Anglais";
      C.LanguageInfos = Infos;
      Infos.Free();
      Assert.Equal("Anglais", C.LanguageInfos[0].LanguageName);
      Forms2.Remove(X);
      X.Free();
      Assert.Null(C.siLang);
    }

    [Fact]
    public void TheChangeLanguageActionSwitchesAndChecksItsLanguage()
    {
      F.Show();
      // Before Execute, the action's language (3, as the next check shows) is not active, so
      // Update leaves it unchecked.
      F.siLangChangeLanguage1.Update();
      Assert.Equal((true, false), (F.siLangChangeLanguage1.Enabled, F.siLangChangeLanguage1.Checked));
      Assert.True(F.siLangChangeLanguage1.Execute());
      Assert.Equal((3, 3, "Exemple"), (F.siLangDispatcher1.ActiveLanguage, F.siLang1.ActiveLanguage, F.Caption));
      F.siLangChangeLanguage1.Update();
      Assert.True(F.siLangChangeLanguage1.Checked);
    }

    // The target form's dispatcher wins over its language component; without either the action is disabled.
    [Fact]
    public void TheActionsTargetIsTheFormsDispatcherElseItsLanguageComponent()
    {
      TForm X = NewForm();
      TsiLang L = new TsiLang(X) { NumOfLanguages = 2 };
      // X has a language component but no dispatcher, so Execute switches L. Y, below, has
      // neither.
      TsiLangChangeLanguage A = new TsiLangChangeLanguage(X) { ActiveLanguage = 2 };
      X.Show();
      A.Execute();
      Assert.Equal(2, L.ActiveLanguage);

      TForm Y = NewForm();
      TsiLangChangeLanguage B = new TsiLangChangeLanguage(Y);
      Y.Show();
      B.Update();
      Assert.False(B.Enabled);
    }

    [Fact]
    public void AnOpenDialogShowsTranslatedAndGivesTheFileName()
    {
      Dictionary<string, string> Texts = new Dictionary<string, string>();
      // Records the labels' and buttons' captions, types a file name and presses OK. Execute
      // returns after this has run.
      User = Dlg =>
      {
        foreach (string N in new[] { "LookInLabel", "FileNameLabel", "FileTypeLabel", "OK", "Cancel", "Help" })
          Texts[N] = Control<TControl>(Dlg, N).Caption;
        Control<TEdit>(Dlg, "FileName").Text = "notes.txt";
        Control<TButton>(Dlg, "OK").Click();
      };
      F.siLangDispatcher1.ActiveLanguage = 2;
      Assert.True(F.OpenDialog1.Execute());
      Assert.Equal("notes.txt", F.OpenDialog1.FileName);
      Assert.Equal(new Dictionary<string, string> { ["LookInLabel"] = "&Suchen in:", ["FileNameLabel"] = "Datei&name:",
        ["FileTypeLabel"] = "Datei&typ:", ["OK"] = "&Oeffnen", ["Cancel"] = "Abbrechen", ["Help"] = "&Hilfe" }, Texts);
    }

    [Theory]
    [InlineData(typeof(TsiSaveDialog))]
    [InlineData(typeof(TsiOpenPictureDialog))]
    [InlineData(typeof(TsiSavePictureDialog))]
    [InlineData(typeof(TsiFontDialog))]
    [InlineData(typeof(TsiColorDialog))]
    [InlineData(typeof(TsiPrintDialog))]
    [InlineData(typeof(TsiPrinterSetupDialog))]
    [InlineData(typeof(TsiFindDialog))]
    [InlineData(typeof(TsiReplaceDialog))]
    public void EveryTranslatedDialogShowsItsButtonsInTheActiveLanguage(Type DialogClass)
    {
      string Cancel = null, Help = null;
      User = Dlg =>
      {
        (Cancel, Help) = (Control<TButton>(Dlg, "Cancel").Caption, Control<TButton>(Dlg, "Help").Caption);
        Control<TButton>(Dlg, "Cancel").Click();
      };
      // Each class is built by reflection with the main form as owner. siLang is also set by
      // reflection, since the classes share no type here that declares it.
      TCommonDialog Dialog = (TCommonDialog)Activator.CreateInstance(DialogClass, F);
      DialogClass.GetProperty("siLang").SetValue(Dialog, F.siLang1);
      // Language 3 is French. User records both captions and cancels, so Execute's result is not
      // checked.
      F.siLangDispatcher1.ActiveLanguage = 3;
      Dialog.Execute();
      Assert.Equal(("Annuler", "&Aide"), (Cancel, Help));
    }

    [Fact]
    public void TheFolderBrowserShowsTranslatedAndGivesTheSelection()
    {
      Dictionary<string, string> Texts = new Dictionary<string, string>();
      User = Dlg =>
      {
        foreach (string N in new[] { "Title", "OK", "Cancel", "NewFolder", "FolderLabel" })
          Texts[N] = Control<TControl>(Dlg, N).Caption;
        Texts["Caption"] = Dlg.Caption;
        Control<TEdit>(Dlg, "Folder").Text = "/home/user/data";
        Control<TButton>(Dlg, "OK").Click();
      };
      F.siLangDispatcher1.ActiveLanguage = 2;
      // no owner: a browser holding a selection cannot be freed here (its shell allocator is a COM interface)
      TsiBrowseForFolder B = new TsiBrowseForFolder(null) { siLang = F.siLang1, Title = "Where?", DialogCaption = "Folders" };
      // The OK handler is set aside while a Cancel-only handler runs. A cancelled browse returns
      // false and leaves SelectedDir empty.
      Action<TCustomForm> Ok = User;
      User = Dlg => Control<TButton>(Dlg, "Cancel").Click();
      Assert.False(B.Execute());
      Assert.Equal("", B.SelectedDir);
      User = Ok;
      Assert.True(B.Execute());
      Assert.Equal("/home/user/data", B.SelectedDir);
      // Title and DialogCaption appear exactly as set, and the buttons and the folder label follow
      // German. In German, OK stays OK.
      Assert.Equal(new Dictionary<string, string> { ["Title"] = "Where?", ["OK"] = "OK", ["Cancel"] = "Abbrechen",
        ["NewFolder"] = "Neuer Ordner", ["FolderLabel"] = "Ordner:", ["Caption"] = "Folders" }, Texts);
    }
  }
}
