namespace raltaLia
{
  using System;
  using System.ComponentModel;
  using System.Reflection;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using Borland.Delphi;
  using MemIni;
  using Borland.Vcl;

  [Borland.Delphi.TUnitName("raltaLia")]
  public partial class TsiCustomLang : Component, System.IDisposable
  {
    public virtual void LoadLanguageByExt([In] string AFileName, [In] string LangName)
    {
      if (Borland.Vcl.Units.SysUtils.FileExists(AFileName) && !string.IsNullOrEmpty(LangName))
      {
        string sectionName = "Extended";
        Borland.Vcl.TStringList sectionValues = new Borland.Vcl.TStringList();
        Borland.Vcl.TStrings sectionKeys = new Borland.Vcl.TStringList();
        MemIni.TMemIniFile iniFile = new MemIni.TMemIniFile(AFileName);
        try
        {
          try
          {
            // The delimiter inside Extended values can be overridden per file under
            // OPTIONS/DELIMITER.
            string delimiter = iniFile.ReadString("OPTIONS", "DELIMITER", "~!@#");
            int langIndex = 0;
            bool found = false;
            string value;
            // Scans Language_1, Language_2, ... until LangName matches or an empty name ends the
            // list. On exit langIndex is the matching column, counted from 1.
            do
            {
              langIndex++;
              value = iniFile.ReadString("Language names - for internal use only!", "Language_" + Borland.Vcl.Units.SysUtils.IntToStr(langIndex), "");
              if (value == LangName)
              {
                found = true;
              }
            } while (!found && !string.IsNullOrEmpty(value));
            if (!found)
            {
              if (FRaiseExc)
              {
                throw new System.Exception(LangName + " not found in " + AFileName);
              }
              return;
            }
            int langPos = FLangNames.IndexOf(LangName);
            if (langPos == (-1))
            {
              FNumLang++;
              FLangNames.Add(LangName);
              // FLangNames is zero-based, but language positions used in Values are one-based
              // after FNumLang has grown. langPos must match the slot ExtractWord reads below.
              langPos = FNumLang + 1;
            }
            else
            {
              langPos++;
            }
            iniFile.ReadSection(sectionName, sectionKeys);
            iniFile.ReadSectionValues(sectionName, sectionValues);
            for (int keyIndex = 0; keyIndex < sectionKeys.Count; keyIndex++)
            {
              string key = sectionKeys.get_Strings(keyIndex);
              // Only keys prefixed with the owner's class name and a dot belong to this form. The
              // prefix is removed before lookup, so stored identifiers omit it.
              string ownerPrefix = Borland.Vcl.TComponentHelper.get_Owner(this).GetType().Name + ".";
              if (Borland.Vcl.Units.SysUtils.AnsiPos(ownerPrefix, key) == 1)
              {
                // Skips the "<key>_TypeKind" companion entries, which hold a type name rather than
                // translations. They are read below through the untrimmed key.
                if (Borland.Vcl.Units.SysUtils.AnsiPos("_TypeKind", key) != ((key?.Length ?? 0) - 9) + 1)
                {
                  value = ((Borland.Vcl.TStrings)sectionValues).get_Strings(keyIndex);
                  // Each value holds every language's text joined by the file delimiter, in file
                  // order. Dropping langIndex-1 leading segments leaves this language's text
                  // first. For langIndex 3 and "a~!@#b~!@#c", two passes leave "c". If a segment
                  // is missing the loop stops trimming and the remaining text is used as is.
                  for (int skipped = 0; skipped < langIndex - 1; skipped++)
                  {
                    int position = Borland.Vcl.Units.SysUtils.AnsiPos(delimiter, value);
                    if (position > 0)
                    {
                      RemoveChars(ref value, 1, (position + (delimiter?.Length ?? 0)) - 1);
                    }
                  }
                  int endPosition = Borland.Vcl.Units.SysUtils.AnsiPos(delimiter, value);
                  if (endPosition > 0)
                  {
                    RemoveChars(ref value, endPosition, 65535);
                  }
                  RemoveChars(ref key, 1, ownerPrefix.Length);
                  TsiExtendedItem item = FExtendedTranslations.Find(key);
                  if (item == null)
                  {
                    item = FExtendedTranslations.Add();
                    item.Identifier = key;
                    item.Values = this.BuildStringByOne(value, langPos);
                    // The companion key is built from the original section key, not from the
                    // trimmed key, because it still carries the owner prefix in the file. A
                    // missing entry yields tkUnknown.
                    string typeKindName = iniFile.ReadString("Extended", sectionKeys.get_Strings(keyIndex) + "_TypeKind", "tkUnknown");
                    item.PropertyType = (Borland.Vcl.TTypeKind)(byte)Borland.Vcl.Units.TypInfo.GetEnumValue(typeof(Borland.Vcl.TTypeKind), typeKindName);
                  }
                  else
                  {
                    string oldValues = item.Values;
                    item.Values = "";
                    // Rebuilds Values for all FNumLang languages. Only slot langPos is replaced,
                    // and the others are copied from the old string by position. Every slot,
                    // including the last, is followed by FLangDelim.
                    for (int lang = 1; lang <= FNumLang; lang++)
                    {
                      if (lang == langPos)
                      {
                        item.Values = item.Values + value + ((char)FLangDelim).ToString();
                      }
                      else
                      {
                        item.Values = item.Values + raltaLia.Units.raltaLia.ExtractWord(lang, oldValues, CharSetOf((char)FLangDelim)) + ((char)FLangDelim).ToString();
                      }
                    }
                  }
                }
              }
            }
            // LoadLanguage sets FDontChange so the UI is refreshed once at the end, not after each
            // stage.
            if (!(FDontChange))
            {
              this.ChangeLanguage();
            }
          }
          catch (System.Exception)
          {
          }
        }
        finally
        {
          iniFile.Free();
          sectionKeys.Free();
          ((Borland.Vcl.TStrings)sectionValues).Free();
        }
      }
    }
    public virtual void LoadLanguage([In] string AFileName, [In] string LangName)
    {
      // Suppresses per-stage language switching while the property lists and extended items load.
      // ChangeLanguage runs once at the end. An exception in a stage leaves FDontChange set to
      // true.
      FDontChange = true;
      TStringsType stringsType = TStringsType.stCaptions;
      do
      {
        this.LoadLanguageByProp(stringsType, AFileName, LangName);
        Borland.Vcl.TStrings propList = this.GetPropListByType(stringsType);
        if (!(propList == null))
        {
          this.DelOldNames(propList, stringsType);
        }
        // Steps through every TStringsType from stCaptions up to, but not including, ssMassEnd.
        // This relies on the enum values being consecutive.
        stringsType = (TStringsType)(byte)((byte)stringsType + 1);
      } while (!(stringsType == TStringsType.ssMassEnd));
      this.LoadLanguageByExt(AFileName, LangName);
      this.UpdateStrCollections();
      this.ChangeLanguage();
      FDontChange = false;
    }
    public void LoadExtendedFromFile([In] string FileName, [In] bool CanRewrite)
    {
      if (Borland.Vcl.Units.SysUtils.FileExists(FileName))
      {
        Borland.Vcl.TFileStream stream = new Borland.Vcl.TFileStream(FileName, (ushort)(0));
        try
        {
          this.LoadExtendedFromStream(stream, CanRewrite);
        }
        finally
        {
          stream.Free();
        }
      }
    }
    public void SaveAllToBinaryFile([In] string FileName)
    {
      TSIBFileManager fileManager = new TSIBFileManager(FileName, default(EditMode));
      try
      {
        fileManager.Add(this);
        fileManager.SaveToFile(FileName);
      }
      finally
      {
        fileManager.Free();
      }
    }
    public void SaveExtendedToFile([In] string FileName, [In] string Delimiter)
    {
      Borland.Vcl.TFileStream stream;
      if (Borland.Vcl.Units.SysUtils.FileExists(FileName))
      {
        // An existing file is opened with mode 2 and new ones are created with mode 65535. The
        // stream must be freed even if saving fails.
        stream = new Borland.Vcl.TFileStream(FileName, (ushort)(2));
      }
      else
      {
        stream = new Borland.Vcl.TFileStream(FileName, (ushort)(65535));
      }
      try
      {
        this.SaveExtendedToStream(stream, Delimiter);
      }
      finally
      {
        stream.Free();
      }
    }
    public string GetText([In] string TextID)
    {
      // With ttGetDefault the lookup may fall back to default text. Otherwise GetTextFrom receives
      // false.
      string result = this.GetTextFrom(FStrings, TextID, FTranslateType == TTranslateType.ttGetDefault);
      return result;
    }
    public string GetTextOrDefault([In] string TextID)
    {
      int savedLang;
      string result;
      // Fallback order: active language, then FDefaultLanguage, then GetTextFrom with the default
      // allowed. FActLang is switched temporarily and restored, so the lookups run without an
      // exception guard between them.
      if (FUseDefaultLanguage)
      {
        result = this.GetText(TextID);
        if (string.IsNullOrEmpty(result))
        {
          savedLang = FActLang;
          FActLang = FDefaultLanguage;
          result = this.GetText(TextID);
          if (string.IsNullOrEmpty(result))
          {
            result = this.GetTextFrom(FStrings, TextID, true);
          }
          FActLang = savedLang;
        }
      }
      else
      {
        result = this.GetTextFrom(FStrings, TextID, true);
      }
      return result;
    }
    public string GetTextW([In] string TextID)
    {
      string result;
      Borland.Delphi.AnsiString ansiText;
      // The text is encoded with the system ANSI code page and then re-decoded using
      // CurrentCharset. A null result becomes an empty string.
      ansiText.Data = System.Text.Encoding.Default.GetBytes(this.GetText(TextID) ?? "");
      result = raltaLia.Units.raltaLia.AnsiStringToWideStringCP(ansiText, this.CurrentCharset);
      return result;
    }
    public string GetTextOrDefaultW([In] string TextID)
    {
      string result;
      Borland.Delphi.AnsiString ansiText;
      ansiText.Data = System.Text.Encoding.Default.GetBytes(this.GetTextOrDefault(TextID) ?? "");
      result = raltaLia.Units.raltaLia.AnsiStringToWideStringCP(ansiText, this.CurrentCharset);
      return result;
    }
    public string GetTextOrDefined([In] string TextID, [In] int ADefined)
    {
      int savedLang;
      string result = this.GetText(TextID);
      // ADefined is a one-based language number. Out-of-range values skip the fallback and return
      // the possibly empty first result.
      if ((string.IsNullOrEmpty(result) && ADefined >= 1) && ADefined <= FNumLang)
      {
        savedLang = FActLang;
        FActLang = ADefined;
        result = this.GetText(TextID);
        FActLang = savedLang;
      }
      return result;
    }
    public string GetTextOrDefinedW([In] string TextID, [In] int ADefined)
    {
      int savedLang;
      string result = this.GetTextW(TextID);
      if ((string.IsNullOrEmpty(result) && ADefined >= 1) && ADefined <= FNumLang)
      {
        savedLang = FActLang;
        FActLang = ADefined;
        result = this.GetTextW(TextID);
        FActLang = savedLang;
      }
      return result;
    }
    public string GetTextbyInt(int ID)
    {
      string result = this.GetText(Borland.Vcl.Units.SysUtils.IntToStr(ID));
      return result;
    }
    public bool AddString([In] string TextID, [In] params string[] AStrings)
    {
      try
      {
        for (int i = 0; i < FStrings.Count; i++)
        {
          // Entries look like "ID<delim>v1<delim>v2...". Matching "ID" plus the delimiter at
          // position 1 avoids hitting longer IDs that share the prefix. Only the first match is
          // removed.
          if (Borland.Vcl.Units.SysUtils.AnsiPos(TextID + ((char)FLangDelim).ToString(), FStrings.get_Strings(i)) == 1)
          {
            FStrings.Delete(i);
            break;
          }
        }
        string line = TextID + ((char)FLangDelim).ToString();
        int stringCount = AStrings?.Length ?? 0;
        for (int i = 0; i < stringCount; i++)
        {
          line = line + AStrings[i] + ((char)FLangDelim).ToString();
        }
        // Pads missing languages with empty slots so every line has FNumLang slots. Extra AStrings
        // beyond FNumLang are kept as well.
        for (int i = stringCount; i < FNumLang; i++)
        {
          line += ((char)FLangDelim).ToString();
        }
        FStrings.Add(line);
        for (int i = 0; i < FStringsColl.Count; i++)
        {
          if (Borland.Vcl.Units.SysUtils.AnsiCompareText(FStringsColl[i].ID, TextID) == 0)
          {
            // Strips "ID<delim>" and puts one language per line in the collection item. IDs are
            // compared case-insensitively here, while FStrings matching is by position.
            RemoveChars(ref line, 1, (TextID?.Length ?? 0) + 1);
            line = raltaLia.Units.raltaLia.ReplaceStr(line, ((char)FLangDelim).ToString(), "\r\n", true);
            FStringsColl[i].Values.Text = line;
            return true;
          }
        }
        TsiStringsCollectionItem newItem = FStringsColl.Add();
        newItem.ID = TextID;
        RemoveChars(ref line, 1, (TextID?.Length ?? 0) + 1);
        line = raltaLia.Units.raltaLia.ReplaceStr(line, ((char)FLangDelim).ToString(), "\r\n", true);
        newItem.Values.Text = line;
        // Keeps the collection ordered after inserting a new ID. Updates in place do not change
        // the order.
        FStringsColl.Sort();
      }
      catch (System.Exception)
      {
        return false;
      }
      return true;
    }
    public bool DeleteString([In] string TextID)
    {
      bool deleted = false;
      for (int i = 0; i < FStrings.Count; i++)
      {
        if (Borland.Vcl.Units.SysUtils.AnsiPos(TextID + ((char)FLangDelim).ToString(), FStrings.get_Strings(i)) == 1)
        {
          FStrings.Delete(i);
          deleted = true;
          break;
        }
      }
      return deleted;
    }
    public int MessageDlg([In] string Msg, Borland.Vcl.TMsgDlgType DlgType, Borland.Vcl.TMsgDlgButtons Buttons, int HelpCtx, [In, DefaultParameterValue(Borland.Vcl.TMsgDlgBtn.mbOK)] Borland.Vcl.TMsgDlgBtn DefaultBtn, [In, DefaultParameterValue(Borland.Vcl.TMsgDlgBtn.mbCancel)] Borland.Vcl.TMsgDlgBtn CancelBtn)
    {
      // X and Y of -1 leave the dialog's own position unchanged.
      int result = this.MessageDlgPosHelp(Msg, DlgType, Buttons, HelpCtx, (-1), (-1), "", DefaultBtn, CancelBtn);
      return result;
    }
    public int MessageDlgPos([In] string Msg, Borland.Vcl.TMsgDlgType DlgType, Borland.Vcl.TMsgDlgButtons Buttons, int HelpCtx, int X, int Y, [In, DefaultParameterValue(Borland.Vcl.TMsgDlgBtn.mbOK)] Borland.Vcl.TMsgDlgBtn DefaultBtn, [In, DefaultParameterValue(Borland.Vcl.TMsgDlgBtn.mbCancel)] Borland.Vcl.TMsgDlgBtn CancelBtn)
    {
      int result = this.MessageDlgPosHelp(Msg, DlgType, Buttons, HelpCtx, X, Y, "", DefaultBtn, CancelBtn);
      return result;
    }
    public int MessageDlgPosHelp([In] string Msg, Borland.Vcl.TMsgDlgType DlgType, Borland.Vcl.TMsgDlgButtons Buttons, int HelpCtx, int X, int Y, [In] string HelpFileName, [In, DefaultParameterValue(Borland.Vcl.TMsgDlgBtn.mbOK)] Borland.Vcl.TMsgDlgBtn DefaultBtn, [In, DefaultParameterValue(Borland.Vcl.TMsgDlgBtn.mbCancel)] Borland.Vcl.TMsgDlgBtn CancelBtn)
    {
      Borland.Vcl.TForm dialog = this.CreateMessageDialog(Msg, DlgType, Buttons, DefaultBtn, CancelBtn);
      try
      {
        dialog.HelpContext = (Borland.Vcl.THelpContext)HelpCtx;
        dialog.HelpFile = HelpFileName;
        if (X >= 0)
        {
          dialog.Left = X;
        }
        if (Y >= 0)
        {
          dialog.Top = Y;
        }
        return dialog.ShowModal();
      }
      finally
      {
        // Release rather than Free, since the form is closed from its own modal loop.
        dialog.Release();
      }
    }
    public void ShowMessage([In] string Msg)
    {
      this.ShowMessagePos(Msg, (-1), (-1));
    }
    public void ShowMessageFmt([In] string Msg, params object[] Params)
    {
      this.ShowMessage(Borland.Vcl.Units.SysUtils.Format(Msg, Params));
    }
    public void ShowMessagePos([In] string Msg, int X, int Y)
    {
      // A custom-type dialog with only the OK button. The return value is discarded.
      this.MessageDlgPos(Msg, Borland.Vcl.TMsgDlgType.mtCustom, (Borland.Vcl.TMsgDlgButtons)(1 << (int)Borland.Vcl.TMsgDlgBtn.mbOK), 0, X, Y, Borland.Vcl.TMsgDlgBtn.mbOK, Borland.Vcl.TMsgDlgBtn.mbCancel);
    }
    public string InputBox([In] string ACaption, [In] string APrompt, [In] string ADefault, [In, DefaultParameterValue('\0')] char APasswordChar)
    {
      // When the query is cancelled, InputQuery leaves result untouched, so the default is
      // returned.
      string result = ADefault;
      this.InputQuery(ACaption, APrompt, ref result, APasswordChar);
      return result;
    }
    public bool InputQuery([In] string ACaption, [In] string APrompt, ref string Value, [In, DefaultParameterValue('\0')] char APasswordChar)
    {
      Borland.Vcl.TForm form;
      System.Reflection.MemberInfo propInfo;
      Borland.Vcl.TControl edit, button;
      bool result = false;
      form = raltaLia.Units.raltaLia.MsgDlgFormClass.CreateInstance(Borland.Vcl.Units.Forms.Application) as Borland.Vcl.TForm;
      try
      {
        form.Canvas.Font = form.Font;
        Borland.Vcl.TControl promptLabel;
        Borland.Vcl.TPoint charSize = raltaLia.Units.raltaLia.SiGetAveCharSize(form.Canvas);
        form.BorderStyle = Borland.Vcl.TFormBorderStyle.bsDialog;
        this.IntSetStringProp(form, "Caption", ACaption);
        // MulDiv(n, charSize.X, 4) converts dialog units to pixels. Horizontal units are a quarter
        // of the average char width and vertical units an eighth of its height. For charSize.X =
        // 8, 180 gives 360 pixels.
        form.ClientWidth = Borland.Vcl.Units.Windows.MulDiv(180, charSize.X, 4);
        form.Position = Borland.Vcl.TPosition.poScreenCenter;
        int buttonWidth = Borland.Vcl.Units.Windows.MulDiv(50, charSize.X, 4);
        int buttonTop;
        int textWidth = 0;
        int buttonHeight;
        Borland.Vcl.TMsgDlgButtons buttons = (Borland.Vcl.TMsgDlgButtons)((1 << (int)Borland.Vcl.TMsgDlgBtn.mbOK) | (1 << (int)Borland.Vcl.TMsgDlgBtn.mbCancel));
        Borland.Vcl.TMsgDlgBtn dlgButton = Borland.Vcl.TMsgDlgBtn.mbYes;
        string caption;
        Borland.Vcl.TRect textRect;
        // Widens buttons to the widest translated caption among the OK and Cancel set bits, from
        // mbYes up to mbClose. The measured width adds 8 pixels of padding. textWidth keeps its
        // last value on unset bits, so a reading can carry over.
        do
        {
          if (((int)buttons & (1 << (int)dlgButton)) != 0)
          {
            caption = raltaLia.Units.raltaLia.DelphiButtonNames[(int)dlgButton];
            caption = raltaLia.Units.raltaLia.ReplaceStr(caption, "_", " ", true);
            caption = this.GetTextFrom(FDlgsCaptions, caption, true);
            textRect = Borland.Vcl.Units.Types.Rect(0, 0, 0, 0);
            Borland.Vcl.Units.Windows.DrawText(form.Canvas.Handle, caption, (-1), ref textRect, (uint)(1056 | form.DrawTextBiDiModeFlagsReadingOnly()));
            textWidth = ((textRect.Right - textRect.Left) + 8);
          }
          if (textWidth > buttonWidth)
          {
            buttonWidth = textWidth;
          }
          dlgButton = (Borland.Vcl.TMsgDlgBtn)(((int)dlgButton + 1));
        } while (!(dlgButton == Borland.Vcl.TMsgDlgBtn.mbClose));
        textWidth = buttonWidth;
        // Two buttons plus 36 pixels of margins and gap. The width is widened further if the
        // wrapped prompt, limited to half the screen, needs more.
        form.ClientWidth = (textWidth * 2) + 36;
        Borland.Vcl.Units.Windows.SetRect(out textRect, 0, 0, Borland.Vcl.Units.Forms.Screen.Width / 2, 0);
        Borland.Vcl.Units.Windows.DrawText(form.Canvas.Handle, APrompt, (APrompt?.Length ?? 0) + 1, ref textRect, (uint)(1104 | form.DrawTextBiDiModeFlagsReadingOnly()));
        if (form.ClientWidth < textRect.Right)
        {
          form.ClientWidth = textRect.Right + 36;
        }
        promptLabel = raltaLia.Units.raltaLia.MsgDlgLabelClass.CreateInstance(form) as Borland.Vcl.TControl;
        promptLabel.Parent = form;
        this.IntSetStringProp(promptLabel, "Caption", APrompt);
        promptLabel.Left = Borland.Vcl.Units.Windows.MulDiv(8, charSize.X, 4);
        promptLabel.Top = Borland.Vcl.Units.Windows.MulDiv(8, charSize.Y, 8);
        promptLabel.Constraints.MaxWidth = (Borland.Vcl.TConstraintSize)Borland.Vcl.Units.Windows.MulDiv(164, charSize.X, 4);
        // Properties are set through RTTI because the label, edit and button classes come from
        // class references. Properties that are absent are skipped.
        propInfo = Borland.Vcl.Units.TypInfo.GetPropInfo(promptLabel.GetType(), "WordWrap");
        if (!(propInfo == null))
        {
          Borland.Vcl.Units.TypInfo.SetOrdProp(promptLabel, propInfo, 1);
        }
        edit = raltaLia.Units.raltaLia.MsgDlgEditClass.CreateInstance(form) as Borland.Vcl.TControl;
        edit.Parent = form;
        edit.Left = promptLabel.Left;
        edit.Top = (promptLabel.Top + promptLabel.Height) + 5;
        edit.Width = form.ClientWidth - (2 * edit.Left);
        propInfo = Borland.Vcl.Units.TypInfo.GetPropInfo(edit.GetType(), "MaxLength");
        if (!(propInfo == null))
        {
          Borland.Vcl.Units.TypInfo.SetOrdProp(edit, propInfo, 255);
        }
        this.IntSetStringProp(edit, "Text", Value);
        propInfo = Borland.Vcl.Units.TypInfo.GetPropInfo(edit.GetType(), "PasswordChar");
        if (!(propInfo == null))
        {
          this.siSetStrProp(edit, propInfo, APasswordChar.ToString());
        }
        ((edit as Borland.Vcl.TEdit)).SelectAll();
        buttonTop = ((edit.Top + edit.Height) + 15);
        buttonHeight = Borland.Vcl.Units.Windows.MulDiv(14, charSize.Y, 8);
        button = raltaLia.Units.raltaLia.MsgDlgButtonClass.CreateInstance(form) as Borland.Vcl.TControl;
        button.Parent = form;
        this.IntSetStringProp(button, "Caption", this.GetTextFrom(FDlgsCaptions, "OK", true));
        propInfo = Borland.Vcl.Units.TypInfo.GetPropInfo(button.GetType(), "ModalResult");
        if (!(propInfo == null))
        {
          Borland.Vcl.Units.TypInfo.SetOrdProp(button, propInfo, 1);
        }
        propInfo = Borland.Vcl.Units.TypInfo.GetPropInfo(button.GetType(), "Default");
        if (!(propInfo == null))
        {
          Borland.Vcl.Units.TypInfo.SetOrdProp(button, propInfo, 1);
        }
        // The OK button sits 4 pixels left of the centre and Cancel 4 pixels right, each textWidth
        // wide.
        button.SetBounds(((form.ClientWidth / 2) - textWidth) - 4, buttonTop, textWidth, buttonHeight);
        button = raltaLia.Units.raltaLia.MsgDlgButtonClass.CreateInstance(form) as Borland.Vcl.TControl;
        button.Parent = form;
        this.IntSetStringProp(button, "Caption", this.GetTextFrom(FDlgsCaptions, "Cancel", true));
        propInfo = Borland.Vcl.Units.TypInfo.GetPropInfo(button.GetType(), "ModalResult");
        if (!(propInfo == null))
        {
          Borland.Vcl.Units.TypInfo.SetOrdProp(button, propInfo, 2);
        }
        propInfo = Borland.Vcl.Units.TypInfo.GetPropInfo(button.GetType(), "Cancel");
        if (!(propInfo == null))
        {
          Borland.Vcl.Units.TypInfo.SetOrdProp(button, propInfo, 1);
        }
        button.SetBounds((form.ClientWidth / 2) + 4, (edit.Top + edit.Height) + 15, textWidth, buttonHeight);
        form.ClientHeight = (button.Top + button.Height) + 13;
        // 1 is the ModalResult given to OK above. Value changes only when the dialog is confirmed.
        if (form.ShowModal() == 1)
        {
          propInfo = Borland.Vcl.Units.TypInfo.GetPropInfo(edit.GetType(), "Text");
          if (!(propInfo == null))
          {
            Value = this.siGetStrprop(edit, propInfo);
          }
          else
          {
            Value = (edit as Borland.Vcl.TEdit).Text;
          }
          result = true;
        }
      }
      finally
      {
        form.Free();
      }
      return result;
    }
    [SpecialName]
    public Borland.Vcl.TStrings get_Captions()
    {
      Borland.Vcl.TStrings result = FCaptions;
      return result;
    }
    [SpecialName]
    public void set_Captions(Borland.Vcl.TStrings Value)
    {
      this.SetCaptions(Value);
    }
    public bool stored_Captions()
    {
      // Returns false so the list is not written to the form stream, since translations are kept
      // elsewhere.
      bool result = false;
      return result;
    }
    [SpecialName]
    public Borland.Vcl.TStrings get_Hints()
    {
      Borland.Vcl.TStrings result = FHints;
      return result;
    }
    [SpecialName]
    public void set_Hints(Borland.Vcl.TStrings Value)
    {
      this.SetHints(Value);
    }
    public bool stored_Hints()
    {
      bool result = false;
      return result;
    }
    [SpecialName]
    public Borland.Vcl.TStrings get_DisplayLabels()
    {
      Borland.Vcl.TStrings result = FDisplayLabels;
      return result;
    }
    [SpecialName]
    public void set_DisplayLabels(Borland.Vcl.TStrings Value)
    {
      this.SetLabels(Value);
    }
    public bool stored_DisplayLabels()
    {
      bool result = false;
      return result;
    }
    [SpecialName]
    public Borland.Vcl.TStrings get_Strings()
    {
      Borland.Vcl.TStrings result = FStrings;
      return result;
    }
    [SpecialName]
    public void set_Strings(Borland.Vcl.TStrings Value)
    {
      this.SetStrings(Value);
    }
    public bool stored_Strings()
    {
      bool result = false;
      return result;
    }
    [SpecialName]
    public Borland.Vcl.TStrings get_Fonts()
    {
      Borland.Vcl.TStrings result = FFonts;
      return result;
    }
    [SpecialName]
    public void set_Fonts(Borland.Vcl.TStrings Value)
    {
      this.SetFonts(Value);
    }
    public bool stored_Fonts()
    {
      bool result = false;
      return result;
    }
    [SpecialName]
    public Borland.Vcl.TStrings get_MultiLines()
    {
      Borland.Vcl.TStrings result = FMultiLines;
      return result;
    }
    [SpecialName]
    public void set_MultiLines(Borland.Vcl.TStrings Value)
    {
      this.SetMultiLines(Value);
    }
    public bool stored_MultiLines()
    {
      bool result = false;
      return result;
    }
    [SpecialName]
    public Borland.Vcl.TStrings get_DlgsCaptions()
    {
      Borland.Vcl.TStrings result = FDlgsCaptions;
      return result;
    }
    [SpecialName]
    public void set_DlgsCaptions(Borland.Vcl.TStrings Value)
    {
      this.SetDlgsCaptions(Value);
    }
    private static void RemoveChars(ref string text, int index, int count)
    {
      // Uses a one-based index like Delphi's Delete. Out-of-range or non-positive input does
      // nothing. A count past the end is clamped, so 65535 means "to the end".
      if (text == null || index < 1 || index > text.Length || count <= 0)
      {
        return;
      }
      if (count > text.Length - index + 1)
      {
        count = text.Length - index + 1;
      }
      text = text.Remove(index - 1, count);
    }
    private static byte[] CharSetOf(char c)
    {
      byte[] charSet = new byte[32];
      // Builds a 256-bit set with only c's bit: byte index c>>3, bit c&7. For c = '|' (124) that
      // is byte 15, bit 4. Only the low byte of c is used, so chars above 255 alias lower ones.
      charSet[(byte)c >> 3] |= (byte)(1 << ((byte)c & 7));
      return charSet;
    }
  }
}
