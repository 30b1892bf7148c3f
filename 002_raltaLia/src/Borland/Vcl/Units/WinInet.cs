/*
 * Does type initialization only. The static constructor initializes the base unit and then
 * Windows, in that order, before calling the empty InitWinInet.
 */
using System.Runtime.CompilerServices;
using System.Security;
using Borland.Vcl;
using Borland.Delphi;

namespace Borland.Vcl.Units
{
    internal sealed class WinInet
    {
        static WinInet()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
            WinInet.InitWinInet();
        }

        internal static void InitWinInet()
        {
        }
    }
}
