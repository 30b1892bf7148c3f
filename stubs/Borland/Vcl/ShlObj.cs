// Stand-in for VCL.NET's ShlObj and ActiveX types (Borland.Vcl) that the project's shell imports name
// (002_raltaLia/src/Borland/Vcl/Units/ShlObj.cs): the folder browser's record and callback,
// and the shell's COM interfaces. The record and callback reach the Windows stand-in (stubs/win32); the COM
// interfaces cannot be marshalled by .NET on Linux, so the calls that pass them fail there
// (MarshalDirectiveException).
using System;
using System.Runtime.InteropServices;

namespace Borland.Vcl
{
  /// <summary>The folder browser's callback: the dialog, the message (BFFM_*), its parameter and lParam of the
  /// browse info.</summary>
  public delegate int BFFCALLBACK([HWND] uint Wnd, uint uMsg, IntPtr lParam, IntPtr lpData);

  /// <summary>BROWSEINFO.</summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
  public struct _browseinfo
  {
    public uint hwndOwner;
    public IntPtr pidlRoot;
    public IntPtr pszDisplayName;
    public string lpszTitle;
    public uint ulFlags;
    public BFFCALLBACK lpfn;
    public IntPtr lParam;
    public int iImage;
  }

  /// <summary>The shell's memory allocator (COM); its methods in vtable order up to Free.</summary>
  [ComImport, Guid("00000002-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IMalloc
  {
    IntPtr Alloc(UIntPtr cb);
    IntPtr Realloc(IntPtr pv, UIntPtr cb);
    void Free(IntPtr pv);
  }

  /// <summary>A shell folder (COM); ParseDisplayName is its first method.</summary>
  [ComImport, Guid("000214E6-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IShellFolder
  {
    [PreserveSig]
    int ParseDisplayName([HWND] uint hwnd, IntPtr pbc, [MarshalAs(UnmanagedType.LPWStr)] string pszDisplayName,
      out uint pchEaten, out IntPtr ppidl, ref uint pdwAttributes);
  }
}
