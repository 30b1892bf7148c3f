// What the language actions need and neither part declares: TsiLangAction's links and
// TsiLangChangeLanguage's class reference (the one the IDE registration names).
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;

namespace siActns
{
	public partial class TsiLangAction
	{
		internal raltaLia.TsiCustomLang FsiLang;
		internal raltaLia.TsiLangDispatcher FsiLangDispatcher;
	}

	public partial class TsiLangChangeLanguage
	{
		[ComVisible(false), CLSCompliant(false)]
		public class LangChangeLanguageFactory : TBasicAction.ActionClass
		{
			public static LangChangeLanguageFactory Instance = new LangChangeLanguageFactory();

			public LangChangeLanguageFactory() : base(typeof(TsiLangChangeLanguage)) { }

			public override object CreateInstance(Component AOwner)
			{
				object Result = new TsiLangChangeLanguage(AOwner);
				return Result;
			}
		}
	}
}
