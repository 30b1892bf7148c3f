/*
 * Stores translation rows, each with an ID and a Values list indexed by language number minus one,
 * and looks them up by ID or by the text in one language. SortID picks the key: 0 means the ID,
 * compared case-insensitively; n above 0 means Values[n-1], compared case-sensitively. Sort
 * reorders the items with the matching comparer through the inherited quicksort, and the
 * binary-search lookups give correct results only after a Sort with the same SortID. Only
 * GetTranslationByLang sends an empty hit through ApplyTestMode, which reads test-mode settings
 * from the owner passed to the constructor.
 */
using System;

using Borland.Vcl;

namespace raltaLia
{
    /// <summary>
    /// Container for TsiStringsColectionItems
    /// </summary>
    public partial class TsiStringsCollection : TsiSortCollection
    {

        // Property to get and set item
        internal TsiStringsCollectionItem GetItems(int Index)
        {
            // The as cast gives null for an item of another class instead of throwing.
            TsiStringsCollectionItem result = base.get_Items(Index) as TsiStringsCollectionItem;
            return result;
        }

        internal void SetItems(int Index, TsiStringsCollectionItem Value)
        {
            base.set_Items(Index, Value);
        }

        protected override MarshalByRefObject GetOwner()
        {
            // FOwner is the component passed to the constructor; ApplyTestMode also reads it to
            // reach the test-mode settings.
            MarshalByRefObject result = FOwner;
            return result;
        }

        // Sort by ID
        protected internal int SortByID(TCollectionItem Item1, TCollectionItem Item2)
        {
            // Case-insensitive, matching the comparison GetTranslationByID uses when it searches
            // the sorted items.
            int result = global::Borland.Vcl.Units.SysUtils.AnsiCompareText(
                (Item1 as TsiStringsCollectionItem).FID, 
                (Item2 as TsiStringsCollectionItem).FID);
            
            return result;
        }

        // Sort by lang
        protected internal int SortByLang(TCollectionItem Item1, TCollectionItem Item2)
        {
            int result;
            string j = default(string), k = default(string);
            
            // With SortID 0 every pair compares equal, although Sort itself uses SortByID in that
            // case.
            if (this.SortID == 0)
            {
                result = 0;
            }
            else
            {
                // An item with fewer than SortID values keeps null as its key. For example, with
                // SortID 3, an item with two values is compared as null.
                if ((Item1 as TsiStringsCollectionItem).Values.Count >= this.SortID)
                {
                    j = (Item1 as TsiStringsCollectionItem).Values.get_Strings(this.SortID - 1);
                }
                if ((Item2 as TsiStringsCollectionItem).Values.Count >= this.SortID)
                {
                    k = (Item2 as TsiStringsCollectionItem).Values.get_Strings(this.SortID - 1);
                }

                // Case-sensitive, so GetTranslationByLang and GetTranslationByLang2 must also use
                // AnsiCompareStr to follow this order.
                result = global::Borland.Vcl.Units.SysUtils.AnsiCompareStr(j, k);
            }

            return result;
        }

        // Constructor
        public TsiStringsCollection(TsiStringsCollectionItem.StringsCollectionItemFactory ItemClass, global::System.ComponentModel.Component AOwner)
            :
            base(ItemClass)
        {
            this.FOwner = AOwner;
            // 0 makes Sort order the items by ID, which GetTranslationByID needs.
            this.SortID = 0;
        }

        // Adds a new strings collection item
        public TsiStringsCollectionItem Add()
        {
            TsiStringsCollectionItem result = base.Add() as TsiStringsCollectionItem;
            return result;
        }

        // Method to get translation by string ID
        public string GetTranslationByID(string ID, int RetLang)
        {
            int i;
            int l, h;
            
            // An ID that is not found, or an empty collection, returns an empty string.
            string result = "";
            
            l = 0;
            h = base.Count - 1;
            
            if (base.Count != 0)
            {
                do
                {
                    // Midpoint of the current range. The loop keeps going while l < h, and
                    // continue jumps to that check.
                    i = h + l >> 1;
                    
                    int l2 = global::Borland.Vcl.Units.SysUtils.AnsiCompareText(this[i].ID, ID);

                    if (l2 == -1)
                    {
                        // Moves the lower bound up to the midpoint. Once l equals i, the range is
                        // at most two items wide and only i+1 can still match.
                        if (l != i)
                        {
                            l = i;

                            continue;
                        }

                        // Worked example with IDs A, B, C, D and a search for D: i=1 gives l=1,
                        // i=2 gives l=2, then i=2 again with l==i, so item 3 is checked here and
                        // its value returned.
                        if (i+1 < base.Count)
                        {
                            if (global::Borland.Vcl.Units.SysUtils.AnsiCompareText(this[i + 1].ID, ID) == 0)
                            {
                                result = this[i+1].Values.get_Strings(RetLang - 1);
                            }

                            break;
                        }
                        else
                        {
                            break;
                        }

                    }

                    // The upper bound moves down to the midpoint. For a single item that compares
                    // greater, h stays 0 and the loop ends with an empty result.
                    if (l2 == 1)
                    {
                        h = i;

                        continue;
                    }

                    if (l2 == 0)
                    {
                        // RetLang is 1-based: RetLang 1 reads Values[0].
                        result = this[i].Values.get_Strings(RetLang - 1);

                        break;
                    }

                } while (l < h);
            }
            
            return result;
        }

        // Method to get translation by lang
        public string GetTranslationByLang(string LangValue, int RetLang)
        {
            int i;
            int l, h;
            
            // The requested language travels in this record so ApplyTestMode can check it by ref.
            LanguageResult frame = new LanguageResult();
            frame.RetLang = RetLang;

            // When no row's key text matches, the input text is returned unchanged, unlike the
            // other two lookups, which return an empty string.
            string result = LangValue;
            
            l = 0;
            h = base.Count - 1;
            
            if (base.Count != 0)
            {
                do
                {
                    i = h + l >> 1;
                    
                    // The key is Values[SortID-1], so SortID must be at least 1 and the items must
                    // have been sorted by SortByLang with that same SortID.
                    int l2 = global::Borland.Vcl.Units.SysUtils.AnsiCompareStr(this[i].Values.get_Strings(this.SortID - 1), LangValue);

                    if (l2 == -1)
                    {
                        if (l != i)
                        {
                            l = i;
                            continue;
                        }

                        if (i+1 < base.Count)
                        {
                            if (global::Borland.Vcl.Units.SysUtils.AnsiCompareStr(this[i + 1].Values.get_Strings(this.SortID - 1), LangValue) == 0)
                            {
                                result = this[i+1].Values.get_Strings(frame.RetLang - 1);
                                // An empty translation may be replaced by generated test text. The
                                // index passed is the matched row, i+1 here.
                                result = ApplyTestMode(ref frame, this, result, i + 1);
                            }

                            break;
                        }
                        else
                        {
                            break;
                        }

                    }

                    if (l2 == 1)
                    {
                        h = i;
                        continue;
                    }

                    if (l2 == 0)
                    {
                        result = this[i].Values.get_Strings(frame.RetLang - 1);
                        result = ApplyTestMode(ref frame, this, result, i);
                        break;
                    }

                } while (l < h);
            }
            
            return result;
        }

        // Method to get translation by lang 2
        public string GetTranslationByLang2(string LangValue, int RetLang)
        {
            int i;
            int l, h;
            
            // Same search as GetTranslationByLang, but a miss returns an empty string and no
            // test-mode step is applied.
            string result = "";
            
            l = 0;
            h = base.Count - 1;
            
            if (base.Count != 0)
            {
                do
                {
                    i = h + l >> 1;
                    
                    int l2 = global::Borland.Vcl.Units.SysUtils.AnsiCompareStr(this[i].Values.get_Strings(this.SortID - 1), LangValue);

                    if (l2 == -1)
                    {
                        if (l != i)
                        {
                            l = i;
                            continue;
                        }

                        if (i+1 < base.Count)
                        {
                            if (global::Borland.Vcl.Units.SysUtils.AnsiCompareStr(this[i + 1].Values.get_Strings(this.SortID - 1), LangValue) == 0)
                            {
                                result = this[i+1].Values.get_Strings(RetLang - 1);
                            }

                            break;
                        }
                        else
                        {
                            break;
                        }

                    }

                    if (l2 == 1)
                    {
                        h = i;
                        
                        continue;
                    }

                    if (l2 == 0)
                    {
                        result = this[i].Values.get_Strings(RetLang - 1);
                        
                        break;
                    }

                } while (l < h);
            }
            
            return result;
        }

        // Method to get ID index by string TextID 
        public int GetIDIndex(string TextID)
        {
            int L;
            int result = -1;
            
            int l = 0;
            
            int h = base.Count - 1;
            
            if (h >= l)
            {
                // L holds Count as the end marker, and h is reused as a cursor from 0. This is a
                // plain linear scan, so it works on unsorted items.
                L = h + 1;
                h = l;

                do
                {
                    // Case-insensitive comparison. The first matching index is returned, and -1 is
                    // returned if none match.
                    if (global::Borland.Vcl.Units.SysUtils.AnsiCompareText(TextID, this[h].ID)==0) 
                    {
                        result = h;
                        break;
                    }
                    else
                    {
                        h++;
                    }

                } while (h != L);
                
            }
            
            return result;
        }

        // Sort items
        public void Sort()
        {
            // Sorting by ID when SortID is 0 matches the key that GetTranslationByID searches on.
            if (this.SortID == 0)
            {
                Sort(new TsiItemSortCompare(SortByID));
            }
            else
            {
                Sort(new TsiItemSortCompare(SortByLang));
            }
        }

        /// <summary>
        /// Gets items of this container
        /// </summary>
        [global::System.Runtime.CompilerServices.IndexerName("Items")]
        [global::System.ComponentModel.Browsable(false)]
        public TsiStringsCollectionItem this[int Index] 
        {
            get
            {
                TsiStringsCollectionItem result = this.GetItems(Index);
                return result;
            }
            set
            {
                this.SetItems(Index, value);
            }
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        // Builds a test string from the first language when the translation is empty and test mode is active
        private static string ApplyTestMode(ref LanguageResult Frame, TsiStringsCollection Self, string S, int AIndex)
        {
            TsiCustomLang lang;
            string result = S;

            // A non-empty translation is always returned as it is.
            if (string.IsNullOrEmpty(S))
            {
                lang = Self.FOwner as TsiCustomLang;

                // Generated text needs all of these: an owner that is a TsiCustomLang, a
                // dispatcher whose TestModeInfo is Active, and a requested language other than the
                // first. RetLang 1 is the first language itself, so it is never replaced.
                if (lang != null && lang.FLangDispatcher != null && lang.FLangDispatcher.TestModeInfo.Active && string.IsNullOrEmpty(result) && Frame.RetLang > 1)
                {
                    // The first language's text for the same row is the source for the test
                    // string.
                    result = lang.CreateTestFromString(Self[AIndex].Values.get_Strings(0));
                }
            }

            return result;
        }
    }
}
