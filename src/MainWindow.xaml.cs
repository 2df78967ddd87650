/*
 * Serves as the main window of a binary analyzer, linking a hex editor control (BinEditControl), a
 * struct-definition text box (StructTextBox) and an information grid (informationGrid), with a
 * separate scroll bar for the editor. The child controls raise routed events that the window
 * handles, and each handler forwards the change to the other views so they stay in step.
 * AnalyzeAndReDraw parses the struct text against the loaded bytes into a CAnalyze, then gives its
 * ListC to both the editor and the grid. Settings are restored in the constructor and
 * Window_Loaded and written back in Window_Closing. Only the first _FileSelect entry is read; it
 * supplies the file name, offset, size and base virtual address for loading, saving, the title and
 * address display.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using MessageBox = System.Windows.MessageBox;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;

namespace AnalyzeBin
{
	/// <summary>
	/// MainWindow.xaml の相互作用ロジック
	/// </summary>
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Exposes the informationGrid element created by XAML; InitWindow reaches the grid through
		/// this property.
		/// </summary>
		public CInformationGrid InformationGrid { get { return informationGrid; } }
		/// <summary>
		/// Set to null by AnalyzeClear and replaced by AnalyzeAndReDraw. It stays non-null even
		/// when AnalyzeC returns false, but in that case its list is not handed to the editor or
		/// the grid. The struct-line and grid-row handlers use it to map a line to a member.
		/// </summary>
		public CAnalyze? Ana;

		#region イベント
		/// <summary>
		/// Each of these event wrappers calls AddHandler on the window for a routed event owned by
		/// a child control type, so events raised by descendant controls and routed up to the
		/// window reach the handlers wired in the constructor without subscribing to each control.
		/// </summary>
		public event RoutedEventHandler Resized
		{
			add { AddHandler(CBinaryEditControl.ResizedEvent, value); }
			remove { RemoveHandler(CBinaryEditControl.ResizedEvent, value); }
		}

		public event RoutedEventHandler SetScrollBarPositionH
		{
			add { AddHandler(CBinaryEditControl.SetScrollBarPositionEvent, value); }
			remove { RemoveHandler(CBinaryEditControl.SetScrollBarPositionEvent, value); }
		}

		public event RoutedEventHandler SetSelectionH
		{
			add { AddHandler(CBinaryEditControl.ChangeSelectionEvent, value); }
			remove { RemoveHandler(CBinaryEditControl.ChangeSelectionEvent, value); }
		}

		public event RoutedEventHandler ChangeDataFromBinaryEditControl
		{
			add { AddHandler(CBinaryEditControl.ChangeDataFromBinaryEditControlEvent, value); }
			remove { RemoveHandler(CBinaryEditControl.ChangeDataFromBinaryEditControlEvent, value); }
		}

		public event RoutedEventHandler DeleteDataFromBinaryEditControl
		{
			add { AddHandler(CBinaryEditControl.DeleteDataFromBinaryEditControlEvent, value); }
			remove { RemoveHandler(CBinaryEditControl.DeleteDataFromBinaryEditControlEvent, value); }
		}

		public event RoutedEventHandler ChangeOverWriteMode
		{
			add { AddHandler(CBinaryEditControl.ChangeOverWriteModeEvent, value); }
			remove { RemoveHandler(CBinaryEditControl.ChangeOverWriteModeEvent, value); }
		}

		/// <summary>
		/// Raised by the struct text box when a line is selected; handled by
		/// StructTextBox_SetCursorPosForbinData, which moves the binary caret to that member.
		/// </summary>
		public event RoutedEventHandler SelectedMember
		{
			add { AddHandler(CStructTextBox.SelectedMemberEvent, value); }
			remove { RemoveHandler(CStructTextBox.SelectedMemberEvent, value); }
		}

		/// <summary>
		/// The next three events come from the information grid: a row was selected, an up/down
		/// button was pressed, or a value was edited and has to be written back into the binary
		/// data.
		/// </summary>
		public event RoutedEventHandler SelectedInformation
		{
			add { AddHandler(CInformationGrid.SelectedInformationEvent, value); }
			remove { RemoveHandler(CInformationGrid.SelectedInformationEvent, value); }
		}

		public event RoutedEventHandler UpDownButton
		{
			add { AddHandler(CInformationGrid.UpDownButtonEvent, value); }
			remove { RemoveHandler(CInformationGrid.UpDownButtonEvent, value); }
		}

		public event RoutedEventHandler ChangeDataFromInformationGrid
		{
			add { AddHandler(CInformationGrid.ChangeDataFromInformationGridEvent, value); }
			remove { RemoveHandler(CInformationGrid.ChangeDataFromInformationGridEvent, value); }
		}

		#endregion イベント


		#region フィールド
			/// <summary>
			/// Created in Window_Loaded to keep the scrolling of StructTextBox and informationGrid
			/// in step; it is assigned only there and is kept in a field so the object stays
			/// referenced.
			/// </summary>
			private CScrollSynchronize? _Sync;
			/// <summary>
			/// Holds the selection returned by FileSelectWindow; only index 0 is read. An empty
			/// list means the data was never loaded from or saved to a file, so addresses use a
			/// base of 0. Menu_SAVE_Click adds an entry the first time it saves.
			/// </summary>
			private List<CFileSelect> _FileSelect;
			/// <summary>
			/// Together with _PrevSearchCharacterCode, records the last successful binary search.
			/// Pressing Enter again with the same words and the same character code then steps to
			/// the next match instead of starting a new search.
			/// </summary>
			private string _PrevSearchWords = "";
		private EN_CHARACTER_CODE _PrevSearchCharacterCode;
		/// <summary>
		/// The current font size. Its ToString text is compared with the font menu headers to find
		/// and uncheck the previously selected item, so it must match a header exactly (for example
		/// 12 becomes "12").
		/// </summary>
		private double _FontSIze;
			/// <summary>
			/// Shared with CAnalyze during analysis and with DataTypeWindow for editing; it is
			/// written out by SaveFile when the window closes.
			/// </summary>
			private CDataTypeManage _DataTypeManage;
		#endregion フィールド関連

		#region コンストラクタ
		/// <summary>
		/// The order is fixed: the XAML controls first, then the event wiring, the combo box items,
		/// the reset through InitWindow, and last the saved window, grid and font settings.
		/// </summary>
		public MainWindow()
		{
			// Creates every named control used below, so it has to run before anything else
			// touches them.
			InitializeComponent();

			// 初期化（Windowが表示された直後でStructAdornerのコンストラクタを呼ぶと選択行の背景色が更新されないので）
			ContentRendered += (s, e) =>
			{
				AdornerLayer.GetAdornerLayer(StructTextBox).Add(new CStructAdorner(StructTextBox));
				AdornerLayer.GetAdornerLayer(BinScrollBar).Add(new CBinaryScrollAdorner(BinScrollBar));
				// The returned instance is not stored, so any effect comes only from its
				// constructor.
				new CStructAdorner(this);
			};

			// イベント引っ掛け
			Resized += new RoutedEventHandler(BinEditControl_Resized);
			// The handlers are attached in the constructor, before the window is shown, so the
			// first resize and selection events from the editor are already handled.
			SetScrollBarPositionH += new RoutedEventHandler(BinEditControl_SetScrollBarPosition);
			SetSelectionH += new RoutedEventHandler(BinEditControl_ChangeSelection);
			ChangeDataFromBinaryEditControl += new RoutedEventHandler(BinEditControl_ChangeDataFromBinaryEditControl);
			DeleteDataFromBinaryEditControl += new RoutedEventHandler(BinEditControl_DeleteDataFromBinaryEditControl);
			ChangeOverWriteMode += new RoutedEventHandler(BinEditControl_ChangeOverWriteMode);

			// Connects the struct-box and grid events to the handlers that keep the editor caret,
			// grid row and struct line pointing at the same member.
			SelectedMember += new RoutedEventHandler(StructTextBox_SetCursorPosForbinData);
			SelectedInformation += new RoutedEventHandler(CInformationGrid_SelectedInformation);
			UpDownButton += new RoutedEventHandler(CInformationGrid_UpDownButton);
			ChangeDataFromInformationGrid += new RoutedEventHandler(CInformationGrid_ChangeDataFromInformationGrid);

			// 初期化
			_FileSelect = new List<CFileSelect>();

			// コンボボックス初期化
			CodeComboBox.Items.Add(Properties.Resources.COMBO_CODE_1);
			// Item order matters. CodeComboBox.SelectedIndex is cast to EN_CHARACTER_CODE,
			// EndianComboBox.SelectedIndex to EN_ENDIAN, and AlignmentComboBox.SelectedIndex is
			// passed straight to CAnalyze.
			CodeComboBox.Items.Add(Properties.Resources.COMBO_CODE_2);
			CodeComboBox.Items.Add(Properties.Resources.COMBO_CODE_3);
			CodeComboBox.Items.Add(Properties.Resources.COMBO_CODE_4);
			EndianComboBox.Items.Add(Properties.Resources.COMBO_ENDIAN_1);
			EndianComboBox.Items.Add(Properties.Resources.COMBO_ENDIAN_2);
			AlignmentComboBox.Items.Add(Properties.Resources.COMBO_ALINE_0);
			AlignmentComboBox.Items.Add(Properties.Resources.COMBO_ALINE_1);

			// 他
			InitWindow();

			// 設定値復元
			Properties.Settings setting = Properties.Settings.Default;

			// ウィンドウサイズ、位置の復元
			this.Left = setting.SETTING_MAIN_WINDOW_LEFT;
			// Restores the normal window bounds. Maximized state is applied separately at the end
			// of the constructor.
			this.Top = setting.SETTING_MAIN_WINDOW_TOP;
			this.Width = setting.SETTING_MAIN_WINDOW_WIDTH;
			this.Height = setting.SETTING_MAIN_WINDOW_HEIGHT;

			// Each grid column i reads a setting named SETTING_GRID_COLUMN_ followed by i as two
			// digits, in the form "displayIndex,width". For example, "2,120.5" gives DisplayIndex
			// 2 and Width 120.5. An empty value or one with fewer than two parts is ignored, and
			// each part that fails to parse keeps the XAML default.
			foreach (var value in informationGrid.Columns)
			{
				// IndexOf gives the column's position in the collection, which names its setting;
				// it is not the possibly reordered DisplayIndex.
				int i = informationGrid.Columns.IndexOf(value);
				string column = Properties.Settings.Default[$"SETTING_GRID_COLUMN_{i:00}"].ToString();
				if (!string.IsNullOrEmpty(column))
				{
					string[] settingValue = column.Split(',');
					if (settingValue.Length >= 2)
					{
						if (int.TryParse(settingValue[0], out int displayIndex))
						{
							value.DisplayIndex = displayIndex;
						}
						// A saved width of "Auto" or a star size fails double.TryParse, so such a
						// column keeps its XAML width.
						if (double.TryParse(settingValue[1], out double width))
						{
							value.Width = width;
						}
					}
				}
			}

			// フォントサイズ復元
			_FontSIze = setting.SETTING_FONT_SIZE;

			// 最大化状況復元
			if (setting.SETTING_MAIN_WINDOW_STATE)
			{
				// Applied after Left, Top, Width and Height, so the restored size serves as the
				// bounds the window returns to when it is un-maximized.
				this.WindowState = WindowState.Maximized;
			}

			// Created last; both the analysis and the data type dialog use this single instance.
			_DataTypeManage = new CDataTypeManage();
		}
		#endregion コンストラクタ関連


		#region イベント処理関数
		///-------------------------------------------------------------------
		/// <summary>
		///		フォーム初期表示
		/// </summary>
		///-------------------------------------------------------------------
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// ScrollBarの同期をとれるようにする
			_Sync = new CScrollSynchronize(StructTextBox, informationGrid);

			// Runs after the constructor, once the window is loaded. Assigning the combo box
			// indexes below raises their SelectionChanged handlers: the code box updates the
			// editor encoding and the menu checks, while the endian and alignment boxes each run
			// AnalyzeAndReDraw.
			Properties.Settings setting = Properties.Settings.Default;

			// 解析の前回情報を表示
			CodeComboBox.SelectedIndex = setting.SETTING_CODE;
			EndianComboBox.SelectedIndex = setting.SETTING_ENDIAN;
			AlignmentComboBox.SelectedIndex = setting.SETTING_ALIGNMENT;
			// Only the menu check is set from the saved size. Any value other than 8, 12, 16, 18,
			// 24 or 32 checks the 64 item; for example, a stored 10 checks 64.
			switch (setting.SETTING_FONT_SIZE)
			{
				case 8:
					Menu_SHOW_FONT_SIZE_8.IsChecked = true;
					break;
				case 12:
					Menu_SHOW_FONT_SIZE_12.IsChecked = true;
					break;
				case 16:
					Menu_SHOW_FONT_SIZE_16.IsChecked = true;
					break;
				case 18:
					Menu_SHOW_FONT_SIZE_18.IsChecked = true;
					break;
				case 24:
					Menu_SHOW_FONT_SIZE_24.IsChecked = true;
					break;
				case 32:
					Menu_SHOW_FONT_SIZE_32.IsChecked = true;
					break;
				default:
					Menu_SHOW_FONT_SIZE_64.IsChecked = true;
					break;
			}

			// 列幅
			rootGrid.ColumnDefinitions[0].Width = new GridLength(setting.SETTING_BINARY_COLUMN_SIZE, GridUnitType.Star);
			// The saved ActualWidth pixel values are restored as star weights, so the three panes
			// keep their proportions rather than their absolute sizes. For example, 300, 200 and
			// 100 become a 3:2:1 split of whatever width is available.
			rootGrid.ColumnDefinitions[2].Width = new GridLength(setting.SETTING_STRUCT_COLUMN_SIZE, GridUnitType.Star);
			rootGrid.ColumnDefinitions[4].Width = new GridLength(setting.SETTING_INFO_GRID_SIZE, GridUnitType.Star);
		}
		///-------------------------------------------------------------------
		/// <summary>
		///		ウィンドウクローズしたら保存したかどうか聞く
		/// </summary>
		///-------------------------------------------------------------------
		private void Window_Closing(object sender, CancelEventArgs e)
		{
			// 未保存のデータが有ったら確認
			if (BinEditControl.BinData.IsChangeData() && MessageBox.Show(Properties.Resources.MSG_INF_01, Properties.Resources.MSG_INF_TITLE_01, MessageBoxButton.YesNo) == MessageBoxResult.No)
			{
				// Answering No to either unsaved-changes question cancels the close before any
				// setting is written; settings are saved only when both checks pass.
				e.Cancel = true;
				return;
			}
			if (StructTextBox.IsChangeText() && MessageBox.Show(Properties.Resources.MSG_INF_08, Properties.Resources.MSG_INF_TITLE_01, MessageBoxButton.YesNo) == MessageBoxResult.No)
			{
				e.Cancel = true;
				return;
			}

			// 設定保存
			Properties.Settings setting = Properties.Settings.Default;

			// The combo indexes are saved as-is and restored by Window_Loaded, which re-triggers
			// the analysis.
			setting.SETTING_CODE = CodeComboBox.SelectedIndex;
			setting.SETTING_ENDIAN = EndianComboBox.SelectedIndex;
			setting.SETTING_ALIGNMENT = AlignmentComboBox.SelectedIndex;
			setting.SETTING_MAIN_WINDOW_LEFT = this.Left;
			setting.SETTING_MAIN_WINDOW_TOP = this.Top;
			setting.SETTING_MAIN_WINDOW_HEIGHT = this.Height;
			setting.SETTING_MAIN_WINDOW_WIDTH = this.Width;

			foreach (var value in informationGrid.Columns)
			{
				int i = informationGrid.Columns.IndexOf(value);
				// Written in the same "displayIndex,width" form the constructor parses. Width is a
				// DataGridLength, so a non-pixel width is saved as text such as "Auto" that will
				// not parse as a number on restore.
				Properties.Settings.Default[$"SETTING_GRID_COLUMN_{i:00}"] = $"{value.DisplayIndex},{value.Width}";
			}

			// The saved size is taken from whichever font menu item is checked, falling through to
			// 64 when none of the smaller items is checked, which mirrors the mapping in
			// Window_Loaded.
			if (Menu_SHOW_FONT_SIZE_8.IsChecked)
				setting.SETTING_FONT_SIZE = 8.0;
			else if (Menu_SHOW_FONT_SIZE_12.IsChecked)
				setting.SETTING_FONT_SIZE = 12.0;
			else if (Menu_SHOW_FONT_SIZE_16.IsChecked)
				setting.SETTING_FONT_SIZE = 16.0;
			else if (Menu_SHOW_FONT_SIZE_18.IsChecked)
				setting.SETTING_FONT_SIZE = 18.0;
			else if (Menu_SHOW_FONT_SIZE_24.IsChecked)
				setting.SETTING_FONT_SIZE = 24.0;
			else if (Menu_SHOW_FONT_SIZE_32.IsChecked)
				setting.SETTING_FONT_SIZE = 32.0;
			else
				setting.SETTING_FONT_SIZE = 64.0;

			// 列幅保存
			setting.SETTING_BINARY_COLUMN_SIZE = rootGrid.ColumnDefinitions[0].ActualWidth;
			// Pixel widths saved here are read back as star weights, so only the ratios between
			// the three columns matter.
			setting.SETTING_STRUCT_COLUMN_SIZE = rootGrid.ColumnDefinitions[2].ActualWidth;
			setting.SETTING_INFO_GRID_SIZE = rootGrid.ColumnDefinitions[4].ActualWidth;

			// 最大化状態保存
			if (this.WindowState == WindowState.Maximized)
				setting.SETTING_MAIN_WINDOW_STATE = true;
			else
				setting.SETTING_MAIN_WINDOW_STATE = false;

			// Writes every setting changed above, including the jump and data-type dialog
			// positions stored earlier; the data type definitions are then saved to their own
			// file.
			setting.Save();
			_DataTypeManage.SaveFile();
		}
		///-------------------------------------------------------------------
		/// <summary>
		///		ショートカットなどキー入力
		/// </summary>
		///-------------------------------------------------------------------
		private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Handled in the window-level Preview event, so Ctrl+J and F5 work whichever control
			// has focus. Both Ctrl keys are checked so either one counts.
			bool ctrlKey = false;

			if (((Keyboard.GetKeyStates(Key.LeftCtrl) & KeyStates.Down) == KeyStates.Down)
				|| ((Keyboard.GetKeyStates(Key.RightCtrl) & KeyStates.Down) == KeyStates.Down))
			{
				ctrlKey = true;
			}

			switch (e.Key)
			{
				case Key.J:
					if(ctrlKey)
					{
						Menu_JUMP_Click(sender, e);
						e.Handled = true;
					}
					break;

				// F5 runs the analysis whatever modifiers are held, and is marked handled so no
				// child control also reacts to it.
				case Key.F5:
					AnalyzeButton_Click(sender, e);
					e.Handled = true;
					break;
			}
		}

		private void BinScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			// The scroll bar value is a line index, and the editor scrolls to that line.
			BinEditControl.ScrollChanged(e.NewValue);
		}

		private void StructTextBox_ScrollChanged(object sender, ScrollChangedEventArgs e)
		{
			// Forwards the event to the text box's own scroll handling.
			StructTextBox.OnScrollChanged(e);
		}

		/// <summary>
		/// Keeps the scroll bar range in line with the editor's line count and visible lines. Call
		/// it whenever the data length or the font size changes.
		/// </summary>
		private void ResizeScrollBar()
		{
			// When all lines fit in the view, Maximum 0 leaves the thumb with nothing to scroll.
			if (BinEditControl.CaretLineMAX < BinEditControl.VisibleLinesCount)
			{
				BinScrollBar.Maximum = 0;
			}
			else
			{
				// For example, if CaretLineMAX is 100 and 30 lines are visible, then Maximum is
				// 100, ViewportSize is 30, and one page click moves 30 lines. A negative visible
				// count is clamped to 0.
				BinScrollBar.Maximum = BinEditControl.CaretLineMAX;
				if (BinEditControl.VisibleLinesCount >= 0)
					BinScrollBar.ViewportSize = BinEditControl.VisibleLinesCount;
				else
					BinScrollBar.ViewportSize = 0;

				BinScrollBar.SmallChange = 1d;
				BinScrollBar.LargeChange = BinScrollBar.ViewportSize;

				// A viewport exactly as large as the range also means nothing to scroll, so
				// Maximum drops back to 0.
				if (BinScrollBar.ViewportSize == BinScrollBar.Maximum)
					BinScrollBar.Maximum = 0;
			}
			// Redraws the CBinaryScrollAdorner laid over the scroll bar so its markers follow the
			// new range.
			AdornerLayer.GetAdornerLayer(BinScrollBar).Update();
		}
		#endregion イベント処理関数

		#region 

		/// <summary>
		/// Holds the editor's keyboard shortcuts. SearchWordsComboBox_KeyDown also calls it for
		/// non-search keys, so the same Ctrl shortcuts work while typing in the binary search box.
		/// </summary>
		private void BinEditControl_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			bool ctrlKey = false;
			bool shiftKey = false;

			if (((Keyboard.GetKeyStates(Key.LeftCtrl) & KeyStates.Down) == KeyStates.Down)
				|| ((Keyboard.GetKeyStates(Key.RightCtrl) & KeyStates.Down) == KeyStates.Down))
			{
				ctrlKey = true;
			}
			if (((Keyboard.GetKeyStates(Key.LeftShift) & KeyStates.Down) == KeyStates.Down)
				|| ((Keyboard.GetKeyStates(Key.RightShift) & KeyStates.Down) == KeyStates.Down))
			{
				shiftKey = true;
			}

			switch (e.Key)
			{
				case Key.C:
					if (ctrlKey)
					{
						BinEditControl.Copy();
						e.Handled = true;
					}
					break;

				case Key.X:
					if (ctrlKey)
					{
						BinEditControl.Cut();
						e.Handled = true;
					}
					break;

				case Key.V:
					if (ctrlKey)
					{
						BinEditControl.Paste();
						e.Handled = true;
					}
					break;

				case Key.Z:
					if (ctrlKey)
					{
						// The enabled state of Menu_UNDO is the record of whether an undo is
						// available; when it is disabled the key only beeps.
						if (!Menu_UNDO.IsEnabled)
						{
							SystemSounds.Beep.Play();
						}
						else
						{
							Menu_UNDO_Click(sender, e);
						}
						e.Handled = true;
					}
					break;

				case Key.Y:
					if (ctrlKey)
					{
						if (!Menu_REDO.IsEnabled)
						{
							SystemSounds.Beep.Play();
						}
						else
						{
							Menu_REDO_Click(sender, e);
						}
						e.Handled = true;
					}
					break;

				// Shift+F3 searches backward and F3 searches forward, each using the existing
				// search. F3 is marked handled even when it only beeps.
				case Key.F3:
					if (shiftKey)
					{
						if (!PrevSearch.IsEnabled)
						{
							SystemSounds.Beep.Play();
						}
						else
						{
							PrevSearch_Click(sender, e);
						}
					}
					else
					{
						if (!NextSearch.IsEnabled)
						{
							SystemSounds.Beep.Play();
						}
						else
						{
							NextSearch_Click(sender, e);
						}
					}
					e.Handled = true;
					break;

				case Key.F:
					if (ctrlKey)
					{
						SearchWordsComboBox.Focus();
						e.Handled = true;
					}
					break;

				// A bare Ctrl press is swallowed so the editor's own key handling does not receive
				// it.
				case Key.LeftCtrl:
				case Key.RightCtrl:
					// キー無効
					e.Handled = true;
					break;

				case Key.N:
					if (ctrlKey)
					{
						Menu_NEW_Click(sender, e);
						e.Handled = true;
					}
					break;
				case Key.O:
					if (ctrlKey)
					{
						Menu_OPEN_Click(sender, e);
						e.Handled = true;
					}
					break;
			}
		}
		#endregion

		#region ツールバー

		/// <summary>
		/// 新規ボタン
		/// </summary>
		private void NewButton_Click(object sender, RoutedEventArgs e)
		{
			// The toolbar buttons call the menu handlers, so each action follows a single path
			// whichever way it is started.
			Menu_NEW_Click(sender, e);
		}

		/// <summary>
		/// 開くボタン
		/// </summary>
		private void OpenButton_Click(object sender, RoutedEventArgs e)
		{
			Menu_OPEN_Click(sender, e);
		}

		/// <summary>
		/// 保存ボタン
		/// </summary>
		private void SaveAsButton_Click(object sender, RoutedEventArgs e)
		{
			Menu_SAVE_Click(sender, e);
		}

		/// <summary>
		/// 元に戻すボタン
		/// </summary>
		private void UndoButton_Click(object sender, RoutedEventArgs e)
		{
			Menu_UNDO_Click(sender, e);
		}

		/// <summary>
		/// やり直しボタン
		/// </summary>
		private void RedoButton_Click(object sender, RoutedEventArgs e)
		{
			Menu_REDO_Click(sender, e);
		}

		#region アドレス入力モードラベル

		/// <summary>
		/// アドレス入力モードラベルクリック
		/// </summary>
		private void InputMode_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// The mode is toggled first, then the label handler reads the new OverWriteMode.
			BinEditControl.ChangeOverWriteMode();
			BinEditControl_ChangeOverWriteMode(sender, e);
		}
		#endregion

		#endregion ツールバー

		#region イベント
		///-------------------------------------------------------------------
		/// <summary>
		///		新規作成ボタン処理
		/// </summary>
		///-------------------------------------------------------------------
		private void Menu_NEW_Click(object sender, RoutedEventArgs e)
		{
			// 未保存データ確認
			if (BinEditControl.BinData.IsChangeData() && MessageBox.Show(Properties.Resources.MSG_INF_11, Properties.Resources.MSG_INF_TITLE_01, MessageBoxButton.YesNo) == MessageBoxResult.No)
			{
				// The user declined to discard unsaved changes, so the current data stays
				// untouched.
				return;
			}

			// バイナリ情報初期化
			BinEditControl.NewData();
			// The new data has no file: save asks for a name and addresses start at 0.
			_FileSelect.Clear();

			// Resets the title, the undo/redo state of the menu, context menu and toolbar, both
			// search boxes, the address label and the mode label.
			InitWindow();

			// Re-runs the current struct text against the now empty data, so the grid and the
			// editor's analysis reflect the new buffer.
			AnalyzeAndReDraw();
		}

		///-------------------------------------------------------------------
		/// <summary>
		///		開くボタン処理
		/// </summary>
		///-------------------------------------------------------------------
		private void Menu_OPEN_Click(object sender, RoutedEventArgs e)
		{
			// Only FormatException is caught and reported here; any other exception from the
			// dialog or from loading propagates to the caller.
			try
			{
				// 読込対象のファイル名、オフセット、サイズを取得する
				FileSelectWindow fswWindow = new FileSelectWindow();
				// The current selection is passed in so the dialog can show it again.
				fswWindow.SetData(_FileSelect);
				// Continues when ShowDialog returns true, and also on null; only an explicit false
				// cancels.
				if (fswWindow.ShowDialog() != false)
				{
					// The old analysis is dropped before the data is replaced, so the editor never
					// holds results computed for the previous bytes.
					AnalyzeClear();

					_FileSelect = fswWindow.ReturnList();

					// The list is replaced before loading. If LoadFile returns false, the method
					// returns with the new list stored and the analysis cleared, but the title,
					// undo state and scroll bar are left unchanged.
					if (!BinEditControl.LoadFile(_FileSelect[0].strFileName, (long)_FileSelect[0].OffsetRawData, (long)_FileSelect[0].SizeRawData, (long)_FileSelect[0].VirtualAddress)) return;
					SetTitleString();

					// ビットマップエディタの初期化
					Menu_UNDO.IsEnabled = false;
					// Freshly loaded data has no edit history, so undo and redo are disabled in
					// all three places.
					Context_Menu_UNDO.IsEnabled = false;
					UndoButton.IsEnabled = false;
					Menu_REDO.IsEnabled = false;
					Context_Menu_REDO.IsEnabled = false;
					RedoButton.IsEnabled = false;

					// The scroll bar is sized for the new line count before being reset to the
					// top, and the analysis is then rerun on the new bytes.
					ResizeScrollBar();
					BinScrollBar.Value = 0;

					//ビットマップ編集部再描画
					AnalyzeAndReDraw();
				}
			}
			catch (FormatException)
			{
				MessageBox.Show(Properties.Resources.MSG_ERR_04);
			}
		}
		///-------------------------------------------------------------------
		/// <summary>
		///		保存または上書き処理
		/// </summary>
		///-------------------------------------------------------------------
		private void Menu_SAVE_Click(object sender, RoutedEventArgs e)
		{
			// Always shows a save dialog. When a file is loaded its name is prefilled, and
			// OverwritePrompt asks before replacing an existing file.
			var dialog = new SaveFileDialog();	// 新規保存
			if (Properties.Settings.Default.SETTING_SAVE_BIN_DIRECTORY != "")
			{
				dialog.InitialDirectory = Properties.Settings.Default.SETTING_SAVE_BIN_DIRECTORY;
			}

			dialog.Title = Properties.Resources.MSG_INF_TITLE_02;
			dialog.OverwritePrompt = true; //「上書き保存」ダイアログを表示する
			// ファイルが開かれている場合は上書き保存にする
			if(_FileSelect.Count > 0)
			{
				dialog.FileName = _FileSelect[0].strFileName;
			}

			// OKボタンがクリックされたとき
			if (dialog.ShowDialog() != false) {
				// The chosen directory is remembered even if the save that follows fails.
				Properties.Settings.Default.SETTING_SAVE_BIN_DIRECTORY = System.IO.Path.GetDirectoryName(dialog.FileName);

				// Only a successful write updates the file information. Entry 0 keeps its offset,
				// size and virtual address and just takes the new name; a first save adds an entry
				// whose other fields are left at their defaults.
				if (BinEditControl.SaveFile(dialog.FileName))
				{
					// 保存が成功したらファイル情報を書き換える
					if (_FileSelect.Count > 0)
					{
						_FileSelect[0].strFileName = dialog.FileName;
					}
					else
					{
						CFileSelect fileSelect = new CFileSelect();
						fileSelect.strFileName = dialog.FileName;
						_FileSelect.Add(fileSelect);
					}

					SetTitleString();
				}
			}
		}

		///-------------------------------------------------------------------
		/// <summary>
		///		ファイル -> 終了
		/// </summary>
		///-------------------------------------------------------------------
		private void Menu_EXIT_Click(object sender, RoutedEventArgs e)
		{
			// Close raises Window_Closing, so the unsaved-change prompts and the settings save
			// still run.
			Close();
		}

		///-------------------------------------------------------------------
		/// <summary>
		///		解析結果リストをクリアする
		/// </summary>
		///-------------------------------------------------------------------
		private void AnalyzeClear()
		{
			// After this, handlers that check Ana do nothing until the next analysis succeeds, and
			// the editor has no analysis list.
			Ana = null;
			BinEditControl.AnalyzeList = null;
		}

		/// <summary>
		/// Rebuilds the analysis from the current struct text, alignment, endian and binary data,
		/// then pushes the result to the editor and the grid.
		/// </summary>
		private void AnalyzeAndReDraw()
		{
			try
			{
				AnalyzeClear();
				// The grid is cleared first, so a failed analysis or one that returns early leaves
				// it empty rather than showing stale rows.
				informationGrid.SetData(null, 0, 0, (EN_ENDIAN)EndianComboBox.SelectedIndex);

				// The alignment combo index is passed directly to CAnalyze.
				Ana = new CAnalyze(AlignmentComboBox.SelectedIndex);

				// The struct text is parsed against the bytes, using the data's virtual address as
				// the base, the shared data type definitions and the selected endian. A false
				// return leaves Ana set but hands nothing to the editor or the grid.
				if (!Ana.AnalyzeC(StructTextBox.Text, BinEditControl.BinData, (ulong)BinEditControl.BinData.VirtualAddress, _DataTypeManage, (EN_ENDIAN)EndianComboBox.SelectedIndex)) return;
				BinEditControl.AnalyzeList = Ana.ListC;
				// The grid receives the member list, the struct text's line count, the base
				// address and the endian used for the analysis.
				informationGrid.SetData(Ana.ListC, StructTextBox.LineCount, (ulong)BinEditControl.BinData.VirtualAddress, (EN_ENDIAN)EndianComboBox.SelectedIndex);

				// Redraws the adorner over the struct text box so its highlighting matches the new
				// analysis.
				AdornerLayer.GetAdornerLayer(StructTextBox).Update();
			}
			catch (EanalyzeException ex)
			{
				// A parse error carries a line and column, so the struct caret is moved to the
				// error before the message is shown.
				StructTextBox.SetMember(ex.LineCnt, ex.ColumnCnt);
				MessageBox.Show(ex.Message, Properties.Resources.MSG_ERR_TITLE_01);
			}
			catch (Exception ex)
			{
				// Any other failure is wrapped between two resource strings and shown with the
				// same title.
				MessageBox.Show(Properties.Resources.MSG_ERR_05_01 + ex.Message + Properties.Resources.MSG_ERR_05_02, Properties.Resources.MSG_ERR_TITLE_01);
			}

		}

		#region 編集系

		/// <summary>
		/// Undo fills in the undone record and noNext by reference. After a successful undo, redo
		/// is available; when noNext is false nothing is left to undo, so undo is disabled
		/// everywhere.
		/// </summary>
		private void Menu_UNDO_Click(object sender, RoutedEventArgs e)
		{
			bool noNext = false;
			CUndoRedo? undoredo = null;

			// 取消
			if (BinEditControl.Undo(ref undoredo, ref noNext))
			{
				Menu_REDO.IsEnabled = true;
				Context_Menu_REDO.IsEnabled = true;
				RedoButton.IsEnabled = true;
				if (!noNext)
				{
					Menu_UNDO.IsEnabled = false;
					Context_Menu_UNDO.IsEnabled = false;
					UndoButton.IsEnabled = false;
				}

				if (undoredo != null)
				{
					switch (undoredo.Method)
					{
						case EN_EDIT_METHOD.EN_OVERWRITE_DATA:
							informationGrid.ReGetBinaryInner(BinEditControl.BinData, undoredo.StartLine * ConstCls.DEF_BYTES_OF_LINE + undoredo.StartColumn, undoredo.PrevData.Length);
							break;

						case EN_EDIT_METHOD.EN_INSERT_DATA:
						// Inserting or deleting shifts every later byte, so the grid is refreshed
						// from the edit position onward rather than over a fixed length.
						case EN_EDIT_METHOD.EN_DELETE_DATA:
							informationGrid.ReGetBinaryDataOrMore(BinEditControl.BinData, undoredo.StartLine * ConstCls.DEF_BYTES_OF_LINE + undoredo.StartColumn);
							break;
					}
					// The line count may have changed, so the scroll range is recomputed after any
					// undone edit.
					ResizeScrollBar();
				}
			}
		}

		/// <summary>
		/// Mirrors Menu_UNDO_Click with the roles swapped: a redo makes undo available, and noNext
		/// false disables redo.
		/// </summary>
		private void Menu_REDO_Click(object sender, RoutedEventArgs e)
		{
			bool noNext = false;
			CUndoRedo? undoredo = null;

			// やり直し
			if (BinEditControl.Redo(ref undoredo, ref noNext))
			{
				Menu_UNDO.IsEnabled = true;
				Context_Menu_UNDO.IsEnabled = true;
				UndoButton.IsEnabled = true;
				if (!noNext)
				{
					Menu_REDO.IsEnabled = false;
					Context_Menu_REDO.IsEnabled = false;
					RedoButton.IsEnabled = false;
				}

				if (undoredo != null)
				{
					switch (undoredo.Method)
					{
						case EN_EDIT_METHOD.EN_OVERWRITE_DATA:
							informationGrid.ReGetBinaryInner(BinEditControl.BinData, undoredo.StartLine * ConstCls.DEF_BYTES_OF_LINE + undoredo.StartColumn, undoredo.PrevData.Length);
							break;

						case EN_EDIT_METHOD.EN_INSERT_DATA:
						case EN_EDIT_METHOD.EN_DELETE_DATA:
							informationGrid.ReGetBinaryDataOrMore(BinEditControl.BinData, undoredo.StartLine * ConstCls.DEF_BYTES_OF_LINE + undoredo.StartColumn);
							break;
					}
					ResizeScrollBar();
				}
			}
		}

		/// <summary>
		/// Cut, copy and paste only call the editor; the undo buttons change through the editor's
		/// data-change events, not here.
		/// </summary>
		private void Menu_CUT_Click(object sender, RoutedEventArgs e)
		{
			BinEditControl.Cut();
		}

		private void Menu_COPY_Click(object sender, RoutedEventArgs e)
		{
			BinEditControl.Copy();
		}

		private void Menu_PASTE_Click(object sender, RoutedEventArgs e)
		{
			BinEditControl.Paste();
		}
		#endregion

		///-------------------------------------------------------------------
		/// <summary>
		///		表示ポインタ移動
		/// </summary>
		///-------------------------------------------------------------------
		private void Menu_JUMP_Click(object sender, RoutedEventArgs e)
		{
			// The addresses accepted run from the base virtual address (0 with no file) to that
			// base plus the data length. For example, a base of 0x1000 and 0x200 bytes allows
			// 0x1000 through 0x1200.
			JumpWindow dlg = new JumpWindow();
			// The dialog's position and its address check box are restored from the settings.
			dlg.MinAddress = (_FileSelect.Count > 0) ? _FileSelect[0].VirtualAddress : 0;
			dlg.MaxAddress = BinEditControl.GetMaxBytes() + dlg.MinAddress; // ファイルのサイズ + 仮想アドレス
			dlg.Left = Properties.Settings.Default.SETTING_JUMP_WINDOW_LEFT;
			dlg.Top = Properties.Settings.Default.SETTING_JUMP_WINDOW_TOP;
			dlg.CheckAddress.IsChecked = Properties.Settings.Default.SETTING_JUMP_WINDOW_CHECK;
			if (dlg.ShowDialog() == true)
			{
				// The entered address has the base subtracted to give a data offset; for example,
				// 0x1010 with base 0x1000 is offset 0x10. The scroll bar then follows the editor's
				// first visible line.
				BinEditControl.Focus();

				// 移動処理
				BinEditControl.SetCaretPositionByAddress(dlg.GetDecAddressByCheckAddress() - dlg.MinAddress);
				// スクロールバー更新
				BinScrollBar.Value = BinEditControl.VisibleFirstLineIndex;
			}
			// The dialog's position and check box state are stored whether it was confirmed or
			// cancelled.
			Properties.Settings.Default.SETTING_JUMP_WINDOW_LEFT = dlg.Left;
			Properties.Settings.Default.SETTING_JUMP_WINDOW_TOP = dlg.Top;
			Properties.Settings.Default.SETTING_JUMP_WINDOW_CHECK = dlg.CheckAddress.IsChecked == true;
		}
		#endregion イベント

		#region 
		/// <summary>
		/// Opens the data type editor on the shared _DataTypeManage. Confirmed changes are applied
		/// to it but the analysis is not rerun here; they take effect on the next AnalyzeAndReDraw.
		/// The dialog bounds are stored in either case.
		/// </summary>
		private void Menu_DATATYPE_Click(object sender, RoutedEventArgs e)
		{
			DataTypeWindow dlg = new DataTypeWindow(_DataTypeManage);
			dlg.Left = Properties.Settings.Default.SETTING_DATA_TYPE_WINDOW_LEFT;
			dlg.Top = Properties.Settings.Default.SETTING_DATA_TYPE_WINDOW_TOP;
			dlg.Width = Properties.Settings.Default.SETTING_DATA_TYPE_WINDOW_WIDTH;
			dlg.Height = Properties.Settings.Default.SETTING_DATA_TYPE_WINDOW_HEIGHT;
			if (dlg.ShowDialog() == true)
			{
				_DataTypeManage.SetDataType(dlg.InputType);
			}
			Properties.Settings.Default.SETTING_DATA_TYPE_WINDOW_LEFT = dlg.Left;
			Properties.Settings.Default.SETTING_DATA_TYPE_WINDOW_TOP = dlg.Top;
			Properties.Settings.Default.SETTING_DATA_TYPE_WINDOW_WIDTH = dlg.Width;
			Properties.Settings.Default.SETTING_DATA_TYPE_WINDOW_HEIGHT = dlg.Height;
		}

		/// <summary>
		/// The four encoding handlers set the editor's character code, mirror it into CodeComboBox
		/// (whose indexes equal the enum values) and leave exactly one encoding menu item checked.
		/// </summary>
		private void MenuItem_Click_ASCII(object sender, RoutedEventArgs e)
		{
			BinEditControl.CaracterCode = EN_CHARACTER_CODE.EN_ASCII;
			// Setting the combo to the index it already has raises no SelectionChanged, so the
			// call back from CodeComboBox_SelectionChanged ends here instead of looping.
			CodeComboBox.SelectedIndex = (int)BinEditControl.CaracterCode;
			Menu_ASCII.IsChecked = true;
			Menu_SJIS.IsChecked = false;
			Menu_UTF8.IsChecked = false;
			Menu_UTF16.IsChecked = false;
		}

		private void MenuItem_Click_SJIS(object sender, RoutedEventArgs e)
		{
			BinEditControl.CaracterCode = EN_CHARACTER_CODE.EN_SJIS;
			CodeComboBox.SelectedIndex = (int)BinEditControl.CaracterCode;
			Menu_ASCII.IsChecked = false;
			Menu_SJIS.IsChecked = true;
			Menu_UTF8.IsChecked = false;
			Menu_UTF16.IsChecked = false;
		}

		private void MenuItem_Click_UTF8(object sender, RoutedEventArgs e)
		{
			BinEditControl.CaracterCode = EN_CHARACTER_CODE.EN_UTF8;
			CodeComboBox.SelectedIndex = (int)BinEditControl.CaracterCode;
			Menu_ASCII.IsChecked = false;
			Menu_SJIS.IsChecked = false;
			Menu_UTF8.IsChecked = true;
			Menu_UTF16.IsChecked = false;
		}

		private void MenuItem_Click_UTF16(object sender, RoutedEventArgs e)
		{
			BinEditControl.CaracterCode = EN_CHARACTER_CODE.EN_UTF16;
			CodeComboBox.SelectedIndex = (int)BinEditControl.CaracterCode;
			Menu_ASCII.IsChecked = false;
			Menu_SJIS.IsChecked = false;
			Menu_UTF8.IsChecked = false;
			Menu_UTF16.IsChecked = true;
		}

		private void MenuItem_Click_FONT_SIZE(object sender, RoutedEventArgs e)
		{
			//	e (RoutedEventArgs)にはメニュー関連の情報が入っていない。
			//	sender が 親の MenuItem となっているので、自身の属性、色々を取得して、値を設定する。
			string FontPoint = _FontSIze.ToString();
			MenuItem cmSelect = (MenuItem)sender;	//	クリックした自分自身
			MenuItem cmParent = (MenuItem)cmSelect.Parent;                   //  親
			int i;
			// Scans the sibling items for the header equal to the current size. For example, a
			// size of 12 matches the header "12" and unchecks it; with no match, i ends equal to
			// Count and nothing is unchecked.
			for (i = 0; i < cmParent.Items.Count; i++)
			{
				if (((MenuItem)cmParent.Items.GetItemAt(i)).Header.ToString() == FontPoint)
					break;
			}			//	隣り合うメニューから、Headerで一致するのを検索する。
			if (i < cmParent.Items.Count)
				((MenuItem)cmParent.Items[i]).IsChecked = false;	//	エラー防止。

			// The new size comes from the clicked item's header; int.Parse throws FormatException
			// for a header that is not a whole number.
			string? s = cmSelect.Header.ToString();
			if (s != null)
				_FontSIze = int.Parse(s);

			ChangeFont();
		}

		/// <summary>
		/// フォントサイズ変更処理
		/// </summary>
		private void ChangeFont()
		{
			// The editor font changes first because its visible line count depends on it, and
			// ResizeScrollBar must read the updated count.
			BinEditControl.ChangeFontSize(_FontSIze);
			ResizeScrollBar();
			StructTextBox.FontSize = _FontSIze;
			informationGrid.SetFontSize(_FontSIze);
		}

		/// <summary>
		/// Derives the encoding from the menu checks, with ASCII when no other is checked. This is
		/// the code that binary searches run with and that is remembered for repeated Enter
		/// presses.
		/// </summary>
		private EN_CHARACTER_CODE GetCurrentCharacterCode()
		{
			if (Menu_SJIS.IsChecked) return EN_CHARACTER_CODE.EN_SJIS;
			else if (Menu_UTF8.IsChecked) return EN_CHARACTER_CODE.EN_UTF8;
			else if (Menu_UTF16.IsChecked) return EN_CHARACTER_CODE.EN_UTF16;
			else return EN_CHARACTER_CODE.EN_ASCII;
		}

		private void Menu_Version_Click(object sender, RoutedEventArgs e)
		{
			new About().ShowDialog();
		}
		#endregion

		#region コンボボックス処理
		/// <summary>
		/// Maps the combo index onto the matching encoding handler; an index outside the four enum
		/// values does nothing.
		/// </summary>
		private void CodeComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			switch ((EN_CHARACTER_CODE)CodeComboBox.SelectedIndex)
			{
				case EN_CHARACTER_CODE.EN_ASCII:
					MenuItem_Click_ASCII(sender, e);
					break;

				case EN_CHARACTER_CODE.EN_SJIS:
					MenuItem_Click_SJIS(sender, e);
					break;

				case EN_CHARACTER_CODE.EN_UTF8:
					MenuItem_Click_UTF8(sender, e);
					break;

				case EN_CHARACTER_CODE.EN_UTF16:
					MenuItem_Click_UTF16(sender, e);
					break;
			}
		}

		/// <summary>
		/// Changing endian or alignment changes how bytes are decoded or laid out, so the whole
		/// analysis is rerun.
		/// </summary>
		private void EndianComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			AnalyzeAndReDraw();
		}

		private void AlignmentComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			AnalyzeAndReDraw();
		}
		#endregion コンボボックス処理

		#region タイトルバー
		/// <summary>
		/// Builds the window title from the first file entry, or from zeros and an empty name when
		/// no file is loaded.
		/// </summary>
		private void SetTitleString()
		{
			// 表示対象サイズを求める
			long pos = 0;
			long size = 0;
			long length;
			string filename = "";
			long virtualAddress = 0;

			if (_FileSelect.Count > 0)
			{
				pos = (long)_FileSelect[0].OffsetRawData;
				size = (long)_FileSelect[0].SizeRawData;
				filename = _FileSelect[0].strFileName;
				virtualAddress = (long)_FileSelect[0].VirtualAddress;
			}

			// The shown length is the file length minus the offset, capped at the selected size
			// when that size is positive. For example, with 10000 bytes and offset 4096, a size of
			// 0 gives 5904 and a size of 1024 gives 1024.
			length = BinEditControl.BinData.FileLength - pos;
			if (size > 0 && size < length)
			{
				length = size;
			}

			// Lengths are shown in decimal with thousands separators; the offset and virtual
			// address are shown in both decimal and hexadecimal.
			Title = "AnalyzeBin (" + filename
					+ Properties.Resources.MSG_INF_02 + string.Format("{0:N0}", length) + " / " + string.Format("{0:N0}", BinEditControl.BinData.FileLength)
					+ Properties.Resources.MSG_INF_03 + string.Format("{0:N0}", pos) + string.Format("( 0x{0:x} )", pos)
					+ Properties.Resources.MSG_INF_04 + string.Format("{0:N0}", virtualAddress) + string.Format("( 0x{0:x} )", virtualAddress) + " )";
		}

		/// <summary>
		/// Puts the window into its empty-document state; it is called from the constructor and
		/// from Menu_NEW_Click.
		/// </summary>
		private void InitWindow()
		{
			Title = "AnalyzeBin ( NewFile )";

			Menu_UNDO.IsEnabled = false;
			Context_Menu_UNDO.IsEnabled = false;
			UndoButton.IsEnabled = false;
			Menu_REDO.IsEnabled = false;
			Context_Menu_REDO.IsEnabled = false;
			RedoButton.IsEnabled = false;

			SearchWordsComboBox.Text = "";
			NextSearch.IsEnabled = false;
			PrevSearch.IsEnabled = false;

			StructSearchWordsComboBox.Text = "";
			StructNextSearch.IsEnabled = false;
			StructPrevSearch.IsEnabled = false;

			infoLabel.Content = string.Format(" {0:X} ", 0);
			// Passes the current member list, or null when there is no analysis, so the grid can
			// clear its values.
			InformationGrid.ClearDataValue(this.Ana?.ListC);

			// Called directly with null arguments just to refresh the insert/overwrite label; the
			// handler reads neither argument.
			BinEditControl_ChangeOverWriteMode(null, null);
		}
		#endregion タイトルバー関連

		#region 解析文処理関係

		/// <summary>
		/// 新規解析文ボタン
		/// </summary>
		private void NewAnalyzeTextButton_Click(object sender, RoutedEventArgs e)
		{
			// Declining the prompt keeps the current struct text. Otherwise the text, the file
			// label, the analysis and the grid rows are all cleared.
			if (StructTextBox.IsChangeText() && MessageBox.Show(Properties.Resources.MSG_INF_18, Properties.Resources.MSG_INF_TITLE_01, MessageBoxButton.YesNo) == MessageBoxResult.No)
			{
				return;
			}
			StructTextBox.ClearText();
			structInfoLabel.Content = "";
			AnalyzeClear();
			// The grid is emptied with a null list, in the same way AnalyzeAndReDraw clears it
			// before analyzing.
			informationGrid.SetData(null, 0, 0, (EN_ENDIAN)EndianComboBox.SelectedIndex);
		}

		/// <summary>
		/// 開くボタン
		/// </summary>
		private void OpenAnalyzeTextButton_Click(object sender, RoutedEventArgs e)
		{
			// The reader is declared outside the try so the finally block can close it after
			// either success or an exception.
			StreamReader? sr = null;
			try
			{
				var dialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog();
				if (Properties.Settings.Default.SETTING_OPEN_STRUCT_DIRECTORY != "")
				{
					dialog.InitialDirectory = Properties.Settings.Default.SETTING_OPEN_STRUCT_DIRECTORY;
				}

				// An encoding picker is added to the open dialog, with UTF-8 (index 2) selected by
				// default.
				Microsoft.WindowsAPICodePack.Dialogs.Controls.CommonFileDialogComboBox comboBox = new Microsoft.WindowsAPICodePack.Dialogs.Controls.CommonFileDialogComboBox();
				comboBox.Items.Add(new Microsoft.WindowsAPICodePack.Dialogs.Controls.CommonFileDialogComboBoxItem("ShiftJIS"));
				comboBox.Items.Add(new Microsoft.WindowsAPICodePack.Dialogs.Controls.CommonFileDialogComboBoxItem("UTF-16"));
				comboBox.Items.Add(new Microsoft.WindowsAPICodePack.Dialogs.Controls.CommonFileDialogComboBoxItem("UTF-8"));
				comboBox.SelectedIndex = 2;
				dialog.Controls.Add(comboBox);

				dialog.Title = Properties.Resources.MSG_INF_TITLE_04;
				if (dialog.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
				{
					Properties.Settings.Default.SETTING_OPEN_STRUCT_DIRECTORY = System.IO.Path.GetDirectoryName(dialog.FileName);

					System.Text.Encoding code;
					switch (comboBox.SelectedIndex)
					{
						case 0:	// ShiftJIS
							code = System.Text.Encoding.GetEncoding(932);        // 932: Shift-JIS
							break;
						case 1: // UTF-16
							code = System.Text.Encoding.Unicode;
							break;
						// The default label sits before case 2, so any unexpected index also reads
						// the file as UTF-8.
						default:
						case 2:	// UTF-8
							code = System.Text.Encoding.UTF8;
							break;
					}

					// This StreamReader constructor detects byte order marks, so a file with a BOM
					// is read in that encoding whichever item was picked.
					sr = new StreamReader(dialog.FileName, code);
					StructTextBox.Text = sr.ReadToEnd();
					StructTextBox.ClearEdit();
					// The previous analysis was built from the old text, so it is dropped; the
					// user must run the analysis again.
					AnalyzeClear();

					// The label holds the resource prefix followed by the full path, and the save
					// handler later recovers the file name from it.
					structInfoLabel.Content = Properties.Resources.LABEL_STRUCT_INFO + dialog.FileName;
				}
			}
			catch (Exception ex)
			{
				// Any failure is shown and the label cleared, so a later save will not prefill a
				// file name.
				MessageBox.Show(ex.Message, Properties.Resources.MSG_ERR_TITLE_01);
				structInfoLabel.Content = "";
			}
			finally
			{
				if (sr != null) sr.Close();
			}
		}

		/// <summary>
		/// 保存ボタン
		/// </summary>
		private void SaveAnalyzeTextAsButton_Click(object sender, RoutedEventArgs e)
		{
			// The writer is declared outside the try so the finally block closes it even when
			// writing fails.
			StreamWriter? sw = null;
			try
			{
				var dialog = new Microsoft.WindowsAPICodePack.Dialogs.CommonSaveFileDialog();
				if (Properties.Settings.Default.SETTING_SAVE_STRUCT_DIRECTORY != "")
				{
					dialog.InitialDirectory = Properties.Settings.Default.SETTING_SAVE_STRUCT_DIRECTORY;
				}

				Microsoft.WindowsAPICodePack.Dialogs.Controls.CommonFileDialogComboBox comboBox = new Microsoft.WindowsAPICodePack.Dialogs.Controls.CommonFileDialogComboBox();
				comboBox.Items.Add(new Microsoft.WindowsAPICodePack.Dialogs.Controls.CommonFileDialogComboBoxItem("ShiftJIS"));
				comboBox.Items.Add(new Microsoft.WindowsAPICodePack.Dialogs.Controls.CommonFileDialogComboBoxItem("UTF-16"));
				comboBox.Items.Add(new Microsoft.WindowsAPICodePack.Dialogs.Controls.CommonFileDialogComboBoxItem("UTF-8"));
				comboBox.SelectedIndex = 2;
				dialog.Controls.Add(comboBox);

				// ファイルが開かれている場合ファイル名を最初から入れておく
				if (structInfoLabel.Content != null && structInfoLabel.Content.ToString()?.Length > Properties.Resources.LABEL_STRUCT_INFO.Length)
				{
					dialog.DefaultFileName = Path.GetFileName(structInfoLabel.Content.ToString()?.Substring(Properties.Resources.LABEL_STRUCT_INFO.Length));
				}
				dialog.Title = Properties.Resources.MSG_INF_TITLE_05;
				if (dialog.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Ok)
				{
					// ParsingName supplies the full chosen path, which is used both for the
					// remembered directory and for the file written.
					Properties.Settings.Default.SETTING_SAVE_STRUCT_DIRECTORY = System.IO.Path.GetDirectoryName(dialog.FileAsShellObject.ParsingName);

					System.Text.Encoding code;
					switch (comboBox.SelectedIndex)
					{
						case 0: // ShiftJIS
							code = System.Text.Encoding.GetEncoding(932);        // 932: Shift-JIS
							break;
						case 1: // UTF-16
							code = System.Text.Encoding.Unicode;
							break;
						default:
						case 2: // UTF-8
							code = System.Text.Encoding.UTF8;
							break;
					}

					// Passing false overwrites any existing file. With Encoding.UTF8 or
					// Encoding.Unicode, StreamWriter also writes a byte order mark at the start.
					sw = new StreamWriter(dialog.FileAsShellObject.ParsingName, false, code);
					sw.Write(StructTextBox.Text);

					// 保存が成功したらファイル情報を書き換える
					structInfoLabel.Content = Properties.Resources.LABEL_STRUCT_INFO + dialog.FileAsShellObject.ParsingName;
					StructTextBox.ClearEdit();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, Properties.Resources.MSG_ERR_TITLE_01);
				// On failure the label is cleared, so the next save dialog opens without a default
				// name.
				structInfoLabel.Content = "";
			}
			finally
			{
				if (sw != null) sw.Close();
			}
		}

		/// <summary>
		/// 検索ワード、Enter押下イベント
		/// </summary>
		private void SearchWordsComboBox_KeyDown(object sender, KeyEventArgs e)
		{
			bool shiftKey = false;
			if (((Keyboard.GetKeyStates(Key.LeftShift) & KeyStates.Down) == KeyStates.Down)
				|| ((Keyboard.GetKeyStates(Key.RightShift) & KeyStates.Down) == KeyStates.Down))
			{
				shiftKey = true;
			}

			// Enter passes bPushEnter as true, so pressing it again on the same words steps to the
			// next match instead of restarting the search.
			if (e.Key == Key.Enter)
			{
				BinSearchWords(SearchWordsComboBox.Text, true);
			}
			else if (e.Key != Key.LeftShift && e.Key != Key.RightShift
				&& e.Key != Key.LeftCtrl && e.Key != Key.RightCtrl)
			{
				// When the matching next/prev button is disabled, F3 starts a new search for the
				// box text; otherwise it moves through the existing results.
				if (e.Key == Key.F3)
				{
					if (shiftKey)
					{
						if (!PrevSearch.IsEnabled)
						{
							BinSearchWords(SearchWordsComboBox.Text, false);
						}
						else
						{
							PrevSearch_Click(sender, e);
						}
					}
					else
					{
						if (!NextSearch.IsEnabled)
						{
							BinSearchWords(SearchWordsComboBox.Text, false);
						}
						else
						{
							NextSearch_Click(sender, e);
						}
					}
				}
				else
				{
					// Other keys are first tried as editor shortcuts. A key that none of them
					// handles is treated as editing the words, so next and prev are disabled until
					// a new search runs.
					BinEditControl_PreviewKeyDown(sender, e);
					if (!e.Handled)
					{
						NextSearch.IsEnabled = false;
						PrevSearch.IsEnabled = false;
					}
				}
			}
		}

		/// <summary>
		/// 候補ボックス、アイテム選択
		/// </summary>
		private void SearchWordsComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Selecting a history item that differs from the current text starts a new search for
			// it; clearing the selection disables next and prev.
			ComboBox target = (ComboBox)sender;
			if (target.SelectedIndex == -1)
			{
				NextSearch.IsEnabled = false;
				PrevSearch.IsEnabled = false;
			}
			else if (target.Items[target.SelectedIndex].ToString() != SearchWordsComboBox.Text)
			{
				BinSearchWords(target.Items[target.SelectedIndex].ToString(), false);
			}
		}

		/// <summary>
		/// 検索ボタン
		/// </summary>
		private void SearchButton_Click(object sender, RoutedEventArgs e)
		{
			// The search button passes bPushEnter as false, so it always starts a new search from
			// the beginning.
			BinSearchWords(SearchWordsComboBox.Text, false);
		}

		/// <summary>
		/// Moves to the following match of the active search and reports when there is none.
		/// </summary>
		private void NextSearch_Click(object sender, RoutedEventArgs e)
		{
			if (!BinEditControl.NextSearchWord(false))
			{
				MessageBox.Show(string.Format(Properties.Resources.MSG_ERR_06, SearchWordsComboBox.Text), Properties.Resources.MSG_ERR_TITLE_01);
			}
		}

		private void PrevSearch_Click(object sender, RoutedEventArgs e)
		{
			if (!BinEditControl.PrevSearchWord())
			{
				MessageBox.Show(string.Format(Properties.Resources.MSG_ERR_07, SearchWordsComboBox.Text), Properties.Resources.MSG_ERR_TITLE_01);
			}
		}

		private void BinSearchWords(string words, bool bPushEnter)
		{
			// With empty words, the active search is cleared and focus returns to the box so the
			// user can type.
			if(words == "")
			{
				BinEditControl.ClearSearch();
				MessageBox.Show(Properties.Resources.MSG_ERR_08, Properties.Resources.MSG_ERR_TITLE_01);
				SearchWordsComboBox.Focus();
			}
			else if(bPushEnter && words == _PrevSearchWords && _PrevSearchCharacterCode == GetCurrentCharacterCode() && BinEditControl.IsSearching())
			{
				// The same words, the same encoding and a search still active mean this Enter
				// press only advances; for example, a second Enter on "abc" in ASCII goes to the
				// next hit, while switching to UTF-8 first starts a new search.
				NextSearch_Click(null, null);
			}
			else if (BinEditControl.SearchWords(words, GetCurrentCharacterCode()))
			{
				if (words != "" && !SearchWordsComboBox.Items.Contains(words))
				{
					SearchWordsComboBox.Items.Insert(0, words);
				}
				// On success the words go to the front of the history (if they are not already in
				// it) and are remembered with their encoding, and NextSearchWord(true) moves to
				// the first match.
				_PrevSearchWords = words;
				_PrevSearchCharacterCode = GetCurrentCharacterCode();
				BinEditControl.NextSearchWord(true);
				NextSearch.IsEnabled = true;
				PrevSearch.IsEnabled = true;
			}
			else
			{
				// No match clears the search and disables next and prev, so F3 in the box starts a
				// new search.
				BinEditControl.ClearSearch();
				MessageBox.Show(string.Format(Properties.Resources.MSG_ERR_09, words), Properties.Resources.MSG_ERR_TITLE_01);
				NextSearch.IsEnabled = false;
				PrevSearch.IsEnabled = false;
			}
			// Redraws the scroll bar adorner on every path, since the set of search hits may have
			// changed.
			AdornerLayer.GetAdornerLayer(BinScrollBar).Update();
		}

		/// <summary>
		/// Gives the struct text box the same Ctrl+F and F3 keys as the binary editor, running
		/// against the struct search box and its buttons.
		/// </summary>
		private void StructTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			bool ctrlKey = false;
			bool shiftKey = false;

			if (((Keyboard.GetKeyStates(Key.LeftCtrl) & KeyStates.Down) == KeyStates.Down)
				|| ((Keyboard.GetKeyStates(Key.RightCtrl) & KeyStates.Down) == KeyStates.Down))
			{
				ctrlKey = true;
			}

			if (((Keyboard.GetKeyStates(Key.LeftShift) & KeyStates.Down) == KeyStates.Down)
			|| ((Keyboard.GetKeyStates(Key.RightShift) & KeyStates.Down) == KeyStates.Down))
			{
				shiftKey = true;
			}

			switch (e.Key)
			{
				case Key.F:
					if (ctrlKey)
					{
						StructSearchWordsComboBox.Focus();
						e.Handled = true;
					}
					break;

				case Key.F3:
					if (shiftKey)
					{
						if (!StructPrevSearch.IsEnabled)
						{
							SystemSounds.Beep.Play();
						}
						else
						{
							StructPrevSearch_Click(sender, e);
						}
					}
					else
					{
						if (!StructNextSearch.IsEnabled)
						{
							SystemSounds.Beep.Play();
						}
						else
						{
							StructNextSearch_Click(sender, e);
						}
					}
					e.Handled = true;
					break;

				case Key.LeftCtrl:
				case Key.RightCtrl:
					// キー無効
					e.Handled = true;
					break;
			}
		}

		/// <summary>
		/// 候補ボックス、アイテム選択
		/// </summary>
		private void StructSearchWordsComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Same behavior as SearchWordsComboBox_SelectionChanged, but it searches the struct
			// text.
			ComboBox target = (ComboBox)sender;
			if (target.SelectedIndex == -1)
			{
				StructNextSearch.IsEnabled = false;
				StructPrevSearch.IsEnabled = false;
			}
			else if (target.Items[target.SelectedIndex].ToString() != StructSearchWordsComboBox.Text)
			{
				StructSearchWords(target.Items[target.SelectedIndex].ToString());
			}
		}

		/// <summary>
		/// 検索ワード、Enter押下イベント
		/// </summary>
		private void StructSearchWordsComboBox_KeyDown(object sender, KeyEventArgs e)
		{
			bool shiftKey = false;
			if (((Keyboard.GetKeyStates(Key.LeftShift) & KeyStates.Down) == KeyStates.Down)
				|| ((Keyboard.GetKeyStates(Key.RightShift) & KeyStates.Down) == KeyStates.Down))
			{
				shiftKey = true;
			}

			// Unlike the binary box, the previous words are not remembered here: Enter always
			// starts a new search, and other keys are not forwarded as shortcuts.
			if (e.Key == Key.Enter)
			{
				StructSearchWords(StructSearchWordsComboBox.Text);
			}
			else if (e.Key != Key.LeftShift && e.Key != Key.RightShift
				&& e.Key != Key.LeftCtrl && e.Key != Key.RightCtrl)
			{
				if (e.Key == Key.F3)
				{
					if (shiftKey)
					{
						if (!StructPrevSearch.IsEnabled)
						{
							StructSearchWords(StructSearchWordsComboBox.Text);
						}
						else
						{
							StructPrevSearch_Click(sender, e);
						}
					}
					else
					{
						if (!StructNextSearch.IsEnabled)
						{
							StructSearchWords(StructSearchWordsComboBox.Text);
						}
						else
						{
							StructNextSearch_Click(sender, e);
						}
					}
				}
				else
				{
					// Any other key counts as editing the words and disables next and prev.
					StructNextSearch.IsEnabled = false;
					StructPrevSearch.IsEnabled = false;
				}
			}
		}

		/// <summary>
		/// 検索ボタン
		/// </summary>
		private void StructSearchButton_Click(object sender, RoutedEventArgs e)
		{
			// The search button always starts a new struct search from the box text.
			StructSearchWords(StructSearchWordsComboBox.Text);
		}

		/// <summary>
		/// SearchWords with false continues from the current match, while StructSearchWords passes
		/// true to start a new search; a successful step redraws the highlight adorner.
		/// </summary>
		private void StructNextSearch_Click(object sender, RoutedEventArgs e)
		{
			if (StructTextBox.SearchWords(StructSearchWordsComboBox.Text, false))
			{
				AdornerLayer.GetAdornerLayer(StructTextBox).Update();
			}
			else
			{
				MessageBox.Show(string.Format(Properties.Resources.MSG_ERR_06, StructSearchWordsComboBox.Text), Properties.Resources.MSG_ERR_TITLE_01);
			}
		}

		private void StructPrevSearch_Click(object sender, RoutedEventArgs e)
		{
			if (StructTextBox.PrevSearchWord(StructSearchWordsComboBox.Text))
			{
				AdornerLayer.GetAdornerLayer(StructTextBox).Update();
			}
			else
			{
				MessageBox.Show(string.Format(Properties.Resources.MSG_ERR_07, StructSearchWordsComboBox.Text), Properties.Resources.MSG_ERR_TITLE_01);
			}
		}

		/// <summary>
		/// Mirrors BinSearchWords for the struct text: empty words, a new search that succeeds, or
		/// a new search with no match.
		/// </summary>
		private void StructSearchWords(string words)
		{
			if (words == "")
			{
				StructNextSearch.IsEnabled = false;
				StructPrevSearch.IsEnabled = false;
				MessageBox.Show(Properties.Resources.MSG_ERR_08, Properties.Resources.MSG_ERR_TITLE_01);
				StructSearchWordsComboBox.Focus();
			}
			else if (StructTextBox.SearchWords(words, true))
			{
				// A successful search adds the words to the front of the history, enables next and
				// prev, and refreshes the highlighting.
				if (words != "" && !StructSearchWordsComboBox.Items.Contains(words))
				{
					StructSearchWordsComboBox.Items.Insert(0, words);
				}
				StructNextSearch.IsEnabled = true;
				StructPrevSearch.IsEnabled = true;
				AdornerLayer.GetAdornerLayer(StructTextBox).Update();
			}
			else
			{
				MessageBox.Show(string.Format(Properties.Resources.MSG_ERR_09, words), Properties.Resources.MSG_ERR_TITLE_01);
				StructNextSearch.IsEnabled = false;
				StructPrevSearch.IsEnabled = false;
			}
		}

		#endregion

		/// <summary>
		/// 解析開始ボタン
		/// </summary>
		private void AnalyzeButton_Click(object sender, RoutedEventArgs e)
		{
			// Empty struct text is rejected with a message and focus moves to the box. F5 comes
			// through here, so it is rejected in the same way.
			if (StructTextBox.Text.Length == 0)
			{
				MessageBox.Show(Properties.Resources.MSG_ERR_10, Properties.Resources.MSG_ERR_TITLE_01);
				StructTextBox.Focus();
				return;
			}

			AnalyzeAndReDraw();
		}

		#region externイベント

		#region binaryエディットイベント
		/// <summary>
		/// Raised by the editor when its size changes; the scroll range depends on its visible line
		/// count.
		/// </summary>
		private void BinEditControl_Resized(object sender, RoutedEventArgs e)
		{
			ResizeScrollBar();
		}

		/// <summary>
		/// Keeps the scroll bar on the editor's first visible line after the editor scrolls itself,
		/// for example to follow the caret.
		/// </summary>
		private void BinEditControl_SetScrollBarPosition(object sender, RoutedEventArgs e)
		{
			BinScrollBar.Value = BinEditControl.VisibleFirstLineIndex;
		}

		private void BinEditControl_ChangeSelection(object sender, RoutedEventArgs e)
		{
			/*
			「クリックしたpt、ドラッグ終了pt」
			・decimal
				始点から終点までのバイト数 （終点-始点）

			・Hexadecimal
				始点から終点までのバイト数 （終点-始点）
			*/

			long lStratLine = 0;
			int iStratColumn = 0;
			long lEndLine = 0;
			int iEndColumn = 0;

			long baseAddress = 0;

			if (_FileSelect.Count > 0)
			{
				baseAddress = (long)_FileSelect[0].VirtualAddress;
			}

			// With no selection to draw, the label shows only the caret's byte offset plus the
			// base address.
			if (!BinEditControl.GetSelectPositionForDrawing(BinEditControl.SelectionLength, ref lStratLine, ref iStratColumn, ref lEndLine, ref iEndColumn))
			{
				infoLabel.Content = string.Format(" {0:X} ", BinEditControl.GetCaretPositionAsBinaryOffset() + baseAddress);
				return;
			}

			// The selection ends arrive as text columns, and integer division by the columns per
			// byte, space included, turns each into a byte index within its line.
			iStratColumn /= ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE;
			iEndColumn /= ConstCls.DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE;

			// Each address is the line times the bytes per line, plus the byte in the line, plus
			// the base virtual address.
			long startIdx = lStratLine * ConstCls.DEF_BYTES_OF_LINE + iStratColumn + baseAddress;
			long endIdx = lEndLine * ConstCls.DEF_BYTES_OF_LINE + iEndColumn + baseAddress;

			// Both ends are inclusive; for example, bytes 4 through 7 of one line give a length of
			// 4. Addresses are shown in hex and the length in decimal, with "byte" used only for a
			// length of 1.
			long drawingSelectionLength = endIdx - startIdx + 1;
			infoLabel.Content = string.Format(" {0:X} - {1:X}  ( {2}{3} )", startIdx, endIdx, drawingSelectionLength, drawingSelectionLength == 1 ? "byte" : "bytes");
		}
		
		/// <summary>
		/// Raised when the editor changes bytes in place. The grid re-reads only the changed range,
		/// and undo becomes available.
		/// </summary>
		public void BinEditControl_ChangeDataFromBinaryEditControl(object sender, RoutedEventArgs e)
		{
			ChangeDataEventArgs args = (ChangeDataEventArgs)e;
			informationGrid.ReGetBinaryInner(BinEditControl.BinData, args.StartIdx, args.Data.Length);

			Menu_UNDO.IsEnabled = true;
			Context_Menu_UNDO.IsEnabled = true;
			UndoButton.IsEnabled = true;
		}

		/// <summary>
		/// A deletion shifts all later bytes, so the grid re-reads from the start offset onward.
		/// </summary>
		public void BinEditControl_DeleteDataFromBinaryEditControl(object sender, RoutedEventArgs e)
		{
			ChangeDataEventArgs args = (ChangeDataEventArgs)e;
			informationGrid.ReGetBinaryDataOrMore(BinEditControl.BinData, args.StartIdx);

			Menu_UNDO.IsEnabled = true;
			Context_Menu_UNDO.IsEnabled = true;
			UndoButton.IsEnabled = true;
		}

		/// <summary>
		/// Updates the mode label from the editor's current OverWriteMode, whichever path triggered
		/// the call.
		/// </summary>
		public void BinEditControl_ChangeOverWriteMode(object sender, RoutedEventArgs? e)
		{
			if (BinEditControl.OverWriteMode)
			{
				InputModeLabel.Content = Properties.Resources.LABEL_MODE_OVERWRITE;
			}
			else
			{
				InputModeLabel.Content = Properties.Resources.LABEL_MODE_INSERT;
			}
		}
		#endregion

		#region 構造体テキストボックスイベント
		public void StructTextBox_SetCursorPosForbinData(object sender, RoutedEventArgs e)
		{
			SelectedMemberEventArgs args = (SelectedMemberEventArgs)e;
			CStructData? selectedMember = null;
			// With no analysis, Ana is null and ?? false skips everything. GetCData looks up the
			// member on the selected line (column 0) and also fills the editor's SelectUnionList
			// by reference.
			if (Ana?.GetCData(args.Line, 0, ref selectedMember, ref BinEditControl.SelectUnionList) ?? false)
			{
				if (selectedMember != null)
				{
					long startIdx = selectedMember.StartIdx;
					// The grid may report a different offset for this member's row; when it does,
					// AllFlag is cleared before the editor caret is placed at the grid's offset.
					if(informationGrid.GetOffsetByRow((int)selectedMember.LineCnt, ref startIdx))
					{
						if(startIdx != selectedMember.StartIdx) args.AllFlag = false;
					}
					BinEditControl.SetCursorPos(selectedMember, startIdx, args.AllFlag);

					// After the caret moves, the scroll bar and the grid's selected row follow, so
					// all three views point at the same member.
					BinScrollBar.Value = BinEditControl.VisibleFirstLineIndex;

					informationGrid.SetSelectRow((int)selectedMember.LineCnt);
				}
			}
		}
		#endregion

		#region 構造体属性ビューイベント
		/// <summary>
		/// The reverse of StructTextBox_SetCursorPosForbinData: the grid supplies the offset
		/// directly, and the struct text caret is moved to the member's line and column.
		/// </summary>
		public void CInformationGrid_SelectedInformation(object sender, RoutedEventArgs e)
		{
			SelectedMemberEventArgs args = (SelectedMemberEventArgs)e;
			CStructData? selectedMember = null;
			if (Ana?.GetCData(args.Line, 0, ref selectedMember, ref BinEditControl.SelectUnionList) ?? false)
			{
				if (selectedMember != null)
				{
					BinEditControl.SetCursorPos(selectedMember, args.StartIdx, args.AllFlag);

					BinScrollBar.Value = BinEditControl.VisibleFirstLineIndex;

					StructTextBox.SetMember(selectedMember.LineCnt, selectedMember.ColCnt);
				}
			}
		}

		/// <summary>
		/// Asks the grid to recompute its array data from the current bytes and member list;
		/// nothing happens before an analysis has been built.
		/// </summary>
		public void CInformationGrid_UpDownButton(object sender, RoutedEventArgs e)
		{
			if(Ana != null)informationGrid.ChangeArrayData(BinEditControl.BinData, Ana.ListC);
		}

		public void CInformationGrid_ChangeDataFromInformationGrid(object sender, RoutedEventArgs e)
		{
			ChangeDataEventArgs args = (ChangeDataEventArgs)e;
			// A grid edit is written into the binary data. When that succeeds, the grid re-reads
			// from the offset downward and the scroll range is recomputed.
			if(BinEditControl.ChangeDataFromInformationGrid(args.Data, args.StartIdx))
			{
				informationGrid.ReGetBinaryDataBelow(BinEditControl.BinData, args.StartIdx);
				ResizeScrollBar();
			}

			// The undo/redo buttons are updated after the write attempt, enabling undo and
			// disabling redo in all three places.
			Menu_UNDO.IsEnabled = true;
			Context_Menu_UNDO.IsEnabled = true;
			UndoButton.IsEnabled = true;
			Menu_REDO.IsEnabled = false;
			Context_Menu_REDO.IsEnabled = false;
			RedoButton.IsEnabled = false;
		}
		#endregion
		#endregion イベント_関数
	}
}
