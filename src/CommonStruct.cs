/*
 * Defines two view-model classes that notify bound views when their properties change. CFileSelect
 * holds a file name and three 64-bit numbers (raw-data offset, raw-data size and virtual address).
 * Each number has a flag that switches its text property between decimal and lowercase hex, so
 * views bind to the str* properties and the flags. CInformationData is one display row: offset,
 * size, raw value bytes, array size and element index, plus the row's CDataType and endianness;
 * its text properties stay blank while Size is 0. Its Up and Down commands move Index through an
 * array and call back into the parent grid.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;




// データ型や入力で使う型定義

namespace AnalyzeBin
{
    public class CFileSelect : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// NotifyPropertyChanged.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 「プロパティ値が変更された」イベント.
        /// </summary>
        /// <param name="propertyName">プロパティ名.</param>
        public virtual void RaisePropertyChanged([CallerMemberName] string propertyName = "")    // コンパイラが設定してくれるので呼び出し側で指定は不要
        {
            // Copies the delegate first, so a handler removed on another thread between the check
            // and the call cannot cause a null call.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        private string fileName = "";

        /// <summary>
        /// Assigns through the properties, so change events fire, although nothing can have
        /// subscribed yet.
        /// </summary>
        public CFileSelect()
        {
            // 初期化
            OffsetRawData = 0;
            CheckOffsetRawData = false;
            SizeRawData = 0;
            CheckSizeRawData = false;
            VirtualAddress = 0;
            CheckVirtualAddress = false;

        }

        /// <summary>
        /// Copies through the destination's properties, so dest raises its own change events and
        /// its bound view refreshes. The flags are copied too, so dest shows each number in the
        /// same base.
        /// </summary>
        public void Copy(ref CFileSelect dest)
        {
            dest.strFileName = this.strFileName;

            dest.OffsetRawData = this.OffsetRawData;
            dest.CheckOffsetRawData = this.CheckOffsetRawData;

            dest.SizeRawData = this.SizeRawData;
            dest.CheckSizeRawData = this.CheckSizeRawData;

            dest.VirtualAddress = this.VirtualAddress;
            dest.CheckVirtualAddress = this.CheckVirtualAddress;
        }


        public string strFileName
        {
            get
            {
                return fileName;
            }
            set
            {
                // The event fires only on an actual change.
                if (this.fileName != value)
                {
                    this.fileName = value;
                    this.RaisePropertyChanged("strFileName");
                }
            }
        }

        /// <summary>
        /// ファイルのオフセット
        /// </summary>
        public ulong OffsetRawData
        {
            get
            {
                return _OffsetRawData;
            }
            set
            {
                _OffsetRawData = value;
                // Raises the name of the text property rather than OffsetRawData, because views
                // bind to the string form. SizeRawData and VirtualAddress work the same way.
                RaisePropertyChanged("strOffsetRawData");
            }
        }
        public string strOffsetRawData
        {
            get
            {
                if (this.CheckOffsetRawData)
                {
                    // Lowercase hex with no prefix: 255 shows as "ff" with the flag set and as
                    // "255" without it.
                    return string.Format("{0:x}", OffsetRawData);
                }
                else
                {
                    return OffsetRawData.ToString();
                }
            }
            set
            {
                // The text is read in the base selected by the flag. Empty, negative or
                // non-numeric text throws from ulong.Parse; unlike in strVirtualAddress, empty
                // text is not taken as 0.
                ulong wkValue = 0;
                if (this.CheckOffsetRawData)
                {
                    wkValue = ulong.Parse(value, System.Globalization.NumberStyles.HexNumber);
                }
                else
                {
                    wkValue = ulong.Parse(value);
                }
                // Skips the assignment when the value is unchanged, so no event is raised.
                if (OffsetRawData != wkValue)
                {
                    OffsetRawData = wkValue;
                }
            }
        }
        public bool CheckOffsetRawData
        {
            get
            {
                return _CheckOffsetRawData;
            }
            set
            {
                // Toggling the flag does not convert the stored number, only how it is shown: 16
                // shows as "16", then as "10". Both names are raised so the text box reformats.
                _CheckOffsetRawData = value;
                RaisePropertyChanged("CheckOffsetRawData");
                RaisePropertyChanged("strOffsetRawData");
            }
        }

        /// <summary>
        /// ファイルのサイズ
        /// </summary>
        public ulong SizeRawData
        {
            get
            {
                return _SizeRawData;
            }
            set
            {
                _SizeRawData = value;
                RaisePropertyChanged("strSizeRawData");
            }
        }
        public string strSizeRawData
        {
            get
            {
                if (this.CheckSizeRawData)
                {
                    return string.Format("{0:x}", SizeRawData);
                }
                else
                {
                    return SizeRawData.ToString();
                }
            }
            set
            {
                ulong wkValue = 0;
                if (this.CheckSizeRawData)
                {
                    wkValue = ulong.Parse(value, System.Globalization.NumberStyles.HexNumber);
                }
                else
                {
                    wkValue = ulong.Parse(value);
                }
                if (SizeRawData != wkValue)
                {
                    SizeRawData = wkValue;
                }
            }
        }
        public bool CheckSizeRawData
        {
            get
            {
                return _CheckSizeRawData;
            }
            set
            {
                _CheckSizeRawData = value;
                RaisePropertyChanged("CheckSizeRawData");
                RaisePropertyChanged("strSizeRawData");
            }
        }

        /// <summary>
        /// 仮想メモリの基本アドレス
        /// </summary>
        public ulong VirtualAddress
        {
            get
            {
                return _VirtualAddress;
            }
            set
            {
                _VirtualAddress = value;
                RaisePropertyChanged("strVirtualAddress");
            }
        }
        public string strVirtualAddress
        {
            get
            {
                if (this.CheckVirtualAddress)
                {
                    return string.Format("{0:x}", VirtualAddress);
                }
                else
                {
                    return VirtualAddress.ToString();
                }
            }
            set
            {
                ulong wkValue = 0;
                if (value.Length != 0) // 空文字は0とする
                {
                    if (this.CheckVirtualAddress)
                    {
                        wkValue = ulong.Parse(value, System.Globalization.NumberStyles.HexNumber);
                    }
                    else
                    {
                        wkValue = ulong.Parse(value);
                    }
                }
                if (VirtualAddress != wkValue)
                {
                    VirtualAddress = wkValue;
                }
            }
        }
        public bool CheckVirtualAddress
        {
            get
            {
                return _CheckVirtualAddress;
            }
            set
            {
                _CheckVirtualAddress = value;
                RaisePropertyChanged("CheckVirtualAddress");
                RaisePropertyChanged("strVirtualAddress");
            }
        }


        /// <summary>
        /// Backing fields. Setting them through the properties is what makes the notifications
        /// fire.
        /// </summary>
        private ulong _OffsetRawData;
        private bool _CheckOffsetRawData;
        private ulong _SizeRawData;
        private bool _CheckSizeRawData;
        private ulong _VirtualAddress;
        private bool _CheckVirtualAddress;

    }


    /// <summary>
    /// 表示用のクラス
    /// </summary>
    public class CInformationData : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// 動的変換. PropertyChanged をキックするメソッドを追加
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// 「プロパティ値が変更された」イベントの呼出し.
        /// </summary>
        /// <param name="propertyName">プロパティ名.</param>
        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                // xaml と バインドしているプロパティが変更されたことをXamlに通知
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Backing fields for the row. The Value setter keeps _Value at exactly Size bytes.
        /// </summary>
        private long _LineCnt;
        private long _Offset;
        private long _Size;
        private string _ValueHex;
        private byte[] _Value;
        private long _ArraySize;
        private long _Index;
        private CInformationGrid _Parent;

        /// <summary>
        /// ローカル変数
        /// </summary>
        private CDataType _DataType = new CDataType("NaN", EN_DATA_TYPE.EN_NONE, 0, null, null, null);

        #region コマンド処理
        /// <summary>
        /// Created in the Parent setter rather than directly. The constructor sets Parent to null,
        /// which still creates both commands.
        /// </summary>
        public System.Windows.Input.ICommand UpCommand { get; private set; }

        /// <summary>
        /// Nested, so it can call the protected RaisePropertyChanged of the row passed in. The
        /// parameter must be the CInformationData row itself; any other non-null type throws at the
        /// cast.
        /// </summary>
        private class UpCommandImpl : ICommand // パラメータはCInformationData
        {
            /// <summary>
            /// Viewから実行条件を聞かれたときの処理
            /// </summary>
            /// <param name="parameter">パラメータ</param>
            /// <returns>実行可能か</returns>
            public bool CanExecute(object parameter)
            {
                // Always executable. The view's enabled state comes from IsEnabledUpButton and
                // IsEnabledDownButton instead, and this class never raises CanExecuteChanged.
                return true;
            }

            /// <summary>
            /// 実行可能かどうかが変わったことを知らせるイベント
            /// </summary>
            public event EventHandler CanExecuteChanged;

            /// <summary>
            /// Viewからコマンドの実行を依頼されたときの処理
            /// </summary>
            /// <param name="parameter">パラメータ</param>
            public void Execute(object parameter)
            {
                if (parameter == null) return;

                CInformationData info = (CInformationData)parameter;
                // Stops at the last element: with ArraySize 3, an Index of 2 stays 2.
                if (info.Index + 1 >= info.ArraySize) return;
                info.Index++;

                // Called after Index changes, so the parent sees the new index. Rows without a
                // parent only update the index.
                info.Parent?.UpDownButton_Click();

                // The Index setter already raises these two names; they are raised again here
                // after the parent's callback.
                info.RaisePropertyChanged("IsEnabledUpButton");
                info.RaisePropertyChanged("IsEnabledDownButton");
            }
        }

        public System.Windows.Input.ICommand DownCommand { get; private set; }

        private class DownCommandImpl : ICommand // パラメータはCInformationData
        {
            /// <summary>
            /// Viewから実行条件を聞かれたときの処理
            /// </summary>
            /// <param name="parameter">パラメータ</param>
            /// <returns>実行可能か</returns>
            public bool CanExecute(object parameter)
            {
                return true;
            }

            /// <summary>
            /// 実行可能かどうかが変わったことを知らせるイベント
            /// </summary>
            public event EventHandler CanExecuteChanged;

            /// <summary>
            /// Viewからコマンドの実行を依頼されたときの処理
            /// </summary>
            /// <param name="parameter">パラメータ</param>
            public void Execute(object parameter)
            {
                if (parameter == null) return;

                CInformationData info = (CInformationData)parameter;
                // Stops at element 0.
                if (info.Index - 1 < 0) return;
                info.Index--;
                info.Parent?.UpDownButton_Click();

                info.RaisePropertyChanged("IsEnabledUpButton");
                info.RaisePropertyChanged("IsEnabledDownButton");
            }
        }

        #endregion コマンド処理

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="rowCnt"></param>
        public CInformationData(long rowCnt = 0)
        {
            // rowCnt becomes the zero-based line number; LineCntStr shows it plus one.
            LineCnt = rowCnt;
            Offset = 0;
            Size = 0;
            Value = null;
            ArraySize = 0;
            Index = 0;
            Parent = null;
            VirtualAddress = 0;
        }

        public long LineCnt
        {
            get
            {
                return this._LineCnt;
            }
            set
            {
                if (this._LineCnt != value)
                {
                    this._LineCnt = value;
                    // Raises LineCnt only, not LineCntStr.
                    this.RaisePropertyChanged("LineCnt");
                }
            }
        }

        public string LineCntStr
        {
            get
            {
                // Rows with Size 0 are blank rows. This text and the other row texts (offset,
                // size, array size, index) return empty strings for them.
                if (Size != 0)
                {
                    return (this._LineCnt + 1).ToString();
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Extフィールドで使うスタートインデックス
        /// </summary>
        public long StartIdx
        {
            get; set;
        }

        /// <summary>
        /// バイナリ表示の起点アドレス(Offsetに影響)
        /// </summary>
        public long VirtualAddress
        {
            // Added to Offset only for display in OffsetStr and OffsetHex. As an auto-property it
            // raises no change event, so those texts refresh only when something else announces
            // them.
            get; set;
        }

        /// <summary>
        /// エンディアン
        /// </summary>
        public EN_ENDIAN Endian
        {
            get; set;
        }


        public string OffsetHex
        {
            get
            {
                if (Size != 0)
                {
                    // Uppercase hex of the shifted offset: Offset 0x10 with VirtualAddress 0x1000
                    // shows "1010".
                    return string.Format("{0:X}", this._Offset + VirtualAddress);
                }
                else
                {
                    return "";
                }
            }
        }

        public long Offset
        {
            get
            {
                return this._Offset;
            }
            set
            {
                if (this._Offset != value)
                {
                    this._Offset = value;
                    // Only the text forms are announced, not Offset itself.
                    RaisePropertyChanged("OffsetStr");
                    RaisePropertyChanged("OffsetHex");
                }
            }
        }
        public string OffsetStr
        {
            get
            {
                if (Size != 0)
                {
                    return (this._Offset + VirtualAddress).ToString();
                }
                else
                {
                    return "";
                }
            }
        }

        public long Size
        {
            get
            {
                return this._Size;
            }
            set
            {
                if (this._Size != value)
                {
                    this._Size = value;
                    RaisePropertyChanged("Size");
                }
            }
        }

        public string SizeStr
        {
            get
            {
                if (this.Size != 0)
                {
                    return this._Size.ToString();
                }
                else
                {
                    return "";
                }
            }
            set
            {
                // An empty edit is ignored and keeps the old size. Non-numeric text throws from
                // Int64.Parse.
                if (value == "")
                {
                    return;
                }

                if (this._Size.ToString() != value)
                {
                    // Writes the field directly, so the Size event is not raised and Value is not
                    // resized until it is next assigned.
                    this._Size = Int64.Parse(value);
                    RaisePropertyChanged("SizeStr");

                }
            }
        }


        public string ValueHex
        {
            get
            {
                if (DataType.IsStructOrUnion())
                {
                    return this._ValueHex;
                }
                else
                {
                    if (this.Value == null)
                    {
                        return "";
                    }
                    else
                    {
                        // Shows the number, as the setter reads it: little-endian rows reverse the
                        // bytes. Value {0x12, 0x34} shows "3412" little-endian and "1234" big-endian,
                        // in lowercase with no separators.
                        if (this.Endian == EN_ENDIAN.ENDIAN_LITTLE)
                        {
                            byte[] retRawData = new byte[this.Value.Length];
                            for (int i = 0; i < this.Value.Length; i++)
                            {
                                retRawData[i] = this.Value[this.Value.Length - 1 - i];
                            }
                            return BitConverter.ToString(retRawData).ToLower().Replace("-", "");
                        }
                        else
                        {
                            return BitConverter.ToString(this.Value).ToLower().Replace("-", "");
                        }
                    }

                }
            }
            set
            {
                // STRUCT and UNION rows keep the hex text as given; other rows turn it into bytes.
                if (DataType.IsStructOrUnion())
                {
                    this._ValueHex = value;
                }
                else
                {
                    // Ignored on blank rows and for null. The row's type converts the text
                    // according to Endian, and the Value setter then fits the bytes to Size.
                    if ((this.Size != 0) && (value != null))
                    {
                        byte[] rawData = DataType.GetBytesFromHexString(value, this.Endian);
                        this.Value = rawData;
                    }
                }
            }
        }

        public bool IsDisEnabledValueHex()
        {
            // True when the row's type does not accept hex input, which lets the hex cell be
            // disabled.
            return !DataType.IsInputHex();
        }

        public byte[] Value
        {
            get
            {
                return _Value;
            }
            set
            {
                if (value == null)
                {
                    _Value = null;
                }
                else
                {
                    // サイズがあってなければ修正する
                    _Value = new byte[this.Size];
                    // The result is always Size bytes: shorter input is zero-padded and longer
                    // input is cut off, so Size 4 with {1, 2} gives {1, 2, 0, 0}. The row keeps
                    // its own new array, so later changes to the caller's array do not reach it.
                    for (long i = 0; i < this.Size; i++)
                    {
                        if (i < value.Length)
                            _Value[i] = value[i];
                        else
                            _Value[i] = 0;
                    }
                }

                // Both text forms depend on the bytes, so both are announced, including when null
                // is set.
                RaisePropertyChanged("ValueHex");
                RaisePropertyChanged("ValueStr");
            }
        }

        public string ValueStr
        {
            get
            {
                if (DataType.IsStructOrUnion())
                {
                    return "";
                }
                else
                {
                    if ((Size != 0) && (Value != null))
                    {
                        // Formatting is left to the row's type and endianness, and a null result
                        // shows as an empty cell.
                        string ret = DataType.GetStringFromBytes(Value, Endian);
                        if (ret != null)
                            return ret;
                        else
                            return "";
                    }
                    else
                    {
                        return "";
                    }
                }
            }
            set
            {
            }
        }

        public long ArraySize
        {
            get
            {
                return this._ArraySize;
            }
            set
            {
                if (this._ArraySize != value)
                {
                    this._ArraySize = value;
                    // Announces ArraySizeStr only; IndexVisibility and the button states are not
                    // re-announced here.
                    this.RaisePropertyChanged("ArraySizeStr");
                }
            }
        }

        public string ArraySizeStr
        {
            get
            {
                // A single element (ArraySize 1) shows no count.
                if ((this.Size != 0) && (ArraySize != 1))
                {
                    return  this._ArraySize.ToString();
                }
                else
                {
                    return "";
                }
            }
            set
            {
                if (value == "")
                {
                    return;
                }

                if (this._ArraySize.ToString() != value)
                {
                    // Bypasses the ArraySize setter, and only ArraySizeStr is raised.
                    this._ArraySize = Int64.Parse(value);
                    this.RaisePropertyChanged("ArraySizeStr");

                }
            }
        }

        public long Index
        {
            get
            {
                return this._Index;
            }
            set
            {
                if (this._Index != value)
                {
                    this._Index = value;
                    this.RaisePropertyChanged("IndexStr");

                    // The button states depend on Index, so they are announced again with it.
                    this.RaisePropertyChanged("IsEnabledUpButton");
                    this.RaisePropertyChanged("IsEnabledDownButton");
                }
            }
        }

        public string IndexStr
        {
            get
            {
                // An Index of -1 is shown as blank.
                if ((this.Size != 0) && (Index != -1))
                {
                    return this._Index.ToString();
                }
                else
                {
                    return "";
                }
            }
            set
            {
                if (value == "")
                {
                    return;
                }

                if (this._Index.ToString() != value)
                {
                    // Bypasses the Index setter, so typing an index does not re-announce the
                    // button states.
                    this._Index = Int64.Parse(value);
                    this.RaisePropertyChanged("IndexStr");
                }
            }
        }

        public CInformationGrid Parent
        {
            get { return this._Parent; }
            set { this._Parent = value;
                // Each assignment replaces both commands, but no event is raised for UpCommand or
                // DownCommand.
                this.UpCommand = new UpCommandImpl();
                this.DownCommand = new DownCommandImpl();
                RaisePropertyChanged("Parent");
            }
        }

        public CDataType DataType
        {
            get
            {
                return _DataType;
            }
            set
            {
                // Compares references and raises no change event, so bound cells refresh only when
                // another property is announced.
                if (this._DataType != value)
                {
                    _DataType = value;
                }
            }
        }

        public Visibility IndexVisibility
        {
            get
            {
                // The index controls appear only for arrays of more than one element. Hidden keeps
                // their layout space.
                if (ArraySize > 1)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Hidden;
                }
            }
        }

        public bool IsEnabledUpButton
        {
            get
            {
                // Enabled while a higher element exists: with ArraySize 3, indices 0 and 1 allow
                // Up.
                if (Index < ArraySize - 1)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool IsEnabledDownButton
        {
            get
            {
                if (Index > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

    }
}
