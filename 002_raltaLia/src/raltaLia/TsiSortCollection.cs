using System;

using Borland.Vcl;

namespace raltaLia
{
    /// <summary>
    /// Sort collection
    /// </summary>
    public partial class TsiSortCollection : TCollection
    {
        // Perform quick sort
        protected internal virtual void QuickSort(int L, int R, TsiItemSortCompare Compare)
        {
            // Partitions around the middle item. It recurses into the left part and loops over the
            // right part, which bounds the recursion on that side. Items are moved by assigning
            // Index.
            int i;
            int j;
            
            TCollectionItem P;

            do
            {
                i = L;
                
                j = R;

                // Keeps a reference to the pivot item, not its position, because the swaps below
                // move items.
                P = base.get_Items(L + R >> 1);

                do
                {
                    while (Compare(base.get_Items(i), P) < 0)
                    {
                        i = i + 1;
                    }

                    while (Compare(base.get_Items(j), P) > 0)
                    {
                        j = j - 1;
                    }

                    if (i <= j)
                    {
                        TCollectionItem iValue = base.get_Items(i);
                        
                        TCollectionItem jValue = base.get_Items(j);

                        // Both items are fetched before either Index is set, since the first
                        // assignment shifts positions in the collection.
                        iValue.Index = j;
                        jValue.Index = i;

                        i = i + 1;
                        j = j - 1;
                    }
                
                } while (!(i > j));

                // After partitioning, L..j holds items not above the pivot and i..R holds items
                // not below it.
                if (L < j) this.QuickSort(L, j, Compare);
                
                L = i;

            } while (i < R);

        }

        // Sort collection
        protected internal void Sort(TsiItemSortCompare Compare)
        {
            // An empty collection is skipped, because QuickSort needs L <= R.
            if (base.Count > 0)
            {
                // BeginUpdate batches change notifications during the many moves. The finally
                // block calls EndUpdate even if a comparer throws.
                BeginUpdate();

                try
                {
                    this.QuickSort(0, base.Count - 1, Compare);
                }
                finally
                {
                    EndUpdate();
                }
            }
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        static TsiSortCollection()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.raltaLia).TypeHandle);
        }

        /// <summary>
        /// Initializes a new instance of the 'TsiSortCollection' class with the specified arguments.
        /// </summary>
        public TsiSortCollection([global::Borland.Delphi.TAliasTypeAttribute(typeof(TCollectionItem.TCollectionItemClass))] TCollectionItem.TCollectionItemClass ItemClass)
            :
            base(ItemClass)
        {
        }

        /// <summary>
        /// Interface between meta-class and managed-class for the class 'TsiSortCollection'.
        /// </summary>
        [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
        [global::System.CLSCompliantAttribute(false)]
        public partial class SortCollectionClassRef
            : TCollection.TMetaClass
        {
            public static new SortCollectionClassRef Metadata;
            /// <summary>
            /// Initializes a new instance of the 'SortCollectionClassRef' class.
            /// </summary>
            public SortCollectionClassRef()
            {
                this.FInstanceTypeHandle = typeof(TsiSortCollection).TypeHandle;
                this.FClassParent = TCollection.TMetaClass.Metadata;
            }

            /// <summary>
            /// Class constructor.
            /// </summary>
            static SortCollectionClassRef()
            {
                // Metadata is assigned before the class constructor runs; StringsCollectionClassRef
                // reads it as its parent.
                TsiSortCollection.SortCollectionClassRef.Metadata = new raltaLia.TsiSortCollection.SortCollectionClassRef();
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TsiSortCollection).TypeHandle);
            }

            /// <summary>
            /// Creates a new instance of the 'TsiSortCollection' class with the specified arguments.
            /// </summary>
            public override object CreateInstance([global::Borland.Delphi.TAliasTypeAttribute(typeof(TCollectionItem.TCollectionItemClass))] TCollectionItem.TCollectionItemClass ItemClass)
            {
                object result = new TsiSortCollection(ItemClass);
                return result;
            }
        } // End of class 'SortCollectionClassRef'
    }
}
