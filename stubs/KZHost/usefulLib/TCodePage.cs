// Stand-in for the KZ host's TCodePage (usefulLib): the code page in which a host object takes and gives its texts.
// The value is a Windows code page number, with 0 for the ANSI page (1251 on a Russian system) and 1 for the OEM page
// (866) as in the Windows API; an int converts to and from it.
using System;
using System.Text;

namespace usefulLib
{
    public struct TCodePage : IEquatable<TCodePage>
    {
        private readonly int _value;

        public TCodePage(int value)
        {
            _value = value;
        }

        public static readonly TCodePage cpANSI = new TCodePage(1251);
        public static readonly TCodePage cpWin = cpANSI;
        public static readonly TCodePage cpWin1251 = cpANSI;
        public static readonly TCodePage cp1251 = cpANSI;
        public static readonly TCodePage CP1251 = cpANSI;
        public static readonly TCodePage cpOEM = new TCodePage(866);
        public static readonly TCodePage cp866 = cpOEM;
        /// <summary>The code page of the host's own tables (DOS, OEM).</summary>
        public static readonly TCodePage KTablePage = cpOEM;
        public static readonly TCodePage UTF8 = new TCodePage(65001);

        public int Value => _value;

        /// <summary>The encoding of the code page (0: 1251, 1: 866).</summary>
        public Encoding Encoding
        {
            get
            {
                switch (_value)
                {
                    case 0:
                        return Encoding.GetEncoding(1251);
                    case 1:
                        return Encoding.GetEncoding(866);
                    case 65001:
                        return new UTF8Encoding(false);
                    default:
                        return Encoding.GetEncoding(_value);
                }
            }
        }

        public static implicit operator TCodePage(int value) => new TCodePage(value);
        public static implicit operator int(TCodePage codePage) => codePage._value;

        public static bool operator ==(TCodePage a, TCodePage b) => a._value == b._value;
        public static bool operator !=(TCodePage a, TCodePage b) => a._value != b._value;
        public bool Equals(TCodePage other) => _value == other._value;
        public override bool Equals(object obj) => obj is TCodePage other && Equals(other);
        public override int GetHashCode() => _value;
        public override string ToString() => _value.ToString();
    }
}
