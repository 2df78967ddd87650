/*
 * Dialog that asks for an address and accepts it only within the inclusive range MinAddress to
 * MaxAddress, both set by the caller before showing it. The CheckAddress checkbox switches the
 * text box between hexadecimal (checked) and decimal, and converts the current text when toggled.
 * GetDecAddressByCheckAddress turns the text into a number in whichever mode is active, both for
 * validation and for the caller after a true result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AnalyzeBin
{
    /// <summary>
    /// JumpWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class JumpWindow : Window
    {
        // 以下クラス外からのアクセス有り
        public ulong MinAddress { get; set; }
        public ulong MaxAddress { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public JumpWindow()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// ウィンドウがロードされた時に発生するイベントハンドラ
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Both bounds are shown in decimal and hex: for example, Min 16 and Max 255 appear as
            // 16(0x10) - 255(0xff).
            LabelRange.Content = String.Format("( {0} : {1}(0x{1:x}) - {2}(0x{2:x}) )", Properties.Resources.JUMP_DIALOG_LABEL_RANGE, MinAddress, MaxAddress);
        }

        /// <summary>
        /// テキストプレビュー時に発生するイベントハンドラ
        /// </summary>
        private void TextLineNo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {

            // The checkbox state is passed as the hex flag, so the allowed keys follow the current
            // mode.
            if (CommonCls.CheckInputKey(e.Text, CheckAddress.IsChecked == true))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// ジャンプボタンが押下された時のイベント処理
        /// </summary>
        private void JumbpButton_Click(object sender, RoutedEventArgs e)
        {
            if(TextAddress.Text == "")
            {
                TextAddress.Focus();
                MessageBox.Show(Properties.Resources.MSG_ERR_43);
                return;
            }

            ulong uAddress;
            try
            {
                // Parsing follows the checkbox, so "10" means 16 in hex mode and 10 in decimal
                // mode.
                uAddress = GetDecAddressByCheckAddress();
            }
            catch (OverflowException)
            {
                // A number too large for ulong gets the same message as one above MaxAddress.
                TextAddress.Focus();
                MessageBox.Show(Properties.Resources.MSG_ERR_45);
                return;
            }
            catch (FormatException)
            {
                TextAddress.Focus();
                MessageBox.Show(Properties.Resources.MSG_ERR_43);
                return;
            }

            // Both bounds are inclusive, so MinAddress and MaxAddress themselves are accepted.
            if (uAddress < MinAddress)
            {
                TextAddress.Focus();
                MessageBox.Show(Properties.Resources.MSG_ERR_44);
                return;
            }
            else if (uAddress > MaxAddress)
            {
                TextAddress.Focus();
                MessageBox.Show(Properties.Resources.MSG_ERR_45);
                return;
            }

            DialogResult = true;
        }

        /// <summary>
        /// 10進数16進数をチェックしたときに発生するイベントハンドラ
        /// </summary>
        private void CheckAddress_Checked(object sender, RoutedEventArgs e)
        {
            // ロード処理前に呼び出されるとエラーが発生するため
            if(TextAddress == null || TextAddress.Text == "")
            {
                return;
            }

            // 10進数から16進数に変換. Text that does not parse is left as typed; the jump button reports it.
            try
            {
                // The text is parsed as decimal and printed as lowercase hex without a prefix:
                // "255" becomes "ff".
                TextAddress.Text = String.Format("{0:x}", GetDecAddressDec(false));
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException) { }
        }

        /// <summary>
        /// 10進数16進数のチェックを外した際に発生するイベントハンドラ
        /// </summary>
        private void CheckAddress_Unchecked(object sender, RoutedEventArgs e)
        {
            // ロード処理前に呼び出されるとエラーが発生するため
            if (TextAddress == null || TextAddress.Text == "")
            {
                return;
            }

            // 16進数から10進数に変換
            try
            {
                // The text is parsed as hex and printed in decimal: "ff" becomes "255".
                TextAddress.Text = GetDecAddressDec(true).ToString();
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException) { }
        }

        /// <summary>
        /// 10進数16進数に関わらず、結果10進数を返す
        /// </summary>
        public ulong GetDecAddressByCheckAddress()
        {
            return GetDecAddressDec(CheckAddress.IsChecked == true);
        }

        /// <summary>
        /// 文字列が16進数か10進数で10進数を返す
        /// </summary>
        private ulong GetDecAddressDec(bool bHex)
        {
            ulong address = 0;

            // 16進数
            if (bHex)
            {
                // AllowHexSpecifier accepts bare hex digits only, so a "0x" prefix is a format
                // error.
                address = ulong.Parse(TextAddress.Text, System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            else
            {
                // Decimal parse; a minus sign cannot fit a ulong and throws OverflowException.
                address = Convert.ToUInt64(TextAddress.Text);
            }

            return address;
        }
    }
}
