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
      if (args.Length >= 2 && args[0] == "app") return App(args[1], args.Length > 2 ? args[2] : null);
      if (args.Length == 2 && args[0] == "save") return Save(args[1]);
      // the IDE (design time): see Ide.cs
      if (args.Length == 1 && args[0] == "ide") return Ide.Run();
      Console.Error.WriteLine("usage: example app <language number or name> [<translations file>]\n       example save <translations file (.sib: binary)>\n       example ide");
      return 2;
    }

    /// <summary>Every dialog that shows is printed; nobody answers it, as when its window is closed.</summary>
    static void PrintDialogs(object Sender)
    {
      TCustomForm F = Forms.Screen.ActiveForm;
      if (F == null || F == Forms.Application.MainForm || !F.Visible) return;
      string Text = "", Buttons = "";
      for (int I = 0; I < F.ControlCount; I++)
        if (F.get_Controls(I) is TLabel L) Text += " " + L.Caption.Replace("\r", " ");
        else if (F.get_Controls(I) is TButton B) Buttons += $" [{B.Caption}]";
      Console.WriteLine($"[dialog] {F.Caption}:{Text}{Buttons}");
    }

    static int App(string Language, string FileName)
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
  }
}
