/*
 * Wraps a VCL collection so its items come back typed as TLanguageInfo and so it reports a given
 * component as its owner. The constructor stores that component in FOwner, which GetOwner returns.
 * The indexer and Add go through the base collection and cast what it returns. The nested factory
 * builds one shared metadata object, links it to the base collection's metadata, and creates
 * instances on request.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;

namespace siLangCombo 
{

	[TUnitName("siLangCombo")]
	public partial class TLanguageInfos : Borland.Vcl.TCollection
	{
		internal System.ComponentModel.Component FOwner;

		internal TLanguageInfo GetItems(int Index)
		{
			// The cast uses as, so an item of any other class comes back as null rather than
			// throwing.
			TLanguageInfo Result = get_Items(Index) as TLanguageInfo;
			return Result;
		}

		internal void SetItems(int Index, [In] TLanguageInfo Value)
		{
			set_Items(Index, Value);
		}

		protected internal override System.MarshalByRefObject GetOwner()
		{
			System.MarshalByRefObject Result = FOwner;
			return Result;
		}

		public TLanguageInfos(TLanguageInfo.LanguageInfoFactory ItemClass, System.ComponentModel.Component AOwner) : base(ItemClass)
		{
			FOwner = AOwner;
		}

		public TLanguageInfo Add()
		{
			TLanguageInfo Result = base.Add() as TLanguageInfo;
			return Result;
		}

		[IndexerName("Items")]
		[System.ComponentModel.Browsable(false)]
		public TLanguageInfo this[int Index]
		{
			get
			{
				TLanguageInfo Result = GetItems(Index);
				return Result;
			}
			[param: In]set
			{
				SetItems(Index, value);
			}
		}

		/// <summary>
		/// Forces the unit type's static constructor to run before this class is first used.
		/// </summary>
		static TLanguageInfos()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siLangCombo.Units.siLangCombo).TypeHandle);
		}

		[ComVisible(false), CLSCompliant(false)]
		public partial class LanguageInfosClassFactory : Borland.Vcl.TCollection.TMetaClass
		{
			public static new LanguageInfosClassFactory Metadata;
			public LanguageInfosClassFactory() 
			{
				FInstanceTypeHandle = typeof(TLanguageInfos).TypeHandle;
				FClassParent = Borland.Vcl.TCollection.TMetaClass.Metadata;
			}

			static LanguageInfosClassFactory()
			{
				Metadata = new TLanguageInfos.LanguageInfosClassFactory();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TLanguageInfos).TypeHandle);
			}

			public object Create(TLanguageInfo.LanguageInfoFactory ItemClass, System.ComponentModel.Component AOwner)
			{
				object O = new TLanguageInfos(ItemClass, AOwner);
				return O;
			}

		}

	}

}
