// Stand-in for VCL.NET's owner-draw and drag states and the list box events that carry them (Borland.Vcl).
using System;

namespace Borland.Vcl
{
  [Flags]
  public enum TOwnerDrawState { odSelected = 1 << 0 }
  public enum TDragState { dsDragEnter, dsDragLeave, dsDragMove }

  public delegate void TDragOverEvent(object Sender, object Source, int X, int Y, TDragState State, ref bool Accept);
  public delegate void TDragDropEvent(object Sender, object Source, int X, int Y);
  public delegate void TMeasureItemEvent(TWinControl Control, int Index, ref int Height);
  public delegate void TDrawItemEvent(TWinControl Control, int Index, TRect Rect, TOwnerDrawState State);
}
