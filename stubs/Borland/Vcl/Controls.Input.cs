// Stand-in for VCL.NET (Borland.Vcl): the input, layout and modal-result types of the Controls, Classes and
// Forms units that the translation editor's forms use, written from their callers.
using System;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
  [Flags] public enum TShiftState { ssShift = 1, ssAlt = 2, ssCtrl = 4, ssLeft = 8, ssRight = 16, ssMiddle = 32, ssDouble = 64 }
  public enum TMouseButton { mbLeft, mbRight, mbMiddle }
  public delegate void TKeyEvent(object Sender, ref ushort Key, TShiftState Shift);
  public delegate void TKeyPressEvent(object Sender, ref char Key);
  public delegate void TMouseEvent(object Sender, TMouseButton Button, TShiftState Shift, int X, int Y);

  /// <summary>A form's or button's modal result; ShowModal returns it as an integer.</summary>
  public enum TModalResult { mrNone, mrOk, mrCancel, mrAbort, mrRetry, mrIgnore, mrYes, mrNo, mrAll, mrNoToAll, mrYesToAll }

  [Flags] public enum TAnchors { akLeft = 1, akTop = 2, akRight = 4, akBottom = 8 }
  public enum TWindowState { wsNormal, wsMinimized, wsMaximized }
  public enum TBevelCut { bvNone, bvLowered, bvRaised, bvSpace }
  public enum TListBoxStyle { lbStandard, lbOwnerDrawFixed, lbOwnerDrawVariable, lbVirtual, lbVirtualOwnerDraw }
  [Flags] public enum TOwnerDrawState { odSelected = 1, odGrayed = 2, odDisabled = 4, odChecked = 8, odFocused = 16, odDefault = 32 }
  public delegate void TDrawItemEvent(TWinControl Control, int Index, TRect Rect, TOwnerDrawState State);

  /// <summary>A tab order: an integer.</summary>
  public struct TTabOrder
  {
    public int Value;
    public static implicit operator TTabOrder(int V) => new TTabOrder { Value = V };
    public static implicit operator int(TTabOrder T) => T.Value;
  }

  /// <summary>Marks a string property as a file name.</summary>
  [AttributeUsage(AttributeTargets.All)] public sealed class TFileNameAttribute : Attribute { }

  /// <summary>The mouse: its cursor position on the screen (the Windows stand-in keeps it).</summary>
  public class TMouse
  {
    [DllImport("user32.dll")] static extern int GetCursorPos(out TPoint P);
    [DllImport("user32.dll")] static extern int SetCursorPos(int X, int Y);
    public TPoint CursorPos { get { GetCursorPos(out TPoint P); return P; } set => SetCursorPos(value.X, value.Y); }
  }
}
