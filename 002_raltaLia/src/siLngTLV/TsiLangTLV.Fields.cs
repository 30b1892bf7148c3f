// TsiLangTLV's item table, which its code uses and no part declares, and its class constructor: as
// TsiLangRT and TsiLangLinked do, it runs its unit's initialisation, which registers the class by name.
using System;

namespace siLngTLV
{
	public partial class TsiLangTLV
	{
		/// <summary>
		/// One row per tree node or list item: "Name.Items[j].Text" (or ".Caption"), then the texts of
		/// the languages, each after the language delimiter. It exists before the inherited constructor
		/// runs, which already receives notifications (its shareware prompt comes and goes).
		/// </summary>
		internal Borland.Vcl.TStrings FLVTVItems = new Borland.Vcl.TStringList();

		static TsiLangTLV()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siLngTLV.Units.siLngTLV).TypeHandle);
		}
	}
}
