/*
 * Pairs a display Label with an EN_SIGNED Value; neither property raises change notifications.
 */
using System.Windows.Controls;

namespace AnalyzeBin
{
    public class CSigned_UnComboBoxItem
    {
        public string Label
        {
            get;
            set;
        }

        public EN_SIGNED Value
        {
            get;
            set;
        }
    }
}
