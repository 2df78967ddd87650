/*
 * Pairs a display Label with an EN_INTEGER_FLOAT Value; neither property raises change
 * notifications.
 */
using System.Windows.Controls;

namespace AnalyzeBin
{
    public class CIntegerFloatComboBoxItem
    {
        public string Label
        {
            get;
            set;
        }

        public EN_INTEGER_FLOAT Value
        {
            get;
            set;
        }
    }
}
