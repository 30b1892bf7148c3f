// New project file: the fields of TBaseLangForm, which its constructor creates in code but no file declared.
using Borland.Vcl;

namespace siTransEditor
{
	public partial class TBaseLangForm
	{
		public TLabel lblBase;
		public TLabel lblDictionary;
		public TListBox lbxBase;
		public TListBox lbxDictionary;
		public TButton btnCancel;
		public TButton btnOK;
		public TBevel bvlDictionary;
		public TSpeedButton btnDictionary;
		public TCheckBox chkDontAsk;
		/// <summary>The translation editor that owns the dialog and gives its texts.</summary>
		internal TsiTransEditFrm FDialog;
	}
}
