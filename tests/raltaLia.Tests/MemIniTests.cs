/*
 * Tests TMemIniFile, an INI store whose changes reach disk through UpdateFile, and two helpers of
 * the MemIni unit, using small files written into a temporary directory for each test. Each test
 * writes text with File, opens a store on it, reads and changes it, and checks the results. Lines
 * turns list results into arrays for comparison. The round-trip tests open a second store on the
 * same path after UpdateFile, so their checks cover what reached the file.
 */
using System;
using System.IO;
using Borland.Vcl;
using MemIni;
using Xunit;

namespace raltaLia.Tests
{
  public class MemIniTests : IDisposable
  {
    /// <summary>
    /// xUnit builds one instance per test, so each test gets its own directory, and Dispose deletes
    /// it with everything in it.
    /// </summary>
    readonly string Dir = Directory.CreateTempSubdirectory("memini").FullName;
    public void Dispose() => Directory.Delete(Dir, true);

    /// <summary>
    /// Writes Text under Name in the test directory and returns the full path.
    /// </summary>
    string File(string Name, string Text)
    {
      string Path = System.IO.Path.Combine(Dir, Name);
      System.IO.File.WriteAllText(Path, Text);
      return Path;
    }

    static string[] Lines(TStrings S) { string[] R = new string[S.Count]; for (int I = 0; I < S.Count; I++) R[I] = S[I]; return R; }

    [Fact]
    public void StoreReadsWritesAndUpdatesItsFile()
    {
      string Path = File("a.ini", "[Main]\r\nName=first\r\nCount=7\r\nFlag=1\r\n[Other]\r\nX=y\r\n");
      TMemIniFile Ini = new TMemIniFile(Path);
      Assert.Equal("first", Ini.ReadString("Main", "Name", "none"));
      Assert.Equal(7, Ini.ReadInteger("Main", "Count", 0));
      Assert.True(Ini.ReadBool("Main", "Flag", false));

      // The changes cover an existing key, keys in a section that did not exist yet, one deleted
      // key and one erased section.
      Ini.WriteString("Main", "Name", "second");
      Ini.WriteInteger("New", "N", 42);
      Ini.WriteBool("New", "B", false);
      DateTime Day = new DateTime(2024, 2, 29);
      Ini.WriteDate("New", "D", Day);
      Ini.DeleteKey("Main", "Count");
      Ini.EraseSection("Other");

      TStringList L = new TStringList();
      Ini.ReadSections(L);
      Assert.Equal(new[] { "Main", "New" }, Lines(L));
      Ini.ReadSection("Main", L);
      // Keys come back in alphabetical order, not file order: the file lists Name before Flag, and
      // Count is gone.
      Assert.Equal(new[] { "Flag", "Name" }, Lines(L));
      Ini.ReadSectionValues("Main", L);
      // Values follow the same key order as ReadSection: Flag's 1, then Name's rewritten value.
      Assert.Equal(new[] { "1", "second" }, Lines(L));
      Ini.UpdateFile();

      // A fresh store sees only what UpdateFile wrote.
      TMemIniFile Back = new TMemIniFile(Path);
      Assert.Equal("second", Back.ReadString("Main", "Name", ""));
      Assert.Equal(42, Back.ReadInteger("New", "N", 0));
      Assert.False(Back.ReadBool("New", "B", true));
      Assert.Equal(Day, (DateTime)Back.ReadDate("New", "D", DateTime.MinValue));
      Assert.False(Back.SectionExists("Other"));
      Assert.False(Back.ValueExists("Main", "Count"));
    }

    [Fact]
    public void MissingFileGivesAnEmptyStoreThatWritesItself()
    {
      string Path = System.IO.Path.Combine(Dir, "new.ini");
      // Nothing exists at Path yet, so reads give their defaults and UpdateFile creates the file.
      TMemIniFile Ini = new TMemIniFile(Path);
      Assert.Equal("d", Ini.ReadString("S", "K", "d"));
      Ini.WriteString("S", "K", "v");
      Ini.UpdateFile();
      Assert.Equal("v", new TMemIniFile(Path).ReadString("S", "K", ""));
    }

    [Fact]
    public void ParsingRules()
    {
      // One line per rule: a key before any header, a ';' comment, a blank line, a value holding
      // '=', a line without '=', 0x and $ hex prefixes, a non-number, a zero, and [S] twice.
      TMemIniFile Ini = new TMemIniFile(File("p.ini",
        "Lost=before any section\r\n[S]\r\n;Comment=skipped\r\n\r\nKey=a=b\r\nNoValue\r\nHex=0x1F\r\nDollar=$10\r\nBad=12z\r\nNo=0\r\n[S]\r\nAgain=1\r\n"));
      TStringList L = new TStringList();
      Ini.ReadSections(L);
      // The key before the first header is dropped, and the second [S] adds no second section.
      Assert.Equal(new[] { "S" }, Lines(L));
      Ini.ReadSection("S", L);
      Assert.Equal(new[] { "Again", "Bad", "Dollar", "Hex", "Key", "No", "NoValue" }, Lines(L));
      // Only the first '=' splits, so Key's value is a=b. NoValue reads as empty, not as the
      // default x.
      Assert.Equal("a=b", Ini.ReadString("S", "Key", ""));
      Assert.Equal("", Ini.ReadString("S", "NoValue", "x"));
      // 0x1F is 31 and $10 is 16. 12z is no number, so ReadInteger and ReadFloat return their
      // defaults. ReadBool is false for 0 and true for Hex's 31.
      Assert.Equal(31, Ini.ReadInteger("S", "Hex", 0));
      Assert.Equal(16, Ini.ReadInteger("S", "Dollar", 0));
      Assert.Equal(-1, Ini.ReadInteger("S", "Bad", -1));
      Assert.False(Ini.ReadBool("S", "No", true));
      Assert.True(Ini.ReadBool("S", "Hex", false));
      Assert.Equal(5, Ini.ReadInteger("S", "Missing", 5));
      Assert.Equal(1.5, Ini.ReadFloat("S", "Bad", 1.5));
    }

    [Fact]
    public void ExtractTranslationTakesTheFieldAfterTheKey()
    {
      string Line = "Label1~one~two~three";
      // Index 0 is the key and index N the Nth field after it, so index 2 of Label1~one~two~three
      // is two. An index past the end and an empty field both give "".
      Assert.Equal("Label1", global::MemIni.Units.MemIni.ExtractTranslation(Line, (byte)'~', 0));
      Assert.Equal("two", global::MemIni.Units.MemIni.ExtractTranslation(Line, (byte)'~', 2));
      Assert.Equal("", global::MemIni.Units.MemIni.ExtractTranslation(Line, (byte)'~', 9));
      Assert.Equal("", global::MemIni.Units.MemIni.ExtractTranslation("Key~one~~three~", (byte)'~', 2));
      // The position is 1-based: two starts at the 12th character (0-based 11). A missing pattern
      // gives 0.
      Assert.Equal(12, global::MemIni.Units.MemIni.SearchBM("two", Line));
      Assert.Equal(0, global::MemIni.Units.MemIni.SearchBM("four", Line));
    }
  }
}
