/*
 * Defines a language component that adds nothing to TsiCustomLang beyond its constructor, plus a
 * factory whose single shared Instance creates it from an owner component.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;

namespace siPropEditors 
{

	[TUnitName("siPropEditors")]
	public partial class TCommonLang : raltaLia.TsiCustomLang
	{
		static TCommonLang()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siPropEditors.Units.siPropEditors).TypeHandle);
		}

		public TCommonLang(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}

		[ComVisible(false), CLSCompliant(false)]
		public partial class CommonLangClassFactory : raltaLia.TsiCustomLang.ClassReference
		{
			public static new CommonLangClassFactory Instance;
			public CommonLangClassFactory() 
			{
				FInstanceTypeHandle = typeof(TCommonLang).TypeHandle;
				FClassParent = raltaLia.TsiCustomLang.ClassReference.Instance;
			}

			/// <summary>
			/// Builds the shared Instance first, then forces TCommonLang's own type initializer,
			/// which in turn runs the unit initializer.
			/// </summary>
			static CommonLangClassFactory()
			{
				Instance = new TCommonLang.CommonLangClassFactory();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCommonLang).TypeHandle);
			}

			public override object CreateInstance(System.ComponentModel.Component AOwner)
			{
				object O = new TCommonLang(AOwner);
				return O;
			}

		}

	}

}
