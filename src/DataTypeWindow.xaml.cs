/*
 * Dialog for editing the table of data types. The constructor binds the grid to the collection
 * returned by CDataTypeManage. While a cell is edited, keystroke and edit-ending handlers filter
 * the keyword and size columns. The OK button checks the whole table before closing with a true
 * result, and Cancel closes with false. The reset button asks for confirmation, has the manager
 * restore its defaults, and rebinds the grid to a newly fetched collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AnalyzeBin
{
    /// <summary>
    /// DataTypeWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class DataTypeWindow : Window, System.ComponentModel.INotifyPropertyChanged
    {
        #region 変数宣言
        // クラス
        private CDataTypeManage _DataTypeManage;

        // 入力可能バイト数
        private string DEF_NUMBER_FOR_INPUT_BYTES = ((ulong)EN_SIZE.EN_SIZE_BYTE).ToString() +
                                                    ((ulong)EN_SIZE.EN_SIZE_WORD).ToString() +
                                                    ((ulong)EN_SIZE.EN_SIZE_DWORD).ToString() +
                                                    ((ulong)EN_SIZE.EN_SIZE_QWORD).ToString();
        #endregion
        #region プロパティ

        // プロパティ変更通知
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copies the event to a local before the null test, so a handler removed between the test
        /// and the call cannot cause a null invocation. The default name comes from the calling
        /// member, while the InputType setter passes its name explicitly.
        /// </summary>
        protected virtual void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName]string propertyName = "")
        {
            var handler = this.PropertyChanged;
            if(handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        // 入力形式
        public ObservableCollection<CInputType> InputType
        {
            get { return _InputType; }
            set
            {
                _InputType = value;
                // Only replacing the whole collection is announced here; changes to items inside
                // it are not raised by this setter.
                this.RaisePropertyChanged("InputType");
            }
        }
        /// <summary>
        /// Starts as an empty collection, so the property is never null before the constructor
        /// assigns the manager's collection.
        /// </summary>
        private ObservableCollection<CInputType> _InputType = new ObservableCollection<CInputType>();

        #endregion

        #region 初期化
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataTypeMa">データタイプ管理クラス</param>
        public DataTypeWindow(CDataTypeManage dataTypeMa)
        {
            // Must run first because it creates InputGrid, which the following lines use.
            this.InitializeComponent();

            _DataTypeManage = dataTypeMa;

            // 入力タイプ
            InputType = _DataTypeManage.GetInputTypeCollection();
            // The grid is pointed at the collection directly. The same two steps are repeated
            // after a reset.
            this.InputGrid.ItemsSource = InputType;

        }

        #endregion

        #region イベント
        /// <summary>
        /// 入力形式テキスト入力中に発生するイベントハンドラ
        /// </summary>
        private void InputGrid_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only typing inside a cell's TextBox editor is filtered; input from any other source
            // returns untouched.
            TextBox txt = e.OriginalSource as TextBox;
            if(txt == null)
            {
                return;
            }
            DataGridCell cell = txt.Parent as DataGridCell;
            if(cell == null)
            {
                return;
            }
            // The column header text is compared with resource strings to tell which column is
            // being edited.
            DataGridCellInfo dci = new DataGridCellInfo(cell);
            if(dci.Column.Header.ToString() == Properties.Resources.DATA_TYPE_DIALOG_COLUMN_01)
            {
                // \W matches any character that is not a letter, digit or underscore, so one such
                // character anywhere in the typed text rejects the whole keystroke. The full
                // identifier shape is checked when the edit ends.
                Regex reg = new Regex("[\\W]");  //アルファベット、数字以外を検出

                if (reg.IsMatch(e.Text))
                {
                    e.Handled = true;
                }
            }
            else if(dci.Column.Header.ToString() == Properties.Resources.DATA_TYPE_DIALOG_COLUMN_02)
            {
                // DEF_NUMBER_FOR_INPUT_BYTES joins the decimal text of the four size values.
                // Inside brackets, each of its characters becomes one allowed character, and a
                // keystroke passes if it contains at least one of them.
                Regex reg = new Regex("[" + DEF_NUMBER_FOR_INPUT_BYTES + "]");  //入力可能バイト数を検出

                if (!reg.IsMatch(e.Text))
                {
                    e.Handled = true;
                }
            }
            else // 入力形式
            {
                // Other columns accept any typing.
                return;
            }

        }

        /// <summary>
        /// グリッドのセル編集した際に発生するイベントハンドラ
        /// </summary>
        private void InputGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            bool bErr = false;
            // EditingElement is cast with as, so txt is null when the column does not edit through
            // a TextBox.
            TextBox txt = e.EditingElement as TextBox;
            // The row's bound item supplies the stored values used to restore the text on cancel.
            CInputType inputType = (CInputType)e.Row.DataContext;

            try
            {
                if (e.Column.Header.ToString() == Properties.Resources.DATA_TYPE_DIALOG_COLUMN_01)   // キーワード
                {
                    // A cancelled edit puts the stored value back into the editor and also sets
                    // Cancel on the ending.
                    if (e.EditAction == DataGridEditAction.Cancel)
                    {
                        txt.Text = inputType.KeyWords;
                        e.Cancel = true;
                    }
                    else if (txt == null || txt.Text == "" || !new Regex("^[A-Za-z_]+[A-Za-z0-9_]*$").IsMatch(txt.Text))
                    {
                        // The keyword must start with a letter or underscore and continue with
                        // letters, digits or underscores. For example, "_a1" passes, while "1a",
                        // "a-b" and an empty text reach this throw.
                        throw new Exception(string.Format(Properties.Resources.MSG_ERR_30));
                    }
                }
                else if (e.Column.Header.ToString() == Properties.Resources.DATA_TYPE_DIALOG_COLUMN_02)    // サイズ
                {
                    if (e.EditAction == DataGridEditAction.Cancel)
                    {
                        txt.Text = inputType.Length.ToString();
                        e.Cancel = true;
                    }
                    else if (txt == null || txt.Text == "" || !new Regex("^[" + DEF_NUMBER_FOR_INPUT_BYTES + "]$").IsMatch(txt.Text))
                    {
                        // The pattern is anchored at both ends, so the size text must be exactly
                        // one character from the allowed set; an empty text or two characters
                        // fail.
                        throw new Exception(string.Format(Properties.Resources.MSG_ERR_31));
                    }
                }
            }
            catch (Exception ex)
            {
                // Both validation failures are thrown so they share one reporting path: the
                // message goes to a box and the flag drives the cancel below.
                bErr = true;
                System.Windows.MessageBox.Show(ex.Message, Properties.Resources.MSG_ERR_TITLE_01);
            }

            // 入力中のエラーが出ると編集モード終了出来ず、編集前の新規行を消さないとならないので、
            // キャンセルして、指定行に移動させる
            if (bErr)
            {
                e.Cancel = true;
                // The reselect and focus are queued on the dispatcher, so they run after the grid
                // has finished handling this edit-ending event rather than inside it.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.InputGrid.SelectedIndex = e.Row.GetIndex();
                    e.EditingElement.Focus();
                }));
                return;
            }
        }

        /// <summary>
        /// OKボタンを押した際に発生するイベントハンドラ
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // The whole table is validated only on OK. A failure leaves the dialog open with the
            // offending row selected.
            if (!CheckInput())
            {
                return;
            }

            // Setting DialogResult closes a window shown with ShowDialog and makes that call
            // return true.
            DialogResult = true;
        }

        /// <summary>
        /// 入力形式エラーチェック
        /// </summary>
        private bool CheckInput()
        {

            for (int i = 0; i < InputType.Count; i++)
            {
                // Float rows have two extra rules: they may not be unsigned, and their length must
                // be at least the DWORD size.
                if (InputType[i].Integer_Float == EN_INTEGER_FLOAT.EN_FLOAT)
                {
                    // unsignedチェック
                    if (InputType[i].Signed_Un == EN_SIGNED.EN_UNSIGNED)
                    {
                        InputGrid.SelectedIndex = i;
                        InputGrid.Focus();
                        System.Windows.MessageBox.Show(Properties.Resources.MSG_ERR_32, Properties.Resources.MSG_ERR_TITLE_01);
                        return false;
                    }
                    // 長さチェック(4byte or 8byte以外の場合)
                    if ((InputType[i].Length < (long)EN_SIZE.EN_SIZE_DWORD))
                    {
                        InputGrid.SelectedIndex = i;
                        InputGrid.Focus();
                        System.Windows.MessageBox.Show(Properties.Resources.MSG_ERR_34, Properties.Resources.MSG_ERR_TITLE_01);
                        return false;
                    }
                }

                // 入力形式に既に使われているワードがあるかどうかチェック
                for (int j = i + 1; j < InputType.Count; j++)
                {
                    // Keywords are compared after ToUpper, so "abc" and "ABC" clash. Each row is
                    // compared only with the rows after it, and the later row of the first clash
                    // found is selected.
                    if (InputType[i].KeyWords.ToUpper() == InputType[j].KeyWords.ToUpper())
                    {
                        InputGrid.SelectedIndex = j;
                        InputGrid.Focus();
                        System.Windows.MessageBox.Show(Properties.Resources.MSG_ERR_33, Properties.Resources.MSG_ERR_TITLE_01);
                        return false;
                    }
                }
            }

            // Reaching here means no float rule failed and all keywords differ when case is
            // ignored.
            return true;
        }


        /// <summary>
        /// キャンセルボタンを押した際に発生するイベントハンドラ
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes with a false result without validating anything.
            this.DialogResult = false;
        }

        /// <summary>
        /// 初期化ボタンを押した際に発生するイベントハンドラ
        /// </summary>
        private void InitialButton_Click(object sender, RoutedEventArgs e)
        {
            // Answering No leaves the table and the grid untouched.
            if(MessageBox.Show(Properties.Resources.MSG_INF_19, Properties.Resources.MSG_INF_TITLE_01, MessageBoxButton.YesNo) == MessageBoxResult.No)
            {
                return;
            }
            // The manager restores its defaults first. The collection is then fetched again and
            // rebound so the grid shows the new items.
            _DataTypeManage.InitialDataType();

            // 入力タイプ
            InputType = _DataTypeManage.GetInputTypeCollection();
            this.InputGrid.ItemsSource = InputType;
        }

        #endregion
    }
}
