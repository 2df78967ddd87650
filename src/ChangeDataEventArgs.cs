/*
 * Carries a byte array and a starting index as routed event data. Both are set by the constructor
 * and can be reassigned afterward through their public setters.
 */
using System;
using System.Windows;

namespace AnalyzeBin
{
    public class ChangeDataEventArgs : RoutedEventArgs
    {
        public byte[] Data
        {
            get;
            set;
        }
        public Int64 StartIdx
        {
            get;
            set;
        }
        public ChangeDataEventArgs(RoutedEvent e, byte[] data, Int64 start)
            : base(e)
        {
            Data = data;
            StartIdx = start;
        }
    }
}
