/*
 * Shows one shared, lazily created tooltip form that lists each language in a grid and keeps, per
 * language, the text value and its measured pixel width and height. ShowWidthTooltip sizes the
 * form's three parallel arrays to the language count, measures every value with DrawText, fills
 * the grid, places the form beside the given cell and calls UpdatePercentage before showing it.
 * UpdateLanguageWidthTooltip remeasures one entry only while the form exists, and HideWidthTooltip
 * frees the form so the next show builds a fresh one.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using raltaLia.Units;
using siLngLnk.Units;
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace _WidthsTooltip.Units
{
	public sealed class _WidthsTooltip
	{
		/// <summary>
		/// Shared form instance; null before the first show and after each hide.
		/// </summary>
		public static TfrmWidthsTooltip frmWidthsTooltip;
		static _WidthsTooltip()
		{
			Type[] units = new Type[]
			{
				typeof(Borland.Delphi.Units.System),
				typeof(Borland.Vcl.Units.Windows),
				typeof(Borland.Vcl.Units.Messages),
				typeof(Borland.Vcl.Units.SysUtils),
				typeof(Borland.Vcl.Units.Classes),
				typeof(Borland.Vcl.Units.Graphics),
				typeof(Borland.Vcl.Units.Controls),
				typeof(Borland.Vcl.Units.Forms),
				typeof(Borland.Vcl.Units.Dialogs),
				typeof(Borland.Vcl.Units.Grids),
				typeof(Borland.Vcl.Units.StdCtrls),
				typeof(raltaLia.Units.raltaLia),
				typeof(siLngLnk.Units.siLngLnk),
				typeof(Borland.Vcl.Units.Types)
			};
			foreach (Type unit in units)
			{
				RuntimeHelpers.RunClassConstructor(unit.TypeHandle);
			}
			InitializeWidthsTooltip();
		}
		/// <summary>
		/// Returns a new array of the clamped length and copies the leading elements into it: a
		/// 3-element source resized to 5 keeps its 3 values and gets 2 default slots after them; a
		/// negative length or a null source gives default slots only.
		/// </summary>
		private static T[] ResizeArray<T>(T[] source, int length)
		{
			T[] result = new T[length < 0 ? 0 : length];
			if (length > 0 && source != null)
			{
				Array.Copy(source, result, Math.Min(source.Length, length));
			}
			return result;
		}
		public static void ShowWidthTooltip([In] string[] ALanguages, [In] string[] Values, [In] TRect CellRect, [In] int ActiveLanguage)
		{
			int i = 0;
			TRect rc = default(TRect);
			string lang = null;
			if (frmWidthsTooltip == null)
			{
				frmWidthsTooltip = new TfrmWidthsTooltip(Borland.Vcl.Units.Forms.Application);
			}
			frmWidthsTooltip.siLangLinked1.ActiveLanguage = ActiveLanguage;
			// Row 0 is left for the header, so 3 languages give RowCount 4 and the loop below
			// fills grid rows 1 to 3 from indexes 0 to 2.
			frmWidthsTooltip.sgInfo.RowCount = (ALanguages != null ? ALanguages.Length : 0) + 1;
			frmWidthsTooltip.FValues = ResizeArray(frmWidthsTooltip.FValues, (ALanguages != null ? ALanguages.Length : 0));
			frmWidthsTooltip.FWidths = ResizeArray(frmWidthsTooltip.FWidths, (ALanguages != null ? ALanguages.Length : 0));
			frmWidthsTooltip.FHeights = ResizeArray(frmWidthsTooltip.FHeights, (ALanguages != null ? ALanguages.Length : 0));
			for (i = 0; i <= (frmWidthsTooltip.sgInfo.RowCount - 2); i++)
			{
				frmWidthsTooltip.FValues[i] = Values[i];
				lang = Values[i];
				// Flag 1024 is DT_CALCRECT: DrawText only measures the text into rc and does not
				// paint it.
				Borland.Vcl.Units.Windows.DrawText(frmWidthsTooltip.Canvas.Handle, lang, -1, ref rc, 1024);
				frmWidthsTooltip.FWidths[i] = rc.Right - rc.Left;
				frmWidthsTooltip.FHeights[i] = rc.Bottom - rc.Top;
				frmWidthsTooltip.sgInfo.set_Cells(0, i + 1, ALanguages[i]);
			}
			frmWidthsTooltip.ClientHeight = frmWidthsTooltip.sgInfo.RowCount * frmWidthsTooltip.sgInfo.DefaultRowHeight + 24;
			// The form opens to the right of the cell unless it would cross the screen edge; e.g.
			// Right 900 plus Width 200 is not below a 1024-pixel screen, so Left becomes
			// CellRect.Left - 200.
			if ((CellRect.Right + frmWidthsTooltip.Width) < Borland.Vcl.Units.Forms.Screen.Width)
			{
				frmWidthsTooltip.Left = CellRect.Right;
			}
			else
			{
				frmWidthsTooltip.Left = CellRect.Left - frmWidthsTooltip.Width;
			}
			if ((CellRect.Bottom + frmWidthsTooltip.Height) < Borland.Vcl.Units.Forms.Screen.Height)
			{
				frmWidthsTooltip.Top = CellRect.Bottom;
			}
			else
			{
				frmWidthsTooltip.Top = CellRect.Top - frmWidthsTooltip.Height;
			}
			frmWidthsTooltip.UpdatePercentage();
			Borland.Vcl.Units.Windows.ShowWindow(frmWidthsTooltip.Handle, 4);
			frmWidthsTooltip.siFormStorage1.ReadSettings();
			frmWidthsTooltip.Visible = true;
		}
		public static void HideWidthTooltip()
		{
			if (frmWidthsTooltip != null)
			{
				frmWidthsTooltip.Free();
				frmWidthsTooltip = null;
			}
		}
		public static void UpdateLanguageWidthTooltip([In] int Index, [In] string Value)
		{
			TRect rc = default(TRect);
			if (frmWidthsTooltip != null)
			{
				string temp = Value;
				Borland.Vcl.Units.Windows.DrawText(frmWidthsTooltip.Canvas.Handle, temp, -1, ref rc, 1024);
				frmWidthsTooltip.FWidths[Index] = rc.Right - rc.Left;
				frmWidthsTooltip.FHeights[Index] = rc.Bottom - rc.Top;
				frmWidthsTooltip.FValues[Index] = Value;
				frmWidthsTooltip.UpdatePercentage();
			}
		}
		public static void InitializeWidthsTooltip()
		{
		}
	}
}
