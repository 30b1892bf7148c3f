/*
 * Declares shell32 calls for browsing for a folder, getting the desktop folder and the shell
 * allocator, and turning item ID lists into paths. A type initializer brings up nine other unit
 * types first. The COM-style calls return an HRESULT that ActiveX.Succeeded can test and hand
 * their interface or list back through a ref parameter.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Borland.Vcl;
using Borland.Delphi;

namespace Borland.Vcl.Units
{
    internal sealed class ShlObj
    {
        /// <summary>
        /// Returns a pointer to an item ID list, or IntPtr.Zero when the user cancels. The caller
        /// owns the list and frees it through the allocator obtained from SHGetMalloc.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint="SHBrowseForFolder", CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern IntPtr SHBrowseForFolder(ref _browseinfo lpbi);
        
        [DllImport("shell32.dll", EntryPoint="SHGetDesktopFolder", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        [return: HRESULT]
        internal static extern int SHGetDesktopFolder(ref IShellFolder ppshf);
        
        [DllImport("shell32.dll", EntryPoint="SHGetMalloc", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        [return: HRESULT]
        internal static extern int SHGetMalloc(ref IMalloc ppMalloc);
        
        /// <summary>
        /// pszPath is a raw pointer, so the caller must supply its own buffer large enough for a
        /// full path. The result is false when the list has no file-system path.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint="SHGetPathFromIDList", CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern LongBool SHGetPathFromIDList(IntPtr pidl, IntPtr pszPath);
        
        /// <summary>
        /// On success ppidl receives a new item ID list that the caller must free through the shell
        /// allocator.
        /// </summary>
        [DllImport("shell32.dll", EntryPoint="SHGetSpecialFolderLocation", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        [return: HRESULT]
        internal static extern int SHGetSpecialFolderLocation([HWND] uint hwndOwner, int nFolder, ref IntPtr ppidl);
        
        /// <summary>
        /// Each listed type finishes initializing before the next call starts, so ActiveX and
        /// Windows are ready before CommCtrl, ShellAPI and UrlMon run their own chains.
        /// </summary>
        static ShlObj()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ActiveX).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(CommCtrl).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(ShellAPI).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Messages).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(WinInet).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(UrlMon).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
            ShlObj.InitShlObj();
        }

        internal static void InitShlObj()
        {
        }
        
        /// <summary>
        /// Each field pairs an alternate name, TBrowseInfo or BROWSEINFO, with the _browseinfo
        /// struct that SHBrowseForFolder takes.
        /// </summary>
        private class BrowseInfoMirror
        {
            private _browseinfo TBrowseInfo;
            private _browseinfo BROWSEINFO;
        }
    }
}
