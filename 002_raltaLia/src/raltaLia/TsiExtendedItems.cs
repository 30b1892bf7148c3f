/*
 * Wraps a TCollection of TsiExtendedItem with typed indexing, an owner reference and lookup by
 * identifier. Items come from the factory passed to the constructor, and Add casts what the base
 * collection creates.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Vcl;

namespace raltaLia
{
	[TUnitName("raltaLia")]
	public partial class TsiExtendedItems : TCollection
	{
		internal System.ComponentModel.Component FOwner;
		internal TsiExtendedItem GetItems(int Index)
		{
			TsiExtendedItem Result = (base.get_Items(Index) as TsiExtendedItem);
			return Result;
		}
		
		internal void SetItems(int Index, [In]TsiExtendedItem Value)
		{
			base.set_Items(Index, Value);
		}
		
		/// <summary>
		/// Reports the component passed at construction as this collection's owner.
		/// </summary>
		protected internal override System.MarshalByRefObject GetOwner()
		{
			System.MarshalByRefObject Result = this.FOwner;
			return Result;
		}
		public TsiExtendedItems(TsiExtendedItem.ExtendedItemFactory ItemClass, System.ComponentModel.Component AOwner) : base(ItemClass)
		{
			this.FOwner = AOwner;
		}
		public TsiExtendedItem Add()
		{
			TsiExtendedItem Result = (base.Add() as TsiExtendedItem);
			return Result;
		}
		/// <summary>
		/// Linear search comparing identifiers case-insensitively with AnsiCompareText. It returns
		/// the first match, or null when nothing matches or the collection is empty.
		/// </summary>
		public TsiExtendedItem Find([In]string Identifier)
		{
			TsiExtendedItem Result = null;
			int i = 0;
			Result = null;
			for (System.Int32 _ref = (this.Count - 1); i <= _ref; i++)
			{
				if (Borland.Vcl.Units.SysUtils.AnsiCompareText(Identifier, this[i].Identifier) == 0)
				{
					Result = this[i];
					break;
				}
			}
			return Result;
		}
		
		[IndexerName("Items")]
		[Browsable(false)]
		public TsiExtendedItem this[int Index]
		{
			get
			{
				TsiExtendedItem Result = this.GetItems(Index);
				return Result;
			}
			[param: In]
			set
			{
				this.SetItems(Index, value);
			}
		}
		/// <summary>
		/// Makes sure the unit's class constructor has run first.
		/// </summary>
		static TsiExtendedItems()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Units.raltaLia).TypeHandle);
		}
		
		[ComVisibleAttribute(false)]
		[CLSCompliant(false)]
		public partial class ExtendedItemsClass : TCollection.TMetaClass
		{
			/// <summary>
			/// Metaclass singleton whose parent is TCollection's metaclass; CreateInstance builds a
			/// collection from a factory and an owner.
			/// </summary>
			public static new ExtendedItemsClass Metadata;
			public ExtendedItemsClass() : base()
			{
				this.FInstanceTypeHandle = typeof(TsiExtendedItems).TypeHandle;
				this.FClassParent = TCollection.TMetaClass.Metadata;
			}
			
			static ExtendedItemsClass()
			{
				Metadata = new TsiExtendedItems.ExtendedItemsClass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TsiExtendedItems).TypeHandle);
			}
			public virtual object CreateInstance(TsiExtendedItem.ExtendedItemFactory ItemClass, System.ComponentModel.Component AOwner) // virtual constructor
			{
				object Result = new TsiExtendedItems(ItemClass, AOwner);
				return Result;
			}
		}
	}
}
