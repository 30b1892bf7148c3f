// Stand-in for VCL.NET's drag states and the list box drag events that carry them (Borland.Vcl).
namespace Borland.Vcl
{
  public enum TDragState { dsDragEnter, dsDragLeave, dsDragMove }

  public delegate void TDragOverEvent(object Sender, object Source, int X, int Y, TDragState State, ref bool Accept);
  public delegate void TDragDropEvent(object Sender, object Source, int X, int Y);
}
