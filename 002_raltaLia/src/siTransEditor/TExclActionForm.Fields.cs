// New project file: the fields of TExclActionForm that its code uses but no file declares (its controls are
// built in its constructor).
namespace siTransEditor
{
	public partial class TExclActionForm
	{
		internal Borland.Vcl.TRadioGroup rgpAction;
		internal Borland.Vcl.TButton btnOK;
		internal Borland.Vcl.TButton btnCancel;
		internal TsiTransEditFrm FDialog;
	}
}
