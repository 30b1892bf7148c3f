/*
 * Keeps an INI file's contents in memory as a sorted list of section names, where each name
 * carries a TMemIniEntry holding that section's lines. Nothing is written back until UpdateFile is
 * called. The constructor loads the named file through LoadValues, which hands the text lines to
 * SetStrings for parsing. Reads find the section by binary search and then the key inside its
 * entry. WriteString creates missing sections through AddSection and replaces any existing key
 * line. Methods that alter the data set FChanged, and UpdateFile clears it after a save;
 * GetStrings turns the data back into text.
 */
using System;
namespace MemIni
{
  [global::Borland.Delphi.TUnitNameAttribute("MemIni")]
  public class TMemIniFile : TsiCustomIniFile, global::System.IDisposable
  {
    /// <summary>
    /// Section names paired with their TMemIniEntry objects; sorted with duplicates ignored (set in
    /// the constructor), so Find can binary-search it. Clear and EraseSection free the entries.
    /// </summary>
    internal global::Borland.Vcl.TStringList FSections;
    internal string FFileName;
    internal bool FChanged;
    /// <summary>
    /// Because FSections ignores duplicates, AddObject on an existing name returns that name's
    /// index and leaves its old entry in place. The new entry is then freed and the existing one
    /// returned, so adding "Main" twice yields the first entry both times. An exception from
    /// AddObject frees the new entry and is not rethrown.
    /// </summary>
    internal TMemIniEntry AddSection([global::System.Runtime.InteropServices.InAttribute] string Section)
    {
      TMemIniEntry result;
      TMemIniEntry Entry;
      result = new TMemIniEntry();
      Entry = result;
      try {
        int Idx = FSections.AddObject(Section, Entry);
        if (FSections.get_Objects(Idx) != Entry)
        {
          Entry.Free();
          result = FSections.get_Objects(Idx) as TMemIniEntry;
        }
        FChanged = true;
      }
      catch (global::System.Exception) {
        Entry.Free();
      } // try
      return result;
    } // AddSection
    internal void LoadValues()
    {
      // Reads the base-class FileName property, not this class's FFileName; Rename keeps both in
      // step. A missing file or empty name leaves an empty data set rather than failing.
      if (!string.IsNullOrEmpty(FileName) && global::Borland.Vcl.Units.SysUtils.FileExists(FileName))
      {
        global::Borland.Vcl.TStringList List;
        List = new global::Borland.Vcl.TStringList();
        try {
        List.LoadFromFile(FileName);
        SetStrings(List);
        } // try
        finally
        {
          List.Free();
        }
      }
      else
        Clear();
    } // LoadValues
    public TMemIniFile([global::System.Runtime.InteropServices.InAttribute] string FileName) : base(FileName)
    {
      this.FFileName = FileName;
      this.FSections = new global::Borland.Vcl.TStringList();
      // Sorted must be on before LoadValues fills the list, or the Find calls used everywhere else
      // would not work.
      this.FSections.Sorted = true;
      this.FSections.Duplicates = global::Borland.Vcl.TDuplicates.dupIgnore;
      this.FChanged = false;
      LoadValues();
    } // Create
    public virtual void Dispose()
    {
      if (!Disposed_)
      {
        // Clear frees every section entry before the list itself is freed.
        if (FSections != null)
          Clear();
        FSections.Free();
        Disposed_ = true;
      }
    }
    protected internal bool Disposed_;
    public void Clear()
    {
      int I;
      int __stop;
      I = 0;
      __stop = FSections.Count - 1;
      if (__stop >= I)
        do
        {
          (FSections.get_Objects(I) as TMemIniEntry).Free();
        } while (I++ != __stop);
      FSections.Clear();
      FChanged = true;
    } // Clear
    public override void DeleteKey([global::System.Runtime.InteropServices.InAttribute] string Section, [global::System.Runtime.InteropServices.InAttribute] string Ident)
    {
      TMemIniEntry en;
      int I = 0;
      if (FSections.Find(Section, ref I))
      {
        en = FSections.get_Objects(I) as TMemIniEntry;
        if (en.Find(Ident, ref I))
        {
          en.Delete(I);
        }
        FChanged = true;
      }
    } // DeleteKey
    public override void EraseSection([global::System.Runtime.InteropServices.InAttribute] string Section)
    {
      int I = 0;
      if (FSections.Find(Section, ref I))
      {
        (FSections.get_Objects(I) as TMemIniEntry).Free();
        FSections.@Delete(I);
        FChanged = true;
      }
    } // EraseSection
    public void GetStrings(global::Borland.Vcl.TStrings List)
    {
      int I;
      int J;
      TMemIniEntry en;
      int __stop;
      int __stop1;
      List.BeginUpdate();
      try {
        I = 0;
        __stop = FSections.Count - 1;
        if (__stop >= I)
          do
          {
            // Output format per section: "[Name]", then each stored line as is, then a blank
            // separator line. BeginUpdate/EndUpdate is paired in finally, so an exception cannot
            // leave List in update mode.
            List.Add("[" + FSections.get_Strings(I) + "]");
            en = FSections.get_Objects(I) as TMemIniEntry;
            J = 0;
            __stop1 = en.Count - 1;
            if (__stop1 >= J)
              do
              {
                List.Add(en.get_Entries(J));
              } while (J++ != __stop1);
            List.Add("");
          } while (I++ != __stop);
      } // try
      finally
      {
        List.EndUpdate();
      }
    } // GetStrings
    public override void ReadSection([global::System.Runtime.InteropServices.InAttribute] string Section, global::Borland.Vcl.TStrings Strings)
    {
      int I = 0;
      int J;
      TMemIniEntry en;
      int __stop;
      Strings.BeginUpdate();
      try {
        // Strings is cleared first, so an unknown section yields an empty list rather than
        // leftover items.
        Strings.Clear();
        if (FSections.Find(Section, ref I))
        {
          en = FSections.get_Objects(I) as TMemIniEntry;
          J = 0;
          __stop = en.Count - 1;
          if (__stop >= J)
            do
            {
              Strings.Add(en[J]);
            } while (J++ != __stop);
        }
      } // try
      finally
      {
        Strings.EndUpdate();
      }
    } // ReadSection
    public override void ReadSections(global::Borland.Vcl.TStrings Strings)
    {
      // Assign copies the section names straight from FSections.
      Strings.Assign(FSections);
    } // ReadSections
    public override void ReadSectionValues([global::System.Runtime.InteropServices.InAttribute] string Section, global::Borland.Vcl.TStrings Strings)
    {
      int I = 0;
      int J;
      TMemIniEntry en;
      int __stop;
      Strings.BeginUpdate();
      try {
        Strings.Clear();
        if (FSections.Find(Section, ref I))
        {
          en = FSections.get_Objects(I) as TMemIniEntry;
          J = 0;
          __stop = en.Count - 1;
          if (__stop >= J)
            do
            {
              Strings.Add(en.get_Values(J));
            } while (J++ != __stop);
        }
      } // try
      finally
      {
        Strings.EndUpdate();
      }
    } // ReadSectionValues
    public override string ReadString([global::System.Runtime.InteropServices.InAttribute] string Section, [global::System.Runtime.InteropServices.InAttribute] string Ident, [global::System.Runtime.InteropServices.InAttribute] string Default)
    {
      string result;
      TMemIniEntry en;
      int I = 0;
      if (FSections.Find(Section, ref I))
      {
        en = FSections.get_Objects(I) as TMemIniEntry;
        if (en.Find(Ident, ref I))
        {
          // MidStr is 1-based, so it skips the key plus its "=". For Ident "Port" and line
          // "Port=8080", the copy starts at 4 + 2 = 6 and gives "8080". A null Ident counts as
          // length 0.
          result = global::Borland.Vcl.Units.StrUtils.MidStr(en.get_Entries(I), ((Ident == null) ? 0 : Ident.Length) + 2, int.MaxValue);
          return result;
        }
      }
      result = Default;
      return result;
    } // ReadString
    public void Rename([global::System.Runtime.InteropServices.InAttribute] string FileName, bool Reload)
    {
      // Both fields are set: UpdateFile saves to this class's FFileName, while LoadValues reads
      // the base FileName. Without Reload, the in-memory data is kept and the next UpdateFile
      // writes it to the new name.
      FFileName = FileName;
      base.FFileName = FileName;
      if (Reload)
        LoadValues();
    } // Rename
    public void SetStrings(global::Borland.Vcl.TStrings List)
    {
      int I;
      TMemIniEntry en;
      string sLine;
      int __stop;
      Clear();
      en = null;
      I = 0;
      __stop = List.Count - 1;
      if (__stop >= I)
        do
        {
          sLine = List.get_Strings(I);
          // Empty lines and lines starting with ';' are skipped. Leading spaces are not trimmed,
          // so " [A]" is read as a key line.
          if (!string.IsNullOrEmpty(sLine) && (sLine[0] != ';'))
          {
            // "[Main]" has length 6, so MidStr(…, 2, 4) strips the brackets and gives "Main". A
            // repeated header merges into the existing entry through AddSection.
            if ((sLine[0] == '[') && (sLine[sLine.Length - 1] == ']'))
              en = AddSection(global::Borland.Vcl.Units.StrUtils.MidStr(sLine, 2, sLine.Length - 2));
            else
              en?.Add(sLine);
          }
        } while (I++ != __stop);
      FChanged = true;
    } // SetStrings
    public override void UpdateFile()
    {
      global::Borland.Vcl.TStringList List;
      List = new global::Borland.Vcl.TStringList();
      try {
      GetStrings(List);
      List.SaveToFile(FFileName);
      // Reached only if SaveToFile succeeds; a failed save leaves FChanged set.
      FChanged = false;
      } // try
      finally
      {
        List.Free();
      }
    } // UpdateFile
    public override void WriteString([global::System.Runtime.InteropServices.InAttribute] string Section, [global::System.Runtime.InteropServices.InAttribute] string Ident, [global::System.Runtime.InteropServices.InAttribute] string Value)
    {
      TMemIniEntry en;
      int I = 0;
      string Line;
      if (FSections.Find(Section, ref I))
      {
        en = FSections.get_Objects(I) as TMemIniEntry;
      }
      else
      {
        en = AddSection(Section);
      }
      // For Ident "Port" and Value "81" the stored line is "Port=81". An existing key is deleted
      // and the line added again rather than edited in place.
      Line = Ident + "=" + Value;
      if (en.Find(Ident, ref I))
        en.Delete(I);
      en.Add(Line);
      FChanged = true;
    } // WriteString
    [global::System.ComponentModel.BrowsableAttribute(false)]
    public bool Changed
    {
      get
      {
        bool result;
        result = FChanged;
        return result;
      }
      set
      {
        FChanged = value;
      }
    } // Changed
    public void LoadFromStream([global::System.Runtime.InteropServices.InAttribute] global::Borland.Vcl.TStream Stream)
    {
      global::Borland.Vcl.TStringList FFile;
      // Starts from empty data. The stored file name is not changed, so UpdateFile still targets
      // FFileName.
      Clear();
      FFile = new global::Borland.Vcl.TStringList();
      try {
      FFile.LoadFromStream(Stream);
      SetStrings(FFile);
      } // try
      finally
      {
        FFile.Free();
      }
    } // LoadFromStream
    public void LoadFromFile([global::System.Runtime.InteropServices.InAttribute] string AFileName)
    {
      global::Borland.Vcl.TFileStream aStream;
      // The stream is freed in finally even if parsing fails; AFileName does not replace the file
      // name UpdateFile writes to.
      aStream = new global::Borland.Vcl.TFileStream(AFileName, 0);
      try {
      LoadFromStream(aStream);
      } // try
      finally
      {
        aStream.Free();
      }
    } // LoadFromFile
    static TMemIniFile()
    {
      // Runs the class constructor of the type named "MemIni.Units.MemIni", looked up by name in
      // the executing assembly, before this type is used.
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(System.Reflection.Assembly.GetExecutingAssembly().GetType("MemIni.Units.MemIni").TypeHandle);
    }
  } // TMemIniFile
} // MemIni
