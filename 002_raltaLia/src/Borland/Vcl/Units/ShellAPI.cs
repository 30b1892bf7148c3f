/*
 * Declares shell32 entry points for dropped-file handling and for opening files. A type
 * initializer readies the base, Windows and Types units before its empty init routine. Window and
 * instance handles cross the boundary as plain integers tagged with HWND and HINST attributes.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Borland.Vcl;
using Borland.Delphi;

namespace Borland.Vcl.Units
{
    internal sealed class ShellAPI
    {
        [DllImport("shell32.dll", EntryPoint="DragAcceptFiles", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern void DragAcceptFiles([HWND] uint Wnd, LongBool Accept);
        /// <summary>
        /// Call this once the dropped names have been read, because the Drop handle is no longer
        /// usable afterwards.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint="DragFinish", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern void DragFinish(int Drop);
        /// <summary>
        /// CharSet.Auto lets the runtime pick the wide or ANSI export. cb is the StringBuilder's
        /// capacity in characters, and the result is the number of characters copied.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint="DragQueryFile", CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern uint DragQueryFile(int Drop, uint FileIndex, System.Text.StringBuilder FileName, uint cb);
        /// <summary>
        /// The HINST-tagged int result is the raw shell return code, and the caller must interpret
        /// it.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint="ShellExecute", CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        [return: HINST]
        internal static extern int ShellExecute([HWND] uint hWnd, string Operation, string FileName, string Parameters, string Directory, int ShowCmd);
        static ShellAPI()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
            ShellAPI.InitShellApi();
        }

        internal static void InitShellApi()
        {
        }
    }
}
