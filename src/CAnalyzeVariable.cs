/*
 * Accumulates a name one character at a time, beginning with the character passed to the
 * constructor, so it is never empty. It also holds a settable Index and Kakko flag, which start at
 * 0 and false.
 */
using System;
using System.Linq;
using System.Text;

namespace AnalyzeBin
{
    class CAnalyzeVariable
    {
        private StringBuilder _name;
        private long _index;
        private bool _kakko;

        public string Name
        {
            // Builds a new string on each read, so the result includes every character appended by
            // AddName.
            get { return _name.ToString(); }
        }

        public long Index
        {
            get { return _index; }
            set { _index = value; }
        }

        public bool Kakko
        {
            get { return _kakko; }
            set { _kakko = value; }
        }

        public CAnalyzeVariable(char str)
        {
            _name = new StringBuilder();
            _name.Append(str);
            _index = 0;
            _kakko = false;
        }

        public void AddName(char str)
        {
            _name.Append(str);
        }
    }
}
