/*
 * Does type initialization only. The static constructor makes sure four unit types are
 * initialized, in the order listed, before the empty InitCommDlg runs.
 */
using System.Runtime.CompilerServices;
using System.Security;
using Borland.Vcl;
using Borland.Delphi;

namespace Borland.Vcl.Units
{
    internal sealed class CommDlg
    {
        static CommDlg()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
            CommDlg.InitCommDlg();
        }

        /// <summary>
        /// Its body is empty, so calling it again changes nothing.
        /// </summary>
        internal static void InitCommDlg()
        {
        }
    }
}
