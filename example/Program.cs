// The start: a console host that plays the VCL application for the language components. Nothing is drawn:
// the program prints what the main form shows, and every dialog that comes up (none is answered).
using System;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace Example
{
  static class Program
  {
    /// <summary>As a VCL application's ShowException: an exception that reaches the host prints its message.</summary>
    static int Main(string[] args)
    {
      try { return Run(args); }
      catch (Exception E) { Console.Error.WriteLine($"{E.GetType().Name}: {E.Message}"); return 1; }
    }

    static int Run(string[] args)
    {
      if (args.Length >= 2 && args[0] == "app")
        return App(args[1], args.Length > 2 && args[2] != "--edit" ? args[2] : null, Array.IndexOf(args, "--edit") > 1);
      if (args.Length == 2 && args[0] == "save") return Save(args[1]);
      if (args.Length >= 1 && args[0] == "runtime") return Runtime();
      // the IDE (design time): see Ide.cs
      if (args.Length == 1 && args[0] == "ide") return Ide.Run();
      Console.Error.WriteLine("usage: example app <language number or name> [<translations file>] [--edit]\n       example save <translations file (.sib: binary)>\n       example runtime\n       example ide");
      return 2;
    }

    /// <summary>Every dialog that shows is printed; nobody answers it, as when its window is closed.</summary>
    static void PrintDialogs(object Sender)
    {
      TCustomForm F = Forms.Screen.ActiveForm;
      if (F == null || F == Forms.Application.MainForm || !F.Visible) return;
      if (F is siTransEditor.TsiTransEditFrm E)
      {
        // the translation editor: the list it shows, a row per item and a column per language
        Console.WriteLine($"[editor] {E.TreeView.Selected?.Text}:");
        for (int R = 0; R < E.Grid1.RowCount; R++) Console.WriteLine("  " + E.Grid1.get_Rows(R).CommaText);
        return;
      }
      string Text = "", Buttons = "";
      for (int I = 0; I < F.ControlCount; I++)
        if (F.get_Controls(I) is TLabel L) Text += " " + L.Caption.Replace("\r", " ");
        else if (F.get_Controls(I) is TButton B) Buttons += $" [{B.Caption}]";
      Console.WriteLine($"[dialog] {F.Caption}:{Text}{Buttons}");
    }

    static int App(string Language, string FileName, bool Edit)
    {
      Forms.Screen.OnActiveFormChange = PrintDialogs;
      TMainForm Main = new TMainForm(Forms.Application);
      Forms.Application.MainForm = Main;
      if (FileName != null && raltaLia.Units.raltaLia.siIsBinaryFile(FileName)) Main.siLang1.LoadAllFromBinaryFile(FileName);
      else if (FileName != null) Main.siLang1.LoadAllFromFile(FileName, true);
      if (int.TryParse(Language, out int Number)) Main.siLangDispatcher1.ActiveLanguage = Number;
      else Main.siLangDispatcher1.Language = Language;
      Console.WriteLine($"language: {Main.siLangDispatcher1.Language} ({Main.siLangDispatcher1.ActiveLanguage})");
      Console.WriteLine($"form caption: {Main.Caption}");
      Console.WriteLine($"label: {Main.Label1.Caption}");
      Console.WriteLine($"button: {Main.Button1.Caption} (hint: {Main.Button1.Hint})");
      Console.WriteLine($"edit: {Main.Edit1.Text}");
      Console.WriteLine($"memo: {Main.Memo1.Lines.CommaText} (font: {Main.Memo1.Font.Name}, {Main.Memo1.Font.Charset})");
      Console.WriteLine($"field: {Main.Field1.DisplayLabel} ({Main.Field1.FieldName})");
      Console.WriteLine($"status: {Main.StatusBar1.Panels[0].Text}");
      Console.WriteLine($"string Greeting: {Main.siLang1.GetText("Greeting")}");
      Main.siLang1.MessageDlg(Main.siLang1.GetText("Greeting"), TMsgDlgType.mtConfirmation, TMsgDlgButtons.mbYes | TMsgDlgButtons.mbNo, 0, TMsgDlgBtn.mbOK, TMsgDlgBtn.mbCancel);
      // the run-time translation editor on the form's language component; unanswered, it changes nothing
      if (Edit) Console.WriteLine($"edited: {Main.siLang1.EditAll()}");
      return 0;
    }

    /// <summary>Writes the main form's translations to a file: binary (SIB) when its name ends in .sib, else text.</summary>
    static int Save(string FileName)
    {
      TMainForm Main = new TMainForm(Forms.Application);
      if (FileName.EndsWith(".sib", StringComparison.OrdinalIgnoreCase)) Main.siLang1.SaveAllToBinaryFile(FileName);
      else Main.siLang1.SaveAllToFile(FileName, "~!@#");
      Console.WriteLine($"saved: {FileName}");
      return 0;
    }

    // ---- runtime: the run-time components on the main form ----

    /// <summary>The main form comes up translated from its storage file (TMainForm.sil, beside the program); the
    /// user picks a language in the combo, runs the change-language action, opens a file and picks a folder.
    /// Each dialog is printed with its labels and buttons; the file and folder dialogs are answered with OK.</summary>
    static int Runtime()
    {
      Environment.CurrentDirectory = AppContext.BaseDirectory;
      Forms.Screen.OnActiveFormChange = ActAsUser;
      TMainForm Main = new TMainForm(Forms.Application);
      Forms.Application.MainForm = Main;
      Main.Show();
      PrintForm("comes up", Main);
      Console.WriteLine($"combo: {Main.siLangCombo1.Items.CommaText} (shows {Main.siLangCombo1.Text})");
      Main.siLangCombo1.SelectItem(1);
      PrintForm($"combo picks {Main.siLangCombo1.Text}", Main);
      Main.siLangChangeLanguage1.Execute();
      Main.siLangChangeLanguage1.Update();
      PrintForm($"action to language {Main.siLangChangeLanguage1.ActiveLanguage} (checked: {Main.siLangChangeLanguage1.Checked})", Main);
      // two more windows joined to the dispatcher: a tree whose node a TsiLangTLV translates (its row as a
      // translator fills it after BuildList), and a TsiLangLinked that takes the main form's dialog captions
      TForm Second = new TForm(Forms.Application, 0, 0);
      TTreeView Tree = new TTreeView(Second) { Name = "Tree" };
      Tree.Items.AddChild(null, "Documents");
      siLngTLV.TsiLangTLV TreeLang = new siLngTLV.TsiLangTLV(Second) { NumOfLanguages = 3 };
      TreeLang.BuildList();
      TreeLang.ListView_TreeView_Items.Text = "Tree.Items[0].Text\u0001Documents\u0001Dokumente\u0001Documents\u0001";
      TreeLang.LangDispatcher = Main.siLangDispatcher1;
      siLngLnk.TsiLangLinked Linked = new siLngLnk.TsiLangLinked(new TForm(Forms.Application, 0, 0)) { NumOfLanguages = 3 };
      Linked.CommonContainer = Main.siLang1;
      Linked.LangDispatcher = Main.siLangDispatcher1;
      Main.siLangCombo1.SelectItem(1);
      Console.WriteLine($"second window: tree node {Tree.Items[0].Text}; linked component's Cancel {Linked.GetTextFrom(Linked.DlgsCaptions, "Cancel", true)}");
      if (Main.OpenDialog1.Execute()) Console.WriteLine($"open dialog: {Main.OpenDialog1.FileName}");
      // a browser holding a selection is not freed: its shell allocator is a COM interface (see README)
      siDialog.TsiBrowseForFolder Browser = new siDialog.TsiBrowseForFolder(null) { siLang = Main.siLang1 };
      if (Browser.Execute()) Console.WriteLine($"folder browser: {Browser.SelectedDir}");
      return 0;
    }

    static void PrintForm(string Step, TMainForm Main) =>
      Console.WriteLine($"{Step}: {Main.siLangDispatcher1.Language}; caption {Main.Caption}, label {Main.Label1.Caption}, label 2 {Main.Label2.Caption}, 3-D label {Main.siLabel1.Caption}");

    /// <summary>Prints a shown dialog with its labels and buttons; answers the file and folder dialogs.</summary>
    static void ActAsUser(object Sender)
    {
      TCustomForm F = Forms.Screen.ActiveForm;
      if (F == null || F == Forms.Application.MainForm || !F.Visible) return;
      string Text = "";
      for (int I = 0; I < F.ControlCount; I++)
        if (F.get_Controls(I) is TLabel || F.get_Controls(I) is TButton) Text += " [" + F.get_Controls(I).Caption.Replace("\r", " ") + "]";
      Console.WriteLine($"[dialog] {F.Caption}:{Text}");
      if (TComponentHelper.FindComponent(F, "FileName") is TEdit File) File.Text = "notes.txt";
      else if (TComponentHelper.FindComponent(F, "Folder") is TEdit Folder) Folder.Text = "/home/user/data";
      else return;
      ((TButton)TComponentHelper.FindComponent(F, "OK")).Click();
    }
  }
}
