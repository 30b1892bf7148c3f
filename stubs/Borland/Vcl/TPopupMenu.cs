// Stand-in for VCL.NET's popup menu (Borland.Vcl, Menus unit): its items; Popup runs OnPopup, as the user's
// right-click does, after which the user clicks an item.
using System.ComponentModel;

namespace Borland.Vcl
{
  public class TPopupMenu : TComponent
  {
    public TPopupMenu(Component AOwner) : base(AOwner) { Items = new TMenuItem(null); }
    public TMenuItem Items { get; }
    public TMenuAutoFlag AutoHotkeys { get; set; }
    public Component PopupComponent { get; set; }
    public TNotifyEvent OnPopup { get; set; }
    public void Popup(int X, int Y) => OnPopup?.Invoke(this);
  }
}
