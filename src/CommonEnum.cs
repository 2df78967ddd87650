/*
 * Enumerations shared across the program: text encodings for the text column, endian and alignment
 * choices, the integer and sign flags kept as numbers in the data-type file, type sizes, data-type
 * kinds, how a variable in an expression is read, and the kinds of edit an undo step records.
 */
namespace AnalyzeBin
{
    /// <summary>
    /// 文字コード。先頭4つはCodeComboBoxの項目順(COMBO_CODE_1..4)と同じ
    /// </summary>
    public enum EN_CHARACTER_CODE
    {
        EN_SJIS,
        EN_ASCII,
        EN_UTF8,
        EN_UTF16,
        EN_EUC_JP,
    }

    /// <summary>
    /// エンディアン(コンボボックスの番号)
    /// </summary>
    public enum EN_ENDIAN
    {
        ENDIAN_LITTLE,
        ENDIAN_BIG,
    }

    /// <summary>
    /// メモリアライメント(コンボボックスの番号)
    /// </summary>
    public enum EN_ALIGNMENT
    {
        EN_NONE,
        /// <summary>
        /// Under EN_X86 a DWORD after a BYTE starts at offset 4, and a struct of BYTE, DWORD, BYTE
        /// grows to 12 bytes, as the analysis tests show.
        /// </summary>
        EN_X86,
    }

    /// <summary>
    /// 整数/実数 (DataType.csvに数値で保存)
    /// </summary>
    public enum EN_INTEGER_FLOAT
    {
        EN_INTEGER = 0,
        EN_FLOAT = 1,
    }

    /// <summary>
    /// 符号あり/符号なし (DataType.csvに数値で保存)
    /// </summary>
    public enum EN_SIGNED
    {
        EN_SIGNED = 0,
        EN_UNSIGNED = 1,
    }

    /// <summary>
    /// データ型のバイト数
    /// </summary>
    public enum EN_SIZE
    {
        /// <summary>
        /// Each value is the type's byte count, so casting a member to a number gives its length.
        /// </summary>
        EN_SIZE_BYTE = 1,
        EN_SIZE_WORD = 2,
        EN_SIZE_DWORD = 4,
        EN_SIZE_QWORD = 8,
    }

    /// <summary>
    /// データ型の種類
    /// </summary>
    public enum EN_DATA_TYPE
    {
        EN_NONE,
        EN_STRUCT,
        EN_UNION,
        EN_JMP,
        EN_LAST,
        EN_BYTE,
        EN_CHAR,
        EN_SHORT,
        EN_WORD,
        EN_INT,
        EN_LONG,
        EN_DWORD,
        EN_LONGLONG,
        EN_ULONGLONG,
        EN_FLOAT,
        EN_DOUBLE,
    }

    /// <summary>
    /// 式の中の変数の読み方
    /// </summary>
    public enum EN_VARIABLE
    {
        EN_NONE,
        EN_INDEX,
        EN_SUB_VALUE,
    }

    /// <summary>
    /// 編集方法(アンドゥ・リドゥ用)
    /// </summary>
    public enum EN_EDIT_METHOD
    {
        /// <summary>
        /// An overwrite that only adds bytes past the end of the data is recorded as EN_INSERT_DATA
        /// instead, as the CBinData tests show.
        /// </summary>
        EN_OVERWRITE_DATA,
        EN_INSERT_DATA,
        EN_DELETE_DATA,
    }
}
