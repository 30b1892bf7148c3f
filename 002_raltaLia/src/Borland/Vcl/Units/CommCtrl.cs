/*
 * Does type initialization only. The static constructor runs the initializers of six unit types in
 * the order listed, ending with ActiveX and WinUtils, and then calls the empty InitCommCtrl.
 */
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Vcl;
using System.Security;
namespace Borland.Vcl.Units {
internal sealed class CommCtrl {
/// <summary>
/// RunClassConstructor does nothing for a type that is already initialized, so chains shared
/// between units run each initializer once.
/// </summary>
static CommCtrl() {
RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
RuntimeHelpers.RunClassConstructor(typeof(ActiveX).TypeHandle);
RuntimeHelpers.RunClassConstructor(typeof(WinUtils).TypeHandle);
CommCtrl.InitCommCtrl();
}
internal static void InitCommCtrl() {}
}
}
