// Stand-in for VCL.NET unit classes (Borland.Vcl.Units) whose initialisation the design-time units run first;
// they hold nothing the project calls.
namespace Borland.Vcl.Units
{
}
