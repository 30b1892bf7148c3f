/*
 * Adds in-place sorting to a collection. Sort wraps a recursive quicksort in BeginUpdate/EndUpdate
 * and orders the items with a caller-supplied TsiItemSortCompare delegate. Items are swapped by
 * setting their Index, so the collection's own order changes rather than a copy.
 */
using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using raltaLia.Units;

namespace raltaLia
{
	[TUnitName("raltaLia")]
	public partial class TsiSortCollection : TCollection
	{
		[CLSCompliant(false)]
		[ComVisible(false)]
		public partial class TsiSortCollectionMeta : TCollection.TMetaClass
		{
			public TsiSortCollectionMeta() : base()
			{
				FInstanceTypeHandle  = typeof(TsiSortCollection).TypeHandle;
				FClassParent  = TCollection.TMetaClass.Metadata;
			}
			
			static TsiSortCollectionMeta()
			{
				Metadata = new TsiSortCollection.TsiSortCollectionMeta();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TsiSortCollection).TypeHandle);
			}
			
			public virtual System.Object CreateInstance([TAliasType(typeof(TCollectionItem.TCollectionItemClass))] TCollectionItem.TCollectionItemClass ItemClass)
			{
				System.Object Result = (new TsiSortCollection(ItemClass));
				return Result;
			}
		}
		
		
		/// <summary>
		/// Partitions around the middle item; for example, L=0 and R=5 picks index 2. P holds the
		/// item itself, so it stays valid as items move. The left part is sorted by recursion and
		/// the right part by the outer loop with L = I.
		/// </summary>
		protected internal virtual void QuickSort(System.Int32 L, System.Int32 R, TsiItemSortCompare Compare)
		{
			System.Int32 I;
			System.Int32 J;
			TCollectionItem P;
			TCollectionItem ItemI;
			TCollectionItem ItemJ;
			do
			{
				I = L;
				J = R;
				P = base.get_Items((L + R) >> 1);
				do
				{
					while (Compare.Invoke(base.get_Items(I), P) < 0)
					{
						I ++;
					}
					
					while (Compare.Invoke(base.get_Items(J), P) > 0)
					{
						J --;
					}
					
					if (I <= J)
					{
						ItemI = base.get_Items(I);
						ItemJ = base.get_Items(J);
						// Setting Index moves an item, so these two moves make a swap: with I=0
						// and J=3, [a,b,c,d] becomes [b,c,d,a] and then [d,b,c,a].
						ItemI.Index = J;
						ItemJ.Index = I;
						I ++;
						J --;
					}
				}
				while (I <= J);
				if (L < J)
				{
					QuickSort(L, J, Compare);
				}
				
				L = I;
			}
			while (I < R);
		}
		
		/// <summary>
		/// Does nothing on an empty collection; the finally restores the update state even if
		/// Compare throws.
		/// </summary>
		protected internal void Sort(TsiItemSortCompare Compare)
		{
			if (Count > 0)
			{
				BeginUpdate();
				try
				{
					QuickSort(0, this.Count - 1, Compare);
				}
				finally
				{
					EndUpdate();
				}
			}
		}

		public TsiSortCollection([TAliasType(typeof(TCollectionItem.TCollectionItemClass))] TCollectionItem.TCollectionItemClass ItemClass) : base(ItemClass)
		{
		}
	}
}
