/*
 * Holds a pair of line counts, a parent count and its own. Both are read-only after construction.
 */
using System;

namespace AnalyzeBin
{
    public class CSelectUnion
    {
        public Int64 ParentLineCnt
        {
            get;
        }
        public Int64 LineCnt
        {
            get;
        }
        public CSelectUnion(Int64 parentLineCnt, Int64 lineCnt)
        {
            ParentLineCnt = parentLineCnt;
            LineCnt = lineCnt;
        }
    }
}
