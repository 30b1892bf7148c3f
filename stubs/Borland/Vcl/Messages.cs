// Stand-in for VCL.NET's Messages unit and message dispatch (Borland.Vcl): the message records this project's
// handlers take, the [MessageMethod] attribute, and Perform, which hands a message to the control's handler
// for it (found by the attribute) or else to the control's default handling. No window exists; nothing sends
// messages but Perform.
using System;
using System.Reflection;
using Borland.Delphi;
using Borland.Vcl;

namespace Borland.Delphi
{
  /// <summary>Marks a method as the handler of the Windows message of that number.</summary>
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class MessageMethodAttribute : Attribute
  {
    public MessageMethodAttribute(int Msg) { this.Msg = Msg; }
    public int Msg { get; }
  }
}

namespace Borland.Vcl
{
  public struct TMessage
  {
    public uint Msg;
    public int WParam, LParam, Result;
    /// <summary>The string a Perform with a string parameter passes (EM_REPLACESEL).</summary>
    public string Text;
  }

  public struct TWMMenuSelect { public uint Msg; public ushort IDItem, MenuFlag; public uint Menu; public int Result; }
  public struct TWMShowWindow { public uint Msg; public bool Show; public int Status, Result; }
  public struct TWMGetMinMaxInfo { public int Msg; public tagMINMAXINFO MinMaxInfo; public int Result; }

  /// <summary>Finds and calls a control's handler of a message.</summary>
  public static class TMessageDispatch
  {
    public const uint WM_SHOWWINDOW = 0x18, WM_DROPFILES = 0x233, WM_UNDO = 0x304, WM_PASTE = 0x302,
      EM_REPLACESEL = 0xC2, EM_CANUNDO = 0xC6;

    /// <summary>True when Target declares a handler of the message; it has then been called.</summary>
    public static bool Dispatch(object Target, ref TMessage M)
    {
      for (Type T = Target.GetType(); T != null; T = T.BaseType)
        foreach (MethodInfo Method in T.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
          MessageMethodAttribute A = Method.GetCustomAttribute<MessageMethodAttribute>();
          if (A == null || (uint)A.Msg != M.Msg) continue;
          Type P = Method.GetParameters()[0].ParameterType.GetElementType();
          object Arg = P == typeof(TWMMenuSelect) ? new TWMMenuSelect { Msg = M.Msg, IDItem = (ushort)M.WParam, MenuFlag = (ushort)(M.WParam >> 16), Menu = (uint)M.LParam }
            : P == typeof(TWMShowWindow) ? new TWMShowWindow { Msg = M.Msg, Show = M.WParam != 0, Status = M.LParam }
            : M;
          object[] Args = { Arg };
          Method.Invoke(Target, Args);
          if (Args[0] is TMessage R) M.Result = R.Result;
          return true;
        }
      return false;
    }
  }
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
      (int)SendMessage(Handle, Msg, WParam, LParam ?? "");
  }
}
