// The start: a console host that plays the VCL application for the language components. Nothing is drawn:
// the program prints what the main form shows, and every dialog that comes up (none is answered).
using System;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace Example
{
  static class Program
  {
    static int Main(string[] args)
    {
      if (args.Length >= 2 && args[0] == "app") return App(args[1], args.Length > 2 && args[2] == "--edit");
      Console.Error.WriteLine("usage: example app <language number or name> [--edit]");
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
      string Text = "";
      for (int I = 0; I < F.ControlCount; I++)
        if (F.get_Controls(I) is TLabel L) Text += " " + L.Caption.Replace("\r", " ");
      Console.WriteLine($"[dialog] {F.Caption}:{Text}");
    }

    static int App(string Language, bool Edit)
    {
      Forms.Screen.OnActiveFormChange = PrintDialogs;
      TMainForm Main = new TMainForm(Forms.Application);
      Forms.Application.MainForm = Main;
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
      // the run-time translation editor on the form's language component; unanswered, it changes nothing
      if (Edit) Console.WriteLine($"edited: {Main.siLang1.EditAll()}");
      return 0;
    }
  }
}
