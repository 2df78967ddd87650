/*
 * Keeps the ordered list of data types that a row can use, each paired with three static
 * converters: hex text to bytes, bytes to decimal text, and decimal text to bytes. The list starts
 * with four fixed entries (STRUCT, UNION, JMP and the closing brace). The methods that edit,
 * export or save types work only on the entries after these four. On construction the user types
 * are read from DataType.csv beside the executable, and the built-in defaults are used if reading
 * fails. GetInputTypeCollection and SetDataType convert the editable tail to and from CInputType
 * records, and SaveFile writes that tail back to the same file.
 */
using AnalyzeBin.Properties;
using Microsoft.WindowsAPICodePack.Shell;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Shell;


namespace AnalyzeBin
{
    public class CDataTypeManage
    {
        /// <summary>
        /// Public and mutable. Entries 0 to 3 are the fixed entries, and everything from index
        /// NUMBER_OF_DATA_TYPE_COMMON on is editable. Inserting or reordering at the front would
        /// shift which entries are saved and edited.
        /// </summary>
        public List<CDataType> DataType;

        /// <summary>
        /// Number of fixed entries built by InitDataType_common. It must match that list's length,
        /// because SetDataType, GetInputTypeCollection and SaveFile skip exactly this many.
        /// </summary>
        private const int NUMBER_OF_DATA_TYPE_COMMON = 4;

        //-----------------------------------------------------
        // コンストラクタ
        //-----------------------------------------------------
        public CDataTypeManage()
        {
            // LoadFile returns false on any read or parse error, including a missing file. The
            // defaults then replace whatever LoadFile had already added, because
            // InitDataType_common builds a new list.
            if (!LoadFile()) InitialDataType();
        }

        //-----------------------------------------------------
        // 初期化
        //-----------------------------------------------------
        public void InitialDataType()
        {
            // The order matters: InitDataType_common replaces the whole list, so it must run
            // before the defaults are appended.
            InitDataType_common();
            InitDataType_default();
        }


        //-----------------------------------------------------
        // D&Dできない特殊なヤツ
        //-----------------------------------------------------
        private void InitDataType_common()
        {
            // Assigns a new list rather than clearing, so any earlier entries are dropped. These
            // four have length 0 and null converter delegates.
            DataType = new List<CDataType>()
            {
                new CDataType("STRUCT", EN_DATA_TYPE.EN_STRUCT,  0, null, null, null),
                new CDataType("UNION",  EN_DATA_TYPE.EN_UNION,  0, null, null, null),
                new CDataType("JMP",    EN_DATA_TYPE.EN_JMP,  0, null, null, null),
                new CDataType("}",      EN_DATA_TYPE.EN_LAST,   0, null, null, null),
            };
        }


        //-----------------------------------------------------
        // 初期のや！！ 
        //-----------------------------------------------------
        private void InitDataType_default()
        {
            // INT and LONG share the 4-byte signed converters. CHAR shares the BYTE hex parser but
            // decodes and range-checks its values as signed.
            DataType.Add(new CDataType("BYTE", EN_DATA_TYPE.EN_BYTE, ConstCls.DEF_DATA_TYPE_BYTES_1, HexToBytes_BYTE, BytesToDec_BYTE, DecToBytes_BYTE));
            DataType.Add(new CDataType("CHAR", EN_DATA_TYPE.EN_CHAR, ConstCls.DEF_DATA_TYPE_BYTES_1, HexToBytes_BYTE, BytesToDec_CHAR, DecToBytes_CHAR));
            DataType.Add(new CDataType("SHORT", EN_DATA_TYPE.EN_SHORT, ConstCls.DEF_DATA_TYPE_BYTES_2, HexToBytes_SHORT, BytesToDec_SHORT, DecToBytes_SHORT));
            DataType.Add(new CDataType("WORD", EN_DATA_TYPE.EN_WORD, ConstCls.DEF_DATA_TYPE_BYTES_2, HexToBytes_WORD, BytesToDec_WORD, DecToBytes_WORD));
            DataType.Add(new CDataType("INT", EN_DATA_TYPE.EN_INT, ConstCls.DEF_DATA_TYPE_BYTES_4, HexToBytes_LONG, BytesToDec_LONG, DecToBytes_LONG));
            DataType.Add(new CDataType("LONG", EN_DATA_TYPE.EN_LONG, ConstCls.DEF_DATA_TYPE_BYTES_4, HexToBytes_LONG, BytesToDec_LONG, DecToBytes_LONG));
            DataType.Add(new CDataType("DWORD", EN_DATA_TYPE.EN_DWORD, ConstCls.DEF_DATA_TYPE_BYTES_4, HexToBytes_DWORD, BytesToDec_DWORD, DecToBytes_DWORD));
            DataType.Add(new CDataType("LONGLONG", EN_DATA_TYPE.EN_LONGLONG, ConstCls.DEF_DATA_TYPE_BYTES_8, HexToBytes_LONGLONG, BytesToDec_LONGLONG, DecToBytes_LONGLONG));
            DataType.Add(new CDataType("ULONGLONG", EN_DATA_TYPE.EN_ULONGLONG, ConstCls.DEF_DATA_TYPE_BYTES_8, HexToBytes_ULONGLONG, BytesToDec_ULONGLONG, DecToBytes_ULONGLONG));
            DataType.Add(new CDataType("FLOAT", EN_DATA_TYPE.EN_FLOAT, ConstCls.DEF_DATA_TYPE_BYTES_4, HexToBytes_FLOAT, BytesToDec_FLOAT, DecToBytes_FLOAT));
            DataType.Add(new CDataType("DOUBLE", EN_DATA_TYPE.EN_DOUBLE, ConstCls.DEF_DATA_TYPE_BYTES_8, HexToBytes_DOUBLE, BytesToDec_DOUBLE, DecToBytes_DOUBLE));
        }


        //-----------------------------------------------------
        // 取得
        //-----------------------------------------------------
        public CDataType GetDataType(string str)
        {
            CDataType dataType = null;
            // Matching ignores case by upper-casing the argument and comparing it with
            // KeyWordsUpper. The first match wins, so a user type named like a fixed entry, such
            // as "struct", resolves to the fixed entry. Returns null when nothing matches, and a
            // null argument throws at ToUpper.
            str = str.ToUpper();

            for (int i = 0; i < this.DataType.Count; i++)
            {
                if (this.DataType[i].KeyWordsUpper == str)
                {
                    dataType = this.DataType[i];
                    break;
                }
            }
            return dataType;
        }


        //-----------------------------------------------------
        // 設定
        //-----------------------------------------------------
        public void SetDataType(ObservableCollection<CInputType> inputType)
        {
            // Drops every user entry but keeps the four fixed ones, then rebuilds the tail from
            // the edited collection in its order. With fewer than four entries nothing is removed
            // and the new types are simply appended.
            if (this.DataType.Count >= NUMBER_OF_DATA_TYPE_COMMON)
            {
                this.DataType.RemoveRange(NUMBER_OF_DATA_TYPE_COMMON, this.DataType.Count - NUMBER_OF_DATA_TYPE_COMMON);
            }

            for (int i = 0; i < inputType.Count; i++)
            {
                this.DataType.Add(ConvertDataType(inputType[i]));
            }
        }


        //-----------------------------------------------------
        // 入力用のリストを取得
        //-----------------------------------------------------
        public ObservableCollection<CInputType> GetInputTypeCollection()
        {
            ObservableCollection<CInputType> list = new ObservableCollection<CInputType>();

            if (this.DataType.Count >= NUMBER_OF_DATA_TYPE_COMMON)
            {
                // Each entry after the fixed ones becomes one CInputType, in list order. This is
                // the inverse of SetDataType, except for the normalisation done by
                // ConvertDataType.
                for (int i = NUMBER_OF_DATA_TYPE_COMMON; i < this.DataType.Count; i++)
                {
                    list.Add(ConvertInputType(i));
                }
            }

            return list;
        }


        //-----------------------------------------------------
        // データ型を変換
        //-----------------------------------------------------
        /// <summary>
        /// 入力用のデータ型に変換
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private CInputType ConvertInputType(int index)
        {
            // These defaults apply to any type not listed in the switch, such as the fixed
            // entries, which therefore export as signed integers.
            EN_INTEGER_FLOAT Integer_Float = EN_INTEGER_FLOAT.EN_INTEGER;
            EN_SIGNED Signed_Un = EN_SIGNED.EN_SIGNED;

            switch (this.DataType[index].Type)
            {
                case EN_DATA_TYPE.EN_BYTE:
                case EN_DATA_TYPE.EN_WORD:
                case EN_DATA_TYPE.EN_DWORD:
                case EN_DATA_TYPE.EN_ULONGLONG:
                    Integer_Float = EN_INTEGER_FLOAT.EN_INTEGER;
                    Signed_Un = EN_SIGNED.EN_UNSIGNED;
                    break;

                case EN_DATA_TYPE.EN_CHAR:
                case EN_DATA_TYPE.EN_SHORT:
                case EN_DATA_TYPE.EN_INT:
                case EN_DATA_TYPE.EN_LONG:
                case EN_DATA_TYPE.EN_LONGLONG:
                    Integer_Float = EN_INTEGER_FLOAT.EN_INTEGER;
                    Signed_Un = EN_SIGNED.EN_SIGNED;
                    break;

                case EN_DATA_TYPE.EN_FLOAT:
                case EN_DATA_TYPE.EN_DOUBLE:
                    Integer_Float = EN_INTEGER_FLOAT.EN_FLOAT;
                    Signed_Un = EN_SIGNED.EN_SIGNED;
                    break;
            }
            // The keyword and length are copied unchanged; only the integer/float kind and the
            // sign are derived from the type.
            return new CInputType(this.DataType[index].KeyWords, this.DataType[index].Length, Integer_Float, Signed_Un);
        }

        /// <summary>
        /// Maps a CInputType back to a concrete type with its converters. A float of length 4
        /// becomes FLOAT, and any other float length becomes DOUBLE with the length forced to 8.
        /// Integers of length 2, 4 or 8 become the signed or unsigned type of that size. Any other
        /// length, such as 3, falls to the default case and becomes a 1-byte CHAR or BYTE. A signed
        /// 4-byte integer always becomes EN_LONG, so a saved INT reloads as an EN_LONG entry still
        /// keyed "INT".
        /// </summary>
        private static CDataType ConvertDataType(CInputType type)
        {
            if (type.Integer_Float == EN_INTEGER_FLOAT.EN_FLOAT)
            {
                if (type.Length == ConstCls.DEF_DATA_TYPE_BYTES_4) return new CDataType(type.KeyWords, EN_DATA_TYPE.EN_FLOAT, type.Length, HexToBytes_FLOAT, BytesToDec_FLOAT, DecToBytes_FLOAT);
                else return new CDataType(type.KeyWords, EN_DATA_TYPE.EN_DOUBLE, ConstCls.DEF_DATA_TYPE_BYTES_8, HexToBytes_DOUBLE, BytesToDec_DOUBLE, DecToBytes_DOUBLE);
            }

            switch (type.Length)
            {
                case ConstCls.DEF_DATA_TYPE_BYTES_2:
                    if (type.Signed_Un == EN_SIGNED.EN_SIGNED) return new CDataType(type.KeyWords, EN_DATA_TYPE.EN_SHORT, type.Length, HexToBytes_SHORT, BytesToDec_SHORT, DecToBytes_SHORT);
                    else return new CDataType(type.KeyWords, EN_DATA_TYPE.EN_WORD, type.Length, HexToBytes_WORD, BytesToDec_WORD, DecToBytes_WORD);
                case ConstCls.DEF_DATA_TYPE_BYTES_4:
                    if (type.Signed_Un == EN_SIGNED.EN_SIGNED) return new CDataType(type.KeyWords, EN_DATA_TYPE.EN_LONG, type.Length, HexToBytes_LONG, BytesToDec_LONG, DecToBytes_LONG);
                    else return new CDataType(type.KeyWords, EN_DATA_TYPE.EN_DWORD, type.Length, HexToBytes_DWORD, BytesToDec_DWORD, DecToBytes_DWORD);
                case ConstCls.DEF_DATA_TYPE_BYTES_8:
                    if (type.Signed_Un == EN_SIGNED.EN_SIGNED) return new CDataType(type.KeyWords, EN_DATA_TYPE.EN_LONGLONG, type.Length, HexToBytes_LONGLONG, BytesToDec_LONGLONG, DecToBytes_LONGLONG);
                    else return new CDataType(type.KeyWords, EN_DATA_TYPE.EN_ULONGLONG, type.Length, HexToBytes_ULONGLONG, BytesToDec_ULONGLONG, DecToBytes_ULONGLONG);
                default:
                    if (type.Signed_Un == EN_SIGNED.EN_SIGNED) return new CDataType(type.KeyWords, EN_DATA_TYPE.EN_CHAR, ConstCls.DEF_DATA_TYPE_BYTES_1, HexToBytes_BYTE, BytesToDec_CHAR, DecToBytes_CHAR);
                    else return new CDataType(type.KeyWords, EN_DATA_TYPE.EN_BYTE, ConstCls.DEF_DATA_TYPE_BYTES_1, HexToBytes_BYTE, BytesToDec_BYTE, DecToBytes_BYTE);
            }
        }


        //-----------------------------------------------------
        // ファイル読込
        //-----------------------------------------------------
        private const string DEF_DATA_TYPE_FILE_NAME = "DataType.csv";
        /// <summary>
        /// ファイルを読み込んで設定
        /// </summary>
        /// <returns></returns>
        private bool LoadFile()
        {
            System.IO.StreamReader streamReader = null;
            bool ret = false;
            try
            {
                // The path is the application base directory plus the fixed file name. A missing
                // file throws here, which makes LoadFile return false.
                streamReader = new System.IO.StreamReader(AppContext.BaseDirectory + DEF_DATA_TYPE_FILE_NAME);

                // Resets the list to the fixed entries, so loaded types land at index 4 onwards.
                InitDataType_common();
                while (true)
                {
                    var line = streamReader.ReadLine();
                    if (line == null)
                        break;
                    // Each line must hold keyword, length, integer/float code and sign code,
                    // separated by commas. SaveFile writes the last two codes as integer enum
                    // values. An empty line, fewer than four fields, or a length that is not a
                    // whole number throws and aborts the whole load.
                    string[] parts = line.Split(',');
                    CInputType inputType = new CInputType(parts[0], long.Parse(parts[1]), CommonCls.ConvertEN_INTEGER_FLOAT(parts[2]), CommonCls.ConvertEN_SIGNED(parts[3]));

                    this.DataType.Add(ConvertDataType(inputType));
                }
                // Reached only after the whole file has been parsed. An empty file still counts as
                // success and leaves just the four fixed entries.
                ret = true;
            }
            catch (Exception)
            {
                // ret is still false here. The partly filled list is left for the constructor to
                // replace.
                return ret;
            }
            finally
            {
                if (streamReader != null)
                    streamReader.Close();
            }
            return ret;
        }

        //-----------------------------------------------------
        // ファイル保存
        //-----------------------------------------------------
        /// <summary>
        /// ファイル保存
        /// </summary>
        /// <returns></returns>
        public bool SaveFile()
        {
            System.IO.StreamWriter streamWriter = null;
            bool ret = false;
            try
            {
                // With fewer than four entries no file is opened or written, yet the method still
                // reports success.
                if (this.DataType.Count >= NUMBER_OF_DATA_TYPE_COMMON)
                {
                    // The false argument means the file is overwritten, not appended to.
                    streamWriter = new System.IO.StreamWriter(AppContext.BaseDirectory + DEF_DATA_TYPE_FILE_NAME, false);

                    for (int i = NUMBER_OF_DATA_TYPE_COMMON; i < this.DataType.Count; i++)
                    {
                        CInputType inputType = this.ConvertInputType(i);

                        // Writes the same four-field layout that LoadFile reads, with both enums
                        // as their integer values and the keyword written as it is.
                        string str = inputType.KeyWords + "," + inputType.Length.ToString() + "," + ((int)inputType.Integer_Float).ToString() + "," + ((int)inputType.Signed_Un).ToString();
                        streamWriter.WriteLine(str);
                    }
                }

                ret = true;
            }
            catch (Exception ex)
            {
                // Errors are shown to the user and reported as false. The finally block still
                // closes any writer that was opened, which flushes the lines already written.
                MessageBox.Show(ex.Message, Resources.MSG_ERR_TITLE_01);
            }
            finally
            {
                if (streamWriter != null)
                    streamWriter.Close();
            }
            return ret;
        }

        //-----------------------------------------------------
        // データ変換用の関数
        //-----------------------------------------------------
        /// <summary>
        /// 文字列をバイト配列に変換（BYTE用）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] HexToBytes_BYTE(string str)
        {
            // Parses hexadecimal digits, so "ff" gives 255. Values above ff, or text that is not
            // hex, throw from byte.Parse.
            byte value = byte.Parse(str, System.Globalization.NumberStyles.HexNumber);
            return [value];
        }
        /// <summary>
        /// 文字列をバイト配列に変換（SHORT用）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] HexToBytes_SHORT(string str)
        {
            // A hex parse into a signed type reads the digits as a bit pattern, so "ffff" gives -1
            // and "8000" gives -32768. GetBytes returns the bytes in the platform's order, as
            // reported by BitConverter.IsLittleEndian.
            return BitConverter.GetBytes(Int16.Parse(str, System.Globalization.NumberStyles.HexNumber));
        }
        /// <summary>
        /// 文字列をバイト配列に変換（WORD用）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] HexToBytes_WORD(string str)
        {
            // An unsigned parse accepts up to four hex digits, so "ffff" gives 65535.
            return BitConverter.GetBytes(UInt16.Parse(str, System.Globalization.NumberStyles.HexNumber));
        }
        /// <summary>
        /// 文字列をバイト配列に変換（DWORD用）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] HexToBytes_DWORD(string str)
        {
            return BitConverter.GetBytes(UInt32.Parse(str, System.Globalization.NumberStyles.HexNumber));
        }
        /// <summary>
        /// 文字列をバイト配列に変換（LONG用）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] HexToBytes_LONG(string str)
        {
            // Read as a bit pattern, as for SHORT: "ffffffff" gives -1.
            return BitConverter.GetBytes(Int32.Parse(str, System.Globalization.NumberStyles.HexNumber));
        }
        /// <summary>
        /// 文字列をバイト配列に変換（LONGLONG用）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] HexToBytes_LONGLONG(string str)
        {
            return BitConverter.GetBytes(Int64.Parse(str, System.Globalization.NumberStyles.HexNumber));
        }
        /// <summary>
        /// 文字列をバイト配列に変換（ULONGLONG用）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] HexToBytes_ULONGLONG(string str)
        {
            // Accepts up to sixteen hex digits; any more overflow in UInt64.Parse.
            return BitConverter.GetBytes(UInt64.Parse(str, System.Globalization.NumberStyles.HexNumber));
        }
        /// <summary>
        /// 文字列をバイト配列に変換（FLOAT用）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] HexToBytes_FLOAT(string str)
        {
            // Hex entry is not supported for FLOAT: this converter always throws with the
            // MSG_ERR_23 resource text.
            throw new Exception(Properties.Resources.MSG_ERR_23);
        }
        /// <summary>
        /// 文字列をバイト配列に変換（DOUBLE用）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] HexToBytes_DOUBLE(string str)
        {
            // Same as FLOAT: hex entry for DOUBLE always throws.
            throw new Exception(Properties.Resources.MSG_ERR_23);
        }


        //-----------------------------------------------------
        // データ変換用の関数
        //-----------------------------------------------------
        /// <summary>
        /// バイト配列を文字列に変換して返す（BYTE用）
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string BytesToDec_BYTE(byte[] bytes)
        {
            // BitConverter.ToString turns a single byte into two hex digits, so {0xff} gives "FF",
            // which int.Parse reads back as 255. An array of more than one byte produces dashed
            // text such as "01-02", which fails to parse.
            return int.Parse(System.BitConverter.ToString(bytes), System.Globalization.NumberStyles.HexNumber).ToString();
        }
        /// <summary>
        /// バイト配列を文字列に変換して返す（CHAR用）
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string BytesToDec_CHAR(byte[] bytes)
        {
            // Same route as BYTE but parsed as sbyte, so the byte is read as two's complement:
            // {0x80} gives "-128" and {0xff} gives "-1".
            return sbyte.Parse(System.BitConverter.ToString(bytes), System.Globalization.NumberStyles.HexNumber).ToString();
        }
        /// <summary>
        /// バイト配列を文字列に変換して返す（SHORT用）
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string BytesToDec_SHORT(byte[] bytes)
        {
            // Reads the first two bytes in the platform's order and ignores any extra bytes. A
            // shorter array throws.
            return BitConverter.ToInt16(bytes).ToString();
        }
        /// <summary>
        /// バイト配列を文字列に変換して返す（WORD用）
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string BytesToDec_WORD(byte[] bytes)
        {
            return BitConverter.ToUInt16(bytes).ToString();
        }
        /// <summary>
        /// バイト配列を文字列に変換して返す（DWORD用）
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string BytesToDec_DWORD(byte[] bytes)
        {
            return BitConverter.ToUInt32(bytes).ToString();
        }
        /// <summary>
        /// バイト配列を文字列に変換して返す（LONG用）
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string BytesToDec_LONG(byte[] bytes)
        {
            // Reads the first four bytes; INT and LONG entries both decode here.
            return BitConverter.ToInt32(bytes).ToString();
        }
        public static string BytesToDec_LONGLONG(byte[] bytes)
        {
            return BitConverter.ToInt64(bytes).ToString();
        }
        public static string BytesToDec_ULONGLONG(byte[] bytes)
        {
            return BitConverter.ToUInt64(bytes).ToString();
        }
        public static string BytesToDec_FLOAT(byte[] bytes)
        {
            // Float and double text comes from ToString with the current culture, so the decimal
            // separator follows the user's settings.
            return BitConverter.ToSingle(bytes).ToString();
        }
        public static string BytesToDec_DOUBLE(byte[] bytes)
        {
            return BitConverter.ToDouble(bytes).ToString();
        }


        //-----------------------------------------------------
        // データ変換用の関数(10進数)
        //-----------------------------------------------------
        /// <summary>
        /// 文字列をバイト配列に変換（BYTE用）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] DecToBytes_BYTE(string str)
        {
            // The text is first parsed as a long, so the range can be checked and reported with
            // the type's own limits. "300" and "-1" throw MSG_ERR_15 formatted with 0 and 255.
            // Non-numeric text throws a FormatException from long.Parse before the check.
            long chkValue = long.Parse(str);
            if (chkValue < 0 || chkValue > Byte.MaxValue)
            {
                throw new Exception(String.Format(Properties.Resources.MSG_ERR_15, 0, Byte.MaxValue));
            }

            // Parsed a second time into the target type once the range is known to fit.
            byte value = byte.Parse(str);
            return [value];
        }
        /// <summary>
        /// 文字列をバイト配列に変換（CHAR用）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] DecToBytes_CHAR(string str)
        {
            long chkValue = long.Parse(str);
            if (chkValue < SByte.MinValue || chkValue > SByte.MaxValue)
            {
                throw new Exception(String.Format(Properties.Resources.MSG_ERR_15, SByte.MinValue, SByte.MaxValue));
            }

            sbyte value = SByte.Parse(str);
            // The cast keeps the bit pattern: "-1" becomes 0xff and "-128" becomes 0x80.
            return [(byte)value];
        }
        /// <summary>
        /// 文字列をバイト配列に変換（SHORT用）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] DecToBytes_SHORT(string str)
        {
            long chkValue = Int64.Parse(str);
            if (chkValue < Int16.MinValue || chkValue > Int16.MaxValue)
            {
                throw new Exception(String.Format(Properties.Resources.MSG_ERR_15, Int16.MinValue, Int16.MaxValue));
            }

            // GetBytes output follows the platform's byte order, as for the hex converters.
            return BitConverter.GetBytes(Int16.Parse(str));
        }
        /// <summary>
        /// 文字列をバイト配列に変換（WORD用）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] DecToBytes_WORD(string str)
        {
            long chkValue = Int64.Parse(str);
            if (chkValue < UInt16.MinValue || chkValue > UInt16.MaxValue)
            {
                throw new Exception(String.Format(Properties.Resources.MSG_ERR_15, UInt16.MinValue, UInt16.MaxValue));
            }
            return BitConverter.GetBytes(UInt16.Parse(str));
        }
        /// <summary>
        /// 文字列をバイト配列に変換（DWORD用）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] DecToBytes_DWORD(string str)
        {
            long chkValue = Int64.Parse(str);
            // UInt32.MaxValue fits in a long, so "4294967296" is caught by this check rather than
            // by UInt32.Parse.
            if (chkValue < UInt32.MinValue || chkValue > UInt32.MaxValue)
            {
                throw new Exception(String.Format(Properties.Resources.MSG_ERR_15, UInt32.MinValue, UInt32.MaxValue));
            }
            return BitConverter.GetBytes(UInt32.Parse(str));
        }

        /// <summary>
        /// 文字列をバイト配列に変換（LONG用）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] DecToBytes_LONG(string str)
        {
            long chkValue = Int64.Parse(str);
            if (chkValue < Int32.MinValue || chkValue > Int32.MaxValue)
            {
                throw new Exception(String.Format(Properties.Resources.MSG_ERR_15, Int32.MinValue, Int32.MaxValue));
            }
            return BitConverter.GetBytes(Int32.Parse(str));
        }
        /// <summary>
        /// 文字列をバイト配列に変換（LONGLONG用）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] DecToBytes_LONGLONG(string str)
        {
            // Text outside the 64-bit range fails in Int64.Parse with an OverflowException, and
            // the parsed value is encoded directly.
            long chkValue = Int64.Parse(str);
            if (chkValue < Int64.MinValue || chkValue > Int64.MaxValue)
            {
                throw new Exception(String.Format(Properties.Resources.MSG_ERR_15, Int64.MinValue, Int64.MaxValue));
            }

            return BitConverter.GetBytes(chkValue);
        }
        /// <summary>
        /// 文字列をバイト配列に変換（ULONGLONG用）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] DecToBytes_ULONGLONG(string str)
        {
            // Negative or too-large text fails in UInt64.Parse with an OverflowException.
            UInt64 chkValue = UInt64.Parse(str);
            if (chkValue < UInt64.MinValue || chkValue > UInt64.MaxValue)
            {
                throw new Exception(String.Format(Properties.Resources.MSG_ERR_15, UInt64.MinValue, UInt64.MaxValue));
            }

            return BitConverter.GetBytes(chkValue);
        }
        /// <summary>
        /// 文字列をバイト配列に変換（FLOAT用）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] DecToBytes_FLOAT(string str)
        {
            // Parsing uses the current culture. If Single.Parse yields infinity for text beyond
            // the float range, such as "1e40", that value is above float.MaxValue and is rejected
            // here.
            float chkValue = Single.Parse(str);
            if (chkValue < float.MinValue || chkValue > float.MaxValue)
            {
                throw new Exception(String.Format(Properties.Resources.MSG_ERR_15, float.MinValue, float.MaxValue));
            }

            return BitConverter.GetBytes(chkValue);
        }
        /// <summary>
        /// 文字列をバイト配列に変換（DOUBLE用）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] DecToBytes_DOUBLE(string str)
        {
            // Same handling as FLOAT: culture-dependent parsing, and an infinite result is above
            // double.MaxValue and is rejected.
            double chkValue = Double.Parse(str);
            if (chkValue < double.MinValue || chkValue > double.MaxValue)
            {
                throw new Exception(String.Format(Properties.Resources.MSG_ERR_15, double.MinValue, double.MaxValue));
            }

            return BitConverter.GetBytes(chkValue);
        }


    }
}
