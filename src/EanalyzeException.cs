/*
 * Exception that carries a message plus line and column numbers, kept in public fields.
 */
using System;

namespace AnalyzeBin
{
    public class EanalyzeException : Exception
    {
        public long LineCnt;
        public int ColumnCnt;
        public EanalyzeException(string mes, long line, int column) : base(mes)
        {
            LineCnt = line;
            ColumnCnt = column;
        }
    }
}
