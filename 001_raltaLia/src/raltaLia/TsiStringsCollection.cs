/*
 * Stores text entries, each with an ID and a list of per-language values, and looks translations
 * up by binary search. SortID chooses the key: 0 orders the items by ID, and any other value n
 * orders them by the n-th language value. The lookups assume the items were sorted by Sort with
 * that same key. Results are read from Values[RetLang - 1], so languages are 1-based. Settings of
 * the owning TsiCustomLang decide whether values are unescaped before comparing and whether
 * results are converted from UTF-8, and GetTranslationByLang may substitute a test string when
 * test mode is active.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using raltaLia.Units;

namespace raltaLia
{
	[TUnitName("raltaLia")]
	public partial class TsiStringsCollection : TsiSortCollection
	{
		/// <summary>
		/// Owner component. The lookups and SortByLang cast it to TsiCustomLang and read UsedInCPP,
		/// FStoreAsUTF8 and per-language charsets from it, so it must be one whenever they run.
		/// </summary>
		internal System.ComponentModel.Component FOwner;
		/// <summary>
		/// 0 selects ID order; n &gt; 0 selects the n-th language value, Values[n - 1], as both the
		/// sort key and the search key.
		/// </summary>
		public int SortID;
        /// <summary>
        /// Forces the unit's class constructor to run first, so its static state is set up before
        /// this collection is used.
        /// </summary>
        static TsiStringsCollection()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.raltaLia).TypeHandle);
        }
        /// <summary>
        /// Interface between meta-class and managed-class for the class 'TsiStringsCollection'.
        /// </summary>
        [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [global::System.CLSCompliantAttribute(false)]
        public partial class StringsCollectionClassRef
            : TsiSortCollection.SortCollectionClassRef
        {
            /// <summary>
            /// Shared meta object for this class, hiding the parent's Metadata field.
            /// </summary>
            public static new StringsCollectionClassRef Metadata;
            /// <summary>
            /// Initializes a new instance of the 'StringsCollectionClassRef' class.
            /// </summary>
            public StringsCollectionClassRef()
            {
                this.FInstanceTypeHandle = typeof(TsiStringsCollection).TypeHandle;
                // Chains to TsiSortCollection's metadata as the parent class reference.
                this.FClassParent = TsiSortCollection.SortCollectionClassRef.Metadata;
            }

            /// <summary>
            /// Class constructor.
            /// </summary>
            static StringsCollectionClassRef()
            {
                // Metadata is assigned before the collection's class constructor runs.
                TsiStringsCollection.StringsCollectionClassRef.Metadata = new raltaLia.TsiStringsCollection.StringsCollectionClassRef();
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TsiStringsCollection).TypeHandle);
            }

            /// <summary>
            /// Creates a new instance of the 'TsiStringsCollection' class.
            /// </summary>
            public virtual object CreateInstance(raltaLia.TsiStringsCollectionItem.StringsCollectionItemFactory ItemClass, global::System.ComponentModel.Component AOwner)
            {
                object result = new raltaLia.TsiStringsCollection(ItemClass, AOwner);
                return result;
            }
        } // End of class 'StringsCollectionClassRef'
		
		
		internal TsiStringsCollectionItem GetItems(System.Int32 Index)
		{
			TsiStringsCollectionItem Result =  (base.get_Items(Index) as TsiStringsCollectionItem);
			return Result;
		}
		
		internal void SetItems(System.Int32 Index, [In] TsiStringsCollectionItem Value)
		{
			base.set_Items(Index, Value);
		}
		
		protected internal override System.MarshalByRefObject GetOwner()
		{
			System.MarshalByRefObject Result =  FOwner;
			return Result;
		}
		
		/// <summary>
		/// Comparator for SortID 0; it orders by FID with siCompareText, the same comparison
		/// GetTranslationByID and GetIDIndex use.
		/// </summary>
		protected internal int SortByID(TCollectionItem Item1, TCollectionItem Item2)
		{
			int Result =  raltaLia.Units.raltaLia.siCompareText((Item1 as TsiStringsCollectionItem).FID, (Item2 as TsiStringsCollectionItem).FID);
			return Result;
		}
		
		/// <summary>
		/// Comparator for SortID &gt; 0. An item with fewer than SortID values compares as an empty
		/// string; for example, SortID 3 on an item with 2 values uses "". With UsedInCPP, both
		/// values are unescaped before siCompareStr, which matches how GetTranslationByLang
		/// compares.
		/// </summary>
		protected internal int SortByLang(TCollectionItem Item1, TCollectionItem Item2)
		{
			int Result = 0;
			System.String S1 = "";
			System.String S2 = "";
			// SortID 0 makes every pair equal, but Sort never picks this comparator in that case.
			if (SortID == 0)
			{
				Result = 0;
			}
			else
			{
				if ((Item1 as TsiStringsCollectionItem).Values.Count >= SortID)
				{
					S1 = (Item1 as TsiStringsCollectionItem).Values[SortID - 1];
				}
				
				if ((Item2 as TsiStringsCollectionItem).Values.Count >= SortID)
				{
					S2 = (Item2 as TsiStringsCollectionItem).Values[SortID - 1];
				}
				
				if ((FOwner as TsiCustomLang).UsedInCPP)
				{
					Result = raltaLia.Units.raltaLia.siCompareStr(raltaLia.Units.raltaLia.StrEscapedToString(S1), raltaLia.Units.raltaLia.StrEscapedToString(S2));
				}
				else
				{
					Result = raltaLia.Units.raltaLia.siCompareStr(S1, S2);
				}
			}
			
			return Result;
		}

		public TsiStringsCollection(TsiStringsCollectionItem.StringsCollectionItemFactory ItemClass, System.ComponentModel.Component AOwner) : base(ItemClass)
		{
			FOwner  = AOwner;
			SortID = 0;
		}
		
		public TsiStringsCollectionItem Add()
		{
			TsiStringsCollectionItem Result =  (base.Add() as TsiStringsCollectionItem);
			return Result;
		}
		
		public System.String GetTranslationByID([In] System.String ID, [In] System.Int32 RetLang)
		{
			System.Int32 I;
			System.Int32 RetValue;
			System.Int32 MinVal;
			System.Int32 MaxVal;
			System.String Result = "";
			MinVal = 0;
			MaxVal = this.Count - 1;
			try
			{
				if (Count > 0)
				{
					do
					{
						I = (MaxVal + MinVal) / 2;
						RetValue = raltaLia.Units.raltaLia.siCompareText(this[I].ID, ID);
						if (RetValue == 0)
						{
							Result  = this[I].Values[RetLang - 1];
							break;
						}
						
						if (RetValue < 0)
						{
							if (MinVal != I)
							{
								MinVal = I;
							}
							else
							{
								if (I + 1 < Count)
								{
									if (Borland.Vcl.Units.SysUtils.SameText(this[I + 1].ID, ID))
									{
										Result  = this[I + 1].Values[RetLang - 1];
									}
								}
								
								break;
							}
						}
						else
						{
							if (RetValue > 0)
							{
								MaxVal = I;
							}
						}
					}
					while (MinVal < MaxVal);
				}
			}
			finally
			{
				// Runs on every exit: when the owner stores values as UTF-8, a non-empty result is
				// converted to ANSI with the charset of RetLang.
				if (!string.IsNullOrEmpty(Result))
				{
					if ((FOwner as TsiCustomLang).FStoreAsUTF8)
					{
						Result  = Borland.Delphi.Units.System.StringOf(raltaLia.Units.raltaLia.siUTF8ToAnsi(Result, (FOwner as TsiCustomLang).GetCharsetForLanguage(RetLang)).Data);
					}
				}
			}
			
			return Result;
		}
		
		/// <summary>
		/// Finds the item whose SortID-th value equals LangValue and returns its RetLang value, so
		/// the collection must be sorted by SortByLang with the same SortID. Without a match,
		/// LangValue itself is returned. With UsedInCPP, stored values are unescaped before
		/// comparing.
		/// </summary>
		public System.String GetTranslationByLang([In] System.String LangValue, [In] System.Int32 RetLang)
		{
			LanguageResult Frame = new LanguageResult();
			System.Int32 I;
			System.Int32 RetValue;
			System.Int32 MinVal;
			System.Int32 MaxVal;
			System.Boolean PastEnd = false;
			System.String Result  = LangValue;
			// Frame carries RetLang into ApplyTestMode, which substitutes test strings only when
			// RetLang is above 1.
			Frame.RetLang = RetLang;
			MinVal = 0;
			MaxVal = this.Count - 1;
			try
			{
				if (Count > 0)
				{
					do
					{
						I = (MaxVal + MinVal) / 2;
						if ((FOwner as TsiCustomLang).UsedInCPP)
						{
							RetValue = raltaLia.Units.raltaLia.siCompareStr(raltaLia.Units.raltaLia.StrEscapedToString(this[I].Values[SortID - 1]), LangValue);
						}
						else
						{
							RetValue = raltaLia.Units.raltaLia.siCompareStr(this[I].Values[SortID - 1], LangValue);
						}
						
						if (RetValue == 0)
						{
							Result  = this[I].Values[RetLang - 1];
							Result  = ApplyTestMode(ref Frame, this, Result, I);
							break;
						}
						
						if (RetValue < 0)
						{
							if (MinVal != I)
							{
								MinVal = I;
							}
							else
							{
								if (I + 1 < Count)
								{
									if ((FOwner as TsiCustomLang).UsedInCPP)
									{
										RetValue = raltaLia.Units.raltaLia.siCompareStr(raltaLia.Units.raltaLia.StrEscapedToString(this[I + 1].Values[SortID - 1]), LangValue);
									}
									else
									{
										RetValue = raltaLia.Units.raltaLia.siCompareStr(this[I + 1].Values[SortID - 1], LangValue);
									}
									
									if (RetValue == 0)
									{
										Result  = this[I + 1].Values[RetLang - 1];
										Result  = ApplyTestMode(ref Frame, this, Result, I + 1);
									}
								}
								else
								{
									// No item follows I, so LangValue stays as the result and the
									// unescaping below is skipped.
									PastEnd = true;
								}
								
								break;
							}
						}
						else
						{
							if (RetValue > 0)
							{
								MaxVal = I;
							}
						}
					}
					while (MinVal < MaxVal);
					// On every other path, the result, whether a translation or still LangValue,
					// is unescaped when UsedInCPP is set.
					if (!PastEnd && (FOwner as TsiCustomLang).UsedInCPP)
					{
						Result  = raltaLia.Units.raltaLia.StrEscapedToString(Result);
					}
				}
			}
			finally
			{
				if (!string.IsNullOrEmpty(Result))
				{
					if ((FOwner as TsiCustomLang).FStoreAsUTF8)
					{
						Result  = Borland.Delphi.Units.System.StringOf(raltaLia.Units.raltaLia.siUTF8ToAnsi(Result, (FOwner as TsiCustomLang).GetCharsetForLanguage(RetLang)).Data);
					}
				}
			}
			
			return Result;
		}
		
		/// <summary>
		/// Same search as GetTranslationByLang, with three differences: a miss yields "" instead of
		/// LangValue, no test string is substituted, and with UsedInCPP the result is always
		/// unescaped.
		/// </summary>
		public System.String GetTranslationByLang2([In] System.String LangValue, [In] System.Int32 RetLang)
		{
			System.Int32 I;
			System.Int32 RetValue;
			System.Int32 MinVal;
			System.Int32 MaxVal;
			System.String Result = "";
			MinVal = 0;
			MaxVal = this.Count - 1;
			try
			{
				if (Count > 0)
				{
					do
					{
						I = (MaxVal + MinVal) / 2;
						if ((FOwner as TsiCustomLang).UsedInCPP)
						{
							RetValue = raltaLia.Units.raltaLia.siCompareStr(raltaLia.Units.raltaLia.StrEscapedToString(this[I].Values[SortID - 1]), LangValue);
						}
						else
						{
							RetValue = raltaLia.Units.raltaLia.siCompareStr(this[I].Values[SortID - 1], LangValue);
						}
						
						if (RetValue == 0)
						{
							Result  = this[I].Values[RetLang - 1];
							break;
						}
						
						if (RetValue < 0)
						{
							if (MinVal != I)
							{
								MinVal = I;
							}
							else
							{
								if (I + 1 < Count)
								{
									if ((FOwner as TsiCustomLang).UsedInCPP)
									{
										RetValue = raltaLia.Units.raltaLia.siCompareStr(raltaLia.Units.raltaLia.StrEscapedToString(this[I + 1].Values[SortID - 1]), LangValue);
									}
									else
									{
										RetValue = raltaLia.Units.raltaLia.siCompareStr(this[I + 1].Values[SortID - 1], LangValue);
									}
									
									if (RetValue == 0)
									{
										Result  = this[I + 1].Values[RetLang - 1];
										break;
									}
								}
								
								break;
							}
						}
						else
						{
							if (RetValue > 0)
							{
								MaxVal = I;
							}
						}
					}
					while (MinVal < MaxVal);
					if ((FOwner as TsiCustomLang).UsedInCPP)
					{
						Result  = raltaLia.Units.raltaLia.StrEscapedToString(Result);
					}
				}
			}
			finally
			{
				if (!string.IsNullOrEmpty(Result))
				{
					if ((FOwner as TsiCustomLang).FStoreAsUTF8)
					{
						Result  = Borland.Delphi.Units.System.StringOf(raltaLia.Units.raltaLia.siUTF8ToAnsi(Result, (FOwner as TsiCustomLang).GetCharsetForLanguage(RetLang)).Data);
					}
				}
			}
			
			return Result;
		}
		
		/// <summary>
		/// Only an empty translation is replaced. If the owner is a TsiCustomLang whose dispatcher
		/// has test mode Active and RetLang &gt; 1, the item's first-language value Values[0] is
		/// turned into a test string by CreateTestFromString. Otherwise S is returned unchanged.
		/// </summary>
		private static System.String ApplyTestMode([In] ref LanguageResult Frame, [In] TsiStringsCollection Self, [In] System.String S, System.Int32 AIndex)
		{
			TsiCustomLang Lang;
			System.String Result  = S;
			if (string.IsNullOrEmpty(S))
			{
				Lang = ((Self.FOwner) as TsiCustomLang);
				if (Lang != null)
				{
					if ((Lang.FLangDispatcher) != null)
					{
						if (Lang.FLangDispatcher.TestModeInfo.Active)
						{
							if (string.IsNullOrEmpty(Result))
							{
								if (Frame.RetLang > 1)
								{
									Result  = Lang.CreateTestFromString(Self[AIndex].Values[0]);
								}
							}
						}
					}
				}
			}
			
			return Result;
		}
		
		/// <summary>
		/// Linear search, so it works in any sort order. Returns the first index whose ID compares
		/// as 0 with siCompareText, or -1 when none does or the collection is empty.
		/// </summary>
		public int GetIDIndex([In] System.String TextID)
		{
			int Result;
			System.Int32 I;
			System.Int32 Temp_integer2;
			Result = -1;
			
			{
				Temp_integer2 = (this.Count - 1);
				I = 0;
				if (Temp_integer2 >= I)
				{
					for (System.Int32 __stop = Temp_integer2;;I ++)
					{
						if (raltaLia.Units.raltaLia.siCompareText(TextID, this[I].ID) == 0)
						{
							Result  = I;
							break;
						}
						
						if (I == __stop)
							break;
					}
				}
			}
			return Result;
		}
		
		/// <summary>
		/// The comparator is chosen from SortID, so set SortID before calling; lookups by language
		/// then need the same SortID.
		/// </summary>
		public void Sort()
		{
			if (SortID == 0)
			{
				Sort(new TsiItemSortCompare(SortByID));
			}
			else
			{
				Sort(new TsiItemSortCompare(SortByLang));
			}
		}
		
		/// <summary>
		/// Typed access; reading uses an as cast and yields null for an item of another type.
		/// </summary>
		[IndexerName("Items")]
		[Browsable(false)]
		public TsiStringsCollectionItem this[System.Int32 Index]
		{
			get
			{
				TsiStringsCollectionItem Result =  GetItems(Index);
				return Result;
			}
			
			[param: In] set
			{
				SetItems(Index, value);
			}
		}
	}
}
