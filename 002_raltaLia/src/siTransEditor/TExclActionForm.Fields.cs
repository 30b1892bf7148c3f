// New project file: the fields of TExclActionForm, which its constructor creates in code but no file declared.
using Borland.Vcl;

namespace siTransEditor
{
	public partial class TExclActionForm
	{
		public TRadioGroup rgpAction;
		public TButton btnOK;
		public TButton btnCancel;
		/// <summary>The translation editor that owns the dialog and gives its texts.</summary>
		internal TsiTransEditFrm FDialog;
	}
}
