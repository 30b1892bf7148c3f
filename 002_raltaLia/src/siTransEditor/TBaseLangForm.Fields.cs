// New project file: the fields of TBaseLangForm that its code uses but no file declares (its controls are
// built in its constructor).
namespace siTransEditor
{
	public partial class TBaseLangForm
	{
		internal Borland.Vcl.TLabel lblBase;
		internal Borland.Vcl.TLabel lblDictionary;
		internal Borland.Vcl.TListBox lbxBase;
		internal Borland.Vcl.TListBox lbxDictionary;
		internal Borland.Vcl.TButton btnCancel;
		internal Borland.Vcl.TButton btnOK;
		internal Borland.Vcl.TBevel bvlDictionary;
		internal Borland.Vcl.TSpeedButton btnDictionary;
		internal Borland.Vcl.TCheckBox chkDontAsk;
		internal TsiTransEditFrm FDialog;
	}
}
