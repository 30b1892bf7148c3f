// Stand-in for VCL.NET (Borland.Vcl): the mouse and window-state types of the Controls and Forms units that the
// translation editor's forms use, written from their callers.
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
  public enum TMouseButton { mbLeft, mbRight, mbMiddle }
  public delegate void TMouseEvent(object Sender, TMouseButton Button, TShiftState Shift, int X, int Y);
  public enum TWindowState { wsNormal, wsMinimized, wsMaximized }

  /// <summary>The mouse: its cursor position on the screen (the Windows stand-in keeps it).</summary>
  public class TMouse
  {
    [DllImport("user32.dll")] static extern int GetCursorPos(out TPoint P);
    [DllImport("user32.dll")] static extern int SetCursorPos(int X, int Y);
    public TPoint CursorPos { get { GetCursorPos(out TPoint P); return P; } set => SetCursorPos(value.X, value.Y); }
  }
}
