/*
 * Dialog for choosing a binary file together with an offset, a size and an address, backed by a
 * CFileSelect held in DataContext and a history list of earlier choices. The caller must call
 * SetData before showing it; that call stores the history, creates the working CFileSelect and
 * fills the combo box. Picking a file through the open dialog or the combo box refreshes the
 * cached file size. The three text boxes are checked on each keystroke and after each change, and
 * OK checks the name, offset and size against the file. After a true result, ReturnList puts the
 * working entry at the front of the history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;

namespace AnalyzeBin
{
    /// <summary>
    /// FileSelectWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class FileSelectWindow : Window
    {
        // クラス外から使用する変数
        private long    _fileSize;          // ファイルサイズを保持しておく
        /// <summary>
        /// Holds the history of earlier selections. SetData replaces it with the caller's list,
        /// which ReturnList then changes in place and returns.
        /// </summary>
        private List<CFileSelect> _FileSelect;

        // クラス内で使用する変数
        private string ConstFileSize = Properties.Resources.FILE_DIALOG_FILE_SIZE;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FileSelectWindow()
        {
            InitializeComponent();

            // Load handling is attached here in code; by the time it runs, SetData is expected to
            // have filled the history.
            this.Loaded += Window_Loaded;

            _FileSelect = new List<CFileSelect>();
        }

        #region メソッド
        /// <summary>
        /// Window Loaded
        /// </summary>
        private void Window_Loaded(object sender, EventArgs e)
        {
            // Skipped when the history is empty, which leaves the fresh CFileSelect created by
            // SetData as it is.
            if(_FileSelect.Count > 0)
            {
                CFileSelect data = GetData();
                // The working data is passed by ref to Copy of the first history entry.
                _FileSelect[0].Copy(ref data);
            }
        }

        /// <summary>
        /// ボタンが押下された時のイベント処理
        /// </summary>
        private void FileButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var flDialog = new Microsoft.Win32.OpenFileDialog();
                // An empty setting leaves the open dialog at its default directory.
                if(Properties.Settings.Default.SETTING_OPEN_BIN_DIRECTORY != "")
                {
                    flDialog.InitialDirectory = Properties.Settings.Default.SETTING_OPEN_BIN_DIRECTORY;
                }

                flDialog.Title = Properties.Resources.MSG_INF_TITLE_03;
                flDialog.Filter = Properties.Resources.MSG_INF_05;
                if (flDialog.ShowDialog() == true)
                {
                    // The chosen folder is saved to settings so the next open dialog starts there.
                    Properties.Settings.Default.SETTING_OPEN_BIN_DIRECTORY = System.IO.Path.GetDirectoryName(flDialog.FileName);
                    GetData().strFileName = flDialog.FileName;
                    SetFileSize();
                }
            }
            catch (Exception)
            {
                // Any failure while showing the dialog or storing the choice only resets the size
                // label to its default text.
                LabelFileSize.Content = ConstFileSize;
            }
        }

        /// <summary>
        /// 選択中のファイルのサイズを取得して表示する
        /// </summary>
        private void SetFileSize()
        {
            try
            {
                // FileInfo.Length throws for a missing file. In that case _fileSize keeps its
                // previous value and the label falls back to the default text.
                System.IO.FileInfo fi = new System.IO.FileInfo(GetData().strFileName);
                _fileSize = fi.Length;
                LabelFileSize.Content = GetStringFileSize();
            }
            catch (Exception)
            {
                LabelFileSize.Content = ConstFileSize;
            }
        }

        /// <summary>
        /// ファイルサイズ
        /// </summary>
        private string GetStringFileSize()
        {
            // Formats the cached _fileSize with the resource pattern; the file is not read again.
            return string.Format(Properties.Resources.MSG_INF_06, _fileSize);
        }

        /// <summary>
        /// OKボタンが押下された時のイベント処理
        /// </summary>
        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // A typed name has no size yet: take the named file's size before the checks. A
            // missing file leaves the size 0, not the size of the file chosen before.
            _fileSize = 0;
            SetFileSize();

            if(GetData().strFileName == "")  // ファイルを空白にした場合
            {
                ComboFileName.Focus();
                System.Windows.MessageBox.Show(Properties.Resources.MSG_ERR_24, Properties.Resources.MSG_ERR_TITLE_01);
                return;
            }
            else if( _fileSize <= (long)GetData().OffsetRawData )   // ゼロスタート
            {
                // The offset must lie inside the file: with a 100-byte file, an offset of 99
                // passes and 100 fails. A size lookup that failed leaves the size at 0, which
                // fails every offset.
                TextOffsetRawData.Focus();
                System.Windows.MessageBox.Show(Properties.Resources.MSG_ERR_11, Properties.Resources.MSG_ERR_TITLE_01);
                return;
            }
            // サイズがファイルサイズを超えている場合
            else if ( _fileSize < (long)GetData().SizeRawData ) 
            {
                // The size is compared with the file size on its own: for a 100-byte file, a size
                // of 100 passes and 101 fails.
                TextSizeRawData.Focus();
                System.Windows.MessageBox.Show(Properties.Resources.MSG_ERR_12, Properties.Resources.MSG_ERR_TITLE_01);
                return;
            }

            // Only reached when all three checks pass.
            DialogResult = true;
        }

        /// <summary>
        /// キャンセルボタンが押下された時のイベント処理
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// 選択リストを返す
        /// </summary>
        public List<CFileSelect> ReturnList()
        {
            // The combo items were inserted in history order, so the selected index also indexes
            // the list. The selected entry is removed so that the working data replaces it at the
            // front: for history [A, B, C] with B selected, the result is [working, A, C]. With
            // nothing selected, the list just grows by one.
            if(ComboFileName.SelectedIndex != -1)
            {
                _FileSelect.RemoveAt(ComboFileName.SelectedIndex);
            }

            _FileSelect.Insert(0, (CFileSelect)DataContext);

            // This is the same list object that was passed to SetData, now changed.
            return _FileSelect;
        }

        /// <summary>
        /// データを返す
        /// </summary>
        public CFileSelect GetData()
        {
            return (CFileSelect)DataContext;
        }

        /// <summary>
        /// データをセットする
        /// </summary>
        public void SetData(List<CFileSelect> data)
        {
            _FileSelect = data;

            // Each call starts from an empty CFileSelect. History values reach it only through
            // Copy, on load or when a combo entry is selected.
            DataContext = new CFileSelect();

            // 直前に開いたファイルを表示
            for (int i = 0; i < _FileSelect.Count; i++)
            {
                // Only file names go into the combo, at the same positions as their entries in the
                // list.
                ComboFileName.Items.Insert(i, _FileSelect[i].strFileName);
            }
        }

        #endregion

        #region イベント

        /// <summary>
        /// オフセットのチェックボックスがクリックされた時に発生するイベントハンドラ
        /// </summary>
        private void CheckOffsetRawData_Changed(object sender, RoutedEventArgs e)
        {
            // Raising a change notice for the text form makes bindings reread the displayed offset
            // after its checkbox changes.
            GetData().RaisePropertyChanged("strOffsetRawData");
        }

        /// <summary>
        /// サイズのチェックボックスがクリックされた時に発生するイベントハンドラ
        /// </summary>
        private void CheckSizeRawData_Changed(object sender, RoutedEventArgs e)
        {
            // Same as above, for the size text.
            GetData().RaisePropertyChanged("strSizeRawData");
        }

        /// <summary>
        /// 物理番地のチェックボックスがクリックされた時に発生するイベントハンドラ
        /// </summary>
        private void CheckVirtualAddress_Changed(object sender, RoutedEventArgs e)
        {
            // Same as above, for the address text.
            GetData().RaisePropertyChanged("strVirtualAddress");
        }

        /// <summary>
        /// オフセットのテキストプレビュー時に発生するイベントハンドラ
        /// </summary>
        private void TextOffsetRawData_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // CheckInputKey receives the typed text and the checkbox state as the hex flag; a true
            // result blocks the keystroke.
            if (CommonCls.CheckInputKey(e.Text, GetData().CheckOffsetRawData))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// オフセットのテキスト変更時
        /// </summary>
        private void TextOffsetRawData_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Any exception from the check is shown and the box is reset to the bound text
                // form. Overflow from the hex parse, which the check does not catch itself, also
                // ends up here.
                CheckInputLengthValue(TextOffsetRawData, GetData().CheckOffsetRawData);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);

                // エラーの場合は、元の値に戻す
                TextOffsetRawData.Text = GetData().strOffsetRawData;
            }
        }

        /// <summary>
        /// サイズのテキストプレビュー時に発生するイベントハンドラ
        /// </summary>
        private void TextSizeRawData_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Same keystroke filter as the offset box, driven by the size checkbox.
            if (CommonCls.CheckInputKey(e.Text, GetData().CheckSizeRawData))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// サイズのテキスト変更時
        /// </summary>
        private void TextSizeRawData_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Same change check and reset as the offset box, for the size.
                CheckInputLengthValue(TextSizeRawData, GetData().CheckSizeRawData);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);

                // エラーの場合は、元の値に戻す
                TextSizeRawData.Text = GetData().strSizeRawData;
            }
        }

        /// <summary>
        /// 物理番地のテキストプレビュー時に発生するイベントハンドラ
        /// </summary>
        private void TextVirtualAddress_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Same keystroke filter, driven by the address checkbox.
            if (CommonCls.CheckInputKey(e.Text, GetData().CheckVirtualAddress))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 物理番地のテキスト変更時
        /// </summary>
        private void TextVirtualAddress_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Same change check and reset, for the address.
                CheckInputLengthValue(TextVirtualAddress, GetData().CheckVirtualAddress);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);

                // エラーの場合は、元の値に戻す
                TextVirtualAddress.Text = GetData().strVirtualAddress;
            }
        }

        /// <summary>
        /// テキストボックスに入力されている文字列の長さ、数値が大きすぎないかチェック
        /// </summary>
        /// <param name="curTextBox">文字列の長さ、数値をチェックするテキストボックス</param>
        private void CheckInputLengthValue(TextBox curTextBox, bool hexFlag)
        {
            // Surrounding spaces are ignored for the checks; the box text itself is left
            // unchanged.
            string strText = curTextBox.Text.Trim(' ');

            try
            {
                if (strText.Length == 0)
                {
                    // An empty box passes here; losing focus later fills it with "0".
                    return;
                }
                if (hexFlag)
                {
                    // The digit count is limited first, then the value must fit a signed long. For
                    // example, "8000000000000000" parses to 9223372036854775808, one above
                    // long.MaxValue, and is rejected if the length limit lets it through.
                    if (strText.Length > ConstCls.DEF_LENGTH_LONG_HEX)
                    {
                        throw new Exception(string.Format(Properties.Resources.MSG_ERR_13, ConstCls.DEF_LENGTH_LONG_HEX));
                    }
                    if (ulong.Parse(strText, System.Globalization.NumberStyles.HexNumber) > long.MaxValue)
                    {
                        throw new Exception(string.Format(Properties.Resources.MSG_ERR_14, 0, long.MaxValue));
                    }
                }
                else
                {
                    if (strText.Length > ConstCls.DEF_LENGTH_LONG_DEC)
                    {
                        throw new Exception(string.Format(Properties.Resources.MSG_ERR_13, ConstCls.DEF_LENGTH_LONG_DEC));
                    }
                    // Convert.ToUInt64 accepts values above long.MaxValue, which this comparison
                    // rejects. A minus sign makes it throw OverflowException instead, which the
                    // caller reports.
                    if (Convert.ToUInt64(strText) > long.MaxValue)
                    {
                        throw new Exception(string.Format(Properties.Resources.MSG_ERR_15, 0, long.MaxValue));
                    }
                }
            }
            catch (FormatException)
            {
                // Non-digit characters or other malformed text become the generic input-error
                // message.
                throw new Exception(Properties.Resources.MSG_ERR_03);
            }
        }

        /// <summary>
        /// テキストボックスフォーカス消失時に発生するイベントハンドラ
        /// </summary>
        private void Text_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // The ?. operator makes a sender that is not a TextBox compare null with 0, which is
            // false, so nothing happens.
            if (textBox?.Text.Length == 0)
            {
                textBox.Text = "0";
                return;
            }
        }

        /// <summary>
        /// ファイルコンボボックスの選択リストを変更した際に発生するイベントハンドラ
        /// </summary>
        private void ComboFileName_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var combo = (ComboBox)sender;
            // The index is range-checked against the history because the combo can report no
            // selection as -1.
            if(combo.SelectedIndex >= 0 && combo.SelectedIndex < _FileSelect.Count)
            {
                CFileSelect data = GetData();
                // The selected history entry's Copy receives the working data, then the size is
                // refreshed for its file name.
                _FileSelect[combo.SelectedIndex].Copy(ref data);
                SetFileSize();
            }
        }
        #endregion
    }
}
