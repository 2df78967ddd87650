/*
 * Holds one input type definition: keyword, byte length, integer or floating kind, and signedness.
 * Each is a property that raises PropertyChanged only when its value actually changes. Length
 * refuses values below 1, so both constructors throw ArgumentException when given such a length.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace AnalyzeBin
{
    public class CInputType : INotifyPropertyChanged
    {
        private string _KeyWords;
        private long _Length;
        private EN_INTEGER_FLOAT _Integer_Float;
        private EN_SIGNED _Signed_Un;   // 整数の時のみ使用

        public string KeyWords
        {
            get { return _KeyWords; }
            set
            {
                if (_KeyWords != value)
                {
                    _KeyWords = value;
                    RaisePropertyChanged(nameof(KeyWords));
                }
            }
        }

        public long Length
        {
            get { return _Length; }
            set
            {
                if (_Length != value)
                {
                    // The check comes after the inequality test, so assigning the current value
                    // never throws. The default constructor moves Length from 0 to 1, which
                    // passes.
                    if (value < 1)
                        throw new ArgumentException("Length must not be less than 1.");
                    _Length = value;
                    RaisePropertyChanged(nameof(Length));
                }
            }
        }

        public EN_INTEGER_FLOAT Integer_Float
        {
            get { return _Integer_Float; }
            set
            {
                if (_Integer_Float != value)
                {
                    _Integer_Float = value;
                    RaisePropertyChanged(nameof(Integer_Float));
                }
            }
        }

        public EN_SIGNED Signed_Un
        {
            get { return _Signed_Un; }
            set
            {
                if (_Signed_Un != value)
                {
                    _Signed_Un = value;
                    RaisePropertyChanged(nameof(Signed_Un));
                }
            }
        }

        public CInputType()
        {
            // Every value goes through its setter, so the same checks apply as for later
            // assignments.
            KeyWords = "";
            Length = 1;
            Integer_Float = EN_INTEGER_FLOAT.EN_INTEGER;
            Signed_Un = EN_SIGNED.EN_SIGNED;
        }

        public CInputType(string keyWords, long length, EN_INTEGER_FLOAT enInteger, EN_SIGNED enSigned)
        {
            KeyWords = keyWords;
            Length = length;
            Integer_Float = enInteger;
            Signed_Un = enSigned;
        }

        // INotifyPropertyChangedインターフェイスの実装
        public event PropertyChangedEventHandler? PropertyChanged;

        protected virtual void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Does nothing when no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
