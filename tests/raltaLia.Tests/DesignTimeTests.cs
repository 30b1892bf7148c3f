/*
 * Drives the design package's registered editors the way the IDE does. A designer creates the
 * example main form as a root in design state. The tests fetch component, property and selection
 * editors from the registry, run their verbs or Edit, and then check siLang1's lists and the
 * designer's modified count. Dialogs are answered from a queue of actions: each visible form that
 * becomes active takes the next action, and an action may queue more actions for the dialogs it
 * opens in turn. The fixture runs Register once for the class and runs the package's finalization
 * after its tests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Borland.Vcl;
using Borland.Vcl.Design;
using Borland.Vcl.Units;
using Example;
using ExcludedEditor;
using siPropEditors;
using Xunit;
using DesignIntf = Borland.Vcl.Design.Units.DesignIntf;

namespace raltaLia.Tests
{
  /// <summary>The design package loaded once for these tests (its Register run); its finalization at the end
  /// takes the package's atom away again for the run-time tests.</summary>
  public sealed class DesignPackage : IDisposable
  {
    public DesignPackage() { sireg.Units.sireg.Register(); }
    public void Dispose() => _empty.Units._empty.Finalization();
  }

  /// <summary>The design-time jobs: the IDE (a designer on the example's main form, csDesigning) uses the
  /// registered editors; the developer answers the dialogs through Screen.OnActiveFormChange.</summary>
  public class DesignTimeTests : IClassFixture<DesignPackage>, IDisposable
  {
    readonly List<string> Dialogs = new List<string>();
    /// <summary>
    /// Developer answers in the order the dialogs will come up; an answer may queue further answers
    /// for dialogs its own clicks open.
    /// </summary>
    readonly Queue<Action<TCustomForm>> User = new Queue<Action<TCustomForm>>();
    /// <summary>
    /// Forms whose answer is running; if such a form becomes active again, for instance after a
    /// nested question closes, it is neither recorded nor given another answer.
    /// </summary>
    readonly HashSet<TCustomForm> Acting = new HashSet<TCustomForm>();
    /// <summary>
    /// The designer owns the root form; ModifiedCount counts how often an editor reported a change.
    /// </summary>
    readonly TDesigner D = new TDesigner();
    readonly TMainForm F;

    public DesignTimeTests()
    {
      F = (TMainForm)D.CreateRoot(typeof(TMainForm));
      // each dialog that comes up takes the developer's next answer (not while it is being answered)
      Forms.Screen.OnActiveFormChange = S =>
      {
        TCustomForm A = Forms.Screen.ActiveForm;
        if (A == null || !A.Visible || Acting.Contains(A)) return;
        Dialogs.Add(A.Caption);
        // With nothing queued, a dialog is only recorded.
        if (User.Count == 0) return;
        Acting.Add(A);
        // The try/finally removes the form from Acting even when an assertion inside the answer
        // fails.
        try { User.Dequeue()(A); } finally { Acting.Remove(A); }
      };
    }

    public void Dispose()
    {
      D.Free();
      Forms.Screen.OnActiveFormChange = null;
    }

    /// <summary>
    /// Finds a button on the dialog by its component name and clicks it.
    /// </summary>
    static Action<TCustomForm> Press(string Button) => A => ((TButton)TComponentHelper.FindComponent(A, Button)).Click();
    static string[] Lines(TStrings S) => Enumerable.Range(0, S.Count).Select(I => S[I]).ToArray();
    /// <summary>
    /// Collects the property editor's value list through its GetValues callback.
    /// </summary>
    static string[] Values(TPropertyEditor P) { List<string> L = new List<string>(); P.GetValues(L.Add); return L.ToArray(); }
    static TTreeNode Node(TTreeView T, string Text) => Enumerable.Range(0, T.Items.Count).Select(I => T.Items[I]).First(N => N.Text == Text);
    /// <summary>
    /// Gives a fresh menu item to the editor's PrepareItem for one verb, so its Checked and Enabled
    /// state can be read.
    /// </summary>
    static IMenuItem Item(Action<int, IMenuItem> Prepare, int Index) { TDesignMenuItem M = new TDesignMenuItem(""); Prepare(Index, M); return M; }

    /// <summary>
    /// Sets the designer's selection and reads it back as the selection object that selection
    /// editors take.
    /// </summary>
    TDesignerSelections Select(params object[] Components)
    {
      D.Selection.Clear();
      D.Selection.AddRange(Components);
      TDesignerSelections S = new TDesignerSelections();
      D.GetSelections(S);
      return S;
    }

    [Fact]
    public void RegisterFillsThePaletteAndTheEditorsAndSilencesTheNagWhileLoaded()
    {
      // Subset, because the palette page may hold more classes than these three.
      Assert.Subset(DesignIntf.Palette.Single(P => P.Page == "LanveVel").Classes.Select(C => C.InstanceType).ToHashSet(),
        new HashSet<Type> { typeof(TsiLang), typeof(TsiLangDispatcher), typeof(TsiLabel) });
      Assert.IsType<TTranslationsEditor>(DesignIntf.GetComponentEditor(F.siLang1, D));
      Assert.IsType<TDispatcherEditor>(DesignIntf.GetComponentEditor(F.siLangDispatcher1, D));
      // A component the package does not handle gets the default editor.
      Assert.IsType<TDefaultEditor>(DesignIntf.GetComponentEditor(F.Button1, D));
      foreach (var (Name, Editor) in new[] { ("Captions", typeof(TsiStringsProperty)), ("Collections", typeof(TsiStringsProperty)),
        ("SmartExcludeProps", typeof(ExcludePropertyEditor.TExcludePropertyEditor)), ("Language", typeof(TActiveLanguageProperty)),
        ("ExtendedTranslations", typeof(_exttransleditprop.TExtendedTranslationsProperty)), ("LangNames", typeof(TStringListProperty)) })
        Assert.IsType(Editor, DesignIntf.GetPropertyEditor(D, F.siLang1, Name));
      Assert.IsType<TActiveLanguageProperty>(DesignIntf.GetPropertyEditor(D, F.siLangDispatcher1, "Language"));
      Assert.IsType<TStringProperty>(DesignIntf.GetPropertyEditor(D, F.Edit1, "Text"));
      // With Edit1 selected, exactly one selection editor applies: the exclusion editor.
      Assert.IsType<TExcludeComponentEditor>(Assert.Single(DesignIntf.GetSelectionEditors(D, Select(F.Edit1))));

      // a run-time language component shows no nag while the package is loaded, and does after its finalization
      TForm A = new TForm(Forms.Application), B = new TForm(Forms.Application);
      try
      {
        new TsiLang(A);
        Assert.Empty(Dialogs);
        _empty.Units._empty.Finalization();
        new TsiLang(B);
        Assert.Equal(new[] { "Warning" }, Dialogs);
      }
      finally { A.Free(); B.Free(); }
    }

    [Fact]
    public void TheComponentEditorUpdatesTheTranslationsAndTogglesIgnoreRemovals()
    {
      TComponentEditor E = DesignIntf.GetComponentEditor(F.siLang1, D);
      // Verb 1 updates the translations, verb 2 toggles Ignore Removals and verb 4 is Translate
      // source; "-" is a separator.
      Assert.Equal(new[] { "Translation Editor...", "Update Translations", "Ignore Removals", "-", "Translate source" },
        Enumerable.Range(0, E.GetVerbCount()).Select(E.GetVerb));
      // A label added after the form was loaded has no row yet; the update adds one with its
      // English caption and empty other cells.
      new TLabel(F) { Name = "Label9", Caption = "Dropped", Parent = F };
      E.ExecuteVerb(1);
      Assert.Contains("Label9\u0001Dropped\u0001\u0001\u0001", Lines(F.siLang1.Captions));
      // The update reports one change to the designer.
      Assert.Equal(1, D.ModifiedCount);
      Assert.False(((TDesignMenuItem)Item(E.PrepareItem, 2)).Checked);
      E.ExecuteVerb(2);
      Assert.True(F.siLang1.IgnoreRemoval);
      // The check mark on the verb follows the IgnoreRemoval property.
      Assert.True(((TDesignMenuItem)Item(E.PrepareItem, 2)).Checked);
      Assert.False(((TDesignMenuItem)Item(E.PrepareItem, 4)).Enabled);
    }

    [Fact]
    public void TheLanguageValueListHoldsTheComponentsLanguageNames()
    {
      // A fourth name added to the dispatcher does not change NumOfLanguages, so the value list
      // stops at the first NumOfLanguages names.
      F.siLangDispatcher1.LangNames.Add("Italiano");
      TPropertyEditor P = DesignIntf.GetPropertyEditor(D, F.siLang1, "Language");
      Assert.Equal(Lines(F.siLang1.LangNames).Take(F.siLang1.NumOfLanguages), Values(P));
      // paValueList makes the IDE offer these names as a drop-down.
      Assert.True((P.GetAttributes() & TPropertyAttributes.paValueList) != 0);
      Assert.Equal(Lines(F.siLangDispatcher1.LangNames).Take(F.siLangDispatcher1.NumOfLanguages),
        Values(DesignIntf.GetPropertyEditor(D, F.siLangDispatcher1, "Language")));
    }

    [Fact]
    public void DoubleClickOnTheDispatcherEditsItsLanguageNames()
    {
      // Types a new line into the dialog's memo, then confirms with OK.
      User.Enqueue(A => { ((TMemo)TComponentHelper.FindComponent(A, "Memo")).Lines.Add("Italiano"); Press("OK")(A); });
      DesignIntf.GetComponentEditor(F.siLangDispatcher1, D).Edit();
      Assert.Equal(new[] { "String List Editor" }, Dialogs);
      Assert.Equal(new[] { "English", "Deutsch", "Francais", "Italiano" }, Lines(F.siLangDispatcher1.LangNames));
      Assert.Equal(1, D.ModifiedCount);
    }

    [Fact]
    public void TheExclusionEditorOpensOnThePageOfItsListAndOkWritesTheListsBack()
    {
      // Opens each exclusion property editor in turn and cancels it, recording the page it opened
      // on and the component tree.
      string[] Pages = new string[3];
      string[] Tree = null;
      foreach (int I in new[] { 0, 1, 2 })
      {
        // foreach gives each pass its own I, so every answer writes its own slot of Pages.
        User.Enqueue(A => { var X = (TfrmExcludeFromTranslation)A; Pages[I] = X.pcExcluded.ActivePage.Name; Tree = Enumerable.Range(0, X.tvComponents.Items.Count).Select(N => X.tvComponents.Items[N].Text).ToArray(); X.btCancel.Click(); });
        DesignIntf.GetPropertyEditor(D, F.siLang1, ExcludePropertyEditorNames[I]).Edit();
      }
      Assert.Equal(new[] { "TabSheet1", "TabSheet2", "TabSheet3" }, Pages);
      // The tree lists the root class first, then the components by name without regard to case;
      // siLang1 and siLangDispatcher1 are not offered.
      Assert.Equal(new[] { "TMainForm", "ActionList1", "Button1", "Edit1", "Field1", "Label1", "Label2", "Memo1", "OpenDialog1",
        "siLabel1", "siLangChangeLanguage1", "siLangCombo1", "StatusBar1" }, Tree);

      // ExcludedProperties as it was before the edit; the new entries must come after these.
      string[] Properties = Lines(F.siLang1.ExcludedProperties);
      User.Enqueue(A =>
      {
        var X = (TfrmExcludeFromTranslation)A;
        X.tvComponents.Selected = Node(X.tvComponents, "Button1");
        X.Add1.Click();
        X.pcExcluded.ActivePage = X.TabSheet2;
        X.tvComponents.Selected = Node(X.tvComponents, "Label1");
        // Answers queued here serve the dialogs the next click opens: the name input first, then
        // the Yes question.
        User.Enqueue(I => { ((TEdit)TComponentHelper.FindComponent(I, "Edit")).Text = "text"; Press("OK")(I); });
        User.Enqueue(Press("Yes"));
        X.acAddPropertyByName1.Click();
        // Adding by type "tstrings" ends up adding the names Lines and Items.
        User.Enqueue(I => { ((TEdit)TComponentHelper.FindComponent(I, "Edit")).Text = "tstrings"; Press("OK")(I); });
        User.Enqueue(Press("Yes"));
        X.acAddPropertyByType1.Click();
        X.pcExcluded.ActivePage = X.TabSheet3;
        X.tvComponents.Selected = Node(X.tvComponents, "Label1");
        X.tvProperties.Selected = Node(X.tvProperties, "Caption");
        // The property tree leaves out Canvas.
        Assert.DoesNotContain("Canvas", Enumerable.Range(0, X.tvProperties.Items.Count).Select(N => X.tvProperties.Items[N].Text));
        // A property picked under a component goes into the smart list as "Component.Property".
        X.acAddProperty1.Click();
        X.btOK.Click();
      });
      DesignIntf.GetPropertyEditor(D, F.siLang1, "DoNotTranslate").Edit();
      Assert.Equal(new[] { "Button1" }, Lines(F.siLang1.DoNotTranslate));
      // The name typed as "text" is stored as "Text", and the by-type names follow it, after the
      // entries already there.
      Assert.Equal(Properties.Concat(new[] { "Text", "Lines", "Items" }), Lines(F.siLang1.ExcludedProperties));
      Assert.Equal(new[] { "Label1.Caption" }, Lines(F.siLang1.SmartExcludeProps));
      // One OK with several changes reports a single modification.
      Assert.Equal(1, D.ModifiedCount);
    }

    /// <summary>
    /// In the order of the editor's three tab pages.
    /// </summary>
    static readonly string[] ExcludePropertyEditorNames = { "DoNotTranslate", "ExcludedProperties", "SmartExcludeProps" };

    [Fact]
    public void TheExclusionEditorAsksBeforeItDropsChangesAndIgnoresAnUnchangedOk()
    {
      TPropertyEditor P = DesignIntf.GetPropertyEditor(D, F.siLang1, "DoNotTranslate");
      void ExcludeButton1(TfrmExcludeFromTranslation X) { X.tvComponents.Selected = Node(X.tvComponents, "Button1"); X.Add1.Click(); }

      // OK with nothing changed does not mark the form modified.
      User.Enqueue(A => ((TfrmExcludeFromTranslation)A).btOK.Click());
      P.Edit();
      Assert.Equal(0, D.ModifiedCount);

      // Cancel after a change: No drops it
      User.Enqueue(A => { ExcludeButton1((TfrmExcludeFromTranslation)A); ((TfrmExcludeFromTranslation)A).btCancel.Click(); });
      // Cancel after a change asks first; No discards the change.
      User.Enqueue(Press("No"));
      P.Edit();
      Assert.Empty(Lines(F.siLang1.DoNotTranslate));
      Assert.Equal(0, D.ModifiedCount);

      // Cancel keeps the editor open (it is active again when the question closes, then gets one more turn);
      // then Cancel and Yes keeps the change as OK does
      User.Enqueue(A => { ExcludeButton1((TfrmExcludeFromTranslation)A); ((TfrmExcludeFromTranslation)A).btCancel.Click(); });
      User.Enqueue(Press("Cancel"));
      User.Enqueue(A => { });
      User.Enqueue(A => ((TfrmExcludeFromTranslation)A).btCancel.Click());
      User.Enqueue(Press("Yes"));
      P.Edit();
      Assert.Equal(new[] { "Button1" }, Lines(F.siLang1.DoNotTranslate));
      Assert.Equal(1, D.ModifiedCount);
    }

    // A property dragged from the tree into the list, as the only change, is kept by OK
    [Fact]
    public void TheExclusionEditorKeepsAPropertyDraggedIntoItsList()
    {
      User.Enqueue(A =>
      {
        var X = (TfrmExcludeFromTranslation)A;
        X.tvComponents.Selected = Node(X.tvComponents, "Label1");
        X.tvProperties.Selected = Node(X.tvProperties, "Caption");
        bool Accept = false;
        // Dragging from the property tree onto the list is accepted, and the drop adds the
        // property selected in the tree.
        X.lbExclProperties.OnDragOver(X.lbExclProperties, X.tvProperties, 0, 0, TDragState.dsDragMove, ref Accept);
        Assert.True(Accept);
        X.lbExclProperties.OnDragDrop(X.lbExclProperties, X.tvProperties, 0, 0);
        X.btOK.Click();
      });
      DesignIntf.GetPropertyEditor(D, F.siLang1, "ExcludedProperties").Edit();
      Assert.Contains("Caption", Lines(F.siLang1.ExcludedProperties));
      Assert.Equal(1, D.ModifiedCount);
    }

    [Fact]
    public void ExcludeFromTranslationAddsTheSelectionToTheFormsLanguageComponent()
    {
      ISelectionEditor S = DesignIntf.GetSelectionEditors(D, Select(F.Edit1)).Single();
      Assert.Equal("Exclude from translation...", S.GetVerb(0));
      User.Enqueue(Press("Yes"));
      // Yes confirms, and the selected component goes into the DoNotTranslate list of the form's
      // language component.
      S.ExecuteVerb(0, Select(F.Edit1));
      Assert.Equal(new[] { "Edit1" }, Lines(F.siLang1.DoNotTranslate));
      Assert.Equal(1, D.ModifiedCount);

      TDesigner Other = new TDesigner();
      try
      {
        // A form with no language component of its own.
        TForm Plain = (TForm)Other.CreateRoot(typeof(TForm));
        TButton B = new TButton(Plain) { Name = "Button1" };
        User.Enqueue(Press("OK"));
        S.ExecuteVerb(0, Select(B));
        // Both dialogs are recorded: the Warning, answered with OK, and then an Error.
        Assert.Equal(new[] { "Warning", "Error" }, Dialogs);
      }
      finally { Other.Free(); }
    }

    [Fact]
    public void ExcludeFromTranslationServesOneOtherComponentAndCanExcludeItsWholeClass()
    {
      ISelectionEditor S = DesignIntf.GetSelectionEditors(D, Select(F.Edit1)).Single();
      // The verb is enabled for a single plain component.
      Assert.True(((TDesignMenuItem)Item(S.PrepareItem, 0)).Enabled);
      foreach (object[] Selection in new[] { new object[] { F.siLang1 }, new object[] { F.siLangDispatcher1 }, new object[] { F.Edit1, F.Label1 } })
      {
        Select(Selection);
        // It is disabled for the language component, the dispatcher, or a selection of more than
        // one component.
        Assert.False(((TDesignMenuItem)Item(S.PrepareItem, 0)).Enabled);
      }
      User.Enqueue(Press("Cancel"));
      S.ExecuteVerb(0, Select(F.Edit1));
      // Cancel changes nothing and reports nothing to the designer.
      Assert.Equal(0, D.ModifiedCount);
      User.Enqueue(Press("YesToAll"));
      S.ExecuteVerb(0, Select(F.Edit1));
      // YesToAll excludes the whole class, written as "!" plus the class name.
      Assert.Equal(new[] { "!TEdit" }, Lines(F.siLang1.DoNotTranslate));
      Assert.Equal(1, D.ModifiedCount);
    }
    [Fact]
    public void TheTranslationEditorOpensFromTheVerbAndTheListPropertiesAndOkMarksTheFormModified()
    {
      TComponentEditor E = DesignIntf.GetComponentEditor(F.siLang1, D);
      // Deleting this key means no list or filter from an earlier session decides what the editor
      // opens on.
      new TRegistry().DeleteKey("\\Software\\LanveVel\\TsiLang\\EditorForm\\History"); // no list or filter of an earlier session
      List<string> Opened = new List<string>(); // per opening: the tab, the list picked in the tree, the grid's first ID
      // the editor's own run-time language component may show the nag first (after the package's finalization)
      void Answer(TCustomForm A)
      {
        // Any other form, such as the nag, queues Answer again, so the editor still finds it
        // waiting.
        if (!(A is siTransEditor.TsiTransEditFrm T)) { User.Enqueue(Answer); return; }
        // Records the tab, the list picked in the tree (empty when the tree is hidden) and the ID
        // in the grid's first data row.
        Opened.Add($"{T.tabsTranslations.TabIndex} {(T.TreeView.Visible ? T.TreeView.Selected.Text : "")} {T.Grid1.get_Cells(0, 1)}");
        // Setting ModalResult closes the modal editor with OK.
        A.ModalResult = TModalResult.mrOk;
      }
      foreach (Action Open in new Action[] { () => E.ExecuteVerb(0), () => DesignIntf.GetPropertyEditor(D, F.siLang1, "Hints").Edit(),
        () => DesignIntf.GetPropertyEditor(D, F.siLang1, "ExtendedTranslations").Edit() })
      {
        User.Enqueue(Answer);
        Open();
      }
      // The verb and the Hints property open the standard tab on their own list;
      // ExtendedTranslations opens tab 1 with the tree hidden.
      Assert.Equal(new[] { "0 Captions TMainForm", "0 Hints Button1", "1  Field1.FieldName" }, Opened);
      // Each of the three OKs marks the form modified once.
      Assert.Equal(3, D.ModifiedCount);
    }

    [Fact]
    public void TheCommonContainerValueListLeavesOutLinkedComponents()
    {
      TDesigner[] Others = { new TDesigner(), new TDesigner(), new TDesigner() };
      try
      {
        Component[] Roots = Others.Select(O => O.CreateRoot(typeof(TForm))).ToArray();
        string[] Names = { "Common", "Other", "Third" };
        for (int I = 0; I < 3; I++) TComponentHelper.SetName(Roots[I], Names[I]);
        TComponentHelper.SetName(new TsiLang(Roots[0]), "siLangCommon");
        // Linked components sit on the second and third roots; the list is asked for the one on
        // the second.
        siLngLnk.TsiLangLinked L = new siLngLnk.TsiLangLinked(Roots[1]);
        TComponentHelper.SetName(L, "siLangLinked2");
        TComponentHelper.SetName(new siLngLnk.TsiLangLinked(Roots[2]), "siLangLinked3");
        // Offered are the containers written as "Root.Component": the main form's siLang1 and the
        // common one, and neither linked component.
        Assert.Equal(new[] { "MainForm.siLang1", "Common.siLangCommon" }, Values(DesignIntf.GetPropertyEditor(Others[1], L, "CommonContainer")));
      }
      finally { foreach (TDesigner O in Others) O.Free(); }
    }

    [Fact]
    public void DoubleClickOnTheComboEditsItsLanguageInfos()
    {
      // Renames the combo's first language and confirms.
      User.Enqueue(A => { _siComboPropEd.TfrmSiLangComboEditor E = (_siComboPropEd.TfrmSiLangComboEditor)A; E.edLangName.Text = "English (UK)"; E.btOK.Click(); });
      DesignIntf.GetComponentEditor(F.siLangCombo1, D).Edit();
      Assert.Equal("English (UK)", F.siLangCombo1.LanguageInfos[0].LanguageName);
      Assert.Equal(1, D.ModifiedCount);
    }
  }
}
