/*
 * Keeps the run-time translation settings that siTransEditor.TransEditorDlg reads, and on type
 * initialization registers the TsiLangRT class by name with the VCL class registry.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using raltaLia.Units;
using System;
using System.Runtime.CompilerServices;
using siTransEditor.Units;
namespace siLangRT.Units
{
	public sealed class siLangRT
	{
		public static string RT_SILFile;
		/// <summary>
		/// Language index used at run time; starts at 1.
		/// </summary>
		public static int RT_ActiveLanguage = 1;
		static siLangRT()
		{
			Type[] units = new Type[]
			{
				typeof(Borland.Delphi.Units.System),
				typeof(Borland.Vcl.Units.Windows),
				typeof(Borland.Vcl.Units.Messages),
				typeof(Borland.Vcl.Units.SysUtils),
				typeof(Borland.Vcl.Units.Classes),
				typeof(Borland.Vcl.Units.Controls),
				typeof(raltaLia.Units.raltaLia),
				typeof(Borland.Vcl.Units.Dialogs),
				typeof(siTransEditor.Units.siTransEditor)
			};
			foreach (Type unit in units)
			{
				RuntimeHelpers.RunClassConstructor(unit.TypeHandle);
			}
			RegisterRuntimeClass();
		}
		public static void RegisterRuntimeClass()
		{
			// Registers only when no class named TsiLangRT is found, so repeated calls add
			// nothing.
			if (Borland.Vcl.Units.Classes.GetClass("TsiLangRT") == null)
			{
				Borland.Vcl.Units.Classes.RegisterClass(TsiLangRT.RTLangFactory.Instance);
			}
		}
	}
}
