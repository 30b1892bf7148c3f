// Stand-in for VCL.NET's list box (Borland.Vcl, StdCtrls unit): the events and popup menu the project's
// exclusion editor binds. Nothing is drawn.
namespace Borland.Vcl
{
  public partial class TListBox
  {
    public TNotifyEvent OnDblClick { get; set; }
    public TDragOverEvent OnDragOver { get; set; }
    public TDragDropEvent OnDragDrop { get; set; }
    public TPopupMenu PopupMenu { get; set; }
  }
}
