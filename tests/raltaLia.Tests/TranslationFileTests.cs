/*
 * Tests how the language component of the example's main form saves its translation lists to text
 * files, streams and binary SIB files, and reads or merges them back. Each test writes from F and
 * reads into G, which is a second instance of the same form. Reading into a separate form instance
 * shows that the data really came from the file. The temporary directory and both forms are
 * created per test class instance and released in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using Borland.Vcl;
using Borland.Vcl.Units;
using Example;
using Xunit;

namespace raltaLia.Tests
{
  /// <summary>Translation files, text and binary (SIB), written and read by the language component of the example's
  /// main form: F writes, G (a second main form) reads.</summary>
  public class TranslationFileTests : IDisposable
  {
    /// <summary>
    /// CreateTempSubdirectory gives each instance its own fresh directory, and xUnit builds a new
    /// instance for every test, so files never leak between tests.
    /// </summary>
    readonly string Dir = Directory.CreateTempSubdirectory("translations").FullName;
    readonly TMainForm F = new TMainForm(Forms.Application), G = new TMainForm(Forms.Application);
    const string Delim = "~!@#";

    /// <summary>
    /// Deletes recursively, because tests leave .ini and .sib files behind.
    /// </summary>
    public void Dispose() { F.Free(); G.Free(); Directory.Delete(Dir, true); }

    /// <summary>
    /// Returns the path inside Dir and writes Text only when it is given. Inside this class the
    /// method hides the File type, which is why System.IO.File is written out in full everywhere
    /// else.
    /// </summary>
    string File(string Name, string Text = null)
    {
      string Path = System.IO.Path.Combine(Dir, Name);
      if (Text != null) System.IO.File.WriteAllText(Path, Text);
      return Path;
    }

    /// <summary>
    /// Sorts ordinally, so lists compare equal even when a load adds lines in a different order.
    /// </summary>
    static string[] Sorted(TStrings S) => Enumerable.Range(0, S.Count).Select(I => S[I]).OrderBy(L => L, StringComparer.Ordinal).ToArray();

    /// <summary>Empties G's lists, so that what they hold afterwards comes from the file.</summary>
    void ClearG()
    {
      // Walks the twelve list types 0 to 11. The ?. skips any type for which GetPropListByType
      // returns no list.
      for (int T = 0; T <= 11; T++) G.siLang1.GetPropListByType((TStringsType)T)?.Clear();
      G.siLang1.ExtendedTranslations.Clear();
    }

    void AssertGHoldsFsTranslations()
    {
      for (int T = 0; T <= 11; T++)
        if (F.siLang1.GetPropListByType((TStringsType)T) is TStrings L) Assert.Equal(Sorted(L), Sorted(G.siLang1.GetPropListByType((TStringsType)T)));
      // Only the first extended item is compared.
      Assert.Equal(F.siLang1.ExtendedTranslations[0].Values, G.siLang1.ExtendedTranslations[0].Values);
    }

    [Fact]
    public void AllListsRoundTripThroughATextFile()
    {
      string T = File("all.ini");
      // Puts non-ASCII text into a caption, so the round trip also checks character encoding.
      F.siLang1.Captions.Text = F.siLang1.Captions.Text.Replace("Hallo", "Grüß dich");
      F.siLang1.SaveAllToFile(T, Delim);
      ClearG();
      G.siLang1.LoadAllFromFile(T, true);
      AssertGHoldsFsTranslations();
      G.siLang1.ActiveLanguage = 2;
      // ActiveLanguage counts from 1, so 2 selects the second column and applies it to the form's
      // caption, label and field.
      Assert.Equal(("Beispiel", "Grüß dich", "NAME_DE"), (G.Caption, G.Label1.Caption, G.Field1.FieldName));
      using (TMemoryStream S = new TMemoryStream())
      {
        F.siLang1.SaveAllToStream(S, Delim);
        ClearG();
        G.siLang1.LoadAllFromStream(S, true);
        AssertGHoldsFsTranslations();
      }
    }

    [Fact]
    public void OneListIsSavedIntoAFileAndLoadedFromIt()
    {
      // The file already holds an unrelated [Other] section, and the asserts below show SaveToFile
      // keeps it.
      string T = File("one.ini", "[Other]\r\nKey=kept\r\n");
      Assert.Equal(1, F.siLang1.SaveToFile(TStringsType.stHints, T, Delim));
      // Every column is followed by the delimiter, the last one included.
      Assert.Contains("TMainForm.Button1=Press the button~!@#Den Knopf druecken~!@#Appuyez sur le bouton~!@#", System.IO.File.ReadAllLines(T));
      Assert.Contains("Key=kept", System.IO.File.ReadAllLines(T));
      G.siLang1.Hints.Clear();
      // A return of 1 means the list was loaded.
      Assert.Equal(1, G.siLang1.LoadFromFile(TStringsType.stHints, T, true));
      Assert.Equal(Sorted(F.siLang1.Hints), Sorted(G.siLang1.Hints));
    }

    [Fact]
    public void MergingAddsNewLinesAndKeepsTheOthers()
    {
      string T = File("merge.ini", "[Hints]\r\nTMainForm.Label1=Say hello~!@#Sag hallo~!@#Dis bonjour~!@#\r\n"
        + "[Strings]\r\nTMainForm.Bye=Bye~!@#Tschuess~!@#Au revoir~!@#\r\n[Captions]\r\nTMainForm.Label1=Hi~!@#Servus~!@#Salut~!@#\r\n");
      Assert.True(G.siLang1.MergeFromFile(TStringsType.stHints, T));
      // Two hints are left: G's existing Button1 hint and Label1 from the file.
      Assert.Equal(2, G.siLang1.Hints.Count);
      Assert.True(G.siLang1.MergeAllFromFile(T));
      G.siLang1.ActiveLanguage = 2;
      // Merged entries win for Label1, while Button1's hint and the form caption, which are absent
      // from the file, keep their old values.
      Assert.Equal(("Sag hallo", "Den Knopf druecken", "Servus", "Beispiel"), (G.Label1.Hint, G.Button1.Hint, G.Label1.Caption, G.Caption));
      // Bye comes from the [Strings] section that MergeAllFromFile added, and Greeting is kept
      // from before.
      Assert.Equal(("Tschuess", "Guten Tag"), (G.siLang1.GetText("Bye"), G.siLang1.GetText("Greeting")));
      using (TFileStream S = new TFileStream(T, TFileStream.fmOpenRead)) Assert.True(G.siLang1.MergeFromStream(TStringsType.stCaptions, S));
      G.siLang1.ActiveLanguage = 3;
      // After the captions are merged a second time from a stream, the French caption is still the
      // one the form had.
      Assert.Equal("Exemple", G.Caption);
    }

    [Fact]
    public void LoadLanguageImportsOneColumnAndAddsANewLanguage()
    {
      // The [OPTIONS] section sets the delimiter to ';'. The language-names section maps each
      // column to a name, and LoadLanguage picks its column by that name.
      string T = File("lang.ini", "[OPTIONS]\r\nDELIMITER=;\r\n[Language names - for internal use only!]\r\nLanguage_1=Deutsch\r\nLanguage_2=Italiano\r\n"
        + "[Captions]\r\nTMainForm.Label1=Servus;Ciao;\r\n[Strings]\r\nTMainForm.Greeting=Gruess Gott;Buongiorno;\r\n"
        + "[Extended]\r\nTMainForm.Field1.FieldName=NAME_AT;NOME;\r\nTMainForm.Field1.FieldName_TypeKind=tkWString\r\n");
      G.siLang1.LoadLanguage(T, "Italiano");
      G.siLang1.LoadLanguage(T, "Deutsch");
      // Italiano is not known yet and becomes language 4. Deutsch matches the existing language 2,
      // whose column is overwritten.
      Assert.Equal((4, "English,Deutsch,Francais,Italiano"), (G.siLang1.NumOfLanguages, G.siLang1.LangNames.CommaText));
      G.siLang1.ActiveLanguage = 4;
      Assert.Equal(("Ciao", "Buongiorno", "NOME"), (G.Label1.Caption, G.siLang1.GetText("Greeting"), G.Field1.FieldName));
      G.siLang1.ActiveLanguage = 2;
      Assert.Equal(("Servus", "Gruess Gott", "NAME_AT"), (G.Label1.Caption, G.siLang1.GetText("Greeting"), G.Field1.FieldName));
      G.siLang1.ActiveLanguage = 3;
      // The French column is left alone by both loads.
      Assert.Equal(("Bonjour", "Bonjour", "NAME_FR"), (G.Label1.Caption, G.siLang1.GetText("Greeting"), G.Field1.FieldName));
      // An unknown language is ignored without raising while DoRaiseExceptions is false. Once it
      // is set, the same call throws.
      G.siLang1.LoadLanguage(T, "Klingon");
      G.siLang1.DoRaiseExceptions = true;
      Assert.Equal("Klingon not found in " + T, Assert.Throws<Exception>(() => G.siLang1.LoadLanguage(T, "Klingon")).Message);
    }

    [Fact]
    public void ExtendedTranslationsRoundTripThroughATextFile()
    {
      string T = File("extended.ini");
      F.siLang1.SaveExtendedToFile(T, Delim);
      Assert.Contains("TMainForm.Field1.FieldName_TypeKind=tkWString", System.IO.File.ReadAllLines(T));
      G.siLang1.ExtendedTranslations.Clear();
      G.siLang1.LoadExtendedFromFile(T, true);
      TsiExtendedItem E = G.siLang1.ExtendedTranslations[0];
      // The owner prefix TMainForm. is removed from the identifier. Values are stored joined by
      // \x01 with a trailing separator.
      Assert.Equal(("Field1.FieldName", TTypeKind.tkWString, "NAME\x01NAME_DE\x01NAME_FR\x01"), (E.Identifier, E.PropertyType, E.Values));
    }

    [Fact]
    public void StringsRoundTripThroughATextFile()
    {
      string T = File("strings.ini");
      F.siLang1.AddString("Greeting", "Hi", "Servus", "Salut");
      F.siLang1.SaveStringsToFile(T, ";");
      Assert.Contains("TMainForm.Greeting=Hi;Servus;Salut;", System.IO.File.ReadAllLines(T));
      G.siLang1.Strings.Clear();
      G.siLang1.LoadStringsFromFile(T, true);
      G.siLang1.ActiveLanguage = 2;
      Assert.Equal("Servus", G.siLang1.GetText("Greeting"));
    }

    [Fact]
    public void AFileWithoutOptionsUsesTheDefaultDelimiter()
    {
      // With no [OPTIONS] section the file is split on the default delimiter, which the ~!@#
      // columns here match.
      G.siLang1.LoadStringsFromFile(File("plain.ini", "[Strings]\r\nTMainForm.Greeting=Hey~!@#Na~!@#Coucou~!@#\r\n"), true);
      G.siLang1.ActiveLanguage = 2;
      Assert.Equal("Na", G.siLang1.GetText("Greeting"));
    }

    [Fact]
    public void AllListsRoundTripThroughASibFile()
    {
      string B = File("all.sib");
      // The values contain line breaks, which the binary format must keep intact.
      F.siLang1.AddString("Lines", "one\r\ntwo", "eins\r\nzwei", "un\r\ndeux");
      F.siLang1.Captions.Text = F.siLang1.Captions.Text.Replace("Druecken", "Drücken");
      F.siLang1.SaveAllToBinaryFile(B);
      ClearG();
      G.siLang1.LoadAllFromBinaryFile(B);
      AssertGHoldsFsTranslations();
      G.siLang1.ActiveLanguage = 2;
      Assert.Equal(("Drücken", "NAME_DE", "eins\r\nzwei"), (G.Button1.Caption, G.Field1.FieldName, G.siLang1.GetText("Lines")));
    }

    [Fact]
    public void TheFileManagerHoldsSeveralFormsComponents()
    {
      string B = File("forms.sib");
      TSecondForm S = new TSecondForm(Forms.Application), S2 = new TSecondForm(Forms.Application);
      TSIBFileManager M = new TSIBFileManager();
      M.FixedLanguages.Add("Français");
      // Add returns the index at which the component is stored.
      Assert.Equal((0, 1), (M.Add(F.siLang1), M.Add(S.siLang1)));
      M.Add(F.siLang1);
      // Adding F's component a second time leaves the count at 2.
      Assert.Equal(2, M.CompCount);
      M.Move(1, 0);
      Assert.Equal(("TSecondForm", "TMainForm"), (M.get_OwnerNames(0), M.get_OwnerNames(1)));
      // The file is written in the order produced by Move(1, 0), so TSecondForm comes first.
      M.SaveToFile(B);
      M.Remove(0);
      // Removing an entry after saving does not change the file already written.
      Assert.Equal((1, "TMainForm", F.siLang1), (M.CompCount, M.get_OwnerNames(0), M[0]));
      M.Free();

      TSIBFileManager N = new TSIBFileManager();
      N.LoadAllFromFile(B);
      // FixedLanguages is stored in the file, and its Text ends with a line break.
      Assert.Equal((2, "TSecondForm", "Français\r\n"), (N.CompCount, N.get_OwnerNames(0), N.FixedLanguages.Text));
      Assert.Equal(Sorted(S.siLang1.Captions), Sorted(N[0].Captions));
      Assert.Equal(Sorted(F.siLang1.Captions), Sorted(N[1].Captions));
      N.Free();

      S2.siLang1.Captions.Clear();
      // Only the entry saved under owner name TSecondForm is loaded into S2's component.
      new TSIBFileManager().LoadFromFile(S2.siLang1, "TSecondForm", B);
      Assert.Equal(Sorted(S.siLang1.Captions), Sorted(S2.siLang1.Captions));
      S.Free();
      S2.Free();
    }

    [Fact]
    public void AFileThatIsNotSibIsRejected()
    {
      string T = File("text.ini", "[Strings]\r\nTMainForm.Greeting=Hey~!@#Na~!@#Coucou~!@#\r\n");
      // A text translation file is rejected with the same message by the manager and by the
      // component's binary loader.
      Assert.Equal("Unrecognized stream format!", Assert.Throws<Exception>(() => new TSIBFileManager().LoadAllFromFile(T)).Message);
      Assert.Equal("Unrecognized stream format!", Assert.Throws<Exception>(() => G.siLang1.LoadAllFromBinaryFile(T)).Message);
    }

    [Fact]
    public void MergeFromFileTellsTextFromSib()
    {
      string B = File("strings.sib"), T = File("strings.ini", "[Strings]\r\nTMainForm.Bye=Bye~!@#Tschuess~!@#Au revoir~!@#\r\n");
      F.siLang1.AddString("Hello", "Hello", "Hallo", "Salut");
      F.siLang1.SaveAllToBinaryFile(B);
      G.siLang1.Strings.Clear();
      // MergeFromFile accepts the binary file here and a text file on the next line.
      Assert.True(G.siLang1.MergeFromFile(TStringsType.stStrings, B));
      Assert.True(G.siLang1.MergeFromFile(TStringsType.stStrings, T));
      G.siLang1.ActiveLanguage = 2;
      // Greeting is not in either file, so it shows that G's existing strings were kept through
      // both merges.
      Assert.Equal(("Hallo", "Tschuess", "Guten Tag"), (G.siLang1.GetText("Hello"), G.siLang1.GetText("Bye"), G.siLang1.GetText("Greeting")));
    }

    [Fact]
    public void StoreAsUTF8ConvertsTheStoredLinesAndGetTextStaysTheSame()
    {
      F.siLang1.AddString("Regards", "Regards", "Gr\u00fc\u00dfe", "Salutations");
      F.siLang1.ActiveLanguage = 2;
      F.siLang1.StoreAsUTF8 = true;
      // Turning StoreAsUTF8 on rewrites the stored lines in place, and GetText still returns the
      // original text.
      Assert.Contains("Regards\x01Regards\x01Gr\u00c3\u00bc\u00c3\u0178e\x01Salutations\x01", Sorted(F.siLang1.Strings));
      Assert.Equal("Gr\u00fc\u00dfe", F.siLang1.GetText("Regards"));
      F.siLang1.StoreAsUTF8 = false;
      // Turning StoreAsUTF8 off restores the stored line to its original form.
      Assert.Contains("Regards\x01Regards\x01Gr\u00fc\u00dfe\x01Salutations\x01", Sorted(F.siLang1.Strings));
    }
  }
}
