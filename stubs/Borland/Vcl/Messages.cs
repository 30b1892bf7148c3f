// Stand-in for VCL.NET's Messages unit (Borland.Vcl): the message records and the message-method attribute the
// project declares handlers with, and SendTextMessage, which sends a text message through the Windows
// stand-in (stubs/win32).
using System;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
  /// <summary>Marks a method as the handler of a Windows message.</summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class MessageMethodAttribute : Attribute
  {
    public MessageMethodAttribute(int Message) { this.Message = Message; }
    public int Message { get; }
  }

  /// <summary>WM_GETMINMAXINFO: the sizes a window may take.</summary>
  public class TWMGetMinMaxInfo
  {
    public uint Msg = 36;
    public tagMINMAXINFO MinMaxInfo { get; set; }
    public int Result;
  }
}

namespace Borland.Vcl.Units
{
  public sealed partial class Messages
  {
    public const uint WM_SETTEXT = 12, WM_GETTEXT = 13, WM_SETFONT = 48;

    [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
    static extern IntPtr SendMessage(uint hWnd, uint Msg, IntPtr wParam, string lParam);

    /// <summary>Sends a message whose lParam is a text (WM_SETTEXT and the like) to a window.</summary>
    public static int SendTextMessage(uint Handle, uint Msg, int WParam, string LParam) =>
      (int)SendMessage(Handle, Msg, (IntPtr)WParam, LParam ?? "");
  }
}
