/*
 * Routed event arguments carrying a start line, a start index and a flag for showing all members,
 * all set by the constructor and writable afterward.
 */
namespace AnalyzeBin
{
    /// <summary>
    /// 解析開始行、インデント開始文字指定、すべてのメンバーを表示するメンバーフラグのイベント引数を表す
    /// </summary>
    public class SelectedMemberEventArgs : System.Windows.RoutedEventArgs
    {
        public long     Line { get; set; }
        public long     StartIdx { get; set; }
        public bool     AllFlag { get; set; }

        public SelectedMemberEventArgs(System.Windows.RoutedEvent e, long line, long start, bool allFlag) : base(e)
        {
            Line = line;
            StartIdx = start;
            AllFlag = allFlag;
        }
    }
}
