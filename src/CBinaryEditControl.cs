/*
 * Implements a WPF control that shows binary data as rows of hex bytes beside a decoded text
 * column, with a caret, a selection, search highlights and structure underlines, and lets the user
 * edit those bytes. Loading, saving, storage, searching, undo and redo all go through the CBinData
 * held in BinData. The control keeps caret, selection and scroll state as line indexes and
 * text-column indexes, and converts them to byte offsets when it calls BinData. Key, text, mouse
 * and clipboard handlers change that state, apply edits through BinData, copy back the line and
 * column maxima it returns, invalidate the visual and raise bubbling routed events so the host can
 * sync its scrollbar and data views. OnRender redraws everything from this shared state, and a
 * dispatcher timer drives the caret blink.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Globalization;
using System.Media;

namespace AnalyzeBin {
	/// <summary>
	/// Draws itself entirely in OnRender rather than through child elements, so any change to
	/// caret, selection, scroll or data must be followed by InvalidateVisual to become visible.
	/// </summary>
	public class CBinaryEditControl : Control {
		/// <summary>
		/// Field width of the right-aligned hex address that OnRender prints at the start of each
		/// row.
		/// </summary>
		public const int DEF_BEFORE_BYTES = 10;
		/// <summary>
		/// Text column where the caret sits on the last byte of a full line; clicks and the End key
		/// are clamped to it, and Left and Backspace wrap to it from the next line.
		/// </summary>
		public const int DEF_BINARY_LAST_COLUMN_INDEX = 45;
		/// <summary>
		/// Width in text columns of one line of the hex pane; selections are encoded as line * this
		/// value + column, so every selection position lives in this linear space.
		/// </summary>
		public const int DEF_BINARY_LENGTH_OF_LINE = 47;
		/// <summary>
		/// Horizontal offset of the hex pane, in character widths, leaving room for the address
		/// field; CalcSize multiplies it by FontSizeWidth.
		/// </summary>
		public const int DEF_DATA_OFFSET_BYTES = 11;
		/// <summary>
		/// Bit flags combined in DrawSelectionOfData and DrawSelectionOfAscii to say which of the
		/// three highlight rectangles to draw: the partial first line, the block of full lines, and
		/// the partial last line.
		/// </summary>
		public const int DEF_SELECT_START_LINE = 1;
		public const int DEF_SELECT_RECT = 2;
		public const int DEF_SELECT_END_LINE = 4;

		/// <summary>
		/// True after the first hex digit of a byte has been typed and before the second;
		/// ChangeData uses it to shift the stored digit into the high nibble, and the caret stays
		/// put while it is set.
		/// </summary>
		private Boolean _InputFlag = false;
		public CBinData BinData;
		/// <summary>
		/// Parsed structure layout to underline over the data; OnRender only draws it when this is
		/// non-null.
		/// </summary>
		public List<CStructData>? AnalyzeList;
		/// <summary>
		/// Chooses how OnRender decodes the text column, which encoding the clipboard text uses,
		/// and whether typed characters are accepted in the text pane (they are rejected while it
		/// holds the enum's zero value).
		/// </summary>
		public EN_CHARACTER_CODE CaracterCode;
		/// <summary>
		/// Records, per union (matched by the union's LineCnt), which member DrawStructure should
		/// underline; a union with no entry shows only its first member.
		/// </summary>
		public List<CSelectUnion> SelectUnionList;


		/// <summary>
		/// Index of the data line drawn in the first row below the header; the control changes it
		/// to keep the caret visible and reports changes through SetScrollBarPositionEvent.
		/// </summary>
		public Int64 VisibleFirstLineIndex { get; set; }
		/// <summary>
		/// Derived from the first line and the row count, so it can run past CaretLineMAX when the
		/// data is shorter than the view; OnRender stops drawing at CaretLineMAX.
		/// </summary>
		public Int64 VisibleLastLineIndex { get { return VisibleFirstLineIndex + VisibleLinesCount - 1; } }
		/// <summary>
		/// Counts a partly visible bottom row as well, as computed in CalcSize.
		/// </summary>
		public Int64 VisibleLinesCount { get; set; }
		/// <summary>
		/// Text column just past the last byte on the final line; dividing it by the columns per
		/// byte gives that line's byte count, as OnRender and GetMaxBytes do.
		/// </summary>
		public Int32 BinaryCaretLastLineColumnMAX { get; set; }
		/// <summary>
		/// Index of the last data line, which is also the furthest line the caret may reach.
		/// </summary>
		public Int64 CaretLineMAX { get; set; }
		public Int64 CaretLineIndex { get; set; }
		/// <summary>
		/// Caret position in hex-pane text columns, snapped to the first column of a byte cell; the
		/// text-pane position is this divided by the columns per byte.
		/// </summary>
		public Int32 CaretColumnIndex { get; set; }
		/// <summary>
		/// Line and column of the selection anchor, in the same line and text-column units as the
		/// caret.
		/// </summary>
		public Int64 SelectionLineIndex { get; set; }
		public Int64 SelectionColumnIndex { get; set; }
		/// <summary>
		/// Signed distance from the anchor to the other end of the selection in the line *
		/// DEF_BINARY_LENGTH_OF_LINE + column space; zero means no selection and a negative value
		/// means the selection runs back from the anchor.
		/// </summary>
		public Int64 SelectionLength { get; set; }
		/// <summary>
		/// True when the caret is in the hex pane, false when it is in the text pane; it decides
		/// how typed keys are converted and which pane's caret blinks.
		/// </summary>
		public Boolean CaretPosFlag { get; set; }
		/// <summary>
		/// Size of one character cell, used to turn rows and columns into pixels; all layout
		/// assumes a fixed-width font.
		/// </summary>
		public Double FontSizeWidth { get; set; }
		public Double FontSizeHeight { get; set; }
		/// <summary>
		/// Pixel origins of the hex and text panes; the Y offsets leave one row for the column
		/// header.
		/// </summary>
		public Int32 BinaryOffsetX { get; set; }
		public Int32 BinaryOffsetY { get; set; }
		public Int32 AsciiOffsetX { get; set; }
		public Int32 AsciiOffsetY { get; set; }

		/// <summary>
		/// Current blink phase, set from the wall clock by CaretTimerMethod and forced on after
		/// each user action so the caret shows at once.
		/// </summary>
		private Boolean _DisplayCaret = false;
		private DispatcherTimer _CaretTimer;
		/// <summary>
		/// Exists only between a left-button press and its release; OnMouseMove uses its presence
		/// to tell that a drag is in progress.
		/// </summary>
		private DispatcherTimer? _MouseDragTimer;

		/// <summary>
		/// True to replace bytes at the caret, false to insert before it; Insert toggles it and the
		/// caret is drawn as a block or a bar to match.
		/// </summary>
		public Boolean OverWriteMode { get; set; }

		/// <summary>
		/// Brushes for the selection highlight, the overwrite-mode caret block and search hits; the
		/// highlights are drawn with reduced opacity over the text.
		/// </summary>
		private Brush _SelectedBrush;
		private Brush _OverWriteBrush;
		private Brush _SearchBrush;
		private SolidColorBrush _BackGroundColorBrush;


		//カスタムコントロールのイベント
		public static RoutedEvent ResizedEvent;
		/// <summary>
		/// Raised whenever the control itself changes VisibleFirstLineIndex so the host can move
		/// its scrollbar; ScrollChanged is the path back from the scrollbar.
		/// </summary>
		public static RoutedEvent SetScrollBarPositionEvent;
		/// <summary>
		/// Raised after caret or selection changes so listeners can read the new positions.
		/// </summary>
		public static RoutedEvent ChangeSelectionEvent;
		/// <summary>
		/// Raised on edits in overwrite mode, carrying the written bytes and their byte offset in a
		/// ChangeDataEventArgs.
		/// </summary>
		public static RoutedEvent ChangeDataFromBinaryEditControlEvent;
		/// <summary>
		/// Raised on inserts, deletions, cuts and pastes in insert mode, which change the data
		/// length, with the bytes and byte offset involved.
		/// </summary>
		public static RoutedEvent DeleteDataFromBinaryEditControlEvent;
		public static RoutedEvent ChangeOverWriteModeEvent;

		//他のコントロールとのインタフェースのイベントを定義
		static CBinaryEditControl() {
			//ResizedEvent
			ResizedEvent = EventManager.RegisterRoutedEvent("Resized", RoutingStrategy.Bubble,
												typeof(RoutedEventHandler), typeof(FrameworkElement));
			//SetScrollBarPositionEvent
			SetScrollBarPositionEvent = EventManager.RegisterRoutedEvent("SetScrollBarPosition", RoutingStrategy.Bubble,
									typeof(RoutedEventHandler), typeof(FrameworkElement));
			//ChangeSelectionEvent
			ChangeSelectionEvent = EventManager.RegisterRoutedEvent("ChangeSelection", RoutingStrategy.Bubble,
									typeof(RoutedEventHandler), typeof(FrameworkElement));
			//ChangeDataFromBinaryEditControlEvent
			ChangeDataFromBinaryEditControlEvent = EventManager.RegisterRoutedEvent("ChangeDataFromBinaryEditControl", RoutingStrategy.Bubble,
									typeof(RoutedEventHandler), typeof(FrameworkElement));
			//DeleteDataFromBinaryEditControlEvent
			DeleteDataFromBinaryEditControlEvent = EventManager.RegisterRoutedEvent("DeleteDataFromBinaryEditControl", RoutingStrategy.Bubble,
									typeof(RoutedEventHandler), typeof(FrameworkElement));
			// create a custom routed event by first registering a RoutingStrategy, its Type, the Type of handler and the Type of owner
			ChangeOverWriteModeEvent = EventManager.RegisterRoutedEvent("ChangeOverWriteMode", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FrameworkElement));

			// Makes the control look up its theme style under its own type rather than Control's.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CBinaryEditControl), new FrameworkPropertyMetadata(typeof(CBinaryEditControl)));
		}
		/// <summary>
		/// One cell per byte of the hex pane, so OnRender can cut out the caret's cell by its text
		/// column; the text header has one character per byte and is indexed by byte number.
		/// </summary>
		string _BinaryHeaderStr = "+0 +1 +2 +3 +4 +5 +6 +7 +8 +9 +A +B +C +D +E +F ";
		string _AsciiHeaderStr = "0123456789ABCDEF";

		public CBinaryEditControl() {
			// A fixed-width font is needed because every position is computed as a count of equal
			// character cells.
			FontFamily = new FontFamily("ＭＳ ゴシック");
			FontSize = AnalyzeBin.Properties.Settings.Default.SETTING_FONT_SIZE;

			// Registers the code-page encodings so Encoding.GetEncoding("shift_jis"), used by the
			// clipboard methods, can be resolved.
			System.Text.Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

			OverWriteMode = true;
			_SelectedBrush = new SolidColorBrush(Color.FromArgb(255, 0, 120, 215));
			_OverWriteBrush = new SolidColorBrush(Color.FromArgb(255, 151, 151, 151));
			_BackGroundColorBrush = new SolidColorBrush();
			_BackGroundColorBrush.Color = Colors.White;
			_SearchBrush = new SolidColorBrush(ConstCls.CON_SEARCH_BRUSH);

            // BinData must exist before any loading, drawing or editing, since every other method
            // reads it.
            BinData = new CBinData();
			InitializeTextBox();

			//フォームのロードイベント
			Loaded += CBinaryEditControl_Loaded;

			// Only created here; its interval and Tick handler are set on Loaded, once the control
			// can measure its font.
			_CaretTimer = new DispatcherTimer();

			SelectUnionList = new List<CSelectUnion>();
		}

		/// <summary>
		/// フォームのロード
		/// </summary>
		private void CBinaryEditControl_Loaded(object sender, RoutedEventArgs e) {
			// Computes cell size and pane offsets before the first timer tick asks for a redraw.
			CalcSize();
			//タイマのセット
			_CaretTimer.Interval = new TimeSpan(5000);//0.5ms
			_CaretTimer.Tick += (s, i) => { CaretTimerMethod(); };
			_CaretTimer.Start();
		}

		/// <summary>
		/// コントロールの初期化
		/// </summary>
		private void InitializeTextBox() {
			// Resets scroll, caret, selection and data extent to the empty state; the bytes in
			// BinData are left alone, so callers clear or reload them.
			VisibleFirstLineIndex = 0;
			BinaryCaretLastLineColumnMAX = 0;
			CaretLineMAX = 0;
			CaretLineIndex = 0;
			CaretColumnIndex = 0;
			CaretPosFlag = true;
			SelectionLineIndex = 0;
			SelectionColumnIndex = 0;
			SelectionLength = 0;
			//入力中フラグ
			_InputFlag = false;
		}

		/// <summary>
		/// 新規データを編集します
		/// </summary>
		public void NewData() {
			// Resets positions before clearing the data so no index points past the now-empty
			// buffer, then raises ResizedEvent so the host re-layouts.
			InitializeTextBox();
			BinData.ClearData();
			RaiseEvent(new RoutedEventArgs(ResizedEvent));
		}

		/// <summary>
		/// バイナリファイルをコントロール上に表示する
		/// </summary>
		/// <param name="strFileName">パラメータで指定されたパスと名前を使用して、ディスクからデータを逆シリアル化しバイナリを読み込む</param>
		public Boolean LoadFile(String strFileName, Int64 offsetRawData, Int64 sizeRawData, Int64 virtualAddress) {
			// BinData.LoadFile fills in the last line index and the last line's end column through
			// the ref arguments; the offset, size and virtual address are passed through
			// unchanged, and the virtual address later offsets the printed addresses.
			Int64 lineMax = 0;
			Int32 colMax = 0;
			InitializeTextBox();
			Boolean ret = BinData.LoadFile(strFileName, ref lineMax, ref colMax,
				offsetRawData, sizeRawData, virtualAddress);
			// On failure the caret and scroll state have already been reset but the size fields
			// keep their previous values.
			if (ret) {
				CaretLineMAX = lineMax;
				BinaryCaretLastLineColumnMAX = colMax;
				InvalidateVisual();
			}
			return ret;
		}

		/// <summary>
		/// ファイルにバイナリデータを出力する
		/// </summary>
		/// <param name="strFileName">出力先ファイルのパス</param>
		public Boolean SaveFile(String strFileName) {
			// Delegates entirely to BinData; the control's state does not change.
			return BinData.SaveFile(strFileName);
		}

		/// <summary>
		/// Ties the blink to the wall clock: the caret shows during the first half of each second
		/// and hides during the second, and a redraw is requested only when the phase flips, not on
		/// every tick.
		/// </summary>
		private void CaretTimerMethod() {
			if (DateTime.Now.Millisecond <= 500) {
				if (_DisplayCaret == false) {
					_DisplayCaret = true;
					InvalidateVisual();
				}
			} else {
				if (_DisplayCaret) {
					_DisplayCaret = false;
					InvalidateVisual();
				}
			}
		}

		/// <summary>
		/// 編集完了後の設定
		/// </summary>
		private void SetBinaryEditMember(Int64 caretLine, Int32 caretCol, Int64 lineMax, Int32 colMax) {
			// Callers pass the caret column in text columns (byte index times columns per byte),
			// not as a byte index.
			CaretLineIndex = caretLine;
			CaretColumnIndex = caretCol;
			CaretLineMAX = lineMax;
			BinaryCaretLastLineColumnMAX = colMax;
			RaiseEvent(new RoutedEventArgs(ChangeSelectionEvent));
		}

		/// <summary>
		/// バイナリデータをコントロール上に表示する
		/// </summary>
		/// <param name="dc">DrawingContext は、オブジェクトが組み立てられた最終ビジュオブジェクトを記述します言語 (XAML) などのマークアップ ファイル形式に書き出されないことによって永続化ないビジュアルを描画するために使用する描画オブジェクト コンテキストを特定する</param>
		protected override void OnRender(DrawingContext dc) {
			// Recomputes layout on every render so font-size changes take effect without a
			// separate resize.
			CalcSize();
			// Caret byte index within the line, used for the text pane and its header character.
			var carretCol = CaretColumnIndex / ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE;

			// True whenever at least one row fits; the header is skipped when the control is too
			// short to show any data row.
			if (VisibleLastLineIndex - VisibleFirstLineIndex >= 0) {
				//ヘッダの描画
				var parent = (Grid)this.Parent;
				// Paints the background across the parent's full width; the parent must be a Grid
				// or this cast throws.
				dc.DrawRectangle(_BackGroundColorBrush, null, new Rect(0, 0, parent.ActualWidth, this.ActualHeight));
				dc.DrawText(new FormattedText(_BinaryHeaderStr + _AsciiHeaderStr,
					CultureInfo.GetCultureInfo("ja-JP"),//ロケールとか
					FlowDirection.LeftToRight,//左－＞右
					new Typeface(FontFamily.ToString()),//書体
					FontSize,//文字高さ
					Brushes.Black,
					VisualTreeHelper.GetDpi(this).PixelsPerDip),
					new Point(BinaryOffsetX, 0));

				// Redraws the header cell above the caret's byte in DeepPink so the current column
				// stands out in whichever pane is active.
				if (CaretPosFlag) {
					dc.DrawText(new FormattedText(_BinaryHeaderStr.Substring(CaretColumnIndex, ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE),
					CultureInfo.GetCultureInfo("ja-JP"),//ロケールとか
					FlowDirection.LeftToRight,//左－＞右
					new Typeface(FontFamily.ToString()),//書体
					FontSize,//文字高さ
					Brushes.DeepPink,
					VisualTreeHelper.GetDpi(this).PixelsPerDip),
					new Point(BinaryOffsetX + CaretColumnIndex * FontSizeWidth, 0));
				} else {
					dc.DrawText(new FormattedText(_AsciiHeaderStr.Substring(carretCol, 1),
					CultureInfo.GetCultureInfo("ja-JP"),//ロケールとか
					FlowDirection.LeftToRight,//左－＞右
					new Typeface(FontFamily.ToString()),//書体
					FontSize,//文字高さ
					Brushes.DeepPink,
					VisualTreeHelper.GetDpi(this).PixelsPerDip),
					new Point(AsciiOffsetX + carretCol * FontSizeWidth, 0));
				}
			}
			// Stops at CaretLineMAX so empty rows below the data are not drawn even when the view
			// is taller than the data.
			for (Int64 line = VisibleFirstLineIndex; line <= VisibleLastLineIndex && line <= CaretLineMAX; line++) {
				//アドレス
				dc.DrawText(new FormattedText(string.Format("{0," + DEF_BEFORE_BYTES + ":X}", line * ConstCls.DEF_BYTES_OF_LINE + BinData.VirtualAddress),
						CultureInfo.GetCultureInfo("ja-JP"),//ロケールとか
						FlowDirection.LeftToRight,//左－＞右
						new Typeface(FontFamily.ToString()),//書体
						FontSize,//文字高さ
						(line == CaretLineIndex) ? Brushes.DeepPink : Brushes.Black,
						VisualTreeHelper.GetDpi(this).PixelsPerDip),
						new Point(0, BinaryOffsetY + (line - VisibleFirstLineIndex) * FontSizeHeight));

				//データ
				StringBuilder sb = new StringBuilder();
				// Full lines show DEF_BYTES_OF_LINE bytes; the last line shows only as many as
				// BinaryCaretLastLineColumnMAX covers, so an empty last line yields zero and draws
				// nothing.
				Int32 lineCntMax = (line != CaretLineMAX) ? ConstCls.DEF_BYTES_OF_LINE : BinaryCaretLastLineColumnMAX / ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE;
				for (int cnt = 0; cnt < lineCntMax; cnt++) {
					// Each byte is printed as lowercase hex padded to DEF_COLUMNES_OF_ONE_BYTE
					// digits plus a trailing space, which keeps one byte per fixed-width cell.
					sb.Append(String.Format("{0:x" + ConstCls.DEF_COLUMNES_OF_ONE_BYTE + "} ", BinData.GetBinData(line, cnt)));
				}
				if (sb.Length > 0) {
					dc.DrawText(new FormattedText(sb.ToString(),
							CultureInfo.GetCultureInfo("ja-JP"),//ロケールとか
							FlowDirection.LeftToRight,//左－＞右
							new Typeface(FontFamily.ToString()),//書体
							FontSize,//文字高さ
							Brushes.Black,
							VisualTreeHelper.GetDpi(this).PixelsPerDip),
							new Point(BinaryOffsetX, BinaryOffsetY + (line - VisibleFirstLineIndex) * FontSizeHeight));
				}

				//アスキー表示
				sb.Clear();
				// The text column is decoded from the same bytes by the selected character code;
				// the SJIS, UTF-8 and UTF-16 cases are left to BinData.
				switch (CaracterCode) {
					case EN_CHARACTER_CODE.EN_SJIS:
                        BinData.DecodeSJIS(ref sb, lineCntMax, line);
						break;
					case EN_CHARACTER_CODE.EN_UTF8:
                        BinData.DecodeUtf8(ref sb, lineCntMax, line);
						break;
					case EN_CHARACTER_CODE.EN_UTF16:
                        BinData.DecodeUtf16(ref sb, lineCntMax, line);
						break;
					case EN_CHARACTER_CODE.EN_EUC_JP:
					default:
                        // EUC-JP and any other code fall back to one character per byte, each byte
                        // mapped by CommonCls.GetASCIIstring before ASCII decoding.
                        byte[] asciis = new byte[lineCntMax];
						for (int cnt = 0; cnt < lineCntMax; cnt++) {
							asciis[cnt] = CommonCls.GetASCIIstring(BinData.GetBinData(line, cnt));
						}
						sb.Append(Encoding.ASCII.GetString(asciis));
						break;
				}
				dc.DrawText(new FormattedText(sb.ToString(),
						CultureInfo.GetCultureInfo("ja-JP"),//ロケールとか
						FlowDirection.LeftToRight,//左－＞右
						new Typeface(FontFamily.ToString()),//書体
						FontSize,//文字高さ
						Brushes.Black,
						VisualTreeHelper.GetDpi(this).PixelsPerDip),
						new Point(AsciiOffsetX, AsciiOffsetY + (line - VisibleFirstLineIndex) * FontSizeHeight));
			}

			//キャレット
			if (CaretLineIndex >= VisibleFirstLineIndex && CaretLineIndex <= VisibleLastLineIndex) {
				// Caret row relative to the first visible line, so it can be turned into a pixel
				// Y.
				var caretLine = CaretLineIndex - VisibleFirstLineIndex;
				var drawFlag = false;
				// The caret is drawn steadily while the control lacks focus, and follows the blink
				// phase while focused.
				if (_DisplayCaret || !this.IsFocused) {
					drawFlag = true;
				}
				//キャレット描画
				if (OverWriteMode) {
					Rect r = new Rect();
					// Only the active pane's mark blinks: the hex mark is skipped when the hex
					// pane is active and the phase is off, and the text-pane check below mirrors
					// this, so the other pane's mark stays on.
					if (CaretPosFlag == true && drawFlag == false) { }
					else {
						r.Location = new Point(BinaryOffsetX + CaretColumnIndex * FontSizeWidth, BinaryOffsetY + caretLine * FontSizeHeight);
						r.Size = new Size(FontSizeWidth, FontSizeHeight);
						dc.PushOpacity(0.6);
						dc.DrawRectangle(_OverWriteBrush, null, r);
						dc.Pop();
					}

					if (CaretPosFlag == false && drawFlag == false) { }
					else {
						r.Location = new Point(AsciiOffsetX + carretCol * FontSizeWidth, AsciiOffsetY + caretLine * FontSizeHeight);
						r.Size = new Size(FontSizeWidth, FontSizeHeight);
						dc.PushOpacity(0.6);
						dc.DrawRectangle(_OverWriteBrush, null, r);
						dc.Pop();
					}
				} else {
					// A two-pixel blue line from the top to the bottom of the caret row marks the
					// insertion point before the byte.
					Pen p = new Pen(Brushes.Blue, 2);
					Point p1, p2;
					if (CaretPosFlag == true && drawFlag == false) { }
					else {
						p1 = new Point(BinaryOffsetX + CaretColumnIndex * FontSizeWidth, BinaryOffsetY + caretLine * FontSizeHeight);
						p2 = new Point(BinaryOffsetX + CaretColumnIndex * FontSizeWidth, BinaryOffsetY + (caretLine + 1) * FontSizeHeight);
						dc.DrawLine(p, p1, p2);
					}

					if (CaretPosFlag == false && drawFlag == false) { }
					else {
						p1 = new Point(AsciiOffsetX + carretCol * FontSizeWidth, AsciiOffsetY + caretLine * FontSizeHeight);
						p2 = new Point(AsciiOffsetX + carretCol * FontSizeWidth, AsciiOffsetY + (caretLine + 1) * FontSizeHeight);
						dc.DrawLine(p, p1, p2);
					}
				}
			}

			// Structure underlines, then search highlights, then the selection are drawn last so
			// they sit on top of the text.
			if (AnalyzeList != null) {
				DrawStructure(dc, AnalyzeList, 0, null);
			}

			//検索結果の描画
			if (BinData?.Search.Results.Count > 0) {
				DrawSearch(dc);
			}
			//選択範囲の描画
			DrawSelection(dc);
		}

		/// <summary>
		/// 構造体を引くメソッド
		/// </summary>
		public void DrawStructure(
			DrawingContext drawingContext,
			List<CStructData> data, Int64 startOffset, CStructData? parent) {
			// Recurses through nested structures; startOffset is the byte offset of the enclosing
			// array element, added to each member's StartIdx.
			if (data == null) {
				return;
			}
			for (int i = 0; i < data.Count; i++) {
				// Inside a union only one member is drawn: the one chosen in SelectUnionList for
				// this union, or, when none is chosen, the first member only, after which the loop
				// breaks.
				if (parent?.DataType.Type == EN_DATA_TYPE.EN_UNION) {
					var sel = SelectUnionList.Find(x => x.ParentLineCnt == parent?.LineCnt);
					if (sel != null) {
						if (sel.LineCnt != data[i].LineCnt) {
							continue;
						}
					} else {
						if (i > 0) {
							break;
						}
					}
				}
				// Structures and unions draw nothing themselves; each array element is recursed
				// into with its offset advanced by the element length, so element j of a 4-byte
				// struct starts 4 * j bytes later.
				if (data[i].DataType.IsStructOrUnion()) {
					for (int j = 0; j < data[i].Arry_size; j++) {
						DrawStructure(drawingContext, data[i].Data!, startOffset + data[i].Length * j, data[i]);
					}
					continue;
				} else if (data[i].IsDrawMarker == false) {
					continue;
				}
				//構造体を入れ子状態を考慮して表示する
				Int64 pStruct1 = data[i].StartIdx + startOffset;
				Int64 pStruct2 = data[i].StartIdx + data[i].Length * data[i].Arry_size - 1 + startOffset;

				//構造体の開始と終了を計算する 
				if (pStruct1 > VisibleLastLineIndex * ConstCls.DEF_BYTES_OF_LINE + ConstCls.DEF_BYTES_OF_LINE - 1 ||
					pStruct2 < VisibleFirstLineIndex * ConstCls.DEF_BYTES_OF_LINE) {
					continue;
				}
				Int64 y1, y2;
				// Clips the member's line span to the visible lines so only rows on screen get an
				// underline.
				if (pStruct1 / ConstCls.DEF_BYTES_OF_LINE > VisibleFirstLineIndex) {
					y1 = pStruct1 / ConstCls.DEF_BYTES_OF_LINE;
				} else {
					y1 = VisibleFirstLineIndex;
				}
				if (pStruct2 / ConstCls.DEF_BYTES_OF_LINE < VisibleLastLineIndex) {
					y2 = pStruct2 / ConstCls.DEF_BYTES_OF_LINE;
				} else {
					y2 = VisibleLastLineIndex;
				}
				// Each line is underlined from the later of the line start and the member start to
				// the earlier of the line end and the member end; the 15 treats a line as 16
				// bytes.
				for (Int64 line = y1; line <= y2; line++) {
					Int64 x1 = line * ConstCls.DEF_BYTES_OF_LINE;
					x1 = x1 > pStruct1 ? x1 : pStruct1;
					Int64 x2 = line * ConstCls.DEF_BYTES_OF_LINE + 15;
					x2 = x2 < pStruct2 ? x2 : pStruct2;

					//下線を引く
					Double xx1 = BinaryOffsetX + (x1 % ConstCls.DEF_BYTES_OF_LINE) * FontSizeWidth * ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE;
					Double xx2 = BinaryOffsetX + (x2 % ConstCls.DEF_BYTES_OF_LINE) * FontSizeWidth * ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE + FontSizeWidth * ConstCls.DEF_COLUMNES_OF_ONE_BYTE;
					// Places the underline one pixel above the bottom of the row so it stays
					// inside the row.
					Double yy1 = BinaryOffsetY + (line + 1 - VisibleFirstLineIndex) * FontSizeHeight - 1;
					Double yy2 = yy1;
					drawingContext.DrawLine(App.CmData.GetPen(data[i].Color), new Point(xx1, yy1), new Point(xx2, yy2));
				}
			}

		}

		/// <summary>
		/// 検索結果を表示する
		/// </summary>
		/// <param name="dc">DrawingContext は、オブジェクトが組み立てられた最終ビジュオブジェクトを記述します言語 (XAML) などのマークアップ ファイル形式に書き出されないことによって永続化ないビジュアルを描画するために使用する描画オブジェクト コンテキストを特定する</param>
		private void DrawSearch(DrawingContext dc) {
			// All hits are drawn under one 0.3 opacity layer so the text stays readable; the
			// matching Pop follows the loop.
			dc.PushOpacity(0.3);
			foreach (var result in BinData.Search.Results) {
				Int64 startLine = result.StartLine;
				// Converts each hit's byte columns into the text-column form DrawSelectionOfData
				// expects: the start is the first column of the first byte's cell, the end the
				// last column of the last byte's cell.
				Int32 col1 = result.StartColumn * ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE;
				Int64 endLine = result.EndLine;
				Int32 endCol = result.EndColumn + 1;
				Int32 col2;
				// A hit ending on a line's final byte gets 46, which both selection painters read
				// as reaching the end of the line, so the last line is painted as a full row.
				if (endCol == ConstCls.DEF_BYTES_OF_LINE) {
					col2 = 46;
				} else {
					// For a hit whose last byte is index 4, endCol is 5 and the end column is the
					// final column of byte 4's cell, one before byte 5's first column.
					col2 = endCol * ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE - 1;
				}
				// Hits entirely above or below the view are skipped.
				if (VisibleFirstLineIndex <= endLine && VisibleLastLineIndex >= startLine) {
					DrawSelectionOfData(dc, startLine, col1, endLine, col2, _SearchBrush);
					DrawSelectionOfAscii(dc, startLine, col1, endLine, col2, _SearchBrush);
				}
			}
			dc.Pop();
		}

		/// <summary>
		/// 選択範囲を表示する
		/// </summary>
		/// <param name="dc">DrawingContext は、オブジェクトが組み立てられた最終ビジュオブジェクトを記述します言語 (XAML) などのマークアップ ファイル形式に書き出されないことによって永続化ないビジュアルを描画するために使用する描画オブジェクト コンテキストを特定する</param>
		private void DrawSelection(DrawingContext dc) {
			// GetSelectPositionForDrawing fills these only when there is a selection; on zero
			// length it returns false and they are not used.
			Int64 startLine = 0;
			Int32 col1 = 0;
			Int64 endLine = 0;
			Int32 col2 = 0;
			var hasSelection = GetSelectPositionForDrawing(SelectionLength, ref startLine, ref col1, ref endLine, ref col2);
			if (hasSelection == false) {
				return;
			}
			// Skips drawing when the selection lies wholly above or below the view; a partly
			// visible selection is clipped by the painters.
			if (VisibleFirstLineIndex > endLine ||
				VisibleLastLineIndex < startLine) {
				return;
			}
			dc.PushOpacity(0.3);
			DrawSelectionOfData(dc, startLine, col1, endLine, col2, _SelectedBrush);
			DrawSelectionOfAscii(dc, startLine, col1, endLine, col2, _SelectedBrush);
			dc.Pop();
		}

		/// <summary>
		/// 可視範囲の選択範囲を描画する(データ部)
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="startLine"></param>
		/// <param name="startCol"></param>
		/// <param name="endLine"></param>
		/// <param name="endCol"></param>
		/// <param name="color"></param>
		private void DrawSelectionOfData(DrawingContext dc, Int64 startLine, Int32 startCol, Int64 endLine, Int32 endCol, Brush color) {
			// Paints a selection as up to three rectangles: the partial first line from startCol
			// to the line end, a block of full lines, and the partial last line from column 0 to
			// endCol.
			Rect r = new Rect();
			// Clips the range to the visible lines; a start above the view begins at column 0 and
			// an end below it is treated as a full line, which 46 signals.
			if (startLine < VisibleFirstLineIndex) {
				startLine = VisibleFirstLineIndex;
				startCol = 0;
			}
			if (endLine > VisibleLastLineIndex) {
				endLine = VisibleLastLineIndex;
				endCol = 46;
			}
			// Rows become relative to the first visible line so they can be multiplied by the row
			// height.
			startLine = startLine - VisibleFirstLineIndex;
			endLine = endLine - VisibleFirstLineIndex;

			Int32 flag = 0;         //1はstart、2はrect、4はend
			Int64 rectLines = endLine - startLine + 1;
			Int64 rectLinesWithoutFirstLine = 0;
			// A single line with startCol 0 is drawn as an end-line rectangle of width endCol + 1,
			// and with startCol > 0 as a start-line rectangle from startCol to endCol.
			if (rectLines == 1) {
				if (startCol > 0) {
					flag = DEF_SELECT_START_LINE;
				} else if (startCol == 0) {
					flag = DEF_SELECT_END_LINE;
				}
			} else if (rectLines == 2) {
				if (startCol > 0) {
					flag = DEF_SELECT_START_LINE;
					if (endCol == 46) {
						flag |= DEF_SELECT_RECT;
						rectLinesWithoutFirstLine = 1;
					} else {
						flag |= DEF_SELECT_END_LINE;
					}
				} else if (startCol == 0) {
					flag = DEF_SELECT_RECT;
					if (endCol < 46) {
						flag |= DEF_SELECT_END_LINE;
						rectLinesWithoutFirstLine = 1;
					} else {
						rectLinesWithoutFirstLine = rectLines;
					}
				}
			} else {
				flag = DEF_SELECT_RECT;
				rectLinesWithoutFirstLine = rectLines;
				if (startCol > 0) {
					flag = flag | DEF_SELECT_START_LINE;
					rectLinesWithoutFirstLine -= 1;
				}
				if (endCol < 46) {
					flag = flag | DEF_SELECT_END_LINE;
					rectLinesWithoutFirstLine -= 1;
				}
			}

			if ((flag & DEF_SELECT_START_LINE) > 0) {
				r.Location = new Point(BinaryOffsetX + startCol * FontSizeWidth, BinaryOffsetY + startLine * FontSizeHeight);
				Int32 numColNum;
				// On a multi-line selection the first line runs to the line end, so its width is
				// DEF_BINARY_LENGTH_OF_LINE minus startCol.
				if (rectLines > 1) {
					numColNum = DEF_BINARY_LENGTH_OF_LINE - startCol;
				} else {
					numColNum = endCol - startCol + 1;
				}
				r.Size = new Size(numColNum * FontSizeWidth, FontSizeHeight);
				dc.DrawRectangle(color, null, r);
			}
			if ((flag & DEF_SELECT_RECT) > 0) {
				// The block begins one row lower when a partial start line was drawn above it.
				r.Location = new Point(BinaryOffsetX, BinaryOffsetY + ((flag & DEF_SELECT_START_LINE) > 0 ? startLine + 1 : startLine) * FontSizeHeight);
				r.Size = new Size(DEF_BINARY_LENGTH_OF_LINE * FontSizeWidth, rectLinesWithoutFirstLine * FontSizeHeight);
				dc.DrawRectangle(color, null, r);
			}
			if ((flag & DEF_SELECT_END_LINE) > 0) {
				r.Location = new Point(BinaryOffsetX, BinaryOffsetY + endLine * FontSizeHeight);
				// The end rectangle covers columns 0 through endCol inclusive.
				r.Size = new Size((endCol + 1) * FontSizeWidth, FontSizeHeight);
				dc.DrawRectangle(color, null, r);
			}
		}

		/// <summary>
		///  可視範囲の選択範囲を描画する(アスキー部)
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="startLine"></param>
		/// <param name="startCol"></param>
		/// <param name="endLine"></param>
		/// <param name="endCol"></param>
		/// <param name="color"></param>
		private void DrawSelectionOfAscii(DrawingContext dc, Int64 startLine, Int32 startCol, Int64 endLine, Int32 endCol, Brush color) {
			// Same three-rectangle layout as DrawSelectionOfData, but for the text pane, where
			// each byte is one character wide.
			Rect r = new Rect();
			//データ部と比較するとき半分の列数で比較する
			startCol = startCol / ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE;
			endCol = endCol / ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE;

			if (startLine < VisibleFirstLineIndex) {
				startLine = VisibleFirstLineIndex;
				startCol = 0;
			}
			if (endLine > VisibleLastLineIndex) {
				endLine = VisibleLastLineIndex;
				// A clamped end is the last text column, 15, which the checks below take as a full line.
				endCol = 15;
			}
			startLine = startLine - VisibleFirstLineIndex;
			endLine = endLine - VisibleFirstLineIndex;

			Int32 flag = 0;         //1はstart、2はrect、4はend
			Int64 rectLines = endLine - startLine + 1;
			Int64 rectLinesWithoutFirstLine = 0;
			if (rectLines == 1) {
				if (startCol > 0) {
					flag = DEF_SELECT_START_LINE;
				} else if (startCol == 0) {
					flag = DEF_SELECT_END_LINE;
				}
			} else if (rectLines == 2) {
				if (startCol > 0) {
					flag = DEF_SELECT_START_LINE;
					if (endCol == 15) {
						flag |= DEF_SELECT_RECT;
						rectLinesWithoutFirstLine = 1;
					} else {
						flag |= DEF_SELECT_END_LINE;
					}
				} else if (startCol == 0) {
					flag = DEF_SELECT_RECT;
					if (endCol < 15) {
						flag = flag | DEF_SELECT_END_LINE;
						rectLinesWithoutFirstLine = 1;
					} else {
						rectLinesWithoutFirstLine = rectLines;
					}
				}
			} else {
				flag = DEF_SELECT_RECT;
				rectLinesWithoutFirstLine = rectLines;
				if (startCol > 0) {
					flag = flag | DEF_SELECT_START_LINE;
					rectLinesWithoutFirstLine -= 1;
				}
				if (endCol < 15) {
					flag = flag | DEF_SELECT_END_LINE;
					rectLinesWithoutFirstLine -= 1;
				}
			}

			if ((flag & DEF_SELECT_START_LINE) > 0) {
				r.Location = new Point(AsciiOffsetX + startCol * FontSizeWidth, AsciiOffsetY + startLine * FontSizeHeight);
				Int32 numColNum;
				if (rectLines > 1) {
					// A multi-line selection's first line runs to the end of its DEF_BYTES_OF_LINE
					// characters.
					numColNum = ConstCls.DEF_BYTES_OF_LINE - startCol;
				} else {
					numColNum = endCol - startCol + 1;
				}
				r.Size = new Size(numColNum * FontSizeWidth, FontSizeHeight);
				dc.DrawRectangle(color, null, r);
			}
			if ((flag & DEF_SELECT_RECT) > 0) {
				r.Location = new Point(AsciiOffsetX, AsciiOffsetY + ((flag & DEF_SELECT_START_LINE) > 0 ? startLine + 1 : startLine) * FontSizeHeight);
				r.Size = new Size(ConstCls.DEF_BYTES_OF_LINE * FontSizeWidth, rectLinesWithoutFirstLine * FontSizeHeight);
				dc.DrawRectangle(color, null, r);
			}
			if ((flag & DEF_SELECT_END_LINE) > 0) {
				r.Location = new Point(AsciiOffsetX, AsciiOffsetY + endLine * FontSizeHeight);
				r.Size = new Size((endCol + 1) * FontSizeWidth, FontSizeHeight);
				dc.DrawRectangle(color, null, r);
			}
		}

		/// <summary>
		/// 表示用の選択範囲のポジションを取得する
		/// </summary>
		public Boolean GetSelectPositionForDrawing(Int64 selecLength, ref Int64 startLine, ref Int32 startCol, ref Int64 endLine, ref Int32 endCol) {
			// Zero length means no selection; the ref arguments are left untouched, which
			// DeleteData relies on to fall back to the caret position.
			if (selecLength == 0) {
				return false;
			}
			// Positions are linear in the line * DEF_BINARY_LENGTH_OF_LINE + column space; a
			// negative length moves the start back from the anchor by that amount.
			var anchorPos = SelectionLineIndex * DEF_BINARY_LENGTH_OF_LINE + SelectionColumnIndex;
			var pos = selecLength > 0 ? anchorPos : anchorPos + selecLength;
			var len = selecLength > 0 ? selecLength : -selecLength;

			startLine = pos / DEF_BINARY_LENGTH_OF_LINE;
			startCol = (Int32)(pos % DEF_BINARY_LENGTH_OF_LINE);
			endLine = (pos + len - 1) / DEF_BINARY_LENGTH_OF_LINE;
			endCol = (Int32)((pos + len - 1) % DEF_BINARY_LENGTH_OF_LINE);
			return true;
		}

		/// <summary>
		/// マウスダウン
		/// </summary>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e) {
			//デフォルト処理
			base.OnMouseLeftButtonDown(e);

			//他のコントロールより優先してイベント処理したい時に書く
			//e.Handledは、イベントの発生緑が階層的にtrueの時に下位をキャンセルしたいときにセットする
			if (e.Handled == true) {
				// Handled by an earlier handler, so caret placement is skipped.
				return;
			}
			if (IsEnabled == false) {
				e.Handled = true;
				return;
			}

			//フォーカスの設定
			Focus();

			Point pos = e.GetPosition(this);
			// A click in the address column or the header row does not move the caret and starts
			// no drag.
			if (SetCaretPositionFromPoint(pos) == false) {
				return;
			}
			//選択範囲消去
			SelectionLength = 0;

			//マウスキャプチャ開始
			CaptureMouse();
			//マウスドラッグ中の画面スクロール用
			_MouseDragTimer = new DispatcherTimer();
			_MouseDragTimer.Interval = new TimeSpan(0, 0, 0, 0, 20);
			_MouseDragTimer.Tick += (s, i) => { MouseDragTimerMethod(); };
			_MouseDragTimer.Start();

			_DisplayCaret = true;
			InvalidateVisual();
			RaiseEvent(new RoutedEventArgs(ChangeSelectionEvent));
		}

		/// <summary>
		/// マウス移動
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e) {
			//デフォルト処理
			base.OnMouseMove(e);

			//マウスドラッグ時―
			if (_MouseDragTimer != null) {
				// Only while a drag is in progress; plain hovering does nothing.
				CalcMouseDragSelection();
			}
		}

		/// <summary>
		/// マウスアップ
		/// </summary>
		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e) {
			//デフォルト処理
			base.OnMouseLeftButtonUp(e);
			// When disabled, mouse capture and the drag timer are not released here.
			if (IsEnabled == false) {
				e.Handled = true;
				return;
			}

			//マウスキャプチャ終了
			ReleaseMouseCapture();
			//スクロールのタイマ開放
			if (_MouseDragTimer != null) {
				// Stopping and dropping the timer ends the drag; OnMouseMove then stops extending
				// the selection.
				_MouseDragTimer.Stop();
				_MouseDragTimer = null;
			}
		}

		/// <summary>
		/// マウスドラッグ中の処理（スクロール）
		/// </summary>
		private void MouseDragTimerMethod() {
			CalcMouseDragSelection();
		}

		private void CalcMouseDragSelection() {
			// The caret position before this step is passed to SetSelection so the selection grows
			// from it.
			Int64 prevSelLine = CaretLineIndex;
			Int32 prevSelCol = CaretColumnIndex;

			Point pos = Mouse.GetPosition(this);
			//キャレットの位置の設定
			//y軸方向
			if (pos.Y < 0) {
				//カーソルを１行前に移す
				if (LineUp(1) == false) {
					return;
				}
				if (CaretLineIndex < VisibleFirstLineIndex) {
					VisibleFirstLineIndex = CaretLineIndex;
				}
				SetSelection(prevSelLine, prevSelCol);
				RaiseEvent(new RoutedEventArgs(SetScrollBarPositionEvent));
				_DisplayCaret = true;
				InvalidateVisual();
			} else if (pos.Y > ActualHeight) {
				if (LineDown(1) == false) {
					return;
				}
				// VisibleLastLineIndex may be a partly visible row, so the view is scrolled to put
				// the caret on the second-to-last row instead.
				if (CaretLineIndex >= VisibleLastLineIndex) {
					VisibleFirstLineIndex = CaretLineIndex - VisibleLinesCount + 2;
				}
				SetSelection(prevSelLine, prevSelCol);
				RaiseEvent(new RoutedEventArgs(SetScrollBarPositionEvent));
				_DisplayCaret = true;
				InvalidateVisual();
			} else {
				//x軸方向
				if (pos.X >= 0) {
					if (SetCaretPositionFromPoint(pos) == false) {
						return;
					}

					// No change when the caret cell is unchanged, which avoids raising events and
					// redrawing on every small move inside a cell.
					if (prevSelLine == CaretLineIndex && prevSelCol == CaretColumnIndex) {
						return;
					}
					if (CaretLineIndex >= VisibleLastLineIndex) {
						VisibleFirstLineIndex = CaretLineIndex - VisibleLinesCount + 2;
					}

					RaiseEvent(new RoutedEventArgs(SetScrollBarPositionEvent));
					SetSelection(prevSelLine, prevSelCol);
					_DisplayCaret = true;
					InvalidateVisual();
				}
			}
		}

		/// <summary>
		/// マウスホイールによるスクロール
		/// </summary>
		protected override void OnMouseWheel(MouseWheelEventArgs e) {
			//デフォルト処理
			base.OnMouseWheel(e);
			if (e.Delta > 0) {
				if (VisibleFirstLineIndex == 0) {
					return;
				}
				var value = VisibleFirstLineIndex - 3;
				if (value < 0) {
					value = 0;
				}
				VisibleFirstLineIndex = value;
			} else {
				// Scrolling down stops once the last data line is in view, and the first line is
				// clamped to CaretLineMAX.
				if (VisibleLastLineIndex == CaretLineMAX) {
					return;
				}
				var value = VisibleFirstLineIndex + 3;
				if (value >= CaretLineMAX) {
					value = CaretLineMAX;
				}
				VisibleFirstLineIndex = value;
			}
			RaiseEvent(new RoutedEventArgs(SetScrollBarPositionEvent));

			InvalidateVisual();
		}

		/// <summary>
		/// スクロールバーが動いたとき表示を更新する
		/// </summary>
		public void ScrollChanged(Double newValue) {
			// The scrollbar value is truncated to a whole line; no scroll event is raised back,
			// which avoids a loop with the host.
			VisibleFirstLineIndex = (Int64)newValue;
			InvalidateVisual();
		}

		/// <summary>
		/// 最大バイト数を取得する
		/// </summary>
		public UInt64 GetMaxBytes() {
			// Total bytes are full lines times DEF_BYTES_OF_LINE plus the last line's byte count;
			// with 16 bytes per line, a last line index of 2 and 5 bytes on that last line, the
			// result is 37.
			return (UInt64)(CaretLineMAX * ConstCls.DEF_BYTES_OF_LINE) + (UInt64)BinaryCaretLastLineColumnMAX / ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE;
		}

		/// <summary>
		/// キャレットの行、列を変更する
		/// </summary>
		public void SetCaretPositionByAddress(UInt64 address) {
			// Turns a byte offset into a line and the text column of that byte's cell; if the line
			// is off screen it becomes the first visible line; no redraw or selection event is
			// raised here.
			CaretLineIndex = (Int64)(address / ConstCls.DEF_BYTES_OF_LINE);
			CaretColumnIndex = (Int32)(address % ConstCls.DEF_BYTES_OF_LINE) * ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE;
			if (CaretLineIndex < VisibleFirstLineIndex || CaretLineIndex > VisibleLastLineIndex) {
				VisibleFirstLineIndex = CaretLineIndex;
				RaiseEvent(new RoutedEventArgs(SetScrollBarPositionEvent));
			}
		}

		/// <summary>
		/// キャレットの位置をバイナリ上の数値で取得する
		/// </summary>
		public Int64 GetCaretPositionAsBinaryOffset() {
			// Inverse of SetCaretPositionByAddress: line * bytes per line plus the caret's byte
			// index in the line.
			return CaretLineIndex * ConstCls.DEF_BYTES_OF_LINE + CaretColumnIndex / ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE;
		}

		public Int64 GetLineColAsBinaryOffset(Int64 line, Int32 column) {
			return line * ConstCls.DEF_BYTES_OF_LINE + column / ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE;
		}

		/// <summary>
		/// ファイルを編集してキャレットが１行より上になったときは１行上にずらす
		/// </summary>
		private void SetVisibleFirstLineInVisiblePosition() {
			if (VisibleFirstLineIndex > (CaretLineIndex - 1) ||
				VisibleLastLineIndex < CaretLineIndex) {
				VisibleFirstLineIndex = CaretLineIndex - 2;
				if (VisibleFirstLineIndex < 0) {
					VisibleFirstLineIndex = 0;
				}
			}
		}

		/// <summary>
		/// マウスカーソルの座標を指定して、キャレットの位置を計算する
		/// </summary>
		/// <param name="pos"></param>
		private Boolean SetCaretPositionFromPoint(Point pos) {
			// Points in the address column or the header row yield false and leave the caret
			// unchanged.
			if (pos.X < BinaryOffsetX) {
				return false;
			}
			if (pos.Y < BinaryOffsetY) {
				return false;
			}

			Double currentCaretPosX;
			Double currentCaretPosY;
			// Points up to the hex pane's right edge belong to the hex pane; anything further
			// right is treated as the text pane.
			if (pos.X <= BinaryOffsetX + DEF_BINARY_LENGTH_OF_LINE * FontSizeWidth) {
				CaretPosFlag = true;
				currentCaretPosX = pos.X - BinaryOffsetX;
				currentCaretPosY = pos.Y - BinaryOffsetY;
				CaretLineIndex = (Int32)(currentCaretPosY / FontSizeHeight) + VisibleFirstLineIndex;
				// A partial cell counts as the next column, and the result is then snapped back to
				// the start of its byte cell below; with three columns per byte, x at 7.5 cell
				// widths gives column 8, snapped to 6 (byte 2).
				CaretColumnIndex = (Int32)(currentCaretPosX / FontSizeWidth) + ((currentCaretPosX % FontSizeWidth > 0) ? 1 : 0);
			} else {
				CaretPosFlag = false;
				currentCaretPosX = pos.X - AsciiOffsetX;
				if (currentCaretPosX < 0) {
					currentCaretPosX = 0;
				}
				currentCaretPosY = pos.Y - AsciiOffsetY;
				CaretLineIndex = (Int32)(currentCaretPosY / FontSizeHeight) + VisibleFirstLineIndex;
				// In the text pane each character is one byte, so the character index is scaled by
				// the columns per byte into the hex-pane column the caret uses.
				CaretColumnIndex = (Int32)((currentCaretPosX / FontSizeWidth) * ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE);
			}

			// Clamps to the last byte cell, then removes any offset within the cell so the column
			// is a byte boundary.
			if (CaretColumnIndex > DEF_BINARY_LAST_COLUMN_INDEX) {
				CaretColumnIndex = DEF_BINARY_LAST_COLUMN_INDEX;
			}
			if (CaretColumnIndex % ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE > 0) {
				CaretColumnIndex -= CaretColumnIndex % ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE;
			}

			// The caret may not go past the last line, nor past the end of the data on that line.
			if (CaretLineIndex > CaretLineMAX) {
				CaretLineIndex = CaretLineMAX;
			}
			if (CaretLineIndex == CaretLineMAX && CaretColumnIndex > BinaryCaretLastLineColumnMAX) {
				CaretColumnIndex = BinaryCaretLastLineColumnMAX;
			}

			return true;
		}

		/// <summary>
		/// X軸方向、Y軸方向のディスプレイの文字サイズの取得
		/// </summary>
		protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo) {
			// Any size change can alter the number of visible rows, so the host is told through
			// ResizedEvent to recompute its scrollbar.
			CalcSize();
			RaiseEvent(new RoutedEventArgs(ResizedEvent));
		}

		/// <summary>
		/// X軸方向、Y軸方向のディスプレイの文字サイズの取得
		/// </summary>
		private void CalcSize() {
			GetFontSize();
			BinaryOffsetX = (Int32)(FontSizeWidth * DEF_DATA_OFFSET_BYTES);
			BinaryOffsetY = (Int32)FontSizeHeight;
			// Rows below the header plus one more if the height leaves a remainder; a height of
			// 100 with rows of 16 gives 84 / 16 = 5 plus 1 (since 100 % 16 is 4), so 6 rows.
			VisibleLinesCount = ((Int32)((ActualHeight - BinaryOffsetY) / FontSizeHeight)) +
				((ActualHeight % FontSizeHeight) > 0 ? 1 : 0);
			// The text pane starts right after the hex pane: DEF_BYTES_OF_LINE cells of
			// DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE characters each.
			AsciiOffsetX = (Int32)(BinaryOffsetX + ConstCls.DEF_BYTES_OF_LINE * ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE * FontSizeWidth);
			AsciiOffsetY = (Int32)(FontSizeHeight);
		}

		public void ChangeFontSize(Double fontSize) {
			// Only recomputes layout; a redraw and a Resized notification are left to the caller.
			base.FontSize = fontSize;
			CalcSize();
		}

		/// <summary>
		/// フォントサイズを取得
		/// </summary>
		private void GetFontSize() {
			// The cell size is taken from the FormattedText that CommonCls.GetFontInfo builds for
			// this font and size.
			FormattedText ft = CommonCls.GetFontInfo(this, FontFamily, FontSize);
			FontSizeWidth = ft.Width;
			FontSizeHeight = ft.Height;
		}

		/// <summary>
		/// GotKeyboardFocus の処理
		/// </summary>
		protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e) {
			//デフォルト処理
			base.OnGotKeyboardFocus(e);

			//他のコントロールより優先してイベント処理したい時に書く
			//e.Handledは、イベントの発生緑が階層的にtrueの時に下位をキャンセルしたいときにセットする
			if (e.Handled == true) {
				// Skipped if an earlier handler already took the event.
				return;
			}
			//フォーカスの設定
			this.Focus();
		}

		/// <summary>
		/// キー入力
		/// </summary>
		protected override void OnPreviewTextInput(TextCompositionEventArgs e) {
			////デフォルト処理
			base.OnPreviewTextInput(e);

			// Handles typed characters, which the key handler does not convert itself.
			if (e.Text == null) {
				return;
			}
			//入力は汎用コードのみ可能
			if (CaretPosFlag == false && CaracterCode != 0) {
				byte[] codes = CommonCls.ConvertUnicodeToCode(e.Text, CaracterCode);
				// The offset is taken before the write because SetBinaryArrayData moves the caret.
				Int64 offset = GetCaretPositionAsBinaryOffset();
				SetBinaryArrayData(codes, true);
				if (OverWriteMode) {
					RaiseEvent(new ChangeDataEventArgs(ChangeDataFromBinaryEditControlEvent, codes, offset));
				} else {
					RaiseEvent(new ChangeDataEventArgs(DeleteDataFromBinaryEditControlEvent, codes, offset));
				}
				AfterChangeData();
			} else {
				SystemSounds.Beep.Play();
			}
			// Marks the input handled in both branches so it is not processed further.
			e.Handled = true;
		}

		/// <summary>
		/// 上書きモードの変更
		/// </summary>
		public void ChangeOverWriteMode() {
			// Toggles the mode without raising ChangeOverWriteModeEvent, unlike the Insert key in
			// OnKeyDown.
			if (OverWriteMode) {
				OverWriteMode = false;
			} else {
				OverWriteMode = true;
			}
		}

		/// <summary>
		/// キー押下操作
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e) {
			// Insert toggles the mode and notifies the host, and does nothing else.
			if (e.Key == Key.Insert) {
				if (OverWriteMode) {
					this.OverWriteMode = false;
				} else {
					this.OverWriteMode = true;
				}
				RaiseEvent(new RoutedEventArgs(ChangeOverWriteModeEvent));
				return;
			}

			//選択状態の取得
			Int64 prevSelection = SelectionLength;
			Boolean validKeyFlag = true;
			Boolean shiftFlag = false;
			Boolean ctrlFlag = false;
			Boolean capslockFlag = false;
			if ((Keyboard.GetKeyStates(Key.LeftShift) & KeyStates.Down) == KeyStates.Down ||
				(Keyboard.GetKeyStates(Key.RightShift) & KeyStates.Down) == KeyStates.Down) {
				shiftFlag = true;
			}
			if ((Keyboard.GetKeyStates(Key.LeftCtrl) & KeyStates.Down) == KeyStates.Down ||
				(Keyboard.GetKeyStates(Key.RightCtrl) & KeyStates.Down) == KeyStates.Down) {
				ctrlFlag = true;
			}
			// Any key without Shift or Ctrl drops the selection.
			if (!shiftFlag && !ctrlFlag) {
				SelectionLength = 0;
			}

			if ((Keyboard.GetKeyStates(Key.CapsLock) & KeyStates.Toggled) == KeyStates.Toggled) {
				capslockFlag = true;
			}

			//キャレット移動前の場所
			Int64 prevCaretLineIndex = CaretLineIndex;
			Int32 prevCaretColumnIndex = CaretColumnIndex;

			// Assumed handled; only unrecognised keys reset this at the end so they reach other
			// handlers.
			e.Handled = true;
			Byte input = 0;
			validKeyFlag = true;

			//数字キー
			if (e.Key >= Key.D0 && e.Key <= Key.D9) {
				Char offset = '0';
				if (e.Key != Key.D0 && shiftFlag) {
					offset = ' ';
				}
				// In the hex pane a digit key gives its value 0 to 9; in the text pane it gives
				// that digit's character code, or with Shift the code counted from the space
				// character, so Shift+1 gives 0x21.
				input = (Byte)(e.Key - Key.D0 + (CaretPosFlag ? 0 : offset));
			}
			//テンキー数字
			else if (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) {
				input = (Byte)(e.Key - Key.NumPad0 + (CaretPosFlag ? 0 : 0x30));
			}
			//ABCDEF
			else if (e.Key >= Key.A && e.Key <= Key.F) {
				// Ctrl+A to Ctrl+F insert nothing, which lets Ctrl+A fall through to select-all
				// below.
				if (ctrlFlag) {
					validKeyFlag = false;
				} else {
					// Letters come out upper case when exactly one of Caps Lock and Shift is
					// active, and lower case otherwise.
					Char offset = 'A';
					if (capslockFlag) {
						if (shiftFlag) {
							offset = 'a';
						}
					} else {
						if (!shiftFlag) {
							offset = 'a';
						}
					}
					// In the hex pane A to F give the nibble values 10 to 15.
					input = (Byte)(e.Key - Key.A + (CaretPosFlag ? 0xA : offset));
				}
			}
			//GHIJ---記号系
			else if (CaretPosFlag == false) {
				if (e.Key >= Key.G && e.Key <= Key.Z) {
					Char offset = 'A';
					if (capslockFlag) {
						if (shiftFlag) {
							offset = 'a';
						}
					} else {
						if (!shiftFlag) {
							offset = 'a';
						}
					}
					input = (Byte)(e.Key - Key.A + offset);
				} else {
					// Each punctuation key maps to one of two fixed byte codes chosen by Shift;
					// unmapped keys fall to the default and insert nothing.
					switch (e.Key) {
						case Key.OemMinus:
							input = (Byte)(shiftFlag ? 0x3D : 0x2D);
							break;
						case Key.Oem7:
							input = (Byte)(shiftFlag ? 0x7E : 0x5E);
							break;
						case Key.Oem5:
							input = (Byte)(shiftFlag ? 0x7C : 0x5C);
							break;
						case Key.Oem3:
							input = (Byte)(shiftFlag ? 0x60 : 0x40);
							break;
						case Key.Oem4:
							input = (Byte)(shiftFlag ? 0x7B : 0x5B);
							break;
						case Key.OemPlus:
							input = (Byte)(shiftFlag ? 0x2B : 0x3B);
							break;
						case Key.Oem1:
							input = (Byte)(shiftFlag ? 0x2A : 0x3A);
							break;
						case Key.Oem6:
							input = (Byte)(shiftFlag ? 0x7D : 0x5D);
							break;
						case Key.OemComma:
							input = (Byte)(shiftFlag ? 0x3C : 0x2C);
							break;
						case Key.OemPeriod:
							input = (Byte)(shiftFlag ? 0x3E : 0x2E);
							break;
						case Key.Oem2:
							input = (Byte)(shiftFlag ? 0x3F : 0x2F);
							break;
						case Key.OemBackslash:
							input = (Byte)(shiftFlag ? 0x5F : 0x5C);
							break;
						case Key.Space:
							input = 0x20;
							break;
						default:
							validKeyFlag = false;
							break;
					}
				}
			} else {
				// A non-hex key in the hex pane abandons a half-typed byte, so the next digit
				// starts a new byte.
				_InputFlag = false;
				validKeyFlag = false;
			}

			if (validKeyFlag) {
				// Cleared so that typing with Shift held does not also extend the selection at the
				// end.
				shiftFlag = false;
				//データ変更処理
				if (ChangeData(input) == false) {
					return;
				}
				AfterChangeData();
			}

			//入力以外の部分
			if (ctrlFlag && e.Key == Key.A) {
				CaretLineIndex = CaretLineMAX;
				CaretColumnIndex = BinaryCaretLastLineColumnMAX;
				SelectionLength = CaretLineIndex * DEF_BINARY_LENGTH_OF_LINE + CaretColumnIndex;
				SelectionLineIndex = 0;
				SelectionColumnIndex = 0;
			} else if (e.Key == Key.Up) {
				if (LineUp(1) == false) {
					return;
				}
			} else if (e.Key == Key.Down) {
				if (LineDown(1) == false) {
					return;
				}
			} else if (e.Key == Key.Left) {
				// Left does nothing at the first byte; otherwise it moves back one byte cell,
				// wrapping to the last byte of the previous line.
				if (CaretLineIndex == 0 && CaretColumnIndex == 0) {
					return;
				}
				CaretColumnIndex -= ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE;
				if (CaretColumnIndex < 0) {
					if (CaretLineIndex > 0) {
						CaretColumnIndex = DEF_BINARY_LAST_COLUMN_INDEX;
						CaretLineIndex--;
					}
				}
			} else if (e.Key == Key.Right) {
				if (NextByte(1) == false) {
					return;
				}
			} else if (e.Key == Key.Home) {
				// Ctrl+Home goes to the first byte, Home to the start of the current line; both
				// return early when already there.
				if (ctrlFlag) {
					if (CaretLineIndex == 0 && CaretColumnIndex == 0) {
						return;
					}
					CaretColumnIndex = 0;
					CaretLineIndex = 0;
				} else {
					if (CaretColumnIndex == 0) {
						return;
					}
					CaretColumnIndex = 0;
				}
			} else if (e.Key == Key.End) {
				// End goes to the last byte of the line (or the data end on the last line),
				// Ctrl+End to the data end; nothing happens when the caret is already there.
				if (CaretLineIndex == CaretLineMAX && CaretColumnIndex >= BinaryCaretLastLineColumnMAX) {
					return;
				}
				if (ctrlFlag) {
					CaretColumnIndex = BinaryCaretLastLineColumnMAX;
					CaretLineIndex = CaretLineMAX;
				} else {
					if (CaretColumnIndex == DEF_BINARY_LAST_COLUMN_INDEX) {
						return;
					}
					if (CaretLineIndex == CaretLineMAX) {
						CaretColumnIndex = BinaryCaretLastLineColumnMAX;
					} else {
						CaretColumnIndex = DEF_BINARY_LAST_COLUMN_INDEX;
					}
				}
			} else if (e.Key == Key.PageUp) {
				if (VisibleFirstLineIndex == 0) {
					if (CaretLineIndex > 0) {
						CaretLineIndex = 0;
					} else {
						return;
					}
				} else {
					Int64 pageStep = VisibleLinesCount - 1;
					if ((CaretLineIndex - pageStep) < 0) {
						CaretLineIndex = 0;
					} else {
						CaretLineIndex -= pageStep;
					}
				}
			} else if (e.Key == Key.PageDown) {
				// When the last data line is already visible, PageDown jumps straight to it and
				// clamps the column to the data end.
				if (VisibleFirstLineIndex <= CaretLineMAX &&
					VisibleLastLineIndex >= CaretLineMAX) {
					if (CaretLineIndex == CaretLineMAX) {
						return;
					}
					if (CaretLineIndex < CaretLineMAX) {
						CaretLineIndex = CaretLineMAX;
						if (CaretLineIndex == CaretLineMAX && CaretColumnIndex > BinaryCaretLastLineColumnMAX) {
							CaretColumnIndex = BinaryCaretLastLineColumnMAX;
						}
					}
				} else {
					Int64 pageStep = VisibleLinesCount - 1;
					// A step that would pass the last line lands on the data end instead.
					if ((CaretLineIndex + pageStep) > CaretLineMAX) {
						CaretLineIndex = CaretLineMAX;
						CaretColumnIndex = BinaryCaretLastLineColumnMAX;
					} else {
						CaretLineIndex += pageStep;
						if (CaretLineIndex == CaretLineMAX && CaretColumnIndex > BinaryCaretLastLineColumnMAX) {
							CaretColumnIndex = BinaryCaretLastLineColumnMAX;
						}
					}
				}
			} else if (e.Key == Key.Delete) {
				// Deletes the selection if there was one, otherwise the byte under the caret.
				DeleteData(prevSelection);
				AfterChangeData();
			} else if (e.Key == Key.Back) {
				// Backspace with a selection deletes the selection; otherwise it deletes the byte
				// before the caret.
				if (prevSelection != 0) {
					DeleteData(prevSelection);
				} else if (BackspaceData() == false) {
					return;
				}
				AfterChangeData();
			} else {
				// Keys that neither type nor navigate are released so other handlers can process
				// them.
				if (validKeyFlag == false) {
					e.Handled = false;
				}
			}

			// Keeps the caret in view: above the top it becomes the first row, at or below the
			// last row it is placed on the second-to-last row, since the last may be only partly
			// visible.
			if (CaretLineIndex < VisibleFirstLineIndex) {
				VisibleFirstLineIndex = CaretLineIndex;
				RaiseEvent(new RoutedEventArgs(SetScrollBarPositionEvent));
			} else if (CaretLineIndex >= VisibleLastLineIndex) {
				VisibleFirstLineIndex = CaretLineIndex - VisibleLinesCount + 2;
				RaiseEvent(new RoutedEventArgs(SetScrollBarPositionEvent));
			}

			// Shift extends or shrinks the selection from the caret position held before the key;
			// other keys just report the caret change.
			if (shiftFlag) {
				SetSelection(prevCaretLineIndex, prevCaretColumnIndex);
			} else {
				RaiseEvent(new RoutedEventArgs(ChangeSelectionEvent));
			}
			_DisplayCaret = true;
			InvalidateVisual();
		}

		/// <summary>
		/// データの変更
		/// </summary>
		private Boolean ChangeData(Byte input) {
			// Writes one typed value at the caret and returns false only when the caret cannot
			// then advance.
			Int32 inputLength = 1;
			Int32 dataColumn = CaretColumnIndex / ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE;
			Byte[] rawBytes;
			if (CaretPosFlag) {
				// The first hex digit is stored as the whole byte (inserting a byte in insert
				// mode), and the caret stays.
				if (_InputFlag == false) {
					SetBinaryData(dataColumn, input, OverWriteMode);
					_InputFlag = true;
				} else {
					// The second digit always overwrites the byte just written, shifting the first
					// digit into the high nibble: typing A then 5 stores 0x0A and then (0x0A << 4)
					// + 5 = 0xA5.
					SetBinaryData(dataColumn, (Byte)((BinData.GetBinData(CaretLineIndex, dataColumn) << 4) + input), true);
					_InputFlag = false;
				}
				rawBytes = new Byte[] { input };
			} else {
				// In UTF-16 a typed character becomes two bytes, the code followed by 0, and the
				// caret moves two bytes.
				if (CaracterCode == EN_CHARACTER_CODE.EN_UTF16) {
					rawBytes = new Byte[] { input, 0 };
					SetBinaryArrayData(rawBytes, false);
					inputLength = 2;
				} else {
					SetBinaryData(dataColumn, input, OverWriteMode);
					rawBytes = new Byte[] { input };
					inputLength = 1;
				}
				_InputFlag = false;
			}
			// The event is raised after each keystroke, with the byte offset of the cell under the
			// caret.
			if (OverWriteMode) {
				RaiseEvent(new ChangeDataEventArgs(ChangeDataFromBinaryEditControlEvent,
					rawBytes, CaretLineIndex * ConstCls.DEF_BYTES_OF_LINE + dataColumn));
			} else {
				RaiseEvent(new ChangeDataEventArgs(DeleteDataFromBinaryEditControlEvent,
					rawBytes, CaretLineIndex * ConstCls.DEF_BYTES_OF_LINE + dataColumn));
			}
			
			// The caret advances only once a byte is complete; it stays put between the two hex
			// digits.
			if (!_InputFlag) {
				if (NextByte(inputLength) == false) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// ファイルを編集した時のファイルサイズ計算
		/// </summary>
		private void SetBinaryData(Int32 dataColumn, Byte input, Boolean overWriteMode) {
			Int64 lineMAX = 0;
			Int32 colMAX = 0;
			// BinData reports the new last line index and last-line end column through the ref
			// arguments, since an insert can change the data length.
			BinData.InputBinaryData(CaretLineIndex, dataColumn, input, ref lineMAX, ref colMAX, overWriteMode);
			CaretLineMAX = lineMAX;
			BinaryCaretLastLineColumnMAX = colMAX;
		}

		/// <summary>
		/// 指定された位置にデータ配列を挿入する
		/// </summary>
		/// <param name="byteArray"></param>
		/// <param name="bMoveCarret">カーソルの移動するか</param>
		private void SetBinaryArrayData(Byte[] byteArray, Boolean bMoveCarret) {
			Int64 lineMAX = 0;
			Int32 colMAX = 0;
			Int64 offset = GetCaretPositionAsBinaryOffset();
			// Writes at the caret's byte offset, replacing or inserting according to
			// OverWriteMode.
			BinData.SetBinaryArray(byteArray, offset, ref lineMAX, ref colMAX, OverWriteMode);
			if (bMoveCarret) {
				// When moving the caret it lands on the byte after the written data, so writing 3
				// bytes at offset 14 puts it at offset 17.
				offset += byteArray.Length;
				CaretLineIndex = offset / ConstCls.DEF_BYTES_OF_LINE;
				CaretColumnIndex = ((Int32)offset % ConstCls.DEF_BYTES_OF_LINE) * ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE;
				RaiseEvent(new RoutedEventArgs(ChangeSelectionEvent));
			}
			CaretLineMAX = lineMAX;
			BinaryCaretLastLineColumnMAX = colMAX;
		}

		/// <summary>
		/// ファイルを編集した時のファイルサイズ計算
		/// </summary>
		private Boolean DeleteData(Int64 prevSelectionLength) {
			//カーソルの位置がdataによって存在する最後の場合は無視する
			if (CaretLineIndex == CaretLineMAX && CaretColumnIndex == BinaryCaretLastLineColumnMAX && prevSelectionLength == 0) {
				SystemSounds.Beep.Play();
				return false;
			}
			// Defaults to the caret's own byte, used when there is no selection because
			// GetSelectPositionForDrawing then leaves these values as they are.
			Int64 startLine = CaretLineIndex;
			Int32 startCol = CaretColumnIndex;
			Int64 endLine = CaretLineIndex;
			Int32 endCol = CaretColumnIndex;
			GetSelectPositionForDrawing(prevSelectionLength, ref startLine, ref startCol, ref endLine, ref endCol);
			Int64 lineMAX = 0;
			Int32 colMAX = 0;
			// Columns are turned into byte indexes before calling BinData, which removes the range
			// with undo support and reports the new extent.
			BinData.DeleteDataWithUndoRedo(
				startLine, startCol / ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE, endLine, endCol / ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE, ref lineMAX, ref colMAX);

			// The caret moves to the start of the removed range, and the event reports that
			// offset.
			SetBinaryEditMember(startLine, startCol, lineMAX, colMAX);
			Byte[] rawBytes = new Byte[] { 0 };
			RaiseEvent(new ChangeDataEventArgs(DeleteDataFromBinaryEditControlEvent,
				rawBytes, GetLineColAsBinaryOffset(startLine, startCol)));
			return true;
		}

		/// <summary>
		/// ファイルを編集した時のファイルサイズ計算
		/// </summary>
		private Boolean BackspaceData() {
			//カーソルの位置が先頭の場合は無視する
			if (CaretLineIndex == 0 && CaretColumnIndex == 0) {
				SystemSounds.Beep.Play();
				return false;
			}
			Int64 line = CaretLineIndex;
			// The byte before the caret is the previous cell, or the last cell of the previous
			// line when the caret is at column 0.
			Int32 col = CaretColumnIndex - ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE;
			if (col < 0) {
				line--;
				col = DEF_BINARY_LAST_COLUMN_INDEX;
			}
			Int64 lineMAX = 0;
			Int32 colMAX = 0;
			BinData.DeleteDataWithUndoRedo(line, col / ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE, line, col / ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE, ref lineMAX, ref colMAX);
			SetBinaryEditMember(line, col, lineMAX, colMAX);
			Byte[] rawBytes = new Byte[] { 0 };
			RaiseEvent(new ChangeDataEventArgs(DeleteDataFromBinaryEditControlEvent,
				rawBytes, GetLineColAsBinaryOffset(line, col)));
			return true;
		}

		/// <summary>
		/// キャレットを次のバイトに移動する
		/// </summary>
		/// <param name="upCnt"></param>
		/// <returns></returns>
		private Boolean NextByte(Int32 upCnt = 1) {
			// Fails only when the caret is already at the end of the data.
			if (CaretLineIndex == CaretLineMAX && CaretColumnIndex >= BinaryCaretLastLineColumnMAX) {
				return false;
			}
			Int32 next = CaretColumnIndex + ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE * upCnt;
			if (next > DEF_BINARY_LAST_COLUMN_INDEX) {
				Int64 addedValue = GetCaretPositionAsBinaryOffset() + upCnt;
				CaretLineIndex = addedValue / ConstCls.DEF_BYTES_OF_LINE;
				CaretColumnIndex = (Int32)addedValue % ConstCls.DEF_BYTES_OF_LINE * ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE;
			} else {
				CaretColumnIndex = next;
			}
			return true;
		}

		/// <summary>
		/// キャレットをアップする
		/// </summary>
		/// <param name="upCnt"></param>
		/// <returns></returns>
		private Boolean LineUp(Int32 upCnt = 1) {
			if (CaretLineIndex == 0) {
				return false;
			}
			CaretLineIndex -= upCnt;
			return true;
		}

		/// <summary>
		/// キャレットをダウンする
		/// </summary>
		/// <param name="downCnt"></param>
		private Boolean LineDown(Int32 downCnt = 1) {
			// Fails on the last line; landing on the last line clamps the column to the data end,
			// since that line may be short.
			if (CaretLineIndex >= CaretLineMAX) {
				return false;
			}
			CaretLineIndex += downCnt;
			//キャレットと行数が同じ時(2\行目以降)はキャレットが８上限をこえていたら後戻りする
			if (CaretLineIndex == CaretLineMAX && CaretColumnIndex > BinaryCaretLastLineColumnMAX) {
				CaretColumnIndex = BinaryCaretLastLineColumnMAX;
			}
			return true;
		}

		/// <summary>
		/// 選択範囲の設定
		/// </summary>
		private void SetSelection(Int64 prevCaretLineIndex, Int32 prevCaretColumnIndex) {
			// With no selection the previous caret becomes the anchor; otherwise the anchor is
			// kept and the length is re-measured to the caret, becoming zero when the caret
			// returns to the anchor.
			if (SelectionLength == 0) {
				SelectionLength = CaretLineIndex * DEF_BINARY_LENGTH_OF_LINE + CaretColumnIndex -
						(prevCaretLineIndex * DEF_BINARY_LENGTH_OF_LINE + prevCaretColumnIndex);
				SelectionLineIndex = prevCaretLineIndex;
				SelectionColumnIndex = prevCaretColumnIndex;
			} else {
				if (CaretLineIndex == SelectionLineIndex && CaretColumnIndex == SelectionColumnIndex) {
					SelectionLength = 0;
				} else {
					SelectionLength = CaretLineIndex * DEF_BINARY_LENGTH_OF_LINE +
						CaretColumnIndex - (SelectionLineIndex * DEF_BINARY_LENGTH_OF_LINE + SelectionColumnIndex);
				}
			}
			RaiseEvent(new RoutedEventArgs(ChangeSelectionEvent));
		}


		/// <summary>
		/// With allFlag, selects the whole item (a structure's full span or one member's bytes);
		/// otherwise selects Length bytes from startParam.
		/// </summary>
		public void SetCursorPos(CStructData data, Int64 startParam, Boolean allFlag) {
			Int64 startIdx;
			Int64 endIdx;
			if (allFlag) {
				startIdx = data.StartIdx;
				if (data.DataType.IsStructOrUnion()) {
					endIdx = data.EndIdx;
				} else {
					endIdx = startIdx + data.Length - 1;
				}
			} else {
				startIdx = startParam;
				endIdx = startIdx + data.Length - 1;
			}
			//キャレットをデータの先頭に移す
			Int64 line = startIdx / ConstCls.DEF_BYTES_OF_LINE;
			Int32 column = (Int32)((startIdx % ConstCls.DEF_BYTES_OF_LINE) * ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE);
			// Does nothing when the start lies at or past the end of the data.
			if (line > CaretLineMAX || ((line == CaretLineMAX) && (column >= BinaryCaretLastLineColumnMAX))) {
				return;
			}
			CaretLineIndex = line;
			CaretColumnIndex = column;
			// Uses the position just after the last byte as the anchor, giving a negative length
			// that reaches back to the caret at the item's start.
			Int64 endLine = (endIdx + 1) / ConstCls.DEF_BYTES_OF_LINE;
			Int32 endColumn = (Int32)(((endIdx + 1) % ConstCls.DEF_BYTES_OF_LINE) * ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE);
			SelectionLength = 0;
			SetSelection(endLine, endColumn);
			if (CaretLineIndex < VisibleFirstLineIndex || CaretLineIndex > VisibleLastLineIndex) {
				VisibleFirstLineIndex = CaretLineIndex;
				RaiseEvent(new RoutedEventArgs(SetScrollBarPositionEvent));
			}
			InvalidateVisual();
		}

		/// <summary>
		/// データ情報ツリーのデータ変更
		/// </summary>
		/// <param name="data"></param>
		/// <param name="startIdx"></param>
		/// <returns></returns>
		public Boolean ChangeDataFromInformationGrid(Byte[] data, Int64 startIdx) {
			Int64 lineMAX = 0;
			Int32 colMAX = 0;
			// Always overwrites at the given byte offset; the caret and the view are not changed
			// and no redraw is requested.
			Boolean ret = BinData.SetBinaryArray(data, startIdx, ref lineMAX, ref colMAX, true);
			CaretLineMAX = lineMAX;
			BinaryCaretLastLineColumnMAX = colMAX;
			return ret;
		}

		/// <summary>
		/// 編集後の処理
		/// </summary>
		private void AfterChangeData() {
			// Reruns the search so highlights match the edited data, then raises ResizedEvent so
			// the host can update for a changed length.
			BinData.SearchWords();
			RaiseEvent(new RoutedEventArgs(ResizedEvent));
		}

		#region 検索処理

		/// <summary>
		/// 検索状態かどうか
		/// </summary>
		/// <returns></returns>
		public Boolean IsSearching() {
			// A search counts as active while any hit is stored.
			if (BinData.Search.Results.Count == 0) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// 文字列検索
		/// </summary>
		/// <param name="word"></param>
		public Boolean SearchWords(String word, EN_CHARACTER_CODE cd) {
			return BinData.ProcSearchWords(word, cd);
		}

		/// <summary>
		/// 選択範囲の設定
		/// </summary>
		private void SetSelection(CSearchResult result) {
			// Puts the caret just after the hit, on the next line when the hit ends a line, and
			// anchors the selection at the hit's start, so the length is positive.
			Int32 endCol = result.EndColumn + 1;
			if (endCol == ConstCls.DEF_BYTES_OF_LINE) {
				CaretLineIndex = result.EndLine + 1;
				CaretColumnIndex = 0;
			} else {
				CaretLineIndex = result.EndLine;
				CaretColumnIndex = endCol * ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE;
			}
			SelectionLength = 0;
			SetSelection(result.StartLine, result.StartColumn * ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE);
			// Scrolls only when the hit's first line is off screen, making it the top row.
			if (result.StartLine < VisibleFirstLineIndex || result.StartLine > VisibleLastLineIndex) {
				VisibleFirstLineIndex = result.StartLine;
				RaiseEvent(new RoutedEventArgs(SetScrollBarPositionEvent));
			}
		}

		/// <summary>
		/// 次の検索文字
		/// </summary>
		public Boolean NextSearchWord(Boolean prevReturn) {
			Boolean ret = false;
			if (BinData.Search.Results.Count > 0) {
				// Searches from the caret's byte; prevReturn is passed to BinData as given.
				var result = BinData.GetNextSearchWord(CaretLineIndex, CaretColumnIndex / ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE, prevReturn);
				if (result != null) {
					SetSelection(result);
					InvalidateVisual();
					ret = true;
				}
			}
			return ret;
		}

		/// <summary>
		/// 前の検索文字
		/// </summary>
		public Boolean PrevSearchWord() {
			Boolean ret = false;
			if (BinData.Search.Results.Count > 0) {
				var result = BinData.GetPrevSearchWord(CaretLineIndex, CaretColumnIndex / ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE);
				if (result != null) {
					SetSelection(result);
					InvalidateVisual();
					ret = true;
				}
			}
			return ret;
		}

		/// <summary>
		/// 検索終了
		/// </summary>
		public void ClearSearch() {
			BinData.Search.Clear();
			RaiseEvent(new RoutedEventArgs(ResizedEvent));
		}
		#endregion 検索処理

		#region アンドゥードゥ

		public Boolean Undo(ref CUndoRedo? und, ref Boolean nextUndo) {
			Int64 lineMax = 0;
			Int32 colMax = 0;
			// BinData restores the data and returns the record it applied; the caret moves to that
			// record's start, converted from a byte column to a text column.
			if (!BinData.Undo(ref lineMax, ref colMax, ref und, ref nextUndo)) {
				return false;
			}
			// Success from BinData without a record is still reported as failure, and nothing is
			// redrawn.
			if (und == null) {
				return false;
			}
			SetBinaryEditMember(und.StartLine, und.StartColumn * ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE, lineMax, colMax);
			SetVisibleFirstLineInVisiblePosition();
			InvalidateVisual();
			AfterChangeData();
			return true;
		}

		public Boolean Redo(ref CUndoRedo? red, ref Boolean nextRedo) {
			Int64 lineMax = 0;
			Int32 colMax = 0;
			if (!BinData.Redo(ref lineMax, ref colMax, ref red, ref nextRedo)) {
				return false;
			}
			if (red == null) {
				return false;
			}
			SetBinaryEditMember(red.StartLine, red.StartColumn * ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE, lineMax, colMax);
			SetVisibleFirstLineInVisiblePosition();
			InvalidateVisual();
			AfterChangeData();
			return true;
		}

		#endregion アンドゥードゥ

		#region コピーペースト

		public void Cut() {
			if (this.SelectionLength == 0) {
				return;
			}
			Int64 startLine = 0;
			Int32 startCol = 0;
			Int64 endLine = 0;
			Int32 endCol = 0;
			// Start and end come as text columns and are divided into byte indexes for BinData,
			// which removes the range and returns its bytes.
			GetSelectPositionForDrawing(this.SelectionLength, ref startLine, ref startCol, ref endLine, ref endCol);
			Int64 lineMax = 0;
			Int32 colMax = 0;
			Byte[]? curBytes = BinData.CutAndGetBinaryValue(startLine, startCol / ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE, endLine, endCol / ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE, ref lineMax, ref colMax);
			if (curBytes != null) {
				// The clipboard is set only when bytes came back, but the selection, caret and
				// events are updated either way.
				Clipboard.SetDataObject(SetClipboard(curBytes));
			}
			SelectionLength = 0;
			SetBinaryEditMember(startLine, startCol, lineMax, colMax);
			Byte[] rawBytes = new Byte[] { 0 };
			RaiseEvent(new ChangeDataEventArgs(DeleteDataFromBinaryEditControlEvent,
				rawBytes, GetLineColAsBinaryOffset(startLine, startCol)));
			SetVisibleFirstLineInVisiblePosition();
			InvalidateVisual();
			AfterChangeData();
		}

		public void Copy() {
			if (this.SelectionLength == 0) {
				return;
			}
			Int64 startLine = 0;
			Int32 startCol = 0;
			Int64 endLine = 0;
			Int32 endCol = 0;
			GetSelectPositionForDrawing(this.SelectionLength, ref startLine, ref startCol, ref endLine, ref endCol);
			Int64 startIdx = GetLineColAsBinaryOffset(startLine, startCol);
			// Count is inclusive of both ends; with three columns per byte a selection ending at
			// column 5 on the start line covers bytes 0 and 1, so the count is 2.
			Int64 count = GetLineColAsBinaryOffset(endLine, endCol) - startIdx + 1;
			Byte[]? curBytes = BinData.GetBinaryValue(startIdx, count);
			if (curBytes != null) {
				Clipboard.SetDataObject(SetClipboard(curBytes));
			}
		}

		private DataObject SetClipboard(Byte[] curBytes) {
			var returnValue = new DataObject();
			// Stores the raw bytes in the private format for a lossless paste back into this
			// control, plus a text version for other programs.
			returnValue.SetData(ConstCls.DEF_CLIPBOARD_FORMAT, curBytes);
			//文字コードに合わせて文字列に変換しコピーする
			switch (CaracterCode) {
				case EN_CHARACTER_CODE.EN_UTF8:
					returnValue.SetData(DataFormats.UnicodeText, Encoding.UTF8.GetString(curBytes));
					break;
				case EN_CHARACTER_CODE.EN_UTF16:
					returnValue.SetData(DataFormats.UnicodeText, Encoding.Unicode.GetString(curBytes));
					break;
				// Any other character code, including EUC-JP, is put on the clipboard as Shift_JIS
				// text.
				default:
					returnValue.SetData(DataFormats.Text, Encoding.GetEncoding("shift_jis").GetString(curBytes));
					break;
			}
			return returnValue;
		}

		public void Paste() {
			IDataObject cd = Clipboard.GetDataObject();

			if (cd != null) {
				// Raw bytes from this control are preferred; text is only used when that format is
				// absent, and is encoded with the current character code.
				var curBytes = (Byte[])cd.GetData(ConstCls.DEF_CLIPBOARD_FORMAT);
				if (curBytes == null) {
					String pasteClipboard;
					//文字コードに合わせて文字列に変換しコピーする
					switch (CaracterCode) {
						case EN_CHARACTER_CODE.EN_UTF8:
							//文字データの取得
							pasteClipboard = (String)cd.GetData(DataFormats.UnicodeText);
							if (pasteClipboard == null || pasteClipboard == "") {
								return;
							}
							curBytes = Encoding.UTF8.GetBytes(pasteClipboard);
							//バイナリデータに変換
							if (curBytes.Length == 0) {
								return;
							}
							break;
						case EN_CHARACTER_CODE.EN_UTF16:
							//文字データの取得
							pasteClipboard = (String)cd.GetData(DataFormats.UnicodeText);
							if (pasteClipboard == null || pasteClipboard == "") {
								return;
							}
							curBytes = Encoding.Unicode.GetBytes(pasteClipboard);
							//バイナリデータに変換
							if (curBytes.Length == 0) {
								return;
							}
							break;
						default:
							//文字データの取得
							pasteClipboard = (String)cd.GetData(DataFormats.Text);
							if (pasteClipboard == null || pasteClipboard == "") {
								return;
							}
							curBytes = Encoding.GetEncoding("shift_jis").GetBytes(pasteClipboard);
							//バイナリデータに変換
							if (curBytes.Length == 0) {
								return;
							}
							break;
					}
				}
				// The offset is read before the write, since SetBinaryArrayData moves the caret
				// past the pasted bytes.
				Int64 offset = GetCaretPositionAsBinaryOffset();
				SetBinaryArrayData(curBytes, true);
				if (OverWriteMode) {
					RaiseEvent(new ChangeDataEventArgs(ChangeDataFromBinaryEditControlEvent, curBytes, offset));
				} else {
					RaiseEvent(new ChangeDataEventArgs(DeleteDataFromBinaryEditControlEvent, curBytes, offset));
				}
				SetVisibleFirstLineInVisiblePosition();
				InvalidateVisual();
				AfterChangeData();
			}
		}

		#endregion コピーペースト

		////////////////////////////////
		///  Test用
		////////////////////////////////

		public void TEST_OnKeyDown(KeyEventArgs key) {
			// Sets up App.CmData first so the key handler can be called outside the running
			// application.
			TEST_Init();
			this.OnKeyDown(key);
		}

		public void TEST_Init() {
			App.CmData = new CommonData();
		}


		////////////////////////////////
		///  テキストボックスインタフェースに必要なメソッド群
		////////////////////////////////

		/// <summary>
		/// オートマチオブジェクトを返す
		/// </summary>
		/// <returns></returns>
		protected override AutomationPeer OnCreateAutomationPeer() {
			// Supplies the accessibility peer for this control.
			return new BinaryEditControlAutomationPeer(this);
		}
	}
}
