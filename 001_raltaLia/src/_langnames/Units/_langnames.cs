/*
 * Three static helper units for a VCL-for-.NET translation tool: a modal dialog that edits a list
 * of language names, one shared splash window with a progress bar, and a statistics pass over a
 * language component's translations. DisplayStatistics calls GetStatistics. GetStatistics drives
 * the splash through Splash, SplashInitProgress, SplashProgress and NoSplash. It turns every
 * translation entry into a line of the form identifier, delimiter, values, and hands those lines
 * to ParseList, UpdateLangInfo and UpdateTranslationInfo, which add counts into a
 * TTranslationsStats object. The only state shared between calls is the static frmSplash form,
 * which several methods create on demand and NoSplash frees.
 */
namespace _langnames.Units
{
  using Borland.Delphi.Units;
  using Borland.Vcl;
  using Borland.Vcl.Units;
  using raltaLia.Units;
  using System;
  using System.Runtime.CompilerServices;
  
  public sealed class @_langnames {
    /// <summary>
    /// Runs the class constructors of every unit listed, in the order written, before InitUnit, so
    /// their setup is done before any member of this class can be used.
    /// </summary>
    static @_langnames() {
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.@System).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Windows).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Messages).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@SysUtils).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Classes).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Graphics).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Controls).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Forms).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Dialogs).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@StdCtrls).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Types).@TypeHandle);
      InitUnit();
    }
    
    /// <summary>
    /// Returns true as soon as a line equal to the empty string is found, and false for a list with
    /// no lines; for example, ["en", "", "de"] stops at index 1 with true.
    /// </summary>
    internal static bool @ContainsEmptyItems(Borland.Vcl.@TStrings @AList) {
      int @I1;
      int @I2;
      bool @Result = false;
      int @I = 0;
      @I1 = @AList.@Count - 1;
      @I2 = @I;
      // Count - 1 is below 0 when the list is empty, so the loop is skipped; otherwise the bound
      // is raised to Count so the do-while stops right after the last index.
      if (@I1 >= @I2) {
        @I1 = @I1 + 1;
        do {
          if (Borland.Delphi.Units.@System.@DelphiStringCompare(@AList.get_Strings(@I2), "") == 0) {
            @Result = true;
            break;
          }
          @I2 = @I2 + 1;
        }
        while (@I2 != @I1);
      }
      return @Result;
    }
    
    /// <summary>
    /// Copies ALangList into the dialog's list box and shows it modally; the edited lines are
    /// copied back only when the modal result is 1 (the VCL OK result), and that result is returned
    /// cut to a ushort.
    /// </summary>
    public static ushort @ChangeLanguagesDlg(Borland.Vcl.@TStrings @ALangList) {
      TfrmLangNames @frmLangNames = new TfrmLangNames(Borland.Vcl.Units.Forms.@Application);
      ushort @Result;
      try {
        @frmLangNames.@lbLanguages.@Items.@Assign(@ALangList);
        @Result = (ushort)@frmLangNames.@ShowModal();
        if (@Result == 1) {
          @ALangList.@Assign(@frmLangNames.@lbLanguages.@Items);
        }
      }
      finally {
        // Frees the form in finally, so an exception from ShowModal still disposes of it;
        // ALangList is left unchanged in that case.
        @frmLangNames.@Free();
      }
      return @Result;
    }
    
    public static void InitUnit() {
    }
    
    private static class @FormHolder {
      private static TfrmLangNames @TfrmLangNames;
    }
  }
}
namespace _splash.Units
{
  using Borland.Vcl;
  using Borland.Vcl.Units;
  using raltaLia.Units;
  using System;
  using System.Runtime.CompilerServices;
  
  public sealed class @_splash {
    
    /// <summary>
    /// The one splash form shared by all methods below; null means none exists, any method except
    /// NoSplash creates it on demand, and NoSplash frees it and sets it back to null so the next
    /// call builds a fresh form.
    /// </summary>
    public static TfrmSplash @frmSplash;
    static @_splash() {
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.@System).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Windows).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Messages).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@SysUtils).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Classes).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Graphics).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Controls).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Forms).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Dialogs).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@StdCtrls).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@ExtCtrls).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@ComCtrls).@TypeHandle);
      InitSplash();
    }
    
    /// <summary>
    /// Shows Text on the splash and sets a screen-wide cursor that NoSplash later resets to 0; Flag
    /// 0 shows imScan, 1 shows imWrite, and any other value shows neither image.
    /// </summary>
    public static void @Splash(string @Text, byte @Flag) {
      if (@frmSplash == null) {
        @frmSplash = new TfrmSplash(Borland.Vcl.Units.Forms.@Application);
      }
      Borland.Vcl.Units.Forms.@Screen.@Cursor = unchecked((Borland.Vcl.@TCursor)(-11));
      // Images are only ever made visible here, so two calls with different flags on the same form
      // leave both shown until NoSplash frees it.
      switch (@Flag) {
        case 0:
          @frmSplash.@imScan.@Visible = true;
          break;
        case 1:
          @frmSplash.@imWrite.@Visible = true;
          break;
      }
      @frmSplash.@lbText.@Caption = @Text;
      // Update repaints at once, and ProcessMessages runs pending window messages so the splash
      // appears even while the caller goes on with blocking work.
      @frmSplash.@Show();
      @frmSplash.@Update();
      Borland.Vcl.Units.Forms.@Application.@ProcessMessages();
    }
    
    public static void @NoSplash() {
      // The cursor is reset even when no splash exists, so calling this twice only resets the
      // cursor a second time.
      Borland.Vcl.Units.Forms.@Screen.@Cursor = 0;
      if (@frmSplash != null) {
        @frmSplash.@Free();
        @frmSplash = null;
      }
    }
    
    /// <summary>
    /// Shows the bar on a scale of 0 to AMax, starting at 0; GetStatistics passes 12 and then
    /// reports positions through SplashProgress.
    /// </summary>
    public static void @SplashInitProgress([System.Runtime.InteropServices.In()] int @AMax) {
      if (@frmSplash == null) {
        @frmSplash = new TfrmSplash(Borland.Vcl.Units.Forms.@Application);
      }
      @frmSplash.@ProgressBar1.@Visible = true;
      @frmSplash.@ProgressBar1.@Position = 0;
      @frmSplash.@ProgressBar1.@Max = @AMax;
      @frmSplash.@Update();
      Borland.Vcl.Units.Forms.@Application.@ProcessMessages();
    }
    
    public static void @SplashProgress([System.Runtime.InteropServices.In()] int @APos) {
      if (@frmSplash == null) {
        @frmSplash = new TfrmSplash(Borland.Vcl.Units.Forms.@Application);
      }
      @frmSplash.@ProgressBar1.@Position = @APos;
      @frmSplash.@Update();
      Borland.Vcl.Units.Forms.@Application.@ProcessMessages();
    }
    
    /// <summary>
    /// Hides the bar without calling Update or ProcessMessages, so the change is drawn only when
    /// messages are next processed.
    /// </summary>
    public static void @SplashHideProgress() {
      if (@frmSplash == null) {
        @frmSplash = new TfrmSplash(Borland.Vcl.Units.Forms.@Application);
      }
      @frmSplash.@ProgressBar1.@Visible = false;
    }
    
    public static void InitSplash() {
    }
    
    private static class @SplashFormHolder {
      private static TfrmSplash @TfrmSplash;
    }
  }
}
namespace _statistics.Units
{
  using Borland.Vcl;
  using Borland.Vcl.Units;
  using System;
  using System.Runtime.CompilerServices;
  
  public sealed partial class @_statistics {
    
    public static TfrmStatistics @frmStatistics;
    /// <summary>
    /// The units loaded here include _splash and MemIni, whose class constructors must run before
    /// GetStatistics calls into them.
    /// </summary>
    static @_statistics() {
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.@System).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Windows).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Messages).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@SysUtils).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Classes).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Graphics).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Controls).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Forms).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Dialogs).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@ComCtrls).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@ExtCtrls).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@StdCtrls).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.@raltaLia).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@TypInfo).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@CommCtrl).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.@Variants).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(_splash.Units.@_splash).@TypeHandle);
      RuntimeHelpers.RunClassConstructor(typeof(MemIni.Units.@MemIni).@TypeHandle);
      InitStatistics();
    }
    
    /// <summary>
    /// Returns Value as a percentage of Total, or 0 when Total is 0; for example, GetPercent(3, 12)
    /// gives 300 / 12.0 = 25.0, and a quotient that is not finite raises OverflowException.
    /// </summary>
    internal static double @GetPercent(int @Value, int @Total) {
      double @Result = 0;
      double @I;
      if (@Total != 0) {
        @I = @Value * 100 / (double)@Total;
        if (double.IsInfinity(@I) || double.IsNaN(@I)) {
          throw new OverflowException();
        }
        @Result = @I;
      }
      return @Result;
    }
    
    /// <summary>
    /// Sorts each line of the form identifier, Delim, value1, Delim, value2 and so on into empty,
    /// fully translated or partial. The three out counters are reset to 0 first, so callers that
    /// want totals across several lists must add up the results themselves.
    /// </summary>
    internal static void @ParseList([System.Runtime.InteropServices.In()] Borland.Vcl.@TStrings @Lst, [System.Runtime.InteropServices.In()] int @LangCount, [System.Runtime.InteropServices.In()] char @Delim, ref int @Translated, ref int @Partial, ref int @Empty) {
      int @I1;
      int @I2;
      int @I3;
      int @I;
      int @J1;
      int @J;
      string @S;
      @Translated = 0;
      @Partial = 0;
      @Empty = 0;
      int @I4 = 0;
      @I1 = @Lst.@Count - 1;
      @I = @I4;
      if (@I1 >= @I) {
        @I1 = @I1 + 1;
        do {
          // Takes everything after the first Delim; Pos returns 0 when Delim is missing, so the
          // whole line is taken, and int.MaxValue copies to the end.
          @S = Borland.Delphi.Units.@System.@Copy(@Lst.get_Strings(@I), Borland.Delphi.Units.@System.@Pos(Borland.Delphi.Units.@System.@Char(@Delim), @Lst.get_Strings(@I)) + 1, int.MaxValue);
          // A line whose values hold nothing but delimiters counts as Empty and skips the word
          // count.
          if (Borland.Delphi.Units.@System.@DelphiStringCompare(raltaLia.Units.@raltaLia.@ReplaceStr(@S, Borland.Delphi.Units.@System.@Char(@Delim), "", true), "") == 0) {
            @Empty = @Empty + 1;
          }
          else {
            @S = @Lst.get_Strings(@I);
            @I2 = 0;
            @I3 = 1;
            @J1 = @LangCount;
            @J = @I3;
            if (@J1 >= @J) {
              @J1 = @J1 + 1;
              do {
                // The separator set holds only Delim; word 1 is the identifier, so words 2 to
                // LangCount+1 are the values, one per language, and each value that is not empty
                // adds to I2.
                if (Borland.Delphi.Units.@System.@DelphiStringCompare(raltaLia.Units.@raltaLia.@ExtractWord(@J + 1, @S, Borland.Delphi.Units.@System.@ResizeSet(Borland.Delphi.Units.@System.@SetOfElement(@Delim, 32), 32, 0, 32, 0)), "") != 0) {
                  @I2 = @I2 + 1;
                }
                @J = @J + 1;
              }
              while (@J != @J1);
            }
            // All LangCount values filled counts as Translated, two or more as Partial; exactly
            // one filled value adds to neither counter. For example, with LangCount 3 and two
            // filled values, Partial goes up by 1.
            if (@I2 == @LangCount) {
              @Translated = @Translated + 1;
            }
            else if (@I2 > 1) {
              @Partial = @Partial + 1;
            }
            Borland.Vcl.Units.@Forms.@Application.@ProcessMessages();
          }
          @I = @I + 1;
        }
        while (@I != @I1);
      }
    }
    
    /// <summary>
    /// For language Lang, counting from 1, each line's value from ExtractTranslation adds to
    /// EmptyItems when empty, or to NonEmptyItems plus its WordCount otherwise. Info is never reset
    /// here, so repeated calls on several lists add up.
    /// </summary>
    internal static void @UpdateLangInfo([System.Runtime.InteropServices.In()] Borland.Vcl.@TStrings @Lst, [System.Runtime.InteropServices.In()] int @Lang, [System.Runtime.InteropServices.In()] char @Delim, [System.Runtime.InteropServices.In()] TLanguageStats @Info) {
      int @I1;
      int @I;
      string @S;
      int @I2 = 0;
      @I1 = @Lst.@Count - 1;
      @I = @I2;
      if (@I1 >= @I) {
        @I1 = @I1 + 1;
        do {
          @S = MemIni.Units.@MemIni.@ExtractTranslation(@Lst.get_Strings(@I), (byte)@Delim, @Lang);
          if (Borland.Delphi.Units.@System.@DelphiStringCompare(@S, "") == 0) {
            @Info.@EmptyItems = @Info.@EmptyItems + 1;
          }
          else {
            @Info.@NonEmptyItems = @Info.@NonEmptyItems + 1;
            @Info.@WordsCount = @Info.@WordsCount + WordCount(@S);
          }
          Borland.Vcl.Units.@Forms.@Application.@ProcessMessages();
          @I = @I + 1;
        }
        while (@I != @I1);
      }
    }
    
    /// <summary>
    /// Compares source language Lang with target ToLang on each line: a missing target adds the
    /// source's word count to WordsToTranslate, and a present target adds 1 to TranslatedCount and
    /// its word count to WordsInTranslation.
    /// </summary>
    internal static void @UpdateTranslationInfo([System.Runtime.InteropServices.In()] Borland.Vcl.@TStrings @Lst, [System.Runtime.InteropServices.In()] int @Lang, [System.Runtime.InteropServices.In()] int @ToLang, [System.Runtime.InteropServices.In()] char @Delim, [System.Runtime.InteropServices.In()] TTranslationInfo @Info) {
      int @I1;
      int @I;
      string @S2;
      string @S1;
      int @I2 = 0;
      @I1 = @Lst.@Count - 1;
      @I = @I2;
      if (@I1 >= @I) {
        @I1 = @I1 + 1;
        do {
          @S1 = MemIni.Units.@MemIni.@ExtractTranslation(@Lst.get_Strings(@I), (byte)@Delim, @Lang);
          @S2 = MemIni.Units.@MemIni.@ExtractTranslation(@Lst.get_Strings(@I), (byte)@Delim, @ToLang);
          // The joined string is empty only when both values are empty, so lines with neither
          // language are skipped entirely, ProcessMessages included.
          if (Borland.Delphi.Units.@System.@DelphiStringCompare(@S1 + @S2, "") != 0) {
            if (Borland.Delphi.Units.@System.@DelphiStringCompare(@S2, "") == 0) {
              @Info.@WordsToTranslate = @Info.@WordsToTranslate + WordCount(@S1);
            }
            else {
              @Info.@TranslatedCount = @Info.@TranslatedCount + 1;
              @Info.@WordsInTranslation = @Info.@WordsInTranslation + WordCount(@S2);
            }
            Borland.Vcl.Units.@Forms.@Application.@ProcessMessages();
          }
          @I = @I + 1;
        }
        while (@I != @I1);
      }
    }
    
    /// <summary>
    /// Builds a new TTranslationsStats that the caller owns and must free, as DisplayStatistics
    /// does. Extended translations are counted first, then each property list returned by
    /// GetPropListByType, and each list goes through ParseList, UpdateLangInfo for every language,
    /// and UpdateTranslationInfo from language 1 to every other language.
    /// </summary>
    public static TTranslationsStats @GetStatistics([System.Runtime.InteropServices.In()] raltaLia.@TsiCustomLang @SiLang, [System.Runtime.InteropServices.In()] string @InfoName, [System.Runtime.InteropServices.In()] bool @NeedProgress) {
      int @I1;
      int @I2;
      int @I3;
      int @I;
      int @Translated = 0;
      int @Partial = 0;
      int @Empty = 0;
      TStrings @Lst;
      TTranslationsStats @Result;
      TTranslationsStats @Stats = new TTranslationsStats(null);
      if (@NeedProgress) {
        @_splash.Units.@_splash.@Splash("Getting translations statistics...", 0);
      }
      try {
        if (@NeedProgress) {
          @_splash.Units.@_splash.@SplashInitProgress(12);
        }
        @Stats.@Languages = @SiLang.@NumOfLanguages;
        @Stats.@LangNames = @SiLang.@LangNames.@CommaText;
        @Stats.@ExtItems = @SiLang.@ExtendedTranslations.@Count;
        @I1 = 1;
        @I2 = @SiLang.@NumOfLanguages;
        @I = @I1;
        if (@I2 >= @I) {
          @I2 = @I2 + 1;
          do {
            @Stats.@LanguageStats.Add().@Name = @SiLang.@LangNames.get_Strings(@I - 1);
            @I = @I + 1;
          }
          while (@I != @I2);
        }
        @I1 = 2;
        @I3 = @SiLang.@NumOfLanguages;
        @I = @I1;
        if (@I3 >= @I) {
          @I3 = @I3 + 1;
          do {
            // Adds one entry per target language, 2 to N, named against the first language; with
            // LangNames en, de, fr this gives "en -> de" at index 0 and "en -> fr" at index 1,
            // matching the I - 2 lookups below.
            Stats.@TranslationInfos.Add().@Name = Borland.Vcl.Units.@SysUtils.@Format("%s -> %s", new object[2] {
                  @SiLang.@LangNames.get_Strings(0), @SiLang.@LangNames.get_Strings(@I - 1)});
            @I = @I + 1;
          }
          while (@I != @I3);
        }
        @Lst = new Borland.Vcl.@TStringList();
        try {
          @I1 = 0;
          @I2 = @SiLang.@ExtendedTranslations.@Count - 1;
          @I = @I1;
          if (@I2 >= @I) {
            @I2 = @I2 + 1;
            do {
              // Rebuilds each extended translation as identifier, LangDelim, values, so it takes
              // the same line format as the standard property lists.
              @Lst.@Add(Borland.Vcl.Units.@SysUtils.@Format("%s%s%s", new object[3] {
                    @SiLang.@ExtendedTranslations[@I].@Identifier, (char)@SiLang.@LangDelim, @SiLang.@ExtendedTranslations[@I].@Values}));
              @I = @I + 1;
            }
            while (@I != @I2);
          }
          ParseList(@Lst, @SiLang.@NumOfLanguages, (char)@SiLang.@LangDelim, ref @Translated, ref @Partial, ref @Empty);
          @Stats.@TranslatedExt = @Translated;
          @Stats.@PartialExt = @Partial;
          @Stats.@EmptyExt = @Empty;
          @I1 = 1;
          @I3 = @SiLang.@NumOfLanguages;
          @I = @I1;
          if (@I3 >= @I) {
            @I3 = @I3 + 1;
            do {
              UpdateLangInfo(@Lst, @I, (char)@SiLang.@LangDelim, @Stats.@LanguageStats[@I - 1]);
              @I = @I + 1;
            }
            while (@I != @I3);
          }
          @I1 = 2;
          @I2 = @SiLang.@NumOfLanguages;
          @I = @I1;
          if (@I2 >= @I) {
            @I2 = @I2 + 1;
            do {
              // Language 1 is always passed as the source, and only languages 2 to N are used as
              // targets.
              UpdateTranslationInfo(@Lst, 1, @I, (char)@SiLang.@LangDelim, @Stats.@TranslationInfos[@I - 2]);
              @I = @I + 1;
            }
            while (@I != @I2);
          }
        }
        finally {
          @Lst.@Free();
        }
        if (@NeedProgress) {
          @_splash.Units.@_splash.@SplashProgress(1);
        }
        @I1 = 0;
        do {
          // Walks TStringsType ordinals 0 to 11; a null list means that type has no strings and is
          // skipped, progress report included.
          @Lst = @SiLang.@GetPropListByType((raltaLia.TStringsType)(byte)@I1);
          if (@Lst != null) {
            Stats.@Properties = Stats.@Properties + 1;
            // Appends the enum name without its first two characters plus ", "; for example,
            // stFonts adds "Fonts, ".
            Stats.@PropNames = Stats.@PropNames + Borland.Delphi.Units.@System.@Copy(Borland.Vcl.Units.@TypInfo.@GetEnumName(typeof(raltaLia.TStringsType), @I1), 3, int.MaxValue) + ", ";
            switch ((raltaLia.TStringsType)(byte)@I1) {
              // Font and character-set lists are counted in Properties and PropNames but left out
              // of all item and word statistics.
              case raltaLia.TStringsType.@stFonts:
                break;
              case raltaLia.TStringsType.@stCharSets:
                break;
              default:
                @Stats.@StdItems = @Stats.@StdItems + @Lst.@Count;
                ParseList(@Lst, @SiLang.@NumOfLanguages, (char)@SiLang.@LangDelim, ref @Translated, ref @Partial, ref @Empty);
                // ParseList resets its out counters for each list, so the standard totals are
                // built up here across lists.
                @Stats.@TranslatedStd = @Stats.@TranslatedStd + @Translated;
                @Stats.@PartialSdt = @Stats.@PartialSdt + @Partial;
                @Stats.@EmptyStd = @Stats.@EmptyStd + @Empty;
                @I2 = 1;
                @I3 = @SiLang.@NumOfLanguages;
                @I = @I2;
                if (@I3 >= @I) {
                  @I3 = @I3 + 1;
                  do {
                    UpdateLangInfo(@Lst, @I, (char)@SiLang.@LangDelim, @Stats.@LanguageStats[@I - 1]);
                    @I = @I + 1;
                  }
                  while (@I != @I3);
                }
                @I2 = 2;
                @I3 = @SiLang.@NumOfLanguages;
                @I = @I2;
                if (@I3 >= @I) {
                  @I3 = @I3 + 1;
                  do {
                    UpdateTranslationInfo(@Lst, 1, @I, (char)@SiLang.@LangDelim, @Stats.@TranslationInfos[@I - 2]);
                    @I = @I + 1;
                  }
                  while (@I != @I3);
                }
                break;
            }
            if (@NeedProgress) {
              @_splash.Units.@_splash.@SplashProgress(@I1 + 2);
            }
          }
          @I1 = @I1 + 1;
        }
        while (@I1 != 12);
        if (Borland.Delphi.Units.@System.@DelphiStringCompare(@Stats.@PropNames, "") != 0) {
          // Drops the trailing ", " left by the last name appended.
          @Stats.@PropNames = Borland.Delphi.Units.@System.@Copy(@Stats.@PropNames, 1, @Stats.@PropNames.@Length - 2);
        }
        if (@NeedProgress) {
          @_splash.Units.@_splash.@NoSplash();
        }
      }
      finally {
        // Also runs after the NoSplash above, where it only resets the cursor because frmSplash is
        // already null; on an exception it closes the splash.
        if (@NeedProgress) {
          @_splash.Units.@_splash.@NoSplash();
        }
      }
      @Result = @Stats;
      return @Result;
    }
    
    /// <summary>
    /// Uses the form's Caption as a Format template filled with InfoName, shows the statistics
    /// modally, and then frees the stats object and calls Release on the form in finally.
    /// </summary>
    public static void @DisplayStatistics([System.Runtime.InteropServices.In()] raltaLia.@TsiCustomLang @SiLang, [System.Runtime.InteropServices.In()] string @InfoName) {
      @frmStatistics = new TfrmStatistics(Borland.Vcl.Units.@Forms.@Application);
      try {
        @frmStatistics.@TranslationsStats = GetStatistics(@SiLang, @InfoName, true);
        @frmStatistics.@Caption = Borland.Vcl.Units.@SysUtils.@Format(@frmStatistics.@Caption, new object[1] {
                  @InfoName});
        @frmStatistics.@ShowModal();
      }
      finally {
        @frmStatistics.@TranslationsStats.@Free();
        @frmStatistics.@Release();
      }
    }
    
    public static void InitStatistics() {
    }
    
    private static class @StatisticsHolder {
      private static TLanguageStats @TLanguageStats;
      private static TLanguageStatsList @TLanguageStatsList;
      private static TTranslationInfo @TTranslationInfo;
      private static TTranslationInfos @TTranslationInfos;
      private static TfrmStatistics @TfrmStatistics;
    }
  }
}
