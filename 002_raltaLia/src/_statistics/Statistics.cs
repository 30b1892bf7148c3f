/*
 * Holds translation statistics and the form that displays them. TLanguageStats and
 * TTranslationInfo are collection items holding per-language and per-translation counts, and
 * TLanguageStatsList and TTranslationInfos are typed collections of them. TfrmStatistics reads its
 * figures from TranslationsStats when shown: it fills format-string captions and progress bars for
 * standard, extended and total items, then loads two combo boxes. Each combo selection indexes the
 * matching collection by position, so the combo lists must keep the same order as LanguageStats
 * and TranslationInfos.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;

namespace _statistics
{
	/// <summary>
	/// Counts for one language: non-empty items, empty items and words. The form treats non-empty
	/// plus empty items as that language's total.
	/// </summary>
	[TUnitName("_statistics")]
	public class TLanguageStats : TCollectionItem
	{
		internal int FNonEmptyItems;
		internal int FEmptyItems;
		internal int FWordsCount;
		internal string FName;
		
		/// <summary>
		/// Passing the collection to the base constructor adds the new item to it, and the counters
		/// start at zero.
		/// </summary>
		public TLanguageStats(TCollection Col)
			: base(Col)
		{
			FNonEmptyItems = 0;
			FEmptyItems = 0;
			FWordsCount = 0;
			FName = "";
		}

		[System.ComponentModel.Browsable(true)]
		public string Name
		{
			get
			{
				string Result = FName;
				return Result;
			}
			set
			{
				FName = value;
			}
		}
		
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue(0)]
		public int NonEmptyItems
		{
			get
			{
				int Result = FNonEmptyItems;
				return Result;
			}
			set
			{
				FNonEmptyItems = value;
			}
		}
		
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue(0)]
		public int EmptyItems
		{
			get
			{
				int Result = FEmptyItems;
				return Result;
			}
			set
			{
				FEmptyItems = value;
			}
		}
		
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue(0)]
		public int WordsCount
		{
			get
			{
				int Result = FWordsCount;
				return Result;
			}
			set
			{
				FWordsCount = value;
			}
		}
	}
	
	/// <summary>
	/// Typed collection of TLanguageStats. The item class given to the base constructor makes
	/// base.Add create TLanguageStats objects, so the "as" casts in Add and GetItems return that
	/// type.
	/// </summary>
	[TUnitName("_statistics")]
	public class TLanguageStatsList : TCollection
	{
		internal TLanguageStats GetItems(int Index)
		{
			TLanguageStats Result = base.get_Items(Index) as TLanguageStats;
			return Result;
		}

		internal void SetItems(int Index, [In] TLanguageStats Value)
		{
			base.set_Items(Index, Value);
		}
		
		public TLanguageStatsList()
			: base((TCollectionItem.TCollectionItemClass)ClassReference.Of(typeof(TLanguageStats)))
		{
			
		}

		/// <summary>
		/// Creates, appends and returns a new zeroed TLanguageStats.
		/// </summary>
		public TLanguageStats Add()
		{
			TLanguageStats Result = base.Add() as TLanguageStats;
			return Result;
		}
		
		[System.Runtime.CompilerServices.IndexerName("Items")]
		[System.ComponentModel.Browsable(false)]
		public TLanguageStats this[int Index]
		{
			get
			{
				return GetItems(Index);
			}
			[param: In]
			set
			{
				SetItems(Index, value);
			}
		}
	}
	
	/// <summary>
	/// Figures for one translation: items translated, words already in the translation, and words
	/// still left to translate.
	/// </summary>
	[TUnitName("_statistics")]
	public class TTranslationInfo : TCollectionItem
	{
		internal int FWordsToTranslate;
		internal int FTranslatedCount;
		internal int FWordsInTranslation;
		internal string FName;
		
		public TTranslationInfo(TCollection Col)
			: base(Col)
		{
			FName = "";
			FTranslatedCount = 0;
			FWordsToTranslate = 0;
			FWordsInTranslation = 0;
		}

		[System.ComponentModel.Browsable(true)]
		public string Name
		{
			get
			{
				string Result = FName;
				return Result;
			}
			set
			{
				FName = value;
			}
		}
		
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue(0)]
		public int TranslatedCount
		{
			get
			{
				int Result = FTranslatedCount;
				return Result;
			}
			set
			{
				FTranslatedCount = value;
			}
		}
		
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue(0)]
		public int WordsInTranslation
		{
			get
			{
				int Result = FWordsInTranslation;
				return Result;
			}
			set
			{
				FWordsInTranslation = value;
			}
		}
		
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue(0)]
		public int WordsToTranslate
		{
			get
			{
				int Result = FWordsToTranslate;
				return Result;
			}
			set
			{
				FWordsToTranslate = value;
			}
		}
	}
	
	/// <summary>
	/// Typed collection of TTranslationInfo, built the same way as TLanguageStatsList.
	/// </summary>
	[TUnitName("_statistics")]
	public class TTranslationInfos : TCollection
	{
		internal TTranslationInfo GetItems(int Index)
		{
			TTranslationInfo Result = base.get_Items(Index) as TTranslationInfo;
			return Result;
		}
		
		internal void SetItems(int Index, [In] TTranslationInfo Value)
		{
			base.set_Items(Index, Value);
		}
		
		public TTranslationInfos()
			: base((TCollectionItem.TCollectionItemClass)ClassReference.Of(typeof(TTranslationInfo)))
		{
			
		}

		public TTranslationInfo Add()
		{
			TTranslationInfo Result = base.Add() as TTranslationInfo;
			return Result;
		}
		
		[System.Runtime.CompilerServices.IndexerName("Items")]
		[System.ComponentModel.Browsable(false)]
		public TTranslationInfo this[int Index]
		{
			get
			{
				return GetItems(Index);
			}
			[param: In]
			set
			{
				SetItems(Index, value);
			}
		}
	}
	
	[TUnitName("_statistics")]
	public partial class TfrmStatistics : TForm
	{
		public TButton Button1;
		public TLabel Label1;
		public TBevel Bevel1;
		public TLabel labLanguages;
		public TLabel labHandled;
		public TLabel labStandard;
		public TLabel labExtended;
		public TLabel labTranslatedStd;
		public TProgressBar pbStandard;
		public TProgressBar pbExtended;
		public TLabel labTranslatedExt;
		public TLabel labTotal;
		public TProgressBar pbTotal;
		public TLabel labTranslatedTotal;
		public TBevel Bevel2;
		public TLabel Label10;
		public TLabel Label11;
		public TComboBox cbLanguages;
		public TLabel labNonEmpty;
		public TLabel labEmpty;
		public TProgressBar pbEmpty;
		public TLabel labWordCount;
		public TLabel Label15;
		public TBevel Bevel3;
		public TComboBox cbTranslations;
		public TLabel Label16;
		public TLabel labPartialStd;
		public TProgressBar pbPartialStd;
		public TLabel labPartialExt;
		public TProgressBar pbPartialExt;
		public TLabel labTransTranslatedItems;
		public TProgressBar pbTranslation;
		public TLabel labTransTranslatedWords;
		public TLabel labTransRemainingWords;
		public TBevel Bevel4;
		public TLabel labEmptyStd;
		public TProgressBar pbEmptyStd;
		public TProgressBar pbEmptyExt;
		public TLabel labEmptyExt;
		public TEdit edLanguages;
		public TEdit edProperties;
		
		/// <summary>
		/// Each label's current caption serves as the format string, and the formatted text
		/// replaces it. The standard and extended groups each set three bars against their own item
		/// count: translated, partial and empty. Totals add the standard and extended figures.
		/// </summary>
		public void FormShow(Object Sender)
		{
			// Sends PBM_SETBARCOLOR with color value 255 to the three empty-item bars so they
			// stand apart from the other bars.
			pbEmpty.Perform(0x0409 /* PBM_SETBARCOLOR */, 0, 255);
			pbEmptyStd.Perform(0x0409 /* PBM_SETBARCOLOR */, 0, 255);
			pbEmptyExt.Perform(0x0409 /* PBM_SETBARCOLOR */, 0, 255);
			labLanguages.Caption = SysUtils.Format(labLanguages.Caption, new object[] {
				TranslationsStats.Languages
			});
			edLanguages.Text = TranslationsStats.LangNames;
			labHandled.Caption = SysUtils.Format(labHandled.Caption, new object[] {
				TranslationsStats.Properties
			});
			edProperties.Text = TranslationsStats.PropNames;
			labStandard.Caption = SysUtils.Format(labStandard.Caption, new object[] {
				TranslationsStats.StdItems
			});
			// Each bar's Max is the item count of its group, so Position reads as a share of that
			// group.
			pbStandard.Max = TranslationsStats.StdItems;
			pbStandard.Position = TranslationsStats.TranslatedStd;
			labTranslatedStd.Caption = SysUtils.Format(labTranslatedStd.Caption, new object[] {
				TranslationsStats.TranslatedStd, 
				_statistics.Units._statistics.GetPercent(TranslationsStats.TranslatedStd, TranslationsStats.StdItems)
			});
			pbPartialStd.Max = TranslationsStats.StdItems;
			pbPartialStd.Position = TranslationsStats.PartialSdt;
			labPartialStd.Caption = SysUtils.Format(labPartialStd.Caption, new object[] {
				TranslationsStats.PartialSdt, 
				_statistics.Units._statistics.GetPercent(TranslationsStats.PartialSdt, TranslationsStats.StdItems)
			});
			pbEmptyStd.Max = TranslationsStats.StdItems;
			pbEmptyStd.Position = TranslationsStats.EmptyStd;
			labEmptyStd.Caption = SysUtils.Format(labEmptyStd.Caption, new object[] {
				TranslationsStats.EmptyStd, 
				_statistics.Units._statistics.GetPercent(TranslationsStats.EmptyStd, TranslationsStats.StdItems)
			});
			labExtended.Caption = SysUtils.Format(labExtended.Caption, new object[] {
				TranslationsStats.ExtItems
			});
			pbExtended.Max = TranslationsStats.ExtItems;
			pbExtended.Position = TranslationsStats.TranslatedExt;
			labTranslatedExt.Caption = SysUtils.Format(labTranslatedExt.Caption, new object[] {
				TranslationsStats.TranslatedExt, 
				_statistics.Units._statistics.GetPercent(TranslationsStats.TranslatedExt, TranslationsStats.ExtItems)
			});
			pbPartialExt.Max = TranslationsStats.ExtItems;
			pbPartialExt.Position = TranslationsStats.PartialExt;
			labPartialExt.Caption = SysUtils.Format(labPartialExt.Caption, new object[] {
				TranslationsStats.PartialExt, 
				_statistics.Units._statistics.GetPercent(TranslationsStats.PartialExt, TranslationsStats.ExtItems)
			});
			pbEmptyExt.Max = TranslationsStats.ExtItems;
			pbEmptyExt.Position = TranslationsStats.EmptyExt;
			labEmptyExt.Caption = SysUtils.Format(labEmptyExt.Caption, new object[] {
				TranslationsStats.EmptyExt, 
				_statistics.Units._statistics.GetPercent(TranslationsStats.EmptyExt, TranslationsStats.ExtItems)
			});
			// The total count and translated total add the standard and extended figures before
			// formatting and before the percentage call.
			labTotal.Caption = SysUtils.Format(labTotal.Caption, new object[] {
				(TranslationsStats.StdItems + TranslationsStats.ExtItems)
			});
			labTranslatedTotal.Caption = SysUtils.Format(labTranslatedTotal.Caption, new object[] {
				(TranslationsStats.TranslatedStd + TranslationsStats.TranslatedExt), 
				_statistics.Units._statistics.GetPercent((TranslationsStats.TranslatedStd + TranslationsStats.TranslatedExt), (TranslationsStats.StdItems + TranslationsStats.ExtItems))
			});
			// The language names come from the same LangNames comma text shown in edLanguages.
			// Entry i is read as LanguageStats[i] in cbLanguagesChange.
			cbLanguages.Items.CommaText = TranslationsStats.LangNames;
			cbLanguages.ItemIndex = 0;
			// The change handler is called directly, so the language labels are filled as soon as
			// the form shows.
			cbLanguagesChange(cbLanguages);
			// Translation names are added in collection order, so combo index J maps back to
			// TranslationInfos[J].
			int Loop1_To = (TranslationsStats.TranslationInfos.Count - 1);
			for (int J = 0; J <= Loop1_To; J++) {
				cbTranslations.Items.Add(TranslationsStats.TranslationInfos[J].Name);
			}
			cbTranslations.ItemIndex = 0;
			cbTranslationsChange(cbTranslations);
		}
		
		/// <summary>
		/// Shows the selected language's counts. The empty percentage and bar use non-empty plus
		/// empty items as the whole. For example, 30 non-empty and 10 empty items give a bar of 10
		/// out of 40. ItemIndex -1 (no selection) resets every label and the bar to zero.
		/// </summary>
		public void cbLanguagesChange(Object Sender)
		{
			if (cbLanguages.ItemIndex > -1) {
				TLanguageStats Lang = TranslationsStats.LanguageStats[cbLanguages.ItemIndex];
				labNonEmpty.Caption = SysUtils.Format("Non-empty: %d", new object[] {
					Lang.NonEmptyItems
				});
				labEmpty.Caption = SysUtils.Format("Empty: %d (%.2f%%)", new object[] {
					Lang.EmptyItems, 
					_statistics.Units._statistics.GetPercent(Lang.EmptyItems, (Lang.NonEmptyItems + Lang.EmptyItems))
				});
				pbEmpty.Max = (Lang.NonEmptyItems + Lang.EmptyItems);
				pbEmpty.Position = Lang.EmptyItems;
				labWordCount.Caption = SysUtils.Format("Words Count: %d", new object[] {
					Lang.WordsCount
				});
			} else {
				// The zero fallbacks match the %d and %.2f placeholders with an integer 0 and a
				// double 0.0.
				labNonEmpty.Caption = SysUtils.Format("Non-empty: %d", new object[] {
					(Byte) 0
				});
				labEmpty.Caption = SysUtils.Format("Empty: %d (%.2f%%)", new object[] {
					(Byte) 0, 
					0.0
				});
				pbEmpty.Max = 0;
				pbEmpty.Position = 0;
				labWordCount.Caption = SysUtils.Format("Words Count: %d", new object[] {
					(Byte) 0
				});
			}
		}
		
		/// <summary>
		/// Shows the selected translation's figures. Unlike the language view, the translated
		/// percentage and bar use all standard plus extended items as the whole. For example, 50
		/// translated out of 200 items gives a bar at 50 of 200. With no selection, every figure is
		/// set to zero.
		/// </summary>
		public void cbTranslationsChange(Object Sender)
		{
			if (cbTranslations.ItemIndex > -1) {
				TTranslationInfo TInfo = TranslationsStats.TranslationInfos[cbTranslations.ItemIndex];
				labTransTranslatedItems.Caption = SysUtils.Format("Translated: %d (%.2f%%)", new object[] {
					TInfo.TranslatedCount, 
					_statistics.Units._statistics.GetPercent(TInfo.TranslatedCount, (TranslationsStats.ExtItems + TranslationsStats.StdItems))
				});
				labTransTranslatedWords.Caption = SysUtils.Format("Words Count in Translation: %d", new object[] {
					TInfo.WordsInTranslation
				});
				pbTranslation.Max = (TranslationsStats.ExtItems + TranslationsStats.StdItems);
				pbTranslation.Position = TInfo.TranslatedCount;
				labTransRemainingWords.Caption = SysUtils.Format("Remaining Words to Translate: %d", new object[] {
					TInfo.WordsToTranslate
				});
			} else {
				// The zero fallbacks pass an integer and a double so the same format strings still
				// apply.
				labTransTranslatedItems.Caption = SysUtils.Format("Translated: %d (%.2f%%)", new object[] {
					(Byte) 0, 
					0.0
				});
				labTransTranslatedWords.Caption = SysUtils.Format("Words Count in Translation: %d", new object[] {
					(Byte) 0
				});
				pbTranslation.Max = 0;
				pbTranslation.Position = 0;
				labTransRemainingWords.Caption = SysUtils.Format("Remaining Words to Translate: %d", new object[] {
					(Byte) 0
				});
			}
		}
		
		public TfrmStatistics(System.ComponentModel.Component AOwner)
			: base(AOwner)
		{
		}
		
		[TIdentifier("CreateNew")]
		public TfrmStatistics(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [In, DefaultParameterValue(FormCreateOptions.caCopy)] FormCreateOptions _param2)
			: base(AOwner, Dummy, _param2)
		{
		}
	}
}
