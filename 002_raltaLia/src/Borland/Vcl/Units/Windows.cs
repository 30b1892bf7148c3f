/*
 * Declares kernel32, user32 and gdi32 entry points for metrics, timing, atoms, text conversion and
 * measuring, clipboard, dialog and window control, together with the flag constants they use.
 * Handles are passed as uint values tagged with HWND, HDC or HICON. Two externs share the
 * TranslateCharsetInfo entry point, and the managed TranslateCharsetInfo wrapper picks between
 * them by flag. The type initializer readies the base and Types units first.
 */
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Borland.Vcl;
using Borland.Delphi;

namespace Borland.Vcl.Units
{
    internal sealed class Windows
    {
        /// <summary>
        /// DT_LEFT is 0, so OR-ing it in changes nothing. For example, DT_WORDBREAK | DT_CALCRECT
        /// gives 0x410, which makes DrawText measure the wrapped text into the rectangle without
        /// drawing it.
        /// </summary>
        internal const int DT_LEFT = 0, DT_WORDBREAK = 0x10, DT_SINGLELINE = 0x20, DT_EXPANDTABS = 0x40, DT_CALCRECT = 0x400;
        /// <summary>
        /// These three constants share the value 1 but belong to unrelated calls. The compiler
        /// cannot catch one used in place of another, so pass each one only to its own call.
        /// </summary>
        internal const int SW_SHOWNORMAL = 1, DEFAULT_CHARSET = 1, ODS_SELECTED = 1;

        /// <summary>
        /// The stand-in (stubs/win32) has a fixed 1024 x 768 screen and 32 x 32 icons.
        /// </summary>
        [DllImport("user32.dll", EntryPoint="GetSystemMetrics", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern int GetSystemMetrics(int nIndex);

        /// <summary>
        /// The uint millisecond count wraps back to 0 after about 49.7 days. Compute elapsed time
        /// as an unsigned difference so the wrap cancels out.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint="GetTickCount", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern uint GetTickCount();
        
        /// <summary>
        /// Each add of an existing string raises that atom's reference count, and each
        /// GlobalDeleteAtom lowers it. Pair adds and deletes one to one.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint="GlobalAddAtom", CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern ushort GlobalAddAtom(string lpString);
        
        [DllImport("kernel32.dll", EntryPoint="GlobalDeleteAtom", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern ushort GlobalDeleteAtom(ushort nAtom);
        
        /// <summary>
        /// Returns 0 when the string has no atom, and it does not change the reference count.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint="GlobalFindAtom", CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern ushort GlobalFindAtom(string lpString);
        
        /// <summary>
        /// Multiplies with a 64-bit intermediate and rounds the quotient. For example, MulDiv(8,
        /// 96, 72) gives 10.67, which rounds to 11. The result is -1 on overflow or when
        /// nDenominator is 0.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint="MulDiv", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern int MulDiv(int nNumber, int nNumerator, int nDenominator);
        
        /// <summary>
        /// The output buffer is forced to wide characters. cchWideChar is its capacity in
        /// characters, and passing 0 returns the size needed instead of converting.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint="MultiByteToWideChar", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern int MultiByteToWideChar(uint CodePage, uint dwFlags, string lpMultiByteStr, int cchMultiByte, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder lpWideCharStr, int cchWideChar);
        
        /// <summary>
        /// The input is forced to wide characters, while CharSet.Ansi makes the output buffer and
        /// lpDefaultChar ANSI. lpUsedDefaultChar becomes true when some character had no mapping
        /// and the default was substituted.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint="WideCharToMultiByte", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern int WideCharToMultiByte(uint CodePage, uint dwFlags, [MarshalAs(UnmanagedType.LPWStr)] string lpWideCharStr, int cchWideChar, StringBuilder lpMultiByteStr, int cchMultiByte, string lpDefaultChar, ref LongBool lpUsedDefaultChar);
        
        /// <summary>
        /// Count is in characters. Size receives the width and height of that text in the font
        /// currently selected into DC.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint="GetTextExtentPoint", CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern LongBool GetTextExtentPoint([HDC] uint DC, string Str, int Count, out TSize Size);
        
        /// <summary>
        /// Takes lpSrc by reference, so the native side receives its address. TranslateCharsetInfo
        /// uses this overload only when dwFlags is 3.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint="TranslateCharsetInfo", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern LongBool _TranslateCharsetInfoFontSig(ref uint lpSrc, ref tagCHARSETINFO lpCs, uint dwFlags);
        
        /// <summary>
        /// Takes lpSrc by value, so the number itself goes where the native call expects a
        /// pointer-sized argument.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint="TranslateCharsetInfo", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern LongBool _TranslateCharsetInfo(uint lpSrc, ref tagCHARSETINFO lpCs, uint dwFlags);
        
        /// <summary>
        /// Pair each successful OpenClipboard with this call, otherwise other windows cannot open
        /// the clipboard.
        /// </summary>
        [DllImport("user32.dll", EntryPoint="CloseClipboard", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern LongBool CloseClipboard();
        
        /// <summary>
        /// lpRect is passed by reference because, with DT_CALCRECT, DrawText writes the measured
        /// bounds back into it. Passing -1 as nCount makes the native call treat lpString as
        /// null-terminated.
        /// </summary>
        [DllImport("user32.dll", EntryPoint="DrawText", CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern int DrawText([HDC] uint hDC, string lpString, int nCount, ref TRect lpRect, uint uFormat);
        
        /// <summary>
        /// Start with format 0 and feed each result back in. A result of 0 ends the enumeration,
        /// and the clipboard must be open throughout.
        /// </summary>
        [DllImport("user32.dll", EntryPoint="EnumClipboardFormats", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern uint EnumClipboardFormats(uint format);
        
        [DllImport("user32.dll", EntryPoint="GetActiveWindow", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        [return: HWND]
        internal static extern uint GetActiveWindow();
        
        [DllImport("user32.dll", EntryPoint="GetCursorPos", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern LongBool GetCursorPos(out TPoint lpPoint);
        
        /// <summary>
        /// The device context must later be released with ReleaseDC using the same window handle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint="GetDC", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        [return: HDC]
        internal static extern uint GetDC([HWND] uint hWnd);
        
        [DllImport("user32.dll", EntryPoint="GetDesktopWindow", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        [return: HWND]
        internal static extern uint GetDesktopWindow();
        
        [DllImport("user32.dll", EntryPoint="GetDlgItem", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        [return: HWND]
        internal static extern uint GetDlgItem([HWND] uint hDlg, int nIDDlgItem);
        
        [DllImport("user32.dll", EntryPoint="GetParent", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        [return: HWND]
        internal static extern uint GetParent([HWND] uint hWnd);
        
        [DllImport("user32.dll", EntryPoint="InflateRect", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern LongBool InflateRect(ref TRect lprc, int dx, int dy);
        
        [DllImport("user32.dll", EntryPoint="IsCharUpper", CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern LongBool IsCharUpper(char ch);
        
        [DllImport("user32.dll", EntryPoint="LoadIcon", CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        [return: HICON]
        internal static extern uint LoadIcon([HINST] int hInstance, int lpIconId);
        
        /// <summary>
        /// Passing 0 unlocks the window that is currently locked. Only one window can be locked at
        /// a time.
        /// </summary>
        [DllImport("user32.dll", EntryPoint="LockWindowUpdate", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern LongBool LockWindowUpdate([HWND] uint hWndLock);
        
        [DllImport("user32.dll", EntryPoint="MessageBox", CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern int MessageBox([HWND] uint hWnd, string lpText, string lpCaption, uint uType);
        
        /// <summary>
        /// Returns false when another window has the clipboard open.
        /// </summary>
        [DllImport("user32.dll", EntryPoint="OpenClipboard", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern LongBool OpenClipboard([HWND] uint hWndNewOwner);
        
        [DllImport("user32.dll", EntryPoint="ReleaseDC", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern int ReleaseDC([HWND] uint hWnd, [HDC] uint hDC);
        
        [DllImport("user32.dll", EntryPoint="SendDlgItemMessage", CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern int SendDlgItemMessage([HWND] uint hDlg, int nIDDlgItem, uint Msg, int wParam, int lParam);
        
        [DllImport("user32.dll", EntryPoint="SetActiveWindow", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        [return: HWND]
        internal static extern uint SetActiveWindow([HWND] uint hWnd);
        
        [DllImport("user32.dll", EntryPoint="SetDlgItemText", CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern LongBool SetDlgItemText([HWND] uint hDlg, int nIDDlgItem, string lpString);
        
        /// <summary>
        /// The rectangle is an out parameter, so any previous value is ignored and all four edges
        /// come from the arguments.
        /// </summary>
        [DllImport("user32.dll", EntryPoint="SetRect", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern LongBool SetRect(out TRect lprc, int xLeft, int yTop, int xRight, int yBottom);
        
        /// <summary>
        /// Returns the previous value at nIndex. A return of 0 is ambiguous, and SetLastError=true
        /// lets Marshal.GetLastWin32Error separate success from failure.
        /// </summary>
        [DllImport("user32.dll", EntryPoint="SetWindowLong", CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern int SetWindowLong([HWND] uint hWnd, int nIndex, int dwNewLong);
        
        [DllImport("user32.dll", EntryPoint="ShowWindow", CharSet=CharSet.Ansi, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern LongBool ShowWindow([HWND] uint hWnd, int nCmdShow);
        
        [DllImport("user32.dll", EntryPoint="WinHelp", CharSet=CharSet.Auto, SetLastError=true), SuppressUnmanagedCodeSecurity]
        internal static extern LongBool WinHelp([HWND] uint hWndMain, string lpszHelp, uint uCommand, uint dwData);
        
        /// <summary>
        /// The base and Types units must be initialized first because the struct types used here
        /// come from them.
        /// </summary>
        static Windows()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
            Windows.InitWindows();
        }

        /// <summary>
        /// When dwFlags is 3, lpSrc goes by reference and the native call reads it through a
        /// pointer. For any other flag, for example 1, the value of lpSrc is passed directly.
        /// </summary>
        internal static LongBool TranslateCharsetInfo(ref uint lpSrc, out tagCHARSETINFO lpCs, uint dwFlags)
        {
            LongBool Result;
            // lpCs is an out parameter but the externs take it by ref, so it must be definitely
            // assigned before either call.
            lpCs = default(tagCHARSETINFO);
            if (dwFlags == 3)
            {
                Result = _TranslateCharsetInfoFontSig(ref lpSrc, ref lpCs, dwFlags);
            }
            else
            {
                Result = _TranslateCharsetInfo(lpSrc, ref lpCs, dwFlags);
            }
            return Result;
        }

        internal static void InitWindows()
        {
        }

        /// <summary>
        /// Each field pairs an alternate type name with the struct it stands for. For example,
        /// tagPoint, _POINTL and TPointL are all TPoint.
        /// </summary>
        private class WinTypeMirrors
        {
            private LongBool BOOL;
            private TPoint TPoint;
            private TRect TRect;
            private TSize TSize;
            private TPoint tagPoint;
            private TPoint _POINTL;
            private TPoint TPointL;
            private TSize tagSIZE;
            private TSize SIZE;
            private tagCHARSETINFO TCharsetInfo;
            private tagCHARSETINFO CHARSETINFO;
            private tagMINMAXINFO TMinMaxInfo;
            private tagMINMAXINFO MINMAXINFO;
        }
    }
}
