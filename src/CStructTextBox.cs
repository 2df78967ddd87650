/*
 * A text box for the structure text that reports when the user moves the caret to another line,
 * can place the caret at a given line and column, and searches the text forwards and backwards.
 * Line numbers come from counting '\n' characters. _NoRaise suppresses the line event while the
 * code itself changes the text or selection. Every change to the text or selection invalidates the
 * adorners on this box, so the caret-line and underline marks are redrawn.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace AnalyzeBin
{
	/// <summary>
	/// 構造体テキストの入力ボックス
	/// Lines are counted by '\n', as CAnalyze splits the text, so line n here is CStructData.LineCnt n.
	/// </summary>
	public class CStructTextBox : TextBox
	{
		/// <summary>
		/// キャレットが別の行に移った(ユーザー操作のみ。SetMemberでは出さない)
		/// </summary>
		public static RoutedEvent SelectedMemberEvent = EventManager.RegisterRoutedEvent(
			"SelectedMember", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CStructTextBox));

		private bool _IsChange = false;
		/// <summary>
		/// Set around programmatic text and selection changes so that they raise no SelectedMember
		/// event.
		/// </summary>
		private bool _NoRaise = false;
		/// <summary>
		/// The line last seen by OnSelectionChanged; it starts at -1 so the first selection change
		/// always counts as a move.
		/// </summary>
		private long _CaretLine = -1;

		public CStructTextBox()
		{
			// CBinaryEditControlと同じ等幅フォント
			FontFamily = new FontFamily("ＭＳ ゴシック");
			FontSize = AnalyzeBin.Properties.Settings.Default.SETTING_FONT_SIZE;
			AcceptsReturn = true;
			AcceptsTab = true;
			TextWrapping = TextWrapping.NoWrap;
			HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
			VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
			// 検索ボックスにフォーカスがあっても検索結果の選択を表示する
			IsInactiveSelectionHighlightEnabled = true;
		}

		/// <summary>
		/// ClearEdit、ClearTextの後に変更されたか
		/// </summary>
		public bool IsChangeText()
		{
			return _IsChange;
		}

		public void ClearText()
		{
			// Clearing the text also moves the caret, and that move must not be reported as a
			// user's line change.
			_NoRaise = true;
			Text = "";
			_NoRaise = false;
			_IsChange = false;
		}

		public void ClearEdit()
		{
			_IsChange = false;
		}

		/// <summary>
		/// 指定の行、列にキャレットを移して表示する(SelectedMemberEventは出さない)
		/// </summary>
		public void SetMember(long line, long column)
		{
			// Returns without change when the line does not exist.
			int start = GetLineStart(line);
			if (start < 0)
			{
				return;
			}
			int end = Text.IndexOf('\n', start);
			if (end < 0) end = Text.Length;
			// The column is clamped to the end of the line, before the '\r' of a CRLF ending.
			// Example: for the line "ab\r\n" starting at 0, column 5 gives index 2.
			if (end > start && Text[end - 1] == '\r') end--;
			int index = (int)Math.Min(start + Math.Max(column, 0), end);

			_NoRaise = true;
			Select(index, 0);
			_NoRaise = false;
			ShowIndex(index, 0);
		}

		/// <summary>
		/// 次の検索(first: テキストの先頭から、以外: 選択範囲の後ろから)
		/// </summary>
		public bool SearchWords(string words, bool first)
		{
			if (string.IsNullOrEmpty(words))
			{
				return false;
			}
			// Searching from after the selection skips the current hit, and the ordinal comparison
			// matches exact characters.
			int start = first ? 0 : SelectionStart + SelectionLength;
			int index = Text.IndexOf(words, Math.Min(start, Text.Length), StringComparison.Ordinal);
			if (index < 0)
			{
				return false;
			}
			Select(index, words.Length);
			ShowIndex(index, words.Length);
			return true;
		}

		/// <summary>
		/// 選択範囲より前の最後の検索
		/// </summary>
		public bool PrevSearchWord(string words)
		{
			if (string.IsNullOrEmpty(words) || SelectionStart == 0)
			{
				return false;
			}
			// 選択範囲の前で終わる一致のみ
			int index = Text.LastIndexOf(words, SelectionStart - 1, StringComparison.Ordinal);
			if (index < 0)
			{
				return false;
			}
			Select(index, words.Length);
			ShowIndex(index, words.Length);
			return true;
		}

		public void OnScrollChanged(ScrollChangedEventArgs e)
		{
			UpdateAdorner();
		}

		protected override void OnTextChanged(TextChangedEventArgs e)
		{
			base.OnTextChanged(e);
			_IsChange = true;
			UpdateAdorner();
		}

		protected override void OnSelectionChanged(RoutedEventArgs e)
		{
			base.OnSelectionChanged(e);
			long line = GetLineIndex(CaretIndex);
			if (line != _CaretLine)
			{
				// _CaretLine is updated even when the event is suppressed, so a later user move
				// within that same line is not reported.
				_CaretLine = line;
				if (!_NoRaise)
				{
					// The event carries the line with column 0.
					RaiseEvent(new SelectedMemberEventArgs(SelectedMemberEvent, line, 0, true));
				}
			}
			UpdateAdorner();
		}

		/// <summary>
		/// 文字位置の行番号('\n'の数)
		/// </summary>
		private long GetLineIndex(int index)
		{
			string text = Text;
			long line = 0;
			// Counts the '\n' characters before index; a lone '\r' does not start a new line.
			for (int i = 0; i < index && i < text.Length; i++)
			{
				if (text[i] == '\n') line++;
			}
			return line;
		}

		/// <summary>
		/// 行の先頭の文字位置(行が無い時は-1)
		/// </summary>
		private int GetLineStart(long line)
		{
			string text = Text;
			int index = 0;
			for (long i = 0; i < line; i++)
			{
				index = text.IndexOf('\n', index);
				if (index < 0)
				{
					return -1;
				}
				index++;
			}
			return line < 0 ? -1 : index;
		}

		/// <summary>
		/// 文字位置が見えるようにスクロールする
		/// </summary>
		private void ShowIndex(int index, int length)
		{
			int line = (int)GetLineIndex(index);
			if (line < LineCount)
			{
				ScrollToLine(line);
			}
			// ScrollToLine may also scroll to the line's left end, so the horizontal offset is always set:
			// 0 when the hit fits from the left edge, else the hit near the middle.
			Rect left = GetRectFromCharacterIndex(index);
			Rect right = GetRectFromCharacterIndex(index + length);
			if (!left.IsEmpty && !right.IsEmpty)
			{
				double x = HorizontalOffset + left.Left;
				// Example: a hit whose right edge fits in the viewport from offset 0 resets the
				// offset to 0; otherwise the hit's left edge is placed at the middle of the
				// viewport.
				double offset = (HorizontalOffset + right.Right <= ViewportWidth) ? 0 : x - ViewportWidth / 2;
				ScrollToHorizontalOffset(Math.Max(0, offset));
			}
		}

		/// <summary>
		/// アドーナーを再描画する
		/// </summary>
		private void UpdateAdorner()
		{
			// Without an adorner layer there is nothing to redraw.
			Adorner[] adorners = AdornerLayer.GetAdornerLayer(this)?.GetAdorners(this);
			if (adorners == null)
			{
				return;
			}
			foreach (Adorner adorner in adorners)
			{
				adorner.InvalidateVisual();
			}
		}
	}
}
