/*
 * Keeps the structure text box and the information grid scrolled to the same first row. The text's
 * pixel offset becomes a line through the average line height, and the grid's offset becomes a row
 * through its row height. Each side's ScrollChanged handler moves the other side, and a flag set
 * when one side moves the other swallows the echoed event, so the two do not chase each other. The
 * ScrollViewers are found in the controls' templates on first use, and nothing is synchronised
 * until both exist.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AnalyzeBin
{
	/// <summary>
	/// 構造体テキストと情報グリッドの縦スクロールを同期する
	/// Grid row n stands for text line n, so both are kept at the same first line.
	/// </summary>
	public class CScrollSynchronize
	{
		private readonly CStructTextBox _TextBox;
		private readonly CInformationGrid _Grid;
		private ScrollViewer _TextScroll;
		private ScrollViewer _GridScroll;
		/// <summary>
		/// こちらから動かしたスクロール(その通知は相手に返さない)
		/// </summary>
		private bool _MovingText = false;
		/// <summary>
		/// Each flag is set only when ScrollTo really moved, because a scroll that moves nothing
		/// raises no event to clear it.
		/// </summary>
		private bool _MovingGrid = false;

		public CScrollSynchronize(CStructTextBox textBox, CInformationGrid grid)
		{
			_TextBox = textBox;
			_Grid = grid;
			// ScrollChanged bubbles from each control's own ScrollViewer (and from editing cells in the grid).
			_TextBox.AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(TextScrollChanged));
			_Grid.AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(GridScrollChanged));
		}

		private void TextScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			// Events from other ScrollViewers inside the control, and changes that are only
			// horizontal, are ignored.
			if (!FindScrollViewers() || e.OriginalSource != _TextScroll || e.VerticalChange == 0)
			{
				return;
			}
			if (_MovingText)
			{
				_MovingText = false;
				return;
			}
			SyncGrid();
		}

		private void GridScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			if (!FindScrollViewers() || e.OriginalSource != _GridScroll)
			{
				return;
			}
			// 行が入れ替わった時(解析し直した時など)はテキストに合わせる
			if (e.ExtentHeightChange != 0)
			{
				SyncGrid();
				return;
			}
			if (e.VerticalChange == 0)
			{
				return;
			}
			if (_MovingGrid)
			{
				_MovingGrid = false;
				return;
			}
			// Example: with item scrolling, grid offset 20 is row 20, and with 20-pixel text lines
			// the text moves to offset 400.
			double row = Math.Round(_GridScroll.VerticalOffset / GetGridRowHeight());
			_MovingText = ScrollTo(_TextScroll, row * GetTextLineHeight());
		}

		/// <summary>
		/// グリッドをテキストの先頭行に合わせる
		/// </summary>
		private void SyncGrid()
		{
			double line = Math.Round(_TextScroll.VerticalOffset / GetTextLineHeight());
			_MovingGrid = ScrollTo(_GridScroll, line * GetGridRowHeight());
		}

		/// <summary>
		/// 両方のScrollViewerを探す(テンプレートが無ければfalse)
		/// </summary>
		private bool FindScrollViewers()
		{
			_TextScroll ??= FindScrollViewer(_TextBox);
			_GridScroll ??= FindScrollViewer(_Grid);
			return _TextScroll != null && _GridScroll != null;
		}

		/// <summary>
		/// スクロールする。位置が変わらない時(端で止まる時も)は何もせずfalse
		/// </summary>
		private static bool ScrollTo(ScrollViewer scroll, double offset)
		{
			// The target is clamped to the scrollable range, and a move under half a pixel counts
			// as none.
			offset = Math.Max(0, Math.Min(offset, scroll.ScrollableHeight));
			if (Math.Abs(offset - scroll.VerticalOffset) < 0.5)
			{
				return false;
			}
			scroll.ScrollToVerticalOffset(offset);
			return true;
		}

		/// <summary>
		/// テキスト1行の高さ(ピクセル。行の高さはすべて同じ)
		/// </summary>
		private double GetTextLineHeight()
		{
			if (_TextScroll == null || _TextBox.LineCount <= 0 || _TextScroll.ExtentHeight <= 0)
			{
				return 1;
			}
			// Example: an extent of 2000 pixels over 100 lines gives 20 pixels per line.
			return _TextScroll.ExtentHeight / _TextBox.LineCount;
		}

		/// <summary>
		/// グリッド1行分のオフセット(行単位のスクロールなら1)
		/// </summary>
		private double GetGridRowHeight()
		{
			// When the grid scrolls by item, its offset is already a row number, so the factor is
			// 1; otherwise pixels are averaged over the rows. An empty grid also gets 1.
			if (_GridScroll == null || _GridScroll.CanContentScroll || _Grid.Items.Count == 0 || _GridScroll.ExtentHeight <= 0)
			{
				return 1;
			}
			return _GridScroll.ExtentHeight / _Grid.Items.Count;
		}

		/// <summary>
		/// テンプレート内の最初のScrollViewer
		/// </summary>
		private static ScrollViewer FindScrollViewer(DependencyObject parent)
		{
			// A depth-first search that returns the first ScrollViewer it meets in child order.
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(parent, i);
				if (child is ScrollViewer scroll)
				{
					return scroll;
				}
				ScrollViewer found = FindScrollViewer(child);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}
}
