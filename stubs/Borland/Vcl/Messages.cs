// Stand-in for VCL.NET's message records and the message-method attribute (Borland.Vcl). No window sends
// messages here: the handlers marked with MessageMethod are not called by the stand-in.
using System;

namespace Borland.Vcl
{
  [AttributeUsage(AttributeTargets.Method)]
  public sealed class MessageMethodAttribute : Attribute
  {
    public MessageMethodAttribute(int Msg) { this.Msg = Msg; }
    public int Msg { get; }
  }

  public struct TWMShowWindow { public int Msg; public bool Show; public int Status; public int Result; }
  public struct TWMGetMinMaxInfo { public int Msg; public tagMINMAXINFO MinMaxInfo; public int Result; }
}
