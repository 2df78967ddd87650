/*
 * Describes one data type that the structure text can name: its keyword, kind and byte length,
 * plus optional converters between hex text, decimal text and bytes. The converters work in
 * little-endian order, so for big-endian the public methods reverse a copy of the bytes before or
 * after calling them. A missing converter makes the matching method return null, and IsInputHex
 * reports whether hex input is possible.
 */
using System;

namespace AnalyzeBin
{
    /// <summary>
    /// データ型。キーワード、種類、バイト数と、値の変換関数を持つ
    /// 変換関数はBitConverterのリトルエンディアン順で動くので、ビッグエンディアンの時はバイトを逆順にする
    /// </summary>
    public class CDataType
    {
        private readonly Func<string, byte[]> _HexToBytes;   // 16進数文字列 → バイト配列
        private readonly Func<byte[], string> _BytesToDec;   // バイト配列 → 10進数文字列
        private readonly Func<string, byte[]> _DecToBytes;   // 10進数文字列 → バイト配列

        public string KeyWords { get; }
        public string KeyWordsUpper { get; }
        public EN_DATA_TYPE Type { get; }
        public long Length { get; }

        public CDataType(string keyWords, EN_DATA_TYPE type, long length,
            Func<string, byte[]> hexToBytes, Func<byte[], string> bytesToDec, Func<string, byte[]> decToBytes)
        {
            KeyWords = keyWords;
            KeyWordsUpper = keyWords.ToUpper();
            Type = type;
            Length = length;
            _HexToBytes = hexToBytes;
            _BytesToDec = bytesToDec;
            _DecToBytes = decToBytes;
        }

        /// <summary>
        /// 構造体またはユニオン
        /// </summary>
        public bool IsStructOrUnion()
        {
            return Type == EN_DATA_TYPE.EN_STRUCT || Type == EN_DATA_TYPE.EN_UNION;
        }

        /// <summary>
        /// 値を持つデータ型
        /// </summary>
        public bool IsData()
        {
            // Kinds that occupy bytes and are not structures or unions are the ones that carry a
            // value.
            return !IsStructOrUnion() && IsAddr();
        }

        /// <summary>
        /// 16進数で入力できる
        /// </summary>
        public bool IsInputHex()
        {
            return _HexToBytes != null;
        }

        /// <summary>
        /// バイトを占めるデータ型
        /// </summary>
        public bool IsAddr()
        {
            // None, JMP and the last marker take no bytes.
            return Type != EN_DATA_TYPE.EN_NONE && Type != EN_DATA_TYPE.EN_JMP && Type != EN_DATA_TYPE.EN_LAST;
        }

        public byte[] GetBytesFromHexString(string str, EN_ENDIAN endian)
        {
            return (_HexToBytes == null) ? null : ChangeEndian(_HexToBytes(str), endian);
        }

        public byte[] GetBytesFromDecString(string str, EN_ENDIAN endian)
        {
            return (_DecToBytes == null) ? null : ChangeEndian(_DecToBytes(str), endian);
        }

        public string GetStringFromBytes(byte[] bytes, EN_ENDIAN endian)
        {
            // For big-endian the bytes are reversed before conversion. Example: a 2-byte value 00
            // 01 becomes 01 00, which reads as 1 in little-endian order.
            return (_BytesToDec == null) ? null : _BytesToDec(ChangeEndian(bytes, endian));
        }

        /// <summary>
        /// ビッグエンディアンならバイトを逆順にした配列を返す
        /// </summary>
        private static byte[] ChangeEndian(byte[] bytes, EN_ENDIAN endian)
        {
            if (endian != EN_ENDIAN.ENDIAN_BIG)
            {
                return bytes;
            }
            // Reversing a copy leaves the caller's array untouched.
            byte[] ret = (byte[])bytes.Clone();
            Array.Reverse(ret);
            return ret;
        }
    }
}
