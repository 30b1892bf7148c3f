/*
 * Provides COM-related unit support. Its type initializer first readies four other unit types,
 * then calls an empty init routine. Succeeded tests an HRESULT by its sign bit.
 */
using System;
using System.Runtime.CompilerServices;
using Borland.Vcl;
using Borland.Delphi;
using System.Security;
namespace Borland.Vcl.Units {
internal sealed class ActiveX {
static ActiveX() {
RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
ActiveX.InitActiveX();
}
/// <summary>
/// Only the top bit is tested, so 0 and 1 give true and any negative value, such as -1, gives
/// false.
/// </summary>
internal static bool Succeeded([HRESULT] int Res) { bool result = (Res & int.MinValue) == 0;
return result; }
internal static void InitActiveX() {}
private class SafeArrayHolder {
private IntPtr PSafeArray;
}
}
}
