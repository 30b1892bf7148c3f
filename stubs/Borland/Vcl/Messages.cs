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
