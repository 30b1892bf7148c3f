/*
 * Does type initialization only. Before the empty InitUrlMon runs, the static constructor
 * initializes the base unit, Windows and ActiveX, and ActiveX in turn initializes Messages and
 * Types.
 */
using System.Runtime.CompilerServices;
using System.Security;
using Borland.Vcl;
using Borland.Delphi;

namespace Borland.Vcl.Units
{
    internal sealed class UrlMon
    {
        static UrlMon()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ActiveX).TypeHandle);
            UrlMon.InitUrlMon();
        }

        internal static void InitUrlMon()
        {
        }
    }
}
