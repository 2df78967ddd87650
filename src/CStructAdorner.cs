using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace AnalyzeBin
{
	/// <summary>
	/// 構造体テキストのアドーナー。キャレット行の背景と、解析した項目名の下線を描く
	/// Created with the MainWindow it only keeps the window, so the text box's adorner can read its Ana.
	/// </summary>
	public class CStructAdorner : Adorner
	{
		private static MainWindow _Window;
		private static readonly Brush _CaretLineBrush = CreateCaretLineBrush();

		/// <summary>
		/// 最後に描いた解析結果(解析し直したら描き直す)
		/// </summary>
		private CAnalyze _DrawnAna;

		public CStructAdorner(UIElement adornedElement) : base(adornedElement)
		{
			if (adornedElement is MainWindow window)
			{
				_Window = window;
				return;
			}
			IsHitTestVisible = false;
			// AdornerLayer.Update() does not re-render an adorner whose element kept its size, so a
			// new analysis (a new Ana) is noticed here.
			LayoutUpdated += (s, e) =>
			{
				if (_Window?.Ana != _DrawnAna)
				{
					InvalidateVisual();
				}
			};
		}

		private static Brush CreateCaretLineBrush()
		{
			Brush brush = new SolidColorBrush(Color.FromArgb(0x30, 0x00, 0x78, 0xD7));
			brush.Freeze();
			return brush;
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			_DrawnAna = _Window?.Ana;
			if (!(AdornedElement is CStructTextBox textBox))
			{
				return;
			}

			// テキストの表示領域の外には描かない
			Thickness border = textBox.BorderThickness;
			drawingContext.PushClip(new RectangleGeometry(new Rect(border.Left, border.Top, textBox.ViewportWidth, textBox.ViewportHeight)));

			// キャレット行の背景
			Rect caret = textBox.GetRectFromCharacterIndex(textBox.CaretIndex);
			if (!caret.IsEmpty)
			{
				drawingContext.DrawRectangle(_CaretLineBrush, null, new Rect(border.Left, caret.Top, textBox.ViewportWidth, caret.Height));
			}

			// 項目名の下線(表示中の行のみ)
			if (_DrawnAna != null)
			{
				// ColSize counts half-width cells, so one cell is the width of one "W".
				double cellWidth = CommonCls.GetFontInfo(textBox, textBox.FontFamily, textBox.FontSize).WidthIncludingTrailingWhitespace;
				DrawUnderline(drawingContext, textBox, _DrawnAna.ListC, textBox.GetFirstVisibleLineIndex(), textBox.GetLastVisibleLineIndex(), cellWidth);
			}

			drawingContext.Pop();
		}

		private static void DrawUnderline(DrawingContext drawingContext, CStructTextBox textBox, List<CStructData> list, int firstLine, int lastLine, double cellWidth)
		{
			if (list == null)
			{
				return;
			}
			foreach (CStructData data in list)
			{
				if (data.DataType.IsStructOrUnion())
				{
					DrawUnderline(drawingContext, textBox, data.Data, firstLine, lastLine, cellWidth);
					continue;
				}
				if (!data.IsDrawMarker || data.ColSize <= 0 || data.LineCnt < firstLine || data.LineCnt > lastLine || data.LineCnt >= textBox.LineCount)
				{
					continue;
				}
				// 解析後にテキストが変わった時は行の長さを超えない
				int lineStart = textBox.GetCharacterIndexFromLineIndex((int)data.LineCnt);
				if (lineStart < 0 || data.ColCnt > textBox.GetLineLength((int)data.LineCnt))
				{
					continue;
				}
				Rect rect = textBox.GetRectFromCharacterIndex(lineStart + (int)data.ColCnt);
				if (rect.IsEmpty)
				{
					continue;
				}
				double y = rect.Bottom - 1;
				drawingContext.DrawLine(App.CmData.GetPen(data.Color), new Point(rect.Left, y), new Point(rect.Left + data.ColSize * cellWidth, y));
			}
		}
	}
}
