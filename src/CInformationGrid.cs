/*
 * A WPF DataGrid that lists the members of a parsed structure, one row per display line, and keeps
 * each row's offset and value in step with the binary data. SetData flattens the CStructData tree
 * into InfoData and pads gaps with blank rows, so a row's position equals its LineCnt; later
 * lookups by LineCnt depend on this. Keystrokes in the hex, decimal and index columns are filtered
 * as they are typed. When a cell edit ends, the new value is checked, copied to rows that share
 * the same offset, and announced through bubbling routed events. ChangeArrayData and the
 * ReGetBinary methods recompute offsets and reload values from a CBinData after an array index or
 * the data changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AnalyzeBin
{
    /// <summary>
    /// Implements INotifyPropertyChanged itself so InfoData can be bound. The three routed events
    /// below are registered with owner type FrameworkElement and bubble up from this grid.
    /// </summary>
    public class CInformationGrid : DataGrid, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// 変数名、値、型、Size、領域ビューの開始アドレス(仮想アドレス：Const.cs DEF_VIRTUAL_ADDERSS_00)
        /// Hex、10進数を表示するイベント
        /// </summary>
        public static RoutedEvent SelectedInformationEvent = EventManager.RegisterRoutedEvent(
            "SelectedInformation", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FrameworkElement));

        /// <summary>
        /// UpDownButton
        /// UpDownButton_Click()を呼び出す
        /// </summary>
        public static RoutedEvent UpDownButtonEvent = EventManager.RegisterRoutedEvent(
            "UpDownElement", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FrameworkElement));

        /// <summary>
        /// バイナリデータ(Value)が変更された
        /// </summary>
        public static RoutedEvent ChangeDataFromInformationGridEvent = EventManager.RegisterRoutedEvent(
            "ChangeDataFromInformationGrid", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FrameworkElement));

        /// <summary>
        /// 仮想アドレス
        /// </summary>
        private ulong _VirtualAddress;

        /// <summary>
        /// Endian設定
        /// </summary>
        private EN_ENDIAN _Endian;

        // バインド元が実装するPropertyChangedイベント。
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

        // バインド元で使用するPropertyChanged。
        // PropertyChangedEventを呼び出し、変更を通知する。
        protected virtual void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // Copies the delegate to a local before the null check, so a handler removed between
            // the check and the call cannot cause a null invocation.
            System.ComponentModel.PropertyChangedEventHandler? handler = PropertyChanged;

            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// 情報表示通知用のプロパティ(変数名、値、型、Size、領域ビューの開始アドレス)
        /// </summary>
		public ObservableCollection<CInformationData> InfoData
		{
			get
			{
				return _InfoData;
			}
			set
			{
				// Raises the notification on every assignment, even when the same collection is
				// assigned again.
				_InfoData = value;

				//プロパティの変更を明示的に通知
				RaisePropertyChanged("InfoData");
			}
		}

        /// <summary>
        /// 情報表示通知用変数(変数名、値、型、Size、領域ビューの開始アドレス)
        /// </summary>
        private ObservableCollection<CInformationData> _InfoData = new ObservableCollection<CInformationData>();

        /// <summary>
        /// コンストラクタ
        /// 変数名、値、型、Sizeの表示初期化
        /// </summary>
        public CInformationGrid()
        {
			//InfoData プロパティにデータを自動的にバインド
			this.ItemsSource = InfoData;
			// ItemsSource above points at the same collection that SetData clears and refills, so
			// the grid follows those changes through ObservableCollection notifications. Selection
			// is limited to one row because the edit and selection handlers all work on the single
			// row at SelectedIndex.
			this.CanSelectMultipleItems = false;

            // データグリッドの行選択が変更されたとき
            this.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(SelectionChangenEvent);

            // CellのEditedがCommitされた時
            this.CellEditEnding += new EventHandler<DataGridCellEditEndingEventArgs>(CellEditEndingEvent);
        }

        /// <summary>
        /// データ初期化
        /// </summary>
        /// <param name="list">構造体・Unionデータの構造体</param>
        /// <param name="structLineCount">構造体・Unionの行数</param>
        /// <param name="virtualAddress">仮想アドレス(DEF_VIRTUAL_ADDERSS_00)</param>
        /// <param name="endian">Endian設定</param>
        public void SetData(List<CStructData> list, int structLineCount, ulong virtualAddress, EN_ENDIAN endian)
        {
            // 仮想アドレス保存
            this._VirtualAddress = virtualAddress;
            // Endian保存
            this._Endian = endian;

			// _VirtualAddress and _Endian are stored first because SetItem copies them into every
			// row it creates. After the tree is flattened, blank rows numbered by their own index
			// are appended until there are structLineCount rows. If the list already has that many
			// rows or more, nothing is added.
			_InfoData.Clear();
            // 一覧の表示を変更
            SetInformation(list);

            // 構造体の不足行清掃
            // リストに表示させるため、構造体の行数追加 CInformationGrid.SetDataStructInfo()
            for (int i = _InfoData.Count; i < structLineCount; i++)
            {
                _InfoData.Add(new CInformationData(i));
            }
        }

        /// <summary>
        /// 変数名、値、型、Sizeの表示初期化
        /// </summary>
        /// <param name="data">表示対象データ</param>
        private void SetInformation(List<CStructData>? data)
		{
			// Walks the member tree depth first. It adds a row for each struct or union and for
			// each other member whose IsDrawMarker is set. A null list ends that branch.
			if(data == null)
			{
				return;
			}

			// dataの設定
			for (int i = 0; i < data.Count; i++)
			{
				if(data[i].DataType.IsStructOrUnion())
				{
					SetItem(data[i]);

					// The members of an array of structs are listed once, for the first element
					// only. When Arry_size is 0 or less the loop body never runs, so the members
					// are not listed at all.
					for (int j = 0; j < data[i].Arry_size; j++)
					{
						if(j != 0)
						{
                            // 配列の場合は1回目だけ出力
                            break;
                        }

                        // 構造体情報(再帰)
                        SetInformation(data[i].Data);
					}
                }
				else if(data[i].IsDrawMarker)
				{
					SetItem(data[i]);
				}
			}
		}

        /// <summary>
		/// 編集可能な変数名、値、型、Sizeの表示初期化
		/// </summary>
		private void SetItem(CStructData data)
        {
            // 指定位置直前までの空白行を制作
            CInformationData newItem = new CInformationData(0);
            // Builds one row from a member. StartIdx keeps the member's declared position, and
            // Offset starts equal to it. ChangeArrayData later moves Offset to StartIdx plus the
            // element length times the chosen index.
            newItem.StartIdx = data.StartIdx;
            newItem.VirtualAddress = (long)this._VirtualAddress;
            newItem.Endian = this._Endian;
            newItem.DataType = data.DataType;    // データ型
            newItem.Offset = data.StartIdx;        // オフセット
            newItem.Size = data.Length;                // サイズ
            newItem.ArraySize = data.Arry_size;     // 配列サイズ
            // Only arrays with more than one element get an editable Index, starting at 0, along
            // with a reference back to this grid; all other rows use -1.
            if (data.Arry_size > 1)
            {
                newItem.Index = 0;
                newItem.Parent = this;
            }
            else
            {
                newItem.Index = -1;
            }

            // 値
            if (data.DataType.IsStructOrUnion())
            {
                // Struct and union rows show a label instead of a value, so they get text in
                // ValueHex and no binary value.
                newItem.ValueHex = data.DataType.Type == EN_DATA_TYPE.EN_STRUCT ? $"** struct {data.Name} **" : $"++ union {data.Name} ++";
            }
            else
            {
                newItem.Value = data.BinaryValue;
            }

            // 行No用カウンタ(ラベルを消す時に使用)
            newItem.LineCnt = data.LineCnt;

            // paddingSpaceの行追加
            long cnt = 0;
            // lastRow stays -1 on an empty list, so a first item with LineCnt 0 needs no padding.
            long lastRow = -1;

            if (_InfoData.Count > 0)
            {
                lastRow = _InfoData.Last().LineCnt; //最終行を取得
            }

            // The number of blank rows needed so the new item lands at index LineCnt. Example:
            // with a last row of LineCnt 2 and a new LineCnt of 5, cnt is 2, so blank rows 3 and 4
            // are added before the item. Row index stays equal to LineCnt only while items arrive
            // in increasing LineCnt order. When LineCnt is not greater than the last row, cnt is
            // zero or negative and the item is simply appended.
            cnt = newItem.LineCnt - lastRow - 1;

            // 指定位置前の空白を制作
            // リストに表示させるため、配列情報の行数追加 CInformationGrid.SetDataStructInfo()
            for (long j = 0; j < cnt; j++)
            {
                // Blank rows are numbered lastRow + 1 upward, so each one's LineCnt also equals
                // its index.
                _InfoData.Add(new CInformationData(lastRow + j + 1));
            }

            // 指定位置の情報を追加
            _InfoData.Add(newItem);
        }

        // SelectionChangenEvent()でスクロールさせない暫定対策
        private bool _bOtherSelect = false;
        /// <summary>
        /// rowCntを選択状態にする
        /// </summary>
        /// <param name="rowCnt">選択する行数</param>
        public void SetSelectRow(int rowCnt)
        {
            // Only row numbers below the row count are acted on; the row is then selected and
            // scrolled into view.
            if (InfoData.Count > rowCnt)
            {
                // Set before changing SelectedIndex. The SelectionChanged it triggers then skips
                // SelectedInformationEvent, so a selection made from outside is not echoed back to
                // its sender. The row already selected raises no SelectionChanged, so it is not set.
                _bOtherSelect = (this.SelectedIndex != rowCnt);
                this.SelectedIndex = rowCnt;
                this.ScrollIntoView(InfoData[rowCnt]);
            }
        }

        /// <summary>
        /// データグリッド行選択の変更イベント
        /// </summary>
        /// <param name="sender">SelectionChanged()の送信者</param>
        /// <param name="e">SelectionChanged()の情報</param>
        private void SelectionChangenEvent(object? sender, SelectionChangedEventArgs? e)
        {
            // Runs both on user selection and when ChangeArrayData calls it directly with null
            // arguments. Nothing happens while no row is selected.
            if (this.SelectedIndex == -1)
            {
                return;
            }

            // Sizeが存在ないとき、何もしない
            if (InfoData[this.SelectedIndex].Size == 0)
            {
                // Rows with Size 0 raise nothing, but the flag is still cleared so it cannot carry
                // over to a later selection.
                _bOtherSelect = false;
                return;
            }

            if (_bOtherSelect == false)
            {
                // Bubbles the row index and its current Offset, which already includes any chosen
                // array index. Every SelectedMemberEventArgs raised by this grid passes false as
                // the last argument.
                this.RaiseEvent(new SelectedMemberEventArgs(SelectedInformationEvent, this.SelectedIndex, InfoData[this.SelectedIndex].Offset, false));
            }
            // 暫定対策
            _bOtherSelect = false;
        }

        /// <summary>
        /// 指定された行に対応するオフセットを取得する
        /// </summary>
        /// <param name="rowCnt">行数</param>
        /// <param name="offset">オフセット</param>
        /// <returns>有効な行数の場合、true</returns>
        public bool GetOffsetByRow(int rowCnt, ref long offset)
        {
            // Returns false and leaves offset untouched when rowCnt is at or beyond the row count.
            // Otherwise offset receives the row's current Offset.
            if (InfoData.Count > rowCnt)
            {
                offset = InfoData[rowCnt].Offset;
                return true;
            }
            return false;
        }

        /// <summary>
        /// データグリッドの編集(SelectedRowrow)がスタートする直前の処理をオーバーライド
        /// Valueは編集可能としない
        /// </summary>
        /// <param name="e">各変数の情報</param>
        protected override void OnBeginningEdit(DataGridBeginningEditEventArgs e) //オーバーライド・ハンドルしたいイベント
        {
            // Reads the row at SelectedIndex rather than e.Row. Editing is refused in three cases:
            // for rows with Size 0, for the index column when ArraySize is 1, and for the hex
            // column when the row's IsDisEnabledValueHex() is true.
            if (InfoData[this.SelectedIndex].Size == 0 
                || (e.Column.Header.ToString() == Properties.Resources.GRID_COULUM_08 && InfoData[this.SelectedIndex].ArraySize == 1)    // IndexのSizeは1の場合編集(変更)しない
                || (e.Column.Header.ToString() == Properties.Resources.GRID_COULUM_04 && InfoData[this.SelectedIndex].IsDisEnabledValueHex())) // HexのDataTypeが構造体・Unionの場合編集(変更)しない
            {
                e.Cancel = true;
                OnRowEditEnding(null);
            }
        }

        /// <summary>
        /// データグリッドにキー入力イベント
        /// Valueが文字列(KeyWords:PreviewTextInputを使用)、ValueHexが数字(Hex:0-9、a-f)の時は矯正
        /// </summary>
        /// <param name="e">各変数の情報</param>
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
			// Filters each typed character by column. The edit TextBox's parent cell is tried
			// first, falling back to the source itself as a cell. Input that comes from no cell is
			// let through.
			DataGridCell? cell = null;
			if (e.OriginalSource is TextBox tb)
			{
				cell = tb.Parent as DataGridCell;
			}
			else
			{
				cell = e.OriginalSource as DataGridCell;
			}
			if (cell == null)
			{
				return;
			}

            DataGridCellInfo dgci = new DataGridCellInfo(cell);
            // The cast throws if the row item is not a CInformationData; its result is discarded.
            _ = (CInformationData)dgci.Item;
            if (dgci.Column.Header.ToString() == Properties.Resources.GRID_COULUM_04)
            {
                // Hex
                Regex regex = new Regex("[^0-9A-Fa-f]");
                // Setting Handled drops just this character, so only 0-9 and A-F in either case
                // reach a hex cell.
                if (regex.IsMatch(e.Text.ToString()))
                {
                    e.Handled = true;
                }
            }
            else if (dgci.Column.Header.ToString() == Properties.Resources.GRID_COULUM_05)
            {
                // 10進数
                Regex regex = new Regex("[^0-9-\\.]");
                // Decimal cells accept digits, '-' and '.' in any position. The whole value is
                // only validated when the edit ends.
                if (regex.IsMatch(e.Text.ToString()))
                {
                    e.Handled = true;
                }
            }
            else if (dgci.Column.Header.ToString() == Properties.Resources.GRID_COULUM_08)
            {
                // 配列サイズ
                Regex regex = new Regex("[^0-9]");
                // Index cells accept digits only, so a negative index cannot be typed.
                if (regex.IsMatch(e.Text.ToString()))
                {
                    e.Handled = true;
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// CellのEditedがCommitされた時のイベント
        /// </summary>
        /// <param name="sender">CellEditEndingのObject型の情報</param>
        /// <param name="e">CellEditEndingの情報</param>
        private void CellEditEndingEvent(object? sender, DataGridCellEditEndingEventArgs e)
        {
            // Commits or rejects an edit according to its column. Validation errors are thrown as
            // exceptions, caught below and shown in a message box. They then become a cancelled
            // edit that is reopened on the same row. A plain cancel instead restores the TextBox
            // text from the row's current value.
            bool bErr = false;

            // 入力中の内容
            TextBox? tb = e.EditingElement as TextBox;

            try
            {
                if (e.Column.Header.ToString() == Properties.Resources.GRID_COULUM_04)
                {
                    // Escape, or a struct or union row, restores the shown hex text and cancels
                    // without changing any data.
                    if(e.EditAction == DataGridEditAction.Cancel || InfoData[this.SelectedIndex].DataType.IsStructOrUnion())
					{
                        // 編集中にEscキーを押した場合など
                        // 構造体・Unionの時
						if(tb != null)
						{
                            tb.Text = InfoData[this.SelectedIndex].ValueHex;
                        }
                        // 値の変更をキャンセル
                        e.Cancel = true;
                        return;
                    }

                    // 編集(入力)された値から、byteデータを作成
                    if (tb == null || tb.Text == "")
					{
                        // テキストボックスが無い、または、文字が何も無い
                        if (tb != null)
                        {
                            tb.Text = InfoData[this.SelectedIndex].ValueHex;
                        }
                        // 値の変更をキャンセル
                        e.Cancel = true;
                        return;
                    }

                    // Each byte is two hex digits, so a 4-byte row accepts up to 8 characters and
                    // longer input is an error. Shorter input is accepted as typed.
                    if (tb.Text.Length > InfoData[this.SelectedIndex].Size * 2)
                    {
                        throw new Exception(String.Format(Properties.Resources.MSG_ERR_01, InfoData[this.SelectedIndex].Size * 2));
                    }

                    // Identical text raises no events. Otherwise ValueHex is set first, then
                    // CheckUnion spreads the text to rows at the same Offset as the selected row.
                    // Finally the change event sends the row's Value and Offset, and the selection
                    // event refreshes the display.
                    if (InfoData[this.SelectedIndex].ValueHex == tb.Text)
                    {
                        // 変更前と変更後が同じ
                        return;
                    }

                    // 表示文字列のバイナリデータ(値)を変更
                    InfoData[this.SelectedIndex].ValueHex = tb.Text;

                    // 共用体に対応する
                    CheckUnion(tb.Text, null);

                    // バイナリデータの変更を通知
                    this.RaiseEvent(new ChangeDataEventArgs(ChangeDataFromInformationGridEvent, InfoData[this.SelectedIndex].Value, InfoData[this.SelectedIndex].Offset));
            
                    // 表示を更新
                    this.RaiseEvent(new SelectedMemberEventArgs(SelectedInformationEvent, this.SelectedIndex, InfoData[this.SelectedIndex].Offset, false));
                }
                else if (e.Column.Header.ToString() == Properties.Resources.GRID_COULUM_05)
                {
                    // The decimal column follows the same cancel and empty-text rules as the hex
                    // column, restoring ValueStr instead of ValueHex.
                    if (e.EditAction == DataGridEditAction.Cancel || InfoData[this.SelectedIndex].DataType.IsStructOrUnion())
					{
                        // 編集中にEscキーを押した場合など
                        // 構造体・Unionの時
                        if (tb != null)
						{
                            tb.Text = InfoData[this.SelectedIndex].ValueStr;
                        }
                        // 値の変更をキャンセル
                        e.Cancel = true;
                        return;
                    }

                    // 編集(入力)された値から、byteデータを作成
                    if (tb == null || tb.Text == "")
					{
						if (tb != null)
						{
                            // テキストボックスが無い、または、文字が何も無い
                            tb.Text = InfoData[this.SelectedIndex].ValueStr;
                        }
                        // 値の変更をキャンセル
                        e.Cancel = true;
                        return;
                    }

                    // 指定の型のバイナリデータを取得する
                    byte[]? byteData = InfoData[this.SelectedIndex].DataType.GetBytesFromDecString(tb.Text, _Endian);
                    // GetBytesFromDecString converts the text using the row's type and the stored
                    // endianness. When it returns null, nothing else happens here and no event is
                    // raised.
                    if (byteData != null)
                    {
                        // Compares bytes rather than text, so two texts that convert to the same
                        // bytes raise no events. When Value is null, any result counts as a
                        // change.
                        if (InfoData[this.SelectedIndex].Value != null && InfoData[this.SelectedIndex].Value.SequenceEqual(byteData))
                        {
                            // 変更前と変更後が同じ
                            return;
                        }

                        // 表示文字列のバイナリデータ(値)を変更
                        InfoData[this.SelectedIndex].Value = byteData;

                        // 共用体に対応する
                        CheckUnion(null, byteData);

                        // バイナリデータの変更を通知
                        this.RaiseEvent(new ChangeDataEventArgs(ChangeDataFromInformationGridEvent, InfoData[this.SelectedIndex].Value, InfoData[this.SelectedIndex].Offset));

                        // 表示を更新
                        this.RaiseEvent(new SelectedMemberEventArgs(SelectedInformationEvent, this.SelectedIndex, InfoData[this.SelectedIndex].Offset, false));
                    }
                }
                else if (e.Column.Header.ToString() == Properties.Resources.GRID_COULUM_08)
                {
                    long value = 0;

                    // Escape, a missing TextBox or empty text restores the current Index and
                    // cancels.
                    if (e.EditAction == DataGridEditAction.Cancel || tb == null || tb.Text == "")
					{
                        // 編集中にEscキーを押した場合など
						// テキストボックスが無い、または、文字が何も無い
						if (tb != null)
						{
                            tb.Text = InfoData[this.SelectedIndex].Index.ToString();
                        }
                        // 値の変更をキャンセル
                        e.Cancel = true;
                        return;
                    }
                    // long.Parse throws FormatException for text that is not a whole number. The
                    // first catch below reports it with its own message.
                    value = long.Parse(tb.Text);
                    // Valid indexes run from 0 to ArraySize - 1. For example, with ArraySize 5,
                    // entering 5 raises the range error naming 0 and 4.
                    if (value < 0 || InfoData[this.SelectedIndex].ArraySize <= value)
					{
                        // 範囲外
                        throw new Exception(
                            String.Format(Properties.Resources.MSG_ERR_02, 0, InfoData[this.SelectedIndex].ArraySize - 1));
                    }

                    if (InfoData[this.SelectedIndex].Index == value)
					{
                        // 変更前と変更後が同じ
                        return;
                    }

                    // The new Index is stored before UpDownButtonEvent is raised, so handlers of
                    // that event find it on the row.
                    InfoData[this.SelectedIndex].Index = value;

                    UpDownButton_Click();
                }

            }
            catch (FormatException)
			{
                // FormatException derives from Exception, so it has to be listed before the
                // general handler to be reached.
                bErr = true;
                MessageBox.Show(Properties.Resources.MSG_ERR_03, Properties.Resources.MSG_ERR_TITLE_01);
            }
            catch (Exception ex)
            {
                bErr = true;
                // Messages thrown above, such as the length and range errors, are shown unchanged.
                MessageBox.Show(ex.Message, Properties.Resources.MSG_ERR_TITLE_01);
            }
            finally
            {
                // エラー時
                if (bErr == true)
                {
                    // 入力前に戻る
                    e.Cancel = true;
                    
                    // 次の行でビジー状態になるのを避ける
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // 再編集を開始する
                        this.SelectedIndex = e.Row.GetIndex();
                        // The re-selection is queued on the Dispatcher so it runs after the
                        // current edit-ending processing finishes. The row is then selected again
                        // and its editing element regains focus.
                        e.EditingElement.Focus();
                    }));
                }
            }
        }

        /// <summary>
        /// 編集した行の共用体対応
        /// 共用体のデータはlength=1なので、配列は関係ない。配列だったら0番目
        /// </summary>
        /// <param name="curValue">Hexで編集した値</param>
        /// <param name="curByte">10進数で編集した値</param>
        private void CheckUnion(string? curValue, byte[]? curByte)
        {
            // 自分より上
            for (int i = this.SelectedIndex - 1; i >= 0; i--)
            {
                // オフセットが異なる場合は、チェックしない
                if (InfoData[i].Offset == InfoData[this.SelectedIndex].Offset)
                {
                    // 構造体・Unionは処理しない
                    if(!InfoData[i].DataType.IsStructOrUnion())
                    {
                        // 処理を行う
                        ChangeUnionData(i, curValue, curByte);
                    }
                }
                else if (InfoData[i].Offset < InfoData[this.SelectedIndex].Offset)
                {
                    // CheckUnion copies a newly edited value to every other non-struct row that
                    // has the same Offset as the selected row, which keeps overlapping union
                    // members in step. The upward scan ends at the first row with a lower offset.
                    // Rows with a higher offset are passed over without ending the scan.
                    break;
                }
            }

            // 自分より下
            // コードは上とほぼ同じ
            for (int i = this.SelectedIndex + 1; i < InfoData.Count; i++)
            {
                // オフセットが異なる場合は、チェックしない
                if (InfoData[i].Offset == InfoData[this.SelectedIndex].Offset)
                {
                    // 構造体・Unionは処理しない
                    if(!InfoData[i].DataType.IsStructOrUnion())
                    {
                        // 処理を行う
                        ChangeUnionData(i, curValue, curByte);
                    }
                }
                else if (InfoData[i].Offset > InfoData[this.SelectedIndex].Offset)
                {
                    // The downward scan mirrors the upward one: it ends at the first row with a
                    // higher offset and passes over lower ones.
                    break;
                }
            }
        }
        /// <summary>
        /// 共用体を変更をする
        /// </summary>
        /// <param name="rowIndex">変更対象の添え字</param>
        /// <param name="curValue">Hexで編集した値(Hex)</param>
        /// <param name="curByte">10進数で編集した値(10進数)</param>
        private void ChangeUnionData(int rowIndex, string? curValue, byte[]? curByte)
        {
            // Hexから反映
            if (curValue != null)
			{
                // Hex text is fitted to this row's size in characters. Longer text keeps only its
                // rightmost Size*2 characters: editing 12345678 on a 4-byte row sets a 2-byte
                // sibling to 5678. Shorter text, and text of exactly the right length, is assigned
                // unchanged.
                if (InfoData[rowIndex].Size * 2 != curValue.Length)
                {
                    int size = curValue.Length;
                    if (InfoData[rowIndex].Size * 2 < curValue.Length)
                    {
                        // サイズを超えたバイト数の文字列を削除する
                        size = (int)InfoData[rowIndex].Size * 2;
                    }

                    InfoData[rowIndex].ValueHex = curValue.Substring(curValue.Length - size, size);
                }
                else
                {
                    InfoData[rowIndex].ValueHex = curValue;
                }
            }
            else if (curByte != null)
			{
                // Byte arrays are cut to the row's Size from the front, so a 4-byte result on a
                // 2-byte sibling keeps its first two bytes. Arrays no longer than Size are
                // assigned unchanged.
                if (InfoData[rowIndex].Size < curByte.Length)
                {
                    // サイズを超えたバイト数の配列を削除する
                    InfoData[rowIndex].Value = curByte.Take((int)InfoData[rowIndex].Size).ToArray();
                }
                else
                {
                    InfoData[rowIndex].Value = curByte;
                }
            }
        }

        /// <summary>
        /// UpDowelmentのボタンクリック時
        /// FastReadEditor.ChangeInformationGrid()を呼び出し
        /// </summary>
        public void UpDownButton_Click()
        {
            // Only raises UpDownButtonEvent from this grid. The index-column edit calls it after
            // storing the new Index.
            this.RaiseEvent(new RoutedEventArgs(UpDownButtonEvent));
        }

		/// <summary>
		/// 配列のインデックスを変更する
		/// </summary>
		/// <param name="binData">バイナリデータクラス</param>
		/// <param name="list">構造体・Unionのデータ一覧</param>
		public void ChangeArrayData(CBinData binData, List<CStructData> list)
        {
            // Moves the selected array row to the element picked by its Index, reloads its value
            // from binData and re-bases any member rows. Nothing happens when no row is selected,
            // when no member in list has the row's LineCnt, or when Index is not below Arry_size.
            if (this.SelectedIndex == -1)
            {
                return;
            }

			int curRowCnt = this.SelectedIndex;
			CStructData? curData = GetData(list, _InfoData[curRowCnt].LineCnt);
            if (curData == null)
            {
                return;
            }

            int index = (int)_InfoData[curRowCnt].Index;

            if(index >= curData.Arry_size)
            {
                return;
            }


            // オフセットの変更
            long offset = curData.Length * index;

            // Rows are addressed by LineCnt, which relies on row index equalling LineCnt as
            // SetItem builds them. Example: element Length 4, Index 3 and StartIdx 0x20 give an
            // Offset of 0x2C.
            _InfoData[(int)curData.LineCnt].Offset = _InfoData[(int)curData.LineCnt].StartIdx + offset;

            // 値を再取得
            if (!curData.DataType.IsStructOrUnion())
            {
                // 構造体・Unionは処理しない
                byte[] byteData = binData.GetBinaryValue(_InfoData[(int)curData.LineCnt].Offset, _InfoData[(int)curData.LineCnt].Size);
                // Struct and union rows hold no value of their own, so only other types are
                // re-read, taking Size bytes at the new Offset.
                _InfoData[(int)curData.LineCnt].Value = byteData;
            }

            // 子供がいれば反映
            if(curData.Data != null)
            {
                // Member rows of a struct-array element are moved to the new base.
                // curData.StartIdx is passed so each member keeps its distance from the struct
                // start. Afterwards the selection handler is called directly, so
                // SelectedInformationEvent carries the new Offset.
                ChangeInformationData(binData, curData.Data, _InfoData[(int)curData.LineCnt].Offset, curData.StartIdx);
            }

            // 選択したときと同じ処理を実施して、表示データを変更する
            SelectionChangenEvent(null, null);
        }

        /// <summary>
        /// 指定の行数の構造体・Unionのデータを一覧から取得する
        /// </summary>
        /// <param name="list">表示対象のデータ</param>
        /// <param name="lineCnt">行数</param>
        /// <returns>指定の行数のデータ</returns>
        private CStructData? GetData(List<CStructData>? list, long lineCnt)
		{
            // Depth-first search for the member with the given LineCnt. Each member is checked
            // before the search descends into it, so a struct row matches itself before its
            // children are searched. A null list makes i < list?.Count false, so the result is
            // null.
            CStructData? data = null;
            for (int i = 0; i < list?.Count; i++)
			{
                if(list[i].LineCnt == lineCnt)
				{
                    return list[i];
                }

                if(list[i].DataType.IsStructOrUnion())
				{
                    data = GetData(list[i].Data, lineCnt);
                    if(data != null)
					{
                        break;
					}
				}
            }
            return data;
        }

        /// <summary>
        /// 構造体・Unionのデータを変更する
        /// </summary>
        /// <param name="binData">バイナリデータクラス</param>
        /// <param name="list">検索対象の構造体・Unionのデータ一覧</param>
        /// <param name="offset">構造体・Unionのオフセット</param>
        /// <param name="parentStartIdx">親の構造体・Unionのスタートインデックス</param>
        private void ChangeInformationData(CBinData binData, List<CStructData>? list, long offset, long parentStartIdx)
		{
            // Re-bases each member row on a new parent offset: StartIdx becomes the member's
            // distance from parentStartIdx, added to offset. Example: with the parent declared at
            // 0x20 and the member at 0x24, moving the parent to 0x30 puts the member at 0x34.
            for (int i = 0; i < list?.Count; i++)
			{
                _InfoData[(int)list[i].LineCnt].StartIdx = list[i].StartIdx - parentStartIdx + offset;
                _InfoData[(int)list[i].LineCnt].Offset = _InfoData[(int)list[i].LineCnt].StartIdx;
                // Offset is set equal to the new StartIdx, so nested arrays go back to element 0
                // to match.
                if(_InfoData[(int)list[i].LineCnt].ArraySize > 1)
				{
                    _InfoData[(int)list[i].LineCnt].Index = 0;
                }

                // Struct and union members recurse with their own new offset and declared start.
                // Other members re-read Size bytes from binData at the new Offset.
                if(list[i].DataType.IsStructOrUnion())
				{
                    // 構造体もしくはUnionの場合、再帰で表示中の変数を検索
                    ChangeInformationData(binData, list[i].Data, _InfoData[(int)list[i].LineCnt].Offset, list[i].StartIdx);
                }
                else
				{
                    // 値を再取得
                    byte[] byteData = binData.GetBinaryValue(_InfoData[(int)list[i].LineCnt].Offset, _InfoData[(int)list[i].LineCnt].Size);
                    _InfoData[(int)list[i].LineCnt].Value = byteData;
                }
            }
		}

        /// <summary>
        /// 指定された領域内のバイナリを再取得させる
        /// </summary>
        /// <param name="binData">バイナリデータクラス</param>
        /// <param name="startIdx">開始位置</param>
        /// <param name="length">長さ</param>
        public void ReGetBinaryInner(CBinData binData, long startIdx, long length)
		{
            // Reloads every data row that overlaps startIdx..endIdx inclusive. Example: startIdx
            // 0x10 with length 4 gives endIdx 0x13, and a row at 0x0E of size 4 ends at 0x11, so
            // it is reloaded. The loop stops at the first row that starts after endIdx, so it
            // relies on rows being in ascending Offset order.
            long endIdx = startIdx + length - 1;

            for(int i = 0; i < _InfoData.Count; i++)
			{
                if(_InfoData[i].Offset > endIdx)
				{
                    break;
                }

                if(_InfoData[i].Offset + _InfoData[i].Size - 1 >= startIdx && _InfoData[i].DataType.IsData())
				{
                    byte[] byteData = binData.GetBinaryValue(_InfoData[i].Offset, _InfoData[i].Size);
                    _InfoData[i].Value = byteData;
                }
            }
        }

        /// <summary>
        /// 指定された領域より一つでもデータがあれば再取得させる
        /// </summary>
        /// <param name="binData">バイナリデータクラス</param>
        /// <param name="startIdx">開始位置</param>
        public void ReGetBinaryDataOrMore(CBinData binData, long startIdx)
        {
            // Scans all rows without stopping early. It reloads every data row whose last byte is
            // at or after startIdx, including rows that begin before it.
            for (int i = 0; i < _InfoData.Count; i++)
            {
                if (_InfoData[i].Offset + _InfoData[i].Size - 1 >= startIdx && _InfoData[i].DataType.IsData())
                {
                    byte[] byteData = binData.GetBinaryValue(_InfoData[i].Offset, _InfoData[i].Size);
                    _InfoData[i].Value = byteData;
                }
            }
        }

        /// <summary>
        /// 指定された位置より前にデータがあれば再取得させる
        /// </summary>
        /// <param name="binData">バイナリデータクラス</param>
        /// <param name="startIdx">開始位置</param>
        public void ReGetBinaryDataBelow(CBinData binData, long startIdx)
        {
            for (int i = 0; i < _InfoData.Count; i++)
            {
                // Reloads data rows that begin before startIdx, whatever their size, so a row
                // straddling startIdx is included.
                if (_InfoData[i].Offset < startIdx && _InfoData[i].DataType.IsData())
                {
                    byte[] byteData = binData.GetBinaryValue(_InfoData[i].Offset, _InfoData[i].Size);
                    _InfoData[i].Value = byteData;
                }
            }
        }

        /// <summary>
        /// 初期化する
        /// </summary>
        /// <param name="list">構造体・Unionのデータ一覧</param>
		public void ClearDataValue(List<CStructData> list)
		{
			// Clears every row's value. Rows whose LineCnt matches a member in list also get
			// Offset reset to the declared StartIdx and Index reset as SetItem does: 0 for arrays,
			// -1 otherwise. Blank rows with no matching member only lose their value.
			for (int i = 0; i < _InfoData.Count; i++)
			{
				_InfoData[i].Value = null;

                // 構造体・Unionが展開された時への対応
                CStructData? data = GetData(list, _InfoData[i].LineCnt);
                if(data != null)
				{
                    _InfoData[i].StartIdx = data.StartIdx;
                    _InfoData[i].Offset = data.StartIdx;
                    if(_InfoData[i].ArraySize > 1)
                    {
                        _InfoData[i].Index = 0;
                    }
                    else
                    {
                        _InfoData[i].Index = -1;
                    }
                }
			}
		}


		/// <summary>
		/// 情報エリアのフォントサイズを変更する
		/// </summary>
		/// <param name="fontSize">フォントサイズ</param>
        public void SetFontSize(double fontSize)
		{
            // 情報エリア データグリッドの再描画
			this.RowHeight = fontSize;
			// Row height is set equal to the font size.
			this.FontSize = fontSize;
		}
	}
}
