// The start's `ide` mode: it plays the Delphi IDE for the design-time package. It runs the package's Register
// procedures, prints the palette and the registered editors, opens the example's main form in a designer (at
// design time: csDesigning) and drives the editors there as a developer would, printing what they do. Every
// dialog that comes up is printed; the developer's answers are scripted. It ends with the package's
// finalization, which takes the package's marker atom away again.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Design;
using Borland.Vcl.Units;
using DesignIntf = Borland.Vcl.Design.Units.DesignIntf;
using ExcludedEditor;
using raltaLia;

namespace Example
{
  /// <summary>
  /// The static fields hold the scripted answers and the forms already printed; Run, Design and
  /// Exclude share them for the whole run.
  /// </summary>
  static class Ide
  {
    /// <summary>The developer's next answers, taken in turn by the dialogs that come up.</summary>
    static readonly Queue<Action<TCustomForm>> Answers = new Queue<Action<TCustomForm>>();
    /// <summary>
    /// Holds the forms already printed and answered. A form that becomes active again, such as a
    /// dialog regaining focus after a nested one closes, is neither printed nor answered twice.
    /// </summary>
    static readonly HashSet<TCustomForm> Seen = new HashSet<TCustomForm>();

    /// <summary>
    /// Hooked to Screen.OnActiveFormChange. Each newly shown form is printed once, with its caption
    /// (or class name when the caption is empty) and its labels' texts, and then receives the next
    /// queued answer.
    /// </summary>
    static void OnActiveFormChange(object Sender)
    {
      TCustomForm F = Forms.Screen.ActiveForm;
      // Seen.Add returns false for a form already handled, so only the first activation of each
      // visible form counts.
      if (F == null || !F.Visible || !Seen.Add(F)) return;
      // Only labels placed directly on the form are read, and line breaks become spaces so the
      // dialog prints on one line.
      string Text = string.Join(" ", Enumerable.Range(0, F.ControlCount).Select(F.get_Controls).OfType<TLabel>().Select(L => L.Caption.Replace("\r", " ").Replace("\n", " ")));
      Console.WriteLine($"  [dialog] {(F.Caption != "" ? F.Caption : F.GetType().Name)}{(Text != "" ? ": " + Text : "")}");
      // Answers are taken first in, first out, so they must be queued in the order the dialogs
      // appear. With none queued, the dialog is left as it is.
      if (Answers.Count > 0) Answers.Dequeue()(F);
    }

    /// <summary>
    /// Returns null when the form has no component of that name or it is not a T.
    /// </summary>
    static T Find<T>(TCustomForm F, string Name) where T : class => TComponentHelper.FindComponent(F, Name) as T;
    /// <summary>
    /// Prints the button's name, then clicks it; for a button with a ModalResult, the click closes
    /// the modal dialog.
    /// </summary>
    static void Click(TCustomForm F, string Button) { Console.WriteLine($"    -> {Button}"); Find<TButton>(F, Button).Click(); }
    static string Names(IEnumerable<ClassReference> C) => string.Join(", ", C.Select(R => R.InstanceType.Name));
    static string Lines(TStrings S) => string.Join(", ", Enumerable.Range(0, S.Count).Select(I => S[I]));

    /// <summary>
    /// Always returns 0. An exception from PrintRegistry or Design still reaches the caller, after
    /// the finalization has run.
    /// </summary>
    public static int Run()
    {
      // Hooked before Register, so a dialog that comes up while the package registers is printed
      // as well.
      Forms.Screen.OnActiveFormChange = OnActiveFormChange;
      Console.WriteLine("loading the design package: Register");
      sireg.Units.sireg.Register();
      siDialog_reg.Units.siDialog_reg.Register();
      try
      {
        PrintRegistry();
        Design();
      }
      finally
      {
        // Placed in finally, so the package's finalization runs even when a step throws.
        _empty.Units._empty.Finalization();
        Console.WriteLine("package unloaded (finalization)");
      }
      return 0;
    }

    static void PrintRegistry()
    {
      // Each loop prints one DesignIntf registry, filled by the Register calls in Run.
      foreach (var (Page, Classes) in DesignIntf.Palette) Console.WriteLine($"palette page {Page}: {Names(Classes)}");
      foreach (var (C, E) in DesignIntf.ComponentEditors) Console.WriteLine($"component editor: {C} -> {E}");
      foreach (var E in DesignIntf.PropertyEditors) Console.WriteLine($"property editor: {E.ComponentClass}.{E.PropertyName} ({E.PropertyType.Name}) -> {E.EditorClass}");
      foreach (var (C, E) in DesignIntf.SelectionEditors) Console.WriteLine($"selection editor: {C} -> {E}");
      foreach (var (Category, Classes) in DesignIntf.Actions) Console.WriteLine($"actions {Category}: {Names(Classes)}");
    }

    static void Menu(string Of, int Count, Func<int, string> Verb, Action<int, IMenuItem> Prepare)
    {
      // Select is lazy: each item is built and prepared only when the line below enumerates it,
      // once per verb index from 0 to Count - 1.
      var Items = Enumerable.Range(0, Count).Select(I => { var M = new TDesignMenuItem(Verb(I)); Prepare(I, M); return M; });
      // Prepare lets the editor set Checked and Enabled, which the line marks with [x] and
      // (disabled).
      Console.WriteLine($"  context menu of {Of}: " + string.Join(" | ", Items.Select(M => (M.Checked ? "[x] " : "") + (M.Enabled ? "" : "(disabled) ") + M.Caption)));
    }

    static void Design()
    {
      TDesigner Designer = new TDesigner();
      // CreateRoot builds the main form under the designer. The csDesigning check on siLang1 shows
      // whether its components were created in design state.
      TMainForm Form = (TMainForm)Designer.CreateRoot(typeof(TMainForm));
      bool Designing = (TComponentHelper.get_ComponentState(Form.siLang1) & TComponentState.csDesigning) != 0;
      Console.WriteLine($"designing {Form.GetType().Name} (csDesigning: {Designing})");

      // the component editor of the language component
      TsiCustomLang L = Form.siLang1;
      TComponentEditor E = DesignIntf.GetComponentEditor(L, Designer);
      Console.WriteLine($"siLang1: component editor {E.GetType().Name}");
      Menu("siLang1", E.GetVerbCount(), E.GetVerb, E.PrepareItem);
      // This label is added after the form was created, so Update Translations has a new component
      // to pick up.
      new TLabel(Form) { Name = "Label9", Caption = "Dropped", Parent = Form };
      // Verb 1 is the one the printout calls Update Translations. Verb 2 below is Ignore Removals,
      // after which the menu is printed again to show its changed state.
      E.ExecuteVerb(1);
      // Contains searches the joined lines as one string, so any line with Label9 in it counts.
      Console.WriteLine($"  Update Translations: Captions has {(Lines(L.Captions).Contains("Label9") ? "" : "no ")}entry for the new Label9; modified {Designer.ModifiedCount}x");
      E.ExecuteVerb(2);
      Menu("siLang1 after Ignore Removals", E.GetVerbCount(), E.GetVerb, E.PrepareItem);
      // The answer is queued before Edit because the editor's form is modal and shows inside Edit.
      // Setting ModalResult to mrOk ends its modal loop, as an OK click would.
      Answers.Enqueue(F => { Console.WriteLine("    -> OK"); F.ModalResult = TModalResult.mrOk; });
      E.Edit();
      Console.WriteLine($"  Translation Editor...: modified {Designer.ModifiedCount}x");

      // the property editors of the language component and the dispatcher
      foreach (Component C in new Component[] { L, Form.siLangDispatcher1 })
      {
        TPropertyEditor P = DesignIntf.GetPropertyEditor(Designer, C, "Language");
        List<string> Values = new List<string>();
        // GetValues calls back once per value; the values are collected and printed in order.
        P.GetValues(S => Values.Add(S));
        Console.WriteLine($"{TComponentHelper.get_Name(C)}.Language: {P.GetType().Name} {P.GetAttributes()}; values {string.Join(", ", Values)}");
      }
      foreach (string Name in new[] { "Hints", "ExtendedTranslations" })
      {
        // An OK answer is queued before each Edit for the dialog that Edit opens.
        Answers.Enqueue(F => { Console.WriteLine("    -> OK"); F.ModalResult = TModalResult.mrOk; });
        DesignIntf.GetPropertyEditor(Designer, L, Name).Edit();
      }

      // double-click on the dispatcher: its language names
      TComponentEditor D = DesignIntf.GetComponentEditor(Form.siLangDispatcher1, Designer);
      Console.WriteLine($"siLangDispatcher1: component editor {D.GetType().Name}; double-click");
      // The answer adds a line to the form's component named Memo, then clicks OK; the printed
      // LangNames shows the result.
      Answers.Enqueue(F => { Find<TMemo>(F, "Memo").Lines.Add("Italiano"); Console.WriteLine("    adds Italiano"); Click(F, "OK"); });
      D.Edit();
      Console.WriteLine($"  LangNames: {Lines(Form.siLangDispatcher1.LangNames)}");

      // double-click on the language combo: the settings of its languages
      TComponentEditor Combo = DesignIntf.GetComponentEditor(Form.siLangCombo1, Designer);
      Console.WriteLine($"siLangCombo1: component editor {Combo.GetType().Name}; double-click");
      // edLangName holds the name of the first language, and btOK closes the form.
      Answers.Enqueue(F => { Find<TEdit>(F, "edLangName").Text = "English (UK)"; Console.WriteLine("    names the first language English (UK)"); Click(F, "btOK"); });
      Combo.Edit();
      Console.WriteLine($"  LanguageInfos[0].LanguageName: {Form.siLangCombo1.LanguageInfos[0].LanguageName}; modified {Designer.ModifiedCount}x");

      // the exclusion editor on DoNotTranslate
      TPropertyEditor X = DesignIntf.GetPropertyEditor(Designer, L, "DoNotTranslate");
      Console.WriteLine($"siLang1.DoNotTranslate: {X.GetType().Name}; edit");
      // The exclusion editor's answer is the Exclude script below, which queues further answers
      // for the dialogs it opens itself.
      Answers.Enqueue(F => Exclude((TfrmExcludeFromTranslation)F));
      // ModifiedCount is taken before the edit, so the printed flag says whether this edit alone
      // reported a change.
      int Before = Designer.ModifiedCount;
      X.Edit();
      Console.WriteLine($"  DoNotTranslate: {Lines(L.DoNotTranslate)}; ExcludedProperties: {Lines(L.ExcludedProperties)}; SmartExcludeProps: {Lines(L.SmartExcludeProps)}; modified: {Designer.ModifiedCount > Before}");

      // the selection editor on Edit1, then on a form without a language component
      Designer.Selection.Add(Form.Edit1);
      // GetSelections copies the designer's selection, Edit1, into Sel; the selection editors are
      // looked up for Sel and executed on it.
      TDesignerSelections Sel = new TDesignerSelections();
      Designer.GetSelections(Sel);
      foreach (ISelectionEditor S in DesignIntf.GetSelectionEditors(Designer, Sel))
      {
        Menu("Edit1", S.GetVerbCount(), S.GetVerb, S.PrepareItem);
        // A Yes answer is queued per editor for the dialog that its verb 0 brings up.
        Answers.Enqueue(F => Click(F, "Yes"));
        S.ExecuteVerb(0, Sel);
      }
      Console.WriteLine($"  DoNotTranslate: {Lines(L.DoNotTranslate)}");
      // Frees the designer after the last check.
      Designer.Free();
    }

    /// <summary>The developer in the exclusion editor: excludes Button1, every property named like "hint", every
    /// property of a type named like "tstrings" and Label1.Caption, then OK.</summary>
    static void Exclude(TfrmExcludeFromTranslation F)
    {
      // Prints the page the editor opened on and the text of every node in its components tree.
      Console.WriteLine($"    page: {F.pcExcluded.ActivePage.Name}; components: {string.Join(", ", Enumerable.Range(0, F.tvComponents.Items.Count).Select(I => F.tvComponents.Items[I].Text))}");
      // First throws when no node has that text, so a missing component stops the script.
      TTreeNode Node(string Name) => Enumerable.Range(0, F.tvComponents.Items.Count).Select(I => F.tvComponents.Items[I]).First(N => N.Text == Name);
      F.tvComponents.Selected = Node("Button1");
      // The tree's popup menu is shown before its Add1 item is clicked, as a right-click would do.
      F.pmComponentsTree.Popup(0, 0);
      Console.WriteLine("    -> Add Button1");
      F.Add1.Click();
      F.pcExcluded.ActivePage = F.TabSheet2;
      F.tvComponents.Selected = Node("Label1");
      // Each action gets two answers, queued in order: the input dialog gets the typed name and
      // OK, then the confirmation gets Yes.
      Answers.Enqueue(I => { Find<TEdit>(I, "Edit").Text = "hint"; Console.WriteLine("    types hint"); Click(I, "OK"); });
      Answers.Enqueue(M => Click(M, "Yes"));
      Console.WriteLine("    -> Exclude properties by name");
      // Label1 is the selected node on the second page when these actions run.
      F.acAddPropertyByName1.Click();
      Answers.Enqueue(I => { Find<TEdit>(I, "Edit").Text = "tstrings"; Console.WriteLine("    types tstrings"); Click(I, "OK"); });
      Answers.Enqueue(M => Click(M, "Yes"));
      Console.WriteLine("    -> Exclude properties by type name");
      F.acAddPropertyByType1.Click();
      F.pcExcluded.ActivePage = F.TabSheet3;
      // On the third page, the Caption node is selected, so the Add action that follows works on
      // Label1.Caption.
      F.tvProperties.Selected = Enumerable.Range(0, F.tvProperties.Items.Count).Select(I => F.tvProperties.Items[I]).First(N => N.Text == "Caption");
      Console.WriteLine("    -> Add Label1.Caption");
      F.acAddProperty1.Click();
      // btOK closes the exclusion editor, and Design then prints the resulting lists.
      Click(F, "btOK");
    }
  }
}
