// Stand-in for VCL.NET's Classes unit (Borland.Vcl): the callback that receives strings one by one.
namespace Borland.Vcl
{
  public delegate void TGetStrProc(string S);
}
