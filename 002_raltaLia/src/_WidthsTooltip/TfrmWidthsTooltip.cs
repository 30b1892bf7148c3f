/*
 * Shows a three-column grid that compares each row's width and height with the smallest positive
 * width and height in its set. FormCreate sizes rows from the form font and fills the header row
 * from localized strings. UpdatePercentage then fills columns 1 and 2 from FWidths and FHeights,
 * so those arrays and FValues must be assigned first. sgInfoDrawCell paints every cell, drawing
 * the header row bold on the button-face color and the data rows plain.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Units;
using Borland.Delphi.Windows;

namespace _WidthsTooltip
{
	using _WidthsTooltip.Units;
	
	[TUnitName("_WidthsTooltip")]
	public partial class TfrmWidthsTooltip : TForm
	{
		public TStringGrid sgInfo;
		public siLngLnk.TsiLangLinked siLangLinked1;
		public raltaLia.TsiFormStorage siFormStorage1;
		internal string[] FValues;
		internal int[] FWidths;
		internal int[] FHeights;
		
		public void FormCreate(Object Sender)
		{
			// Text height plus 4 leaves the 2-pixel top margin used by sgInfoDrawCell's TextOut
			// and the same margin below.
			sgInfo.DefaultRowHeight = (Canvas.TextHeight("H") + 4);
			sgInfo.set_Cells(0, 0, siLangLinked1.GetTextOrDefault("IDS_2"));
			sgInfo.set_Cells(1, 0, siLangLinked1.GetTextOrDefault("IDS_3"));
			sgInfo.set_Cells(2, 0, siLangLinked1.GetTextOrDefault("IDS_4"));
		}
		
		public void sgInfoDrawCell(Object Sender, int ACol, int ARow, TRect Rect, TGridDrawState State)
		{
			if (ARow == 0) {
				sgInfo.Canvas.Brush.Color = ((TColor) (-16777201 /* clBtnFace */));
				sgInfo.Canvas.FillRect(Rect);
				sgInfo.Canvas.Font.Color = sgInfo.Font.Color;
				sgInfo.Canvas.Font.Style = ((TFontStyles) (1 << (int) TFontStyle.fsBold));
				sgInfo.Canvas.TextOut((Rect.Left + 4), (Rect.Top + 2), sgInfo.get_Cells(ACol, ARow));
			} else {
				sgInfo.Canvas.Brush.Color = ((TColor) (-16777211 /* clWindow */));
				sgInfo.Canvas.FillRect(Rect);
				sgInfo.Canvas.Font.Color = sgInfo.Font.Color;
				sgInfo.Canvas.Font.Style = (new TFontStyles());
				sgInfo.Canvas.TextOut((Rect.Left + 4), (Rect.Top + 2), sgInfo.get_Cells(ACol, ARow));
			}
		}
		
		/// <summary>
		/// Grid row R shows array index R-1, so FWidths and FHeights need at least RowCount-1
		/// entries and at least as many as FValues. For example, with widths 100 and 150, the 100
		/// row gets the IDS_7 text and the 150 row shows "150 (x 1.50)".
		/// </summary>
		internal void UpdatePercentage()
		{
			int MinWidth = int.MaxValue;
			int MinHeight = int.MaxValue;
			int Loop1_To = ((FValues != null ? FValues.Length : 0) - 1);
			for (int I = 0; I <= Loop1_To; I++) {
				// Zero and negative sizes are skipped, so the minimum is the smallest positive
				// value.
				if (FWidths[I] > 0 && FWidths[I] < MinWidth) {
					MinWidth = FWidths[I];
				}
				if (FHeights[I] > 0 && FHeights[I] < MinHeight) {
					MinHeight = FHeights[I];
				}
			}
			// The minimum stays int.MaxValue only when no width is positive, so every width cell
			// gets the IDS_0 text and the height column is left as it was.
			if (MinWidth == int.MaxValue) {
				int Loop2_To = (sgInfo.RowCount - 1);
				for (int Row = 1; Row <= Loop2_To; Row++) {
					sgInfo.set_Cells(1, Row, siLangLinked1.GetTextOrDefault("IDS_0"));
				}
			} else {
				int Loop3_To = (sgInfo.RowCount - 1);
				for (int Row = 1; Row <= Loop3_To; Row++) {
					if (FWidths[(Row - 1)] == 0) {
						sgInfo.set_Cells(1, Row, siLangLinked1.GetTextOrDefault("IDS_0"));
					} else if (FWidths[(Row - 1)] == MinWidth) {
						sgInfo.set_Cells(1, Row, SysUtils.Format(siLangLinked1.GetTextOrDefault("IDS_7"), new object[] {
							FWidths[(Row - 1)]
						}));
					} else {
						sgInfo.set_Cells(1, Row, SysUtils.Format("%d (x %.2f)", new object[] {
							FWidths[(Row - 1)], 
							((double) FWidths[(Row - 1)] / MinWidth)
						}));
					}
					// Heights are always shown with a ratio. If no height is positive, MinHeight
					// stays int.MaxValue and the ratio prints as about 0.00.
					sgInfo.set_Cells(2, Row, SysUtils.Format("%d (x %.2f)", new object[] {
						FHeights[(Row - 1)], 
						((double) FHeights[(Row - 1)] / MinHeight)
					}));
				}
			}
		}
		
		public TfrmWidthsTooltip(System.ComponentModel.Component AOwner)
			: base(AOwner)
		{
		}
		
		[TIdentifier("CreateNew")]
		public TfrmWidthsTooltip(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [In, DefaultParameterValue(FormCreateOptions.caCopy)] FormCreateOptions _param2)
			: base(AOwner, Dummy, _param2)
		{
		}
	}
}
