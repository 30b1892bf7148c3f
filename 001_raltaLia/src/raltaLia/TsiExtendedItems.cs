/*
 * Typed collection of TsiExtendedItem objects that keeps the component passed to the constructor
 * and reports it from GetOwner. The indexer and Add cast the base collection's items to
 * TsiExtendedItem. Find scans them in order for a matching Identifier.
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
	public partial class TsiExtendedItems : TCollection
	{
		
		[CLSCompliant(false)]
		[ComVisible(false)]
		public partial class TsiExtendedItemsMeta : TCollection.TMetaClass
		{
			/// <summary>
			/// Sets TCollection's metadata as the parent, so the class chain runs from
			/// TsiExtendedItems to TCollection.
			/// </summary>
			public TsiExtendedItemsMeta() : base()
			{
				FInstanceTypeHandle  = typeof(TsiExtendedItems).TypeHandle;
				FClassParent  = TCollection.TMetaClass.Metadata;
			}
			
			static TsiExtendedItemsMeta()
			{
				Metadata = new TsiExtendedItems.TsiExtendedItemsMeta();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TsiExtendedItems).TypeHandle);
			}
			
			public virtual System.Object CreateInstance(TsiExtendedItem.ExtendedItemFactory ItemClass, System.ComponentModel.Component AOwner)
			{
				System.Object Result = (new TsiExtendedItems(ItemClass, AOwner));
				return Result;
			}
		}
		
		
		/// <summary>
		/// Uses an as cast, so an item of another type comes back as null instead of throwing.
		/// </summary>
		internal TsiExtendedItem GetItems(System.Int32 Index)
		{
			TsiExtendedItem Result =  (base.get_Items(Index) as TsiExtendedItem);
			return Result;
		}
		
		internal void SetItems(System.Int32 Index, [In] TsiExtendedItem Value)
		{
			base.set_Items(Index, Value);
		}
		
		/// <summary>
		/// Returns the component given to the constructor instead of using the base collection's
		/// owner lookup.
		/// </summary>
		protected internal override System.MarshalByRefObject GetOwner()
		{
			System.MarshalByRefObject Result =  FOwner;
			return Result;
		}
		
		public TsiExtendedItems(TsiExtendedItem.ExtendedItemFactory ItemClass, System.ComponentModel.Component AOwner) : base(ItemClass)
		{
			FOwner  = AOwner;
		}
		
		public TsiExtendedItem Add()
		{
			TsiExtendedItem Result =  (base.Add() as TsiExtendedItem);
			return Result;
		}
		
		public TsiExtendedItem Find([In] System.String Identifier)
		{
			System.Int32 I;
			System.Int32 Temp_integer1;
			TsiExtendedItem Result  = null;
			
			{
				Temp_integer1 = (this.Count - 1);
				I = 0;
				if (Temp_integer1 >= I)
				{
					for (System.Int32 __stop = Temp_integer1;;I ++)
					{
						if (raltaLia.Units.raltaLia.siCompareText(Identifier, this[I].Identifier) == 0)
						{
							Result  = this[I];
							break;
						}
						
						if (I == __stop)
							break;
					}
				}
			}
			return Result;
		}
		
		[IndexerName("Items")]
		[Browsable(false)]
		public TsiExtendedItem this[System.Int32 Index]
		{
			get
			{
				TsiExtendedItem Result =  GetItems(Index);
				return Result;
			}
			
			[param: In] set
			{
				SetItems(Index, value);
			}
		}
	}
}
