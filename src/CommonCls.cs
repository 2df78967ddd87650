/*
 * Stateless static helpers used across the program. They map "0"/"1" strings to enums, convert
 * text to bytes in a chosen character code, and turn bytes into printable display characters. They
 * also measure a font's character size, classify characters, estimate display width, and check hex
 * or decimal key input.
 */
using Microsoft.WindowsAPICodePack.Shell;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Application = System.Windows.Application;
using ContextMenu = System.Windows.Controls.ContextMenu;
using MenuItem = System.Windows.Controls.MenuItem;
using MessageBox = System.Windows.MessageBox;
using MessageBoxResult = System.Windows.MessageBoxResult;
using MessageBoxImage = System.Windows.MessageBoxImage;

namespace AnalyzeBin
{
    public static class CommonCls
    {
        /// <summary>
		/// 入力された文字列Int_Floatに対応するEN_INTEGER_FLOATを返す
		/// 整数：EN_INTEGER、実数：EN_FLOAT
		/// </summary>
		/// <param name="str">整数：0、実数：1</param>
        /// <returns>type</returns>
		public static EN_INTEGER_FLOAT ConvertEN_INTEGER_FLOAT(string str)
		{

			// Only the exact string "1" selects EN_FLOAT; "0", any other text and null all give
			// EN_INTEGER.
			if (str == "1")
			{
				return EN_INTEGER_FLOAT.EN_FLOAT;
			}

			return EN_INTEGER_FLOAT.EN_INTEGER;
		}

		/// <summary>
		/// 入力された文字列SignedUIに対応するEN_SIGNEDを返す
		/// 符号あり：EN_SIGNED、符号なし：EN_UNSIGNED
		/// </summary>
		/// <param name="str">符号あり：0、符号なし：1</param>
        /// <returns>type</returns>
		public static EN_SIGNED ConvertEN_SIGNED(string str)
		{

			// Only the exact string "1" selects EN_UNSIGNED; every other input gives EN_SIGNED.
			if (str == "1")
			{
				return EN_SIGNED.EN_UNSIGNED;
			}

			return EN_SIGNED.EN_SIGNED;
		}

        /// <summary>
		/// unicode(UTF-16)のバイナリ(byte[])を指定された文字コードのバイナリ(byte[])に変換する
		/// </summary>
		/// <param name="inputStr">変換対象の文字列</param>
        /// <param name="code">指定文字コード</param>
        /// <returns>変換された文字列</returns>
		public static byte[] ConvertUnicodeToCode(string inputStr, EN_CHARACTER_CODE code)
		{
            // The text is first encoded as UTF-16 and then converted. For any code other than
            // UTF-8, Shift-JIS (code page 932) or ASCII, the UTF-16 bytes are returned unchanged.
            // The ASCII conversion replaces characters it cannot represent with '?'.
            byte[] bytes = Encoding.Unicode.GetBytes(inputStr);

			if(code == EN_CHARACTER_CODE.EN_UTF8)
			{
                bytes = Encoding.Convert(Encoding.Unicode, Encoding.UTF8, bytes);
            }
			else if (code == EN_CHARACTER_CODE.EN_SJIS)
			{
                bytes = Encoding.Convert(Encoding.Unicode, Encoding.GetEncoding(932), bytes);
            }
            else if (code == EN_CHARACTER_CODE.EN_ASCII)
            {
                bytes = Encoding.Convert(Encoding.Unicode, Encoding.ASCII, bytes);
            }

            return bytes;
        }

        // ・フォンド情報取得 ------------------------------------------
        /// <summary>
        /// 出力文字列を用意
        /// TextがASCII文字であることが前提
        /// ※超えた時の3点リード用でエリアビューの右レイアウトを調整する(ExView)するために使用する
        /// </summary>
        /// <param name="data">出力対象のバイナリデータ</param>
        /// <returns>返還された文字</returns>
		public static byte GetASCIIstring(byte data)
        {
            // Printable ASCII from 0x20 to 0x7E is kept, and every other byte becomes 0x2E, a
            // period, so control bytes and high bytes show as dots.
            if(data >= 0x20 && data <= 0x7E)
			{
                return data;
            }
            return 0x2E;
        }

        /// <summary>
        /// 出力文字列を用意
        /// TextがSJIS文字であることが前提
        /// ※超えた時の3点リード用でエリアビューの右レイアウトを調整する(ExView)するために使用する
        /// </summary>
        /// <param name="data">出力対象のバイナリデータ</param>
        /// <returns>返還された文字</returns>
		public static byte GetSJISstring(byte data)
        {
            // Works like GetASCIIstring but also keeps every byte from 0xA1 up. Bytes 0x7F to 0xA0
            // and control bytes become a period.
            if ((data >= 0x20 && data <= 0x7E) || data >= 0xA1)
            {
                return data;
            }
            return 0x2E;
        }

        /// <summary>
        /// フォントサイズを取得する
        /// https://learn.microsoft.com/ja-jp/dotnet/desktop/wpf/advanced/typeface-fundamentals?view=netframeworkdesktop-4.8#quickly-sizing-text
        /// </summary>
        /// <param name="cur">親情報</param>
        /// <param name="font">HexFontFamily ⇒ DataView.CreateDataRows() ⇒ CBinObservableCollection.Add() ⇒ DataView.SetFontHex()</param>
        /// <param name="size">DataView._fontSize表示フォントのサイズ</param>
        /// <returns>フォントサイズ</returns>
		public static FormattedText GetFontInfo(System.Windows.Media.Visual cur, FontFamily font, double size)
        {

            // Formats a single "W" at the given size with the DPI scale of cur, so its measured
            // Width and Height describe one character of that font and size. The brush plays no
            // part in the measurement.
            return new FormattedText(
                "W",
                System.Globalization.CultureInfo.CurrentCulture,
                System.Windows.FlowDirection.LeftToRight,
                new Typeface(font.ToString()),
                size,
                Brushes.Red,
                VisualTreeHelper.GetDpi(cur).PixelsPerDip);
		}

        /// <summary>
        /// 数値に入る文字はNGか判定を行う 予約語が来たらOK
        /// </summary>
        /// <param name="ch">判定対象の文字</param>
        /// <returns>予約語が来たらOKであれば、true</returns>
		public static bool IsTrueFirstOfVariable(char ch)
        {
            // A character passes unless it is a digit, an operator or a symbol, so letters, '_',
            // non-ASCII characters and control characters all return true.
            if(IsNumber(ch) || IsOperator(ch) || IsSymbol(ch))
			{
                return false;
            }
            return true;
        }

        /// <summary>
        /// 文字列が数字かをチェック 予約語が来たらOK
        /// </summary>
        /// <param name="ch">判定対象の文字</param>
        /// <returns>予約語が来たらOKであれば、true</returns>
		public static bool IsNumber(char ch)
        {
            if (ch >= '0' && ch <= '9')
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 文字列が数式かをチェック 予約語が来たらOK
        /// </summary>
        /// <param name="ch">判定対象の文字</param>
        /// <returns>予約語が来たらOKであれば、true</returns>
        public static bool IsOperator(char ch)
        {
            // Exactly seven characters count: + - * % / ( and ).
            switch(ch)
			{
                case '+':
                case '-':
                case '*':
                case '%':
                case '/':
                case '(':
                case ')':
                    return true;
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// 文字列が記号かをチェック 予約語が来たらOK
        /// </summary>
        /// <param name="ch">判定対象の文字</param>
        /// <returns>予約語が来たらOKであれば、true</returns>
        public static bool IsSymbol(char ch)
        {
            // Covers the space and all printable ASCII punctuation except '_' and the operator
            // characters. The gaps between these ranges are % ( ) * + - /, '_', digits and
            // letters.
            if ((ch >= ' ' && ch <= '$') ||
                (ch >= '&' && ch <= '\'') ||
                ch == ',' || ch == '.' ||
                (ch >= ':' && ch <= '@') ||
                (ch >= '[' && ch <= '^') ||
                ch == '`' ||
                (ch >= '{' && ch <= '~'))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 文字列の表示幅を数える ASCIIで1、ASCII外で2カウント
        /// </summary>
        /// <param name="str">カウントしたい文字列</param>
        /// <returns>カウント数</returns>
		public static long GetLengthCount(string str)
		{
            long cnt = 0;

            // 文字数で計算
            for (int j = 0; j < str.Length; j++)
            {
                // Characters 0x20 to 0x7F count 1 and all others count 2, including tabs and other
                // control characters. For example, "aあ" gives 3.
                if (str[j] >= ' ' && str[j] <= 127)
                {
                    cnt++;
                }
                else
                {
                    cnt += 2;
                }
            }

            return cnt;
        }

        /// <summary>
        /// キー入力に0-9、A-F以外がないかチェック
        /// </summary>
        /// <param name="text">現在の入力文字</param>
        /// <param name="hexFlag">hex=true、decmal=false</param>
        /// <returns>true:入力NG, false:入力OK</returns>
		public static bool CheckInputKey(string text, bool hexFlag)
		{
            // Returns true when any character is outside the allowed set, so an empty string is
            // always accepted. Hex allows 0-9 and A-F in either case. Decimal allows digits only,
            // with no sign or point.
            bool bErr = false;

            if (hexFlag)
            {
                // 16進数の場合
                Regex regex = new Regex("[^0-9A-Fa-f]");
                if (regex.IsMatch(text))
                {
                    bErr = true;      // 入力NGであることを示す
                }
            }
            else
            {
                Regex regex = new Regex("[^0-9]");
                if (regex.IsMatch(text))
                {
                    bErr = true;     // 入力NGであることを示す
                }
            }

            return bErr;
        }
    }
}
