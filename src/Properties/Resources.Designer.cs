namespace AnalyzeBin.Properties {
    using System;
    
    
    /// <summary>
    ///   厳密に型指定されたリソース クラスなどを検索するためのクラス。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直してください。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AnalyzeBin.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、
        ///   すべての検索リソースの現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Analyze に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string BUTTON_ANALYZE {
            get {
                return ResourceManager.GetString("BUTTON_ANALYZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Search に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string BUTTON_SEARCH {
            get {
                return ResourceManager.GetString("BUTTON_SEARCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Align　0Byte に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string COMBO_ALINE_0 {
            get {
                return ResourceManager.GetString("COMBO_ALINE_0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Align　1Byte に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string COMBO_ALINE_1 {
            get {
                return ResourceManager.GetString("COMBO_ALINE_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Shift-JIS に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string COMBO_CODE_1 {
            get {
                return ResourceManager.GetString("COMBO_CODE_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ASCII に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string COMBO_CODE_2 {
            get {
                return ResourceManager.GetString("COMBO_CODE_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UTF-8 に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string COMBO_CODE_3 {
            get {
                return ResourceManager.GetString("COMBO_CODE_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UTF-16 に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string COMBO_CODE_4 {
            get {
                return ResourceManager.GetString("COMBO_CODE_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   LittleEndian に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string COMBO_ENDIAN_1 {
            get {
                return ResourceManager.GetString("COMBO_ENDIAN_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   BigEndian に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string COMBO_ENDIAN_2 {
            get {
                return ResourceManager.GetString("COMBO_ENDIAN_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cancel に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string DATA_TYPE_DIALOG_BUTTON_CANCEL {
            get {
                return ResourceManager.GetString("DATA_TYPE_DIALOG_BUTTON_CANCEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Init に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string DATA_TYPE_DIALOG_BUTTON_INIT {
            get {
                return ResourceManager.GetString("DATA_TYPE_DIALOG_BUTTON_INIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   OK に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string DATA_TYPE_DIALOG_BUTTON_OK {
            get {
                return ResourceManager.GetString("DATA_TYPE_DIALOG_BUTTON_OK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Row. に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string DATA_TYPE_DIALOG_COLUMN_01 {
            get {
                return ResourceManager.GetString("DATA_TYPE_DIALOG_COLUMN_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Name に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string DATA_TYPE_DIALOG_COLUMN_02 {
            get {
                return ResourceManager.GetString("DATA_TYPE_DIALOG_COLUMN_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Type に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string DATA_TYPE_DIALOG_COLUMN_03 {
            get {
                return ResourceManager.GetString("DATA_TYPE_DIALOG_COLUMN_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   bit に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string DATA_TYPE_DIALOG_COLUMN_03_01 {
            get {
                return ResourceManager.GetString("DATA_TYPE_DIALOG_COLUMN_03_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   bit array に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string DATA_TYPE_DIALOG_COLUMN_03_02 {
            get {
                return ResourceManager.GetString("DATA_TYPE_DIALOG_COLUMN_03_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Color に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string DATA_TYPE_DIALOG_COLUMN_04 {
            get {
                return ResourceManager.GetString("DATA_TYPE_DIALOG_COLUMN_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Back ground に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string DATA_TYPE_DIALOG_COLUMN_04_01 {
            get {
                return ResourceManager.GetString("DATA_TYPE_DIALOG_COLUMN_04_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Fore ground に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string DATA_TYPE_DIALOG_COLUMN_04_02 {
            get {
                return ResourceManager.GetString("DATA_TYPE_DIALOG_COLUMN_04_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Data Type に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string DATA_TYPE_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("DATA_TYPE_DIALOG_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cancel に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string FILE_DIALOG_BUTTON_CANCEL {
            get {
                return ResourceManager.GetString("FILE_DIALOG_BUTTON_CANCEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Read に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string FILE_DIALOG_BUTTON_READ {
            get {
                return ResourceManager.GetString("FILE_DIALOG_BUTTON_READ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Select に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string FILE_DIALOG_BUTTON_SELECT {
            get {
                return ResourceManager.GetString("FILE_DIALOG_BUTTON_SELECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   File Name に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string FILE_DIALOG_FILE_NAME {
            get {
                return ResourceManager.GetString("FILE_DIALOG_FILE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   File Size に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string FILE_DIALOG_FILE_SIZE {
            get {
                return ResourceManager.GetString("FILE_DIALOG_FILE_SIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   表示する範囲を指定 に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string FILE_DIALOG_LABEL_DISPLAY {
            get {
                return ResourceManager.GetString("FILE_DIALOG_LABEL_DISPLAY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   値（16進数のみ可） に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string FILE_DIALOG_LABEL_HEX {
            get {
                return ResourceManager.GetString("FILE_DIALOG_LABEL_HEX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Size に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string FILE_DIALOG_LABEL_SIZE {
            get {
                return ResourceManager.GetString("FILE_DIALOG_LABEL_SIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Start に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string FILE_DIALOG_LABEL_START {
            get {
                return ResourceManager.GetString("FILE_DIALOG_LABEL_START", resourceCulture);
            }
        }
        
        /// <summary>
        ///   *1：0x3fffff で設定した値が 0x400000 に丸められます　※設定できる値の上限は 0x3fffff です
        /// に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string FILE_DIALOG_LABEL_WARNING {
            get {
                return ResourceManager.GetString("FILE_DIALOG_LABEL_WARNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   File Info に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string FILE_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("FILE_DIALOG_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Offset に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string GRID_COULUM_00 {
            get {
                return ResourceManager.GetString("GRID_COULUM_00", resourceCulture);
            }
        }
        
        /// <summary>
        ///   00 に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string GRID_COULUM_01 {
            get {
                return ResourceManager.GetString("GRID_COULUM_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   01 に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string GRID_COULUM_02 {
            get {
                return ResourceManager.GetString("GRID_COULUM_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   02 に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string GRID_COULUM_03 {
            get {
                return ResourceManager.GetString("GRID_COULUM_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   03 に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string GRID_COULUM_04 {
            get {
                return ResourceManager.GetString("GRID_COULUM_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   04 に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string GRID_COULUM_05 {
            get {
                return ResourceManager.GetString("GRID_COULUM_05", resourceCulture);
            }
        }
        
        /// <summary>
        ///   05 に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string GRID_COULUM_06 {
            get {
                return ResourceManager.GetString("GRID_COULUM_06", resourceCulture);
            }
        }
        
        /// <summary>
        ///   06 に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string GRID_COULUM_07 {
            get {
                return ResourceManager.GetString("GRID_COULUM_07", resourceCulture);
            }
        }
        
        /// <summary>
        ///   07 に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string GRID_COULUM_08 {
            get {
                return ResourceManager.GetString("GRID_COULUM_08", resourceCulture);
            }
        }
        
        /// <summary>
        ///   0F に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string GRID_COULUM_09 {
            get {
                return ResourceManager.GetString("GRID_COULUM_09", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cancel に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string JUMP_DIALOG_BUTTON_CANCEL {
            get {
                return ResourceManager.GetString("JUMP_DIALOG_BUTTON_CANCEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Jump に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string JUMP_DIALOG_BUTTON_JUMP {
            get {
                return ResourceManager.GetString("JUMP_DIALOG_BUTTON_JUMP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   指定したアドレスへ移動 に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string JUMP_DIALOG_LABEL {
            get {
                return ResourceManager.GetString("JUMP_DIALOG_LABEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Address（16進数のみ可） に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string JUMP_DIALOG_LABEL_HEX {
            get {
                return ResourceManager.GetString("JUMP_DIALOG_LABEL_HEX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   File Size に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string JUMP_DIALOG_LABEL_RANGE {
            get {
                return ResourceManager.GetString("JUMP_DIALOG_LABEL_RANGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Jump に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string JUMP_DIALOG_TITLE {
            get {
                return ResourceManager.GetString("JUMP_DIALOG_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Alignment に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_ALIGNMENT {
            get {
                return ResourceManager.GetString("LABEL_ALIGNMENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Endian に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_ENDIAN {
            get {
                return ResourceManager.GetString("LABEL_ENDIAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Insert mode に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_MODE_INSERT {
            get {
                return ResourceManager.GetString("LABEL_MODE_INSERT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Overwrite mode に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_MODE_OVERWRITE {
            get {
                return ResourceManager.GetString("LABEL_MODE_OVERWRITE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Search に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_SEARCH {
            get {
                return ResourceManager.GetString("LABEL_SEARCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Struct Info に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string LABEL_STRUCT_INFO {
            get {
                return ResourceManager.GetString("LABEL_STRUCT_INFO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Edit に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_EDIT {
            get {
                return ResourceManager.GetString("MENU_EDIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Copy に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_EDIT_COPY {
            get {
                return ResourceManager.GetString("MENU_EDIT_COPY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Cut に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_EDIT_CUT {
            get {
                return ResourceManager.GetString("MENU_EDIT_CUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   DataType に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_EDIT_DATATYPE {
            get {
                return ResourceManager.GetString("MENU_EDIT_DATATYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Jump に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_EDIT_JUMP {
            get {
                return ResourceManager.GetString("MENU_EDIT_JUMP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Paste に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_EDIT_PASTE {
            get {
                return ResourceManager.GetString("MENU_EDIT_PASTE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Redo に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_EDIT_REDO {
            get {
                return ResourceManager.GetString("MENU_EDIT_REDO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Undo に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_EDIT_UNDO {
            get {
                return ResourceManager.GetString("MENU_EDIT_UNDO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   File に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_FILE {
            get {
                return ResourceManager.GetString("MENU_FILE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   E&amp;xit に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_FILE_EXIT {
            get {
                return ResourceManager.GetString("MENU_FILE_EXIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &amp;New に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_FILE_NEW {
            get {
                return ResourceManager.GetString("MENU_FILE_NEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &amp;Open に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_FILE_OPEN {
            get {
                return ResourceManager.GetString("MENU_FILE_OPEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Save &amp;As に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_FILE_SAVEAS {
            get {
                return ResourceManager.GetString("MENU_FILE_SAVEAS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &amp;Help に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_HELP {
            get {
                return ResourceManager.GetString("MENU_HELP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &amp;Version に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_HELP_VERSION {
            get {
                return ResourceManager.GetString("MENU_HELP_VERSION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Show に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_SHOW {
            get {
                return ResourceManager.GetString("MENU_SHOW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Character type に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_SHOW_CHARA {
            get {
                return ResourceManager.GetString("MENU_SHOW_CHARA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ASCII に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_SHOW_CHARA_ASCII {
            get {
                return ResourceManager.GetString("MENU_SHOW_CHARA_ASCII", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Shift-JIS に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_SHOW_CHARA_SJIS {
            get {
                return ResourceManager.GetString("MENU_SHOW_CHARA_SJIS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UTF-16 に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_SHOW_CHARA_UTF16 {
            get {
                return ResourceManager.GetString("MENU_SHOW_CHARA_UTF16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   UTF-8 に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_SHOW_CHARA_UTF8 {
            get {
                return ResourceManager.GetString("MENU_SHOW_CHARA_UTF8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Font Size に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MENU_SHOW_FONT_SIZE {
            get {
                return ResourceManager.GetString("MENU_SHOW_FONT_SIZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Failed in cut process に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_01 {
            get {
                return ResourceManager.GetString("MSG_ERR_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Failed in paste process に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_02 {
            get {
                return ResourceManager.GetString("MSG_ERR_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Failed in DataType process に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_03 {
            get {
                return ResourceManager.GetString("MSG_ERR_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The data value cannot be converted に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_04 {
            get {
                return ResourceManager.GetString("MSG_ERR_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Failed in File Info process に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_05_01 {
            get {
                return ResourceManager.GetString("MSG_ERR_05_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The specified range is incorrect に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_05_02 {
            get {
                return ResourceManager.GetString("MSG_ERR_05_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Failed in Struct Info process に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_06 {
            get {
                return ResourceManager.GetString("MSG_ERR_06", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Error occurred に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_07 {
            get {
                return ResourceManager.GetString("MSG_ERR_07", resourceCulture);
            }
        }
        
        /// <summary>
        ///   File is not binary に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_08 {
            get {
                return ResourceManager.GetString("MSG_ERR_08", resourceCulture);
            }
        }
        
        /// <summary>
        ///   File is too small to battle に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_09 {
            get {
                return ResourceManager.GetString("MSG_ERR_09", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The period of hold time of file lock is exceeded に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_10 {
            get {
                return ResourceManager.GetString("MSG_ERR_10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Failed in temporary file process に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_11 {
            get {
                return ResourceManager.GetString("MSG_ERR_11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Source file did not open に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_12 {
            get {
                return ResourceManager.GetString("MSG_ERR_12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Source file cannot read に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_13 {
            get {
                return ResourceManager.GetString("MSG_ERR_13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Source file is empy に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_14 {
            get {
                return ResourceManager.GetString("MSG_ERR_14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   File did not write into に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_15 {
            get {
                return ResourceManager.GetString("MSG_ERR_15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   File cannot write に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_16 {
            get {
                return ResourceManager.GetString("MSG_ERR_16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No data to write に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_17 {
            get {
                return ResourceManager.GetString("MSG_ERR_17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   File did not open に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_18 {
            get {
                return ResourceManager.GetString("MSG_ERR_18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   File cannot read に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_19 {
            get {
                return ResourceManager.GetString("MSG_ERR_19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The data value cannot read に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_20 {
            get {
                return ResourceManager.GetString("MSG_ERR_20", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Failed in Recovery process に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_21 {
            get {
                return ResourceManager.GetString("MSG_ERR_21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Failed in Delete process に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_22 {
            get {
                return ResourceManager.GetString("MSG_ERR_22", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Failed in Set Up process に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_23 {
            get {
                return ResourceManager.GetString("MSG_ERR_23", resourceCulture);
            }
        }
        
        /// <summary>
        ///   File access violation に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_24 {
            get {
                return ResourceManager.GetString("MSG_ERR_24", resourceCulture);
            }
        }
        
        /// <summary>
        ///   File sharing violation に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_25 {
            get {
                return ResourceManager.GetString("MSG_ERR_25", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Wrong setting program に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_26 {
            get {
                return ResourceManager.GetString("MSG_ERR_26", resourceCulture);
            }
        }
        
        /// <summary>
        ///   For overwrite to insert after add に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_27 {
            get {
                return ResourceManager.GetString("MSG_ERR_27", resourceCulture);
            }
        }
        
        /// <summary>
        ///   &apos;unsafe&apos; is not set に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_28 {
            get {
                return ResourceManager.GetString("MSG_ERR_28", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Deadlock appears に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_29 {
            get {
                return ResourceManager.GetString("MSG_ERR_29", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ・Unlock process is failed に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_30 {
            get {
                return ResourceManager.GetString("MSG_ERR_30", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ・Lock for deletion is unfree に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_31 {
            get {
                return ResourceManager.GetString("MSG_ERR_31", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ・Destination file is locked に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_32 {
            get {
                return ResourceManager.GetString("MSG_ERR_32", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ・Lock for selection is unfree に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_33 {
            get {
                return ResourceManager.GetString("MSG_ERR_33", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ・Lock for replacement is unfree に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_34 {
            get {
                return ResourceManager.GetString("MSG_ERR_34", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ・Lock was not free by lock release に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_35 {
            get {
                return ResourceManager.GetString("MSG_ERR_35", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ・Lock for search is unfree に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_36 {
            get {
                return ResourceManager.GetString("MSG_ERR_36", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ・Lock for copy is unfree に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_37 {
            get {
                return ResourceManager.GetString("MSG_ERR_37", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ・Lock for paste is unfree に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_38 {
            get {
                return ResourceManager.GetString("MSG_ERR_38", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ・There was abnormality in lock release access に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_39 {
            get {
                return ResourceManager.GetString("MSG_ERR_39", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ・Locked files were detected に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_40 {
            get {
                return ResourceManager.GetString("MSG_ERR_40", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ・The access rights of user is insufficient に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_41 {
            get {
                return ResourceManager.GetString("MSG_ERR_41", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ・Failed in closing the file に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_42 {
            get {
                return ResourceManager.GetString("MSG_ERR_42", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ・Lock for renewal is unfree に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_43 {
            get {
                return ResourceManager.GetString("MSG_ERR_43", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Failed in saving the file に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_44 {
            get {
                return ResourceManager.GetString("MSG_ERR_44", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Increase buffer size of re-analysis に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_45 {
            get {
                return ResourceManager.GetString("MSG_ERR_45", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Error occurred に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERR_TITLE_01 {
            get {
                return ResourceManager.GetString("MSG_ERR_TITLE_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The program will end に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_INF_01 {
            get {
                return ResourceManager.GetString("MSG_INF_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   In addition, I inform に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_INF_02 {
            get {
                return ResourceManager.GetString("MSG_INF_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   To memory full に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_INF_03 {
            get {
                return ResourceManager.GetString("MSG_INF_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   To use by McAfee に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_INF_04 {
            get {
                return ResourceManager.GetString("MSG_INF_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Check your search conditions に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_INF_05 {
            get {
                return ResourceManager.GetString("MSG_INF_05", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No record specified in the key に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_INF_06 {
            get {
                return ResourceManager.GetString("MSG_INF_06", resourceCulture);
            }
        }
        
        /// <summary>
        ///   파일명 is not appropriate に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_INF_07 {
            get {
                return ResourceManager.GetString("MSG_INF_07", resourceCulture);
            }
        }
        
        /// <summary>
        ///   The setting contents is already defined に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_INF_08 {
            get {
                return ResourceManager.GetString("MSG_INF_08", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No data で..No updates の..There is no data に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_INF_09 {
            get {
                return ResourceManager.GetString("MSG_INF_09", resourceCulture);
            }
        }
        
        /// <summary>
        ///   No setting の..The bit composition field in the Ｍ list に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_INF_11 {
            get {
                return ResourceManager.GetString("MSG_INF_11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Does not match the column number に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_INF_18 {
            get {
                return ResourceManager.GetString("MSG_INF_18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Is incorrectly contained に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_INF_19 {
            get {
                return ResourceManager.GetString("MSG_INF_19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Information に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_INF_TITLE_01 {
            get {
                return ResourceManager.GetString("MSG_INF_TITLE_01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   May not have been filled correctly に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_INF_TITLE_02 {
            get {
                return ResourceManager.GetString("MSG_INF_TITLE_02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Confirm に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_INF_TITLE_03 {
            get {
                return ResourceManager.GetString("MSG_INF_TITLE_03", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Information は..The column name could never be blank に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_INF_TITLE_04 {
            get {
                return ResourceManager.GetString("MSG_INF_TITLE_04", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not create the data type に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_INF_TITLE_05 {
            get {
                return ResourceManager.GetString("MSG_INF_TITLE_05", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Could not continue to install by the following reasons に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_INF_TITLE_06 {
            get {
                return ResourceManager.GetString("MSG_INF_TITLE_06", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Analyze に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_ANALYZE {
            get {
                return ResourceManager.GetString("TOOLTIP_ANALYZE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Array - に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_ARRAY_MINUS {
            get {
                return ResourceManager.GetString("TOOLTIP_ARRAY_MINUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Array + に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_ARRAY_PLUS {
            get {
                return ResourceManager.GetString("TOOLTIP_ARRAY_PLUS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Code に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_CODE {
            get {
                return ResourceManager.GetString("TOOLTIP_CODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Down に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_DOWN {
            get {
                return ResourceManager.GetString("TOOLTIP_DOWN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   New に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_NEW {
            get {
                return ResourceManager.GetString("TOOLTIP_NEW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   再解析 に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_NEWANALYZE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_NEWANALYZE_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Open に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_OPEN {
            get {
                return ResourceManager.GetString("TOOLTIP_OPEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   解析実行 に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_OPENANALYZE_TEXT {
            get {
                return ResourceManager.GetString("TOOLTIP_OPENANALYZE_TEXT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Redo に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_REDO {
            get {
                return ResourceManager.GetString("TOOLTIP_REDO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   上書き保存 に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_SAVEANALYZE_TEXTAS {
            get {
                return ResourceManager.GetString("TOOLTIP_SAVEANALYZE_TEXTAS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   SaveAs に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_SAVEAS {
            get {
                return ResourceManager.GetString("TOOLTIP_SAVEAS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Undo に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_UNDO {
            get {
                return ResourceManager.GetString("TOOLTIP_UNDO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Up に類似したローカライズされた文字列を検索します。
        /// </summary>
        public static string TOOLTIP_UP {
            get {
                return ResourceManager.GetString("TOOLTIP_UP", resourceCulture);
            }
        }
    }
}
