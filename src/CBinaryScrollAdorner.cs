/*
 * Draws a mark on the binary view's vertical scroll bar for each search hit, placing it at the
 * hit's share of all lines along the track. The edit control is looked up through the scroll bar's
 * MainWindow on every use. A small key built from the results is compared with the key from the
 * last render, and LayoutUpdated redraws only when the two differ.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;

namespace AnalyzeBin
{
	/// <summary>
	/// バイナリのスクロールバーに検索結果の行を描くアドーナー
	/// </summary>
	public class CBinaryScrollAdorner : Adorner
	{
		private static readonly Brush _SearchBrush = CreateSearchBrush();
		private readonly ScrollBar _ScrollBar;

		/// <summary>
		/// 最後に描いた検索結果(件数、最終行、最初と最後の行)
		/// </summary>
		private (object, int, long, long, long) _DrawnKey;

		public CBinaryScrollAdorner(ScrollBar scrollBar) : base(scrollBar)
		{
			_ScrollBar = scrollBar;
			// The marks must not take clicks or drags away from the scroll bar underneath.
			IsHitTestVisible = false;
			// AdornerLayer.Update() does not re-render an adorner whose element kept its size, so a
			// changed search result is noticed here.
			LayoutUpdated += (s, e) =>
			{
				if (!GetKey().Equals(_DrawnKey))
				{
					InvalidateVisual();
				}
			};
		}

		private static Brush CreateSearchBrush()
		{
			Brush brush = new SolidColorBrush(ConstCls.CON_SEARCH_BRUSH);
			brush.Freeze();
			return brush;
		}

		private CBinaryEditControl GetEditControl()
		{
			return (Window.GetWindow(_ScrollBar) as MainWindow)?.BinEditControl;
		}

		private (object, int, long, long, long) GetKey()
		{
			CBinaryEditControl edit = GetEditControl();
			List<CSearchResult> results = edit?.BinData?.Search.Results;
			if (edit == null || results == null || results.Count == 0)
			{
				return (null, 0, 0, 0, 0);
			}
			// The list reference catches a replaced list, and the count, line total and first and
			// last lines catch in-place changes that alter any of them.
			return (results, results.Count, edit.CaretLineMAX, results[0].StartLine, results[results.Count - 1].EndLine);
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			_DrawnKey = GetKey();
			CBinaryEditControl edit = GetEditControl();
			Track track = _ScrollBar.Track;
			if (edit == null || track == null || _DrawnKey.Item2 == 0)
			{
				return;
			}

			// トラックの高さを全行数で割り振る
			double top = track.TranslatePoint(new Point(0, 0), _ScrollBar).Y;
			double height = track.ActualHeight;
			double lines = edit.CaretLineMAX + 1;
			double width = _ScrollBar.ActualWidth;
			double lastY = double.MinValue;
			foreach (CSearchResult result in edit.BinData.Search.Results)
			{
				double y1 = top + height * result.StartLine / lines;
				double y2 = top + height * (result.EndLine + 1) / lines;
				// 同じ位置の印は一度だけ描く
				if (y1 < lastY + 1)
				{
					continue;
				}
				lastY = y1;
				drawingContext.DrawRectangle(_SearchBrush, null, new Rect(0, y1, width, Math.Max(y2 - y1, 2)));
			}
		}
	}
}
