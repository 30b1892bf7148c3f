// Stand-in for VCL.NET's CheckLst unit (Borland.Vcl): a list box with a check box per item.
using System.Collections.Generic;
using System.ComponentModel;

namespace Borland.Vcl
{
  public class TCheckListBox : TListBox
  {
    readonly HashSet<int> FChecked = new HashSet<int>();
    public TCheckListBox(Component AOwner) : base(AOwner) { }

    /// <summary>Whether an item is checked; the check stays with the item's position in the list.</summary>
    public bool get_Checked(int Index) => Index >= 0 && Index < Items.Count && FChecked.Contains(Index);
    public void set_Checked(int Index, bool Value) { if (Value) FChecked.Add(Index); else FChecked.Remove(Index); }
  }
}

namespace Borland.Vcl.Units
{
  public sealed class CheckLst { }
}
