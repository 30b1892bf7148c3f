// Stand-in for VCL.NET's message records (Borland.Vcl) and the message-method attribute (Borland.Delphi). No
// window sends messages here: the handlers marked with MessageMethod are not called by the stand-in.
using System;

namespace Borland.Delphi
{
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class MessageMethodAttribute : Attribute
  {
    public MessageMethodAttribute(int Msg) { this.Msg = Msg; }
    public int Msg { get; }
  }
}

namespace Borland.Vcl
{
  public struct TWMShowWindow { public int Msg; public bool Show; public int Status; public int Result; }
  public struct TWMGetMinMaxInfo { public int Msg; public tagMINMAXINFO MinMaxInfo; public int Result; }
}

namespace Borland.Vcl.Units
{
  public sealed partial class Messages
  {
    public const uint WM_SETTEXT = 12, WM_GETTEXT = 13, WM_SETFONT = 48;

    [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    static extern System.IntPtr SendMessage(uint hWnd, uint Msg, System.IntPtr wParam, string lParam);

    /// <summary>Sends a message whose lParam is a text (WM_SETTEXT and the like) to a window.</summary>
    public static int SendTextMessage(uint Handle, uint Msg, int WParam, string LParam) =>
      (int)SendMessage(Handle, Msg, (System.IntPtr)WParam, LParam ?? "");
  }
}
