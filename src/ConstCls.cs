/*
 * Shared constants for the area view layout, data conversion, the clipboard format name, comment
 * markers and data type byte sizes, plus the search highlight colour.
 */
using System.Windows.Media;

namespace AnalyzeBin
{
    public static class ConstCls
    {
        // ・領域ビューのバイナリデータ表示用定数 ------------------------------------------

        /// <summary>
        /// 領域ビュー１行に対する読み込みバイト数
        /// </summary>
        public const int DEF_BYTES_OF_LINE = 16;

        /// <summary>
        /// 領域ビューの1バイトに対する文字数
        /// </summary>
        public const int DEF_COLUMNES_OF_ONE_BYTE = 2;

        /// <summary>
        /// 領域ビューの1バイトに対する文字数(スペース含む)
        /// </summary>
        public const int DEF_COLUMNES_OF_ONE_BYTE_AND_SPACE = 3;

        /// <summary>
        /// 領域ビューのASCII描画一文字分の文字数
        /// </summary>
        public const int DEF_ASCII_ONE_BYTES = 1;

        /// <summary>
        /// 領域ビューの10進数桁数
        /// </summary>
        public const int DEF_NUMBER_BYTES = 10;

        /// <summary>
        /// 領域ビューの検索用定数 選択しているカーソルを描くための〇幅サイズ
        /// </summary>
        public const int DEF_PEN_CURSOR = 30;

        // ・データ変換用定数 ----------------------------------------------------------

        public const int DEF_LENGTH_LONG_HEX = 16;

        public const int DEF_LENGTH_LONG_DEC = 19;

        // ・クリップボードフォーマット用定数 ------------------------------------------

        public const string DEF_CLIPBOARD_FORMAT = "byteArray";

        // ・コメント用テキスト用定数 ------------------------------------------

        public const string DEF_COMMENT_START = "/*";
        /// <summary>
        /// Together with DEF_COMMENT_START these are the C-style block comment delimiters, and
        /// DEF_COMMENT_LINE is the line comment marker.
        /// </summary>
        public const string DEF_COMMENT_END = "*/";
        public const string DEF_COMMENT_LINE = "//";

        // ・データ型用のByte数 ------------------------------------------

        public const long DEF_DATA_TYPE_BYTES_1 = 1;
        /// <summary>
        /// These are typed long so they combine with long offsets and lengths without casts.
        /// </summary>
        public const long DEF_DATA_TYPE_BYTES_2 = 2;
        public const long DEF_DATA_TYPE_BYTES_4 = 4;
        public const long DEF_DATA_TYPE_BYTES_8 = 8;

        /// <summary>
        /// Declared static rather than const because a Color struct cannot be a constant. It is
        /// given as red, green and blue bytes.
        /// </summary>
        public static Color CON_SEARCH_BRUSH = Color.FromRgb(0xff, 0xa5, 0x00);

    }
}
