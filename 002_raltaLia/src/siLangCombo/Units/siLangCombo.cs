/*
 * Holds no state: its static constructor forces the class constructors of the listed VCL and
 * raltaLia units to run, then calls InitializeLanguageCombo, whose body is empty.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using raltaLia.Units;
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
namespace siLangCombo.Units
{
	public sealed class siLangCombo
	{
		static siLangCombo()
		{
			Type[] units = new Type[]
			{
				typeof(Borland.Delphi.Units.System),
				typeof(Borland.Vcl.Units.Windows),
				typeof(Borland.Vcl.Units.Messages),
				typeof(Borland.Vcl.Units.SysUtils),
				typeof(Borland.Vcl.Units.Classes),
				typeof(Borland.Vcl.Units.Controls),
				typeof(Borland.Vcl.Units.StdCtrls),
				typeof(raltaLia.Units.raltaLia),
				typeof(Borland.Vcl.Units.Graphics),
				typeof(Borland.Vcl.Units.Menus),
				typeof(Borland.Vcl.Units.Types)
			};
			// RunClassConstructor runs each type's static constructor at most once, so units
			// already initialized elsewhere are not run again.
			foreach (Type unit in units)
			{
				RuntimeHelpers.RunClassConstructor(unit.TypeHandle);
			}
			InitializeLanguageCombo();
		}
		public static void InitializeLanguageCombo()
		{
		}
	}
}
