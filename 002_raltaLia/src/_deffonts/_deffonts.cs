/*
 * Keeps a per-language table of default font names and charsets, stored under a fixed
 * HKEY_CURRENT_USER key, and provides a form for editing it. TDefFontsList loads the table from
 * the registry when it is constructed. On Dispose it writes the table back, but only if an add,
 * remove or clear happened since. Language names travel as TLangName short-string byte arrays and
 * are matched ignoring case. The editing form works only on its list view rows. PopulateListView
 * fills those rows from a list, and CopyFromListView rebuilds a list from them; both use the
 * column order language, font name, charset identifier.
 */
#region Imports

using Borland.Delphi;
using Borland.Vcl;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Reflection;

#endregion

namespace  _deffonts
{
   /// <summary>
   /// Wraps a Delphi short string held as a byte array. The constructor and both conversion
   /// operators store the given array reference without copying it, which is why the list methods
   /// below clone Data on entry so each call works on its own bytes.
   /// </summary>
   [StructLayout(LayoutKind.Auto)]
   [TShortString(32)]
   public struct TLangName : System.IFormattable
   {
      #region Constructors
      public TLangName(byte[] Value)
      {
          Data = Value;
      }
      #endregion
      #region Instance Fields
      public byte[] Data;
      #endregion
      #region Casting Methods
      
      public static implicit operator TLangName(byte[] Value)
      {
       TLangName _result;
       _result.Data = Value;
       return _result;
      }
      
      public static implicit operator byte[](TLangName Value)
      {
         byte[] _result = Value.Data;
         return _result;
      }
      #endregion
      #region Overrides
      public override string ToString()
      {
         string _result = Borland.Delphi.Units.System.ShortStringToDelphiString(Data);
         return _result;
      }
      #endregion
      #region Formatting Methods
      public string ToString(string AFormat, System.IFormatProvider AProvider)
      {
         string _result = Borland.Delphi.Units.System.FormatShortString(Data, AFormat, AProvider);
         return _result;
      }
      #endregion
   }
   /// <summary>
   /// Owns its TDefFontListItem entries: Clear and RemoveDefFontItem free them. FWasChanged records
   /// whether anything was added, removed or cleared since construction.
   /// </summary>
   [TUnitName("_deffonts")]
   public class TDefFontsList : TList, System.IDisposable
   {
      #region Constructors
      public TDefFontsList()
      {
          // Loading goes through AddDefFontItem, which sets FWasChanged, so the flag is reset
          // afterwards. Without the reset, a list loaded with entries would be written back on
          // Dispose even if nothing was changed.
          ReadFromRegistry("\\Software\\LanveVel\\TsiLang\\EditorForm");
          FWasChanged = false;
      }
      #endregion
      #region Lifecycle
      public virtual void Dispose()
      {
         // Disposed_ turns repeated Dispose calls into no-ops, so the registry is written and the
         // items freed at most once.
         if (! Disposed_ )
         {
            if (FWasChanged)
            {
               // Written before Clear, because Clear empties the list and also sets FWasChanged.
               WriteToRegistry("\\Software\\LanveVel\\TsiLang\\EditorForm");
            }
            Clear();
            Disposed_ = true;
         }
      }
      #endregion
      #region Instance Methods
      public override void Clear()
      {
         // Frees each owned item, walking from the end, before the base class drops the
         // references; the base TList.Clear alone only empties the list.
         for (int i = Count - 1; i >= 0; --i)
         {
            TObjectHelper.Free(get_Items(i));
         }
         FWasChanged = true;
         base.Clear();
      }
      
      public void AddDefFontItem(TLangName ALanguage, [TFontName]string AFontName, Borland.Vcl.TFontCharset ACharset)
      {
         // The caller's bytes are cloned so the caller's array is not shared. The name is then
         // copied into the item's own 33-byte buffer, limited to 32 characters, so longer names
         // are cut to 32.
         ALanguage.Data = (byte[])ALanguage.Data.Clone();
         TDefFontListItem Item = new TDefFontListItem();
         Borland.Delphi.Units.System.CopyShortString(ref  Item.FLanguage.Data, ALanguage.Data, 32);
         Item.FFontName = AFontName;
         Item.FCharset = ACharset;
         // There is no duplicate check: a second entry for the same language is appended, and the
         // lookups below return the first match.
         base.Add(Item);
         FWasChanged = true;
      }
      
      /// <summary>
      /// Compares each entry's language with ALanguage ignoring case (AnsiCompareText). A matching
      /// entry is freed before it is removed from the list, and FWasChanged is set only when
      /// something was removed.
      /// </summary>
      public void RemoveDefFontItem(TLangName ALanguage)
      {
         ALanguage.Data = (byte[])ALanguage.Data.Clone();
         var _with1 = this;
         
         for (int I = 0; I <= (_with1.Count - 1); ++I)
         {
            if (Borland.Vcl.Units.SysUtils.AnsiCompareText(Borland.Delphi.Units.System.ShortStringToDelphiString((_with1.get_Items(I) as TDefFontListItem ).FLanguage.Data), Borland.Delphi.Units.System.ShortStringToDelphiString(ALanguage.Data)) == 0)
            {
               TObjectHelper.Free(_with1.get_Items(I));
               _with1.Remove(_with1.get_Items(I));
               FWasChanged = true;
            }
         }
      }
      
      /// <summary>
      /// Returns the font name of the first entry whose language matches ALanguage ignoring case,
      /// or an empty string when none does. For example, with entries English/Arial and
      /// German/Tahoma, a lookup for ENGLISH returns Arial.
      /// </summary>
      [return: TFontName]
      public string GetLangFontName(TLangName ALanguage)
      {
         ALanguage.Data = (byte[])ALanguage.Data.Clone();
         
         string _result = "";
         var _with1 = this;
         
         // The loop runs from 0 to Count - 1 with a fixed step of 1; on an empty list __end is -1
         // and the body never runs.
         for (int I = 0, __end = _with1.Count - 1, __inc = 1; (__inc >= 0 ? I <= __end : I >= __end); I += __inc)
         {
            if (Borland.Vcl.Units.SysUtils.AnsiCompareText(Borland.Delphi.Units.System.ShortStringToDelphiString((_with1.get_Items(I) as TDefFontListItem ).FLanguage.Data), Borland.Delphi.Units.System.ShortStringToDelphiString(ALanguage.Data)) == 0)
            {
             _result = (_with1.get_Items(I) as TDefFontListItem ).FFontName;
             break;
            }
         }
         return _result;
      }
      
      /// <summary>
      /// Same search as GetLangFontName, but it returns the charset and falls back to
      /// DEFAULT_CHARSET when no entry matches.
      /// </summary>
      public Borland.Vcl.TFontCharset GetLangCharset(TLangName ALanguage)
      {
         ALanguage.Data = (byte[])ALanguage.Data.Clone();
         
         Borland.Vcl.TFontCharset _result = Borland.Vcl.TFontCharset.DEFAULT_CHARSET;
         var _with1 = this;
         
         for (int I = 0, __end = _with1.Count - 1, __inc = 1; (__inc >= 0 ? I <= __end : I >= __end); I += __inc)
         {
            if (Borland.Vcl.Units.SysUtils.AnsiCompareText(Borland.Delphi.Units.System.ShortStringToDelphiString((_with1.get_Items(I) as TDefFontListItem ).FLanguage.Data), Borland.Delphi.Units.System.ShortStringToDelphiString(ALanguage.Data)) == 0)
            {
             _result = (_with1.get_Items(I) as TDefFontListItem ).FCharset;
             break;
            }
         }
         return _result;
      }
      
      /// <summary>
      /// Replaces all rows with one row per entry. The caption holds the language, SubItems[0] the
      /// font name and SubItems[1] the charset identifier from CharsetToIdent; CopyFromListView
      /// reads the columns back in this order.
      /// </summary>
      public void PopulateListView(TListView ListView)
      {
         ListView.Items.Clear();
        string ident = null;
        {
          int __end = Count - 1;
          int i = 0;
          // The do-while with i++ != __end visits indexes 0 through __end; this guard skips it on
          // an empty list, where __end is -1.
          if (__end >= i)
            do
            {
              TListItem Item = ListView.Items.Add();
              Item.Caption = Borland.Delphi.Units.System.ShortStringToDelphiString((this.get_Items(i) as TDefFontListItem ).FLanguage.Data);
              Item.SubItems.Add((this.get_Items(i) as TDefFontListItem ).FFontName);
              Borland.Vcl.Units.Graphics.CharsetToIdent(((int)(this.get_Items(i) as TDefFontListItem ).FCharset), ref  ident);
              Item.SubItems.Add(ident);
            }
            while (i++ != __end);
          }
        }
      
      /// <summary>
      /// Discards the current entries first (freeing them and setting FWasChanged) and rebuilds the
      /// list from the rows alone.
      /// </summary>
      public void CopyFromListView(TListView ListView)
      {
        Clear();
        int charset = 0;
        {
          var _with1 = ListView.Items;
          int __end = _with1.Count - 1;
          int i = 0;
          if (__end >= i)
            do
            {
              // Turns the charset identifier text in the second sub-item back into its number.
              Borland.Vcl.Units.Graphics.IdentToCharset(_with1[i].SubItems.get_Strings(1), ref  charset);
              TLangName Name;
              byte[] _value = new byte[256];
              // The caption is packed into a 255-character short string first; AddDefFontItem then
              // keeps at most 32 characters of it.
              Borland.Delphi.Units.System.DelphiStringToShortString(ref _value, 255, _with1[i].Caption);
              Name.Data = _value;
              // The charset number is narrowed to a byte before the enum cast.
              AddDefFontItem(Name, _with1[i].SubItems.get_Strings(0), (Borland.Vcl.TFontCharset)(byte)charset);
            }
            while (i++ != __end);
          }
        }
      
      /// <summary>
      /// Stores the list under AKey in HKEY_CURRENT_USER, creating the key if needed. It writes
      /// FontInfoCount plus three numbered values per entry: FontInfoLang{I}, FontInfoFont{I} and
      /// FontInfoCharset{I}.
      /// </summary>
      public void WriteToRegistry(string AKey)
      {
        TRegistry Reg;
        int I;
        int Cnt = Count;
        Reg = new TRegistry();
       try{
            // HKEY_CURRENT_USER
            Reg.RootKey = 0x80000001;
            Reg.OpenKey(AKey, true);
            Reg.WriteInteger("FontInfoCount", Cnt);
                        
            
            {
               int __end = Cnt - 1;
               I = 0;
               if (__end >= I)
                 do
                 {
                    Reg.WriteString("FontInfoLang" + Borland.Vcl.Units.SysUtils.IntToStr(I), Borland.Delphi.Units.System.ShortStringToDelphiString((this.get_Items(I) as TDefFontListItem).FLanguage.Data));
                    Reg.WriteString("FontInfoFont" + Borland.Vcl.Units.SysUtils.IntToStr(I), (this.get_Items(I) as TDefFontListItem).FFontName);
                    Reg.WriteInteger("FontInfoCharset" + Borland.Vcl.Units.SysUtils.IntToStr(I), (int)(this.get_Items(I) as TDefFontListItem).FCharset);
                 }
                 while (I++ != __end);
            }
                
            // Deletes numbered values left by an earlier, longer list. It starts at index Cnt and
            // stops at the first index where none of the three values existed. With 5 stored
            // entries and Cnt = 3, indexes 3 and 4 are deleted and the check at 5 ends the loop.
            int J = Cnt;
            bool parentwithlangexists, parentwithfontexists, parentwithcharsetexists;
            do
            {
                parentwithlangexists = Reg.DeleteValue("FontInfoLang" + Borland.Vcl.Units.SysUtils.IntToStr(J));
                parentwithfontexists = Reg.DeleteValue("FontInfoFont" + Borland.Vcl.Units.SysUtils.IntToStr(J));
                parentwithcharsetexists = Reg.DeleteValue("FontInfoCharset" + Borland.Vcl.Units.SysUtils.IntToStr(J));
                ++J;
            }
            while ((parentwithlangexists ||
                    parentwithfontexists ||
                    parentwithcharsetexists));
            Reg.CloseKey();
        }
        finally
        {
            // Freed in finally so the registry object is released even when a write throws.
            Reg.Free();
        }
      }
      
      /// <summary>
      /// Appends entries read from the layout WriteToRegistry produces. Nothing is read if AKey is
      /// missing, since OpenKey is called without create, or if FontInfoCount is absent. Existing
      /// entries are kept because the list is not cleared first.
      /// </summary>
      public void ReadFromRegistry(string AKey)
      {
        TRegistry Reg = new TRegistry();
       try{
            // HKEY_CURRENT_USER
            Reg.RootKey = 0x80000001;
            if (Reg.OpenKey(AKey, false))
            {
               if (Reg.ValueExists("FontInfoCount"))
               {
                  int Cnt = Reg.ReadInteger("FontInfoCount");
                                    int I;
                  {
                     int __end = Cnt - 1;
                     I = 0;
                     if (__end >= I)
                       do
                       {
                          // An index is skipped unless all three of its values exist, so a
                          // partially stored entry is ignored rather than loaded with missing
                          // fields.
                          if (Reg.ValueExists("FontInfoLang" + Borland.Vcl.Units.SysUtils.IntToStr(I)) 
                            && Reg.ValueExists("FontInfoFont" + Borland.Vcl.Units.SysUtils.IntToStr(I))
                            && Reg.ValueExists("FontInfoCharset" + Borland.Vcl.Units.SysUtils.IntToStr(I)))
                          {
                            TLangName Name;
                            byte[] _value = new byte[256];
                            Borland.Delphi.Units.System.DelphiStringToShortString(ref _value, 255, Reg.ReadString("FontInfoLang" + Borland.Vcl.Units.SysUtils.IntToStr(I)));
                            Name.Data = _value;
                            // The stored charset integer is truncated to a byte. Each added entry
                            // sets FWasChanged, which the constructor resets after loading.
                            AddDefFontItem(Name, Reg.ReadString("FontInfoFont" + Borland.Vcl.Units.SysUtils.IntToStr(I)), (Borland.Vcl.TFontCharset)(byte)Reg.ReadInteger("FontInfoCharset" + Borland.Vcl.Units.SysUtils.IntToStr(I)));
                          }
                       }
                       while (I++ != __end);
                  }
               }
               Reg.CloseKey();
            }
        }
        finally
        {
            Reg.Free();
        }
      }
      #endregion
      #region Statics
      /// <summary>
      /// Forces the unit's class constructor to run first, so unit-level initialization is done
      /// before this class is used.
      /// </summary>
      static TDefFontsList()
      {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(_deffonts.Units._deffonts).TypeHandle);
      }
      #endregion
      #region Instance Fields
      /// <summary>
      /// Set by AddDefFontItem, RemoveDefFontItem and Clear, and cleared by the constructor after
      /// loading. Dispose writes to the registry only while it is true.
      /// </summary>
      internal bool FWasChanged;
      /// <summary>
      /// Guards Dispose against running its work twice.
      /// </summary>
      protected internal bool Disposed_;
      #endregion
   }
   /// <summary>
   /// Edits default-font rows directly in ListView1. The editors show the values of the selected
   /// rows, and UpdateButtons recomputes which actions are allowed after handlers that change rows
   /// or the language text.
   /// </summary>
   [TUnitName("_deffonts")]
   public class TfrmDefFonts : Borland.Vcl.TForm
   {
      #region Instance Fields
      public Borland.Vcl.TListView ListView1;
      public Borland.Vcl.TButton btnOK;
      public Borland.Vcl.TButton btnCancel;
      public Borland.Vcl.TLabel Label1;
      public Borland.Vcl.TEdit edLanguage;
      public Borland.Vcl.TButton btnAdd;
      public Borland.Vcl.TButton btnReplace;
      public Borland.Vcl.TLabel Label2;
      public Borland.Vcl.TComboBox cbFontName;
      public Borland.Vcl.TButton btnDelete;
      public Borland.Vcl.TButton btnClear;
      public Borland.Vcl.TLabel Label3;
      public Borland.Vcl.TComboBox cbCharset;
      #endregion
      #region Instance Methods
      /// <summary>
      /// Fills the font combo with the screen's font names and the charset combo with the
      /// identifiers GetCharsetValues reports. UpdateEditors later matches row values against these
      /// items with IndexOf.
      /// </summary>
      public void FormCreate(System.Object Sender)
      {
        cbFontName.Items.Assign(Borland.Vcl.Units.Forms.Screen.Fonts);
        Borland.Vcl.Units.Graphics.GetCharsetValues(new TGetStrProc(cbCharset.Items.Append));
        ListView1.RowSelect = true;
      }
      
      public void FormShow(System.Object Sender)
      {
        // Editor text is refreshed from the list only when a row is already selected; otherwise
        // the editors keep their current contents.
        if (ListView1.Selected != null)
        {
          UpdateEditors();
        }
        UpdateButtons();
      }
      
      public void edLanguageChange(System.Object Sender)
      {
        UpdateButtons();
      }
      
      /// <summary>
      /// Adds a row straight from the editor texts without checks of its own. UpdateButtons enables
      /// btnAdd only when all three editors are filled and no row caption already equals the
      /// language ignoring case.
      /// </summary>
      public void btnAddClick(System.Object Sender)
      {
          TListItem Item;
          string Lang = edLanguage.Text;
          string FontName = cbFontName.Text;
          string Charset = cbCharset.Text;
          Item = ListView1.Items.Add();
          Item.Caption = Lang;
          Item.SubItems.Add(FontName);
          Item.SubItems.Add(Charset);
        
        UpdateButtons();
      }
      
      /// <summary>
      /// Applies the editors to each selected row. A field whose combo is empty is skipped, and
      /// captions are kept while edLanguage shows &lt;multiple values&gt;. For example, with
      /// cbFontName empty and a charset chosen, each selected row gets that charset and keeps its
      /// font name.
      /// </summary>
      public void btnReplaceClick(System.Object Sender)
      {
        var _with1 = ListView1;
        var _with2 = _with1.Items;

        var _with3 = edLanguage;
        var _with4 = cbFontName;
        var _with5 = cbCharset;
        
        {
          int I, __end = _with2.Count - 1, __inc = 1;
          I = 0;
          // __inc is fixed at 1, so only the ascending branch of these tests applies.
          if ((__inc > 0 && I <= __end) || (__inc < 0 && I >= __end))
            do
            {
              if (_with2[I].Selected)
              {
                if (Borland.Vcl.Units.SysUtils.AnsiCompareText(_with3.Text, "<multiple values>")
                  != 0)
                {
                  _with2[I].Caption = _with3.Text;
                }
                if (Borland.Delphi.Units.System.DelphiStringCompare(_with4.Text, "") != 0)
                {
                  _with2[I].SubItems.set_Strings(0, _with4.Text);
                }
                if (Borland.Delphi.Units.System.DelphiStringCompare(_with5.Text, "") != 0)
                {
                  _with2[I].SubItems.set_Strings(1, _with5.Text);
                }
              }
              I += __inc;
            }
            while ((__inc > 0 && I <= __end) || (__inc < 0 && I >= __end));
        }
        UpdateButtons();
      }
      
      public void btnDeleteClick(System.Object Sender)
      {
        var _with1 = ListView1.Items;
        _with1.BeginUpdate();
       try{
            {
               int I, __end = _with1.Count - 1, __inc = -1;
               I = __end;
               if ((__inc > 0 && I <= __end) || (__inc < 0 && I >= 0))
                 do
                 {
                    if (_with1[I].Selected)
                    {
                      _with1.Delete(I);
                    }
                    I += __inc;
                 }
                 while ((__inc > 0 && I <= __end) || (__inc < 0 && I >= 0));
            }
        }
        finally
        {
            _with1.EndUpdate();
        }
        UpdateButtons();
      }
      
      public void btnClearClick(System.Object Sender)
      {
        // The list is cleared only after the user answers Yes.
        if (Borland.Vcl.Units.Dialogs.MessageDlg("Are you sure you want to clear the entire list?", Borland.Vcl.TMsgDlgType.mtWarning, Borland.Vcl.TMsgDlgButtons.mbYes | Borland.Vcl.TMsgDlgButtons.mbNo, 0) == Borland.Vcl.Units.Controls.mrYes)
      {
        ListView1.Items.Clear();
        UpdateButtons();
      }
      }
      
      public void ListView1Change(System.Object Sender, TListItem Item, TItemChange Change)
      {
         // Skips refreshing while the form is being destroyed, so change events raised during
         // teardown do not drive the editors and buttons.
         if (0 == ((int)TComponentHelper.get_ComponentState(this) & (int)Borland.Vcl.TComponentState.csDestroying))
         {
           UpdateEditors();
           UpdateButtons();
         }
      }
      
      
      /// <summary>
      /// Builds each editor's value across the selected rows. The first selected row supplies the
      /// value, and a later row with a different value switches it to a multiple-values state that
      /// then sticks. With no selection, all three values stay empty. Comparisons here are
      /// case-sensitive.
      /// </summary>
      internal void UpdateEditors()
      {
         int i;
         var _with1 = ListView1.Items;
         // Lang is a 33-byte short string that starts with length 0, that is empty, and receives
         // at most 32 characters of a caption.
         TLangName Lang = new TLangName(new byte[33]);
         Lang.Data[0] = 0;
         
         string FontName = "";
         
         string Charset = "";
        
         {
           int __end = _with1.Count - 1;
           i = 0;
           if (__end >= i)
             do
             {
               if (_with1[i].Selected)
               {
                  if (Borland.Delphi.Units.System.DelphiStringCompare(Borland.Delphi.Units.System.ShortStringToDelphiString(Lang.Data), "<multiple values>") != 0)
                  {
                    if (Borland.Delphi.Units.System.DelphiStringCompare(Borland.Delphi.Units.System.ShortStringToDelphiString(Lang.Data), "") == 0)
                    {
                      byte[] _value = new byte[256];
                      Borland.Delphi.Units.System.DelphiStringToShortString(ref _value, 255, _with1[i].Caption);
                      Borland.Delphi.Units.System.CopyShortString(ref  Lang.Data, _value, 32);
                    }
                    else if (Borland.Delphi.Units.System.DelphiStringCompare(Borland.Delphi.Units.System.ShortStringToDelphiString(Lang.Data), _with1[i].Caption) != 0)
                    {
                      // When captions differ, a fixed 18-byte sequence is copied over the start of
                      // Lang.Data in place of a caption.
                      Array.Copy(new byte[]{17, 60, 109, 117, 108, 116, 105, 112, 108, 101, 32, 118, 97, 108, 117, 101, 115, 62}, Lang.Data, 18);
                    }
                  }
                  if (Borland.Delphi.Units.System.DelphiStringCompare(FontName, "<multiple values>") != 0)
                  {
                    if (Borland.Delphi.Units.System.DelphiStringCompare(FontName, "") == 0)
                    {
                      FontName = _with1[i].SubItems.get_Strings(0);
                    }
                    else if (Borland.Delphi.Units.System.DelphiStringCompare(FontName, _with1[i].SubItems.get_Strings(0)) != 0)
                    {
                      // For example, selected rows with fonts Arial, Arial and Tahoma give Arial
                      // after the second row and <multiple values> at the third.
                      FontName = "<multiple values>";
                    }
                  }
                  if (Borland.Delphi.Units.System.DelphiStringCompare(Charset, "<multiple values>") != 0)
                  {
                    if (Borland.Delphi.Units.System.DelphiStringCompare(Charset, "") == 0)
                    {
                      Charset = _with1[i].SubItems.get_Strings(1);
                    }
                    else if (Borland.Delphi.Units.System.DelphiStringCompare(Charset, _with1[i].SubItems.get_Strings(1)) != 0)
                    {
                      Charset = "<multiple values>";
                    }
                  }
               }
             }
             while (i++ != __end);
         }
         edLanguage.Text = Borland.Delphi.Units.System.ShortStringToDelphiString(Lang.Data);
        // IndexOf returns -1 for a value not among the combo items, such as <multiple values>, and
        // that leaves the combo with no selected item.
        cbFontName.ItemIndex = cbFontName.Items.IndexOf(FontName);
        cbCharset.ItemIndex = cbCharset.Items.IndexOf(Charset);
        // The language edit is disabled while it shows <multiple values>, so the marker cannot be
        // edited; btnReplaceClick leaves captions alone while it is shown.
        edLanguage.Enabled = Borland.Delphi.Units.System.DelphiStringCompare(edLanguage.Text, "<multiple values>") != 0;
      }
      
      internal void UpdateButtons()
      {
        // ListEmpty is true when the list has at least one row; it enables btnClear and ListView1.
        bool ListEmpty = (ListView1.Items.Count > 0);
        
        bool EditFilled = (Borland.Delphi.Units.System.DelphiStringCompare(edLanguage.Text, "") != 0
          && Borland.Delphi.Units.System.DelphiStringCompare(cbFontName.Text, "") != 0
          && Borland.Delphi.Units.System.DelphiStringCompare(cbCharset.Text, "") != 0);
        
        // EditValid covers a multi-row replace: the language shows <multiple values> and at least
        // one combo has text, so fonts or charsets can be replaced without a single language.
        bool EditValid = ((Borland.Vcl.Units.SysUtils.AnsiCompareText(edLanguage.Text, "<multiple values>") == 0)
          && (Borland.Delphi.Units.System.DelphiStringCompare(cbFontName.Text, "") != 0
          || Borland.Delphi.Units.System.DelphiStringCompare(cbCharset.Text, "") != 0));

        TLangName Lang;
        byte[] _value = new byte[256];
        // The language text is packed into a short string only so it can be passed to
        // HasLanguageItem.
        Borland.Delphi.Units.System.DelphiStringToShortString(ref _value, 255, edLanguage.Text);
        Lang.Data = _value;

        var _with1 = btnAdd;

        // btnAdd needs all three editors filled, a language no row already has (ignoring case),
        // and no <multiple values> marker in the language edit.
        _with1.Enabled = EditFilled
          && (! HasLanguageItem(this, Lang))
          && (Borland.Vcl.Units.SysUtils.AnsiCompareText(edLanguage.Text, "<multiple values>") != 0);
        btnDelete.Enabled = ListView1.SelCount > 0;

        btnClear.Enabled = ListEmpty;

        var _with2 = btnReplace;

        // Replace needs either complete editors or the multi-row case above, plus at least one
        // selected row.
        _with2.Enabled = (EditFilled || EditValid) && ListView1.SelCount > 0;

        ListView1.Enabled = ListEmpty;
      }

      /// <summary>
      /// Static helper that takes the form as Self. The loop condition stops at the first caption
      /// equal to ALang ignoring case, so the result is true on a match and false for an empty
      /// list.
      /// </summary>
      private static bool HasLanguageItem([In] TfrmDefFonts Self, TLangName ALang)
      {
         ALang.Data = (byte[])ALang.Data.Clone();
         int I;
         bool _result = false;
         var _with1 = Self;
         for (I = 0; I <= (_with1.ListView1.Items.Count - 1) && ! _result; ++I)
         {
          _result = Borland.Vcl.Units.SysUtils.AnsiCompareText(_with1.ListView1.Items[I].Caption, Borland.Delphi.Units.System.ShortStringToDelphiString(ALang.Data)) == 0;
         }
         return _result;
      }
      #endregion
      #region Statics
      /// <summary>
      /// Runs the unit's class constructor before the form class is first used, as the other
      /// classes in this unit do.
      /// </summary>
      static TfrmDefFonts()
      {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(_deffonts.Units._deffonts).TypeHandle);
      }
      #endregion
      #region Lifecycle
      public TfrmDefFonts(System.ComponentModel.Component AOwner) : base(AOwner) 
      {
      }
      
      [Borland.Delphi.TIdentifier("CreateNew")]
      public TfrmDefFonts(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)]int Dummy, [In, DefaultParameterValue((Borland.Vcl.FormCreateOptions)0)]Borland.Vcl.FormCreateOptions Options) : base(AOwner, Dummy, Options) 
      {
      }
      #endregion
   }
   [TUnitName("_deffonts")]
   public partial class TDefFontListItem
   {
      #region Constructors
      /// <summary>
      /// Allocates the 33-byte buffer that AddDefFontItem copies a language of at most 32
      /// characters into; without it FLanguage.Data would be null.
      /// </summary>
      public TDefFontListItem()
      {
      FLanguage.Data = new byte[33];
      }
      #endregion
      #region Instance Fields
      public TLangName FLanguage;
      public string FFontName;
      public Borland.Vcl.TFontCharset FCharset;
      #endregion
      #region Lifecycle
      /// <summary>
      /// Free and the class-information methods below all delegate to TObjectHelper, passing either
      /// this or the factory given as Self.
      /// </summary>
      public void Free()
      {
         TObjectHelper.Free(this);
      }
      
      [return: TAliasType(typeof(ClassReference))]
      public ClassReference ClassType()
      {
         ClassReference _result = TObjectHelper.ClassType(this);
         return _result;
      }
      
      /// <summary>
      /// Static members receive the class as a DefFontListItemFactory Self argument instead of an
      /// instance.
      /// </summary>
      [TMethodAttribute(4u)]
      public static string ClassName(TDefFontListItem.DefFontListItemFactory Self)
      {
         string _result = TObjectHelper.ClassName(Self);
         return _result;
      }
      
      [TMethodAttribute(4u)]
      public static bool ClassNameIs(TDefFontListItem.DefFontListItemFactory Self, [In]string Name)
      {
         bool _result = TObjectHelper.ClassNameIs(Self, Name);
         return _result;
      }
      
      [TMethodAttribute(4u)]
      [return: TAliasType(typeof(ClassReference))]
      public static ClassReference ClassParent(TDefFontListItem.DefFontListItemFactory Self)
      {
         ClassReference _result = TObjectHelper.ClassParent(Self);
         return _result;
      }
      
      [TMethodAttribute(4u)]
      public static System.Type ClassInfo(TDefFontListItem.DefFontListItemFactory Self)
      {
         System.Type _result = TObjectHelper.ClassInfo(Self);
         return _result;
      }
      
      [TMethodAttribute(4u)]
      public static bool InheritsFrom(TDefFontListItem.DefFontListItemFactory Self, ClassReference AClass)
      {
         bool _result = TObjectHelper.InheritsFrom(Self, AClass);
         return _result;
      }
      
      [TMethodAttribute(4u)]
      public static MemberInfo MethodAddress(TDefFontListItem.DefFontListItemFactory Self, [In]string AName)
      {
         MemberInfo _result = TObjectHelper.MethodAddress(Self, AName);
         return _result;
      }
      
      [TMethodAttribute(4u)]
      public static string MethodName(TDefFontListItem.DefFontListItemFactory Self, MemberInfo ACode)
      {
         string _result = TObjectHelper.MethodName(Self, ACode);
         return _result;
      }
      
      public object FieldAddress([In]string AName)
      {
         object _result = TObjectHelper.FieldAddress(this, AName);
         return _result;
      }
      
      public void Dispatch(ref object Message)
      {
         TObjectHelper.Dispatch(this, ref  Message);
      }
      #endregion
      #region Statics
      static TDefFontListItem()
      {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(_deffonts.Units._deffonts).TypeHandle);
      }
      #endregion
   }
}
