// New project file (no file declared it): the statistics that _statistics.GetStatistics gathers and
// TfrmStatistics shows, written from their callers; and the form's field that holds them.
using System.ComponentModel;
using Borland.Delphi;
using Borland.Vcl;

namespace _statistics
{
	/// <summary>
	/// Counts of one language component: its languages and handled properties, the standard and
	/// extended items (translated, partial, empty), and the tallies per language and per
	/// translation pair. It owns its two collections.
	/// </summary>
	[TUnitName("_statistics")]
	public class TTranslationsStats : TComponent
	{
		public TTranslationsStats(Component AOwner) : base(AOwner)
		{
			LanguageStats = new TLanguageStatsList();
			TranslationInfos = new TTranslationInfos();
		}

		public int Languages { get; set; }
		public string LangNames { get; set; } = "";
		public int Properties { get; set; }
		public string PropNames { get; set; } = "";
		public int StdItems { get; set; }
		public int TranslatedStd { get; set; }
		public int PartialSdt { get; set; }
		public int EmptyStd { get; set; }
		public int ExtItems { get; set; }
		public int TranslatedExt { get; set; }
		public int PartialExt { get; set; }
		public int EmptyExt { get; set; }
		public TLanguageStatsList LanguageStats { get; }
		public TTranslationInfos TranslationInfos { get; }

		public override void Destroy()
		{
			LanguageStats.Free();
			TranslationInfos.Free();
			base.Destroy();
		}
	}

	public partial class TfrmStatistics
	{
		/// <summary>The statistics shown; DisplayStatistics sets them before showing the form and frees them.</summary>
		public TTranslationsStats TranslationsStats;
	}
}
