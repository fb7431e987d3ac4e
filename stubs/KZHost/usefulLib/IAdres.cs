// Stand-in for the KZ host's IAdres (usefulLib): an address read from the text the host keeps, and its parts. Adres is
// the plain class behind it. The stand-in's address text is ten parts separated by ',':
//   country,index,region,district,city,locality,street,house,building,flat
// e.g. "643 Россия,620014,66 Свердловская обл,,Екатеринбург г,,Ленина ул,5,2,10". The country and the region may start
// with their code; a named part ends with its type when its last word starts with a lower-case letter ("Ленина ул").
// See stubs/README.lib.md.
using System;
using System.Linq;

namespace usefulLib
{
    public interface IAdres
    {
        /// <summary>The code page of the address text.</summary>
        TCodePage CodePage { get; set; }

        /// <summary>Reads the address text (mode: the host's kind of address; the stand-in's text has one layout).</summary>
        void Initial(string text, int mode);

        /// <summary>
        /// A part (РЕГИОН, РАЙОН, ГОРОД, НПУНКТ, УЛИЦА, ДОМ, КОРПУС, КВ-РА, ИНДЕКС, СТРАНА, ПОЛН_СТРАНА) as kind: ЗНАЧ the
        /// name, ТИП the type, any other kind (ПРОСТО, ГНИ, ...) the part as written.
        /// </summary>
        string GetAdres(string part, string kind);

        int GetIndex();
        int GetCountryCod();
        string GetCountry();
        int GetRegionCod();
        string GetDistrict();
        string GetCity();
        string GetColony();
        string GetHouse();
        string GetBuilding();
        string GetFlat();
    }

    public class Adres : IAdres
    {
        private string[] _parts = new string[10];

        public Adres()
        {
            Initial("", 0);
        }

        public TCodePage CodePage { get; set; } = TCodePage.cpANSI;
        public int Mode { get; private set; }

        public void Initial(string text, int mode)
        {
            Mode = mode;
            var parts = (text ?? "").Split(',').Select(p => p.Trim()).ToArray();
            _parts = Enumerable.Range(0, 10).Select(i => i < parts.Length ? parts[i] : "").ToArray();
        }

        public string GetAdres(string part, string kind)
        {
            string written;
            switch ((part ?? "").Trim().ToUpperInvariant())
            {
                case "СТРАНА":
                case "ПОЛН_СТРАНА":
                    return GetCountry();
                case "ИНДЕКС":
                    return _parts[1];
                case "РЕГИОН":
                    written = WithoutCode(_parts[2]);
                    break;
                case "РАЙОН":
                    written = _parts[3];
                    break;
                case "ГОРОД":
                    written = _parts[4];
                    break;
                case "НПУНКТ":
                    written = _parts[5];
                    break;
                case "УЛИЦА":
                    written = _parts[6];
                    break;
                case "ДОМ":
                    return _parts[7];
                case "КОРПУС":
                    return _parts[8];
                case "КВ-РА":
                case "КВАРТИРА":
                    return _parts[9];
                default:
                    return "";
            }
            SplitType(written, out var name, out var type);
            switch ((kind ?? "").Trim().ToUpperInvariant())
            {
                case "ЗНАЧ":
                    return name;
                case "ТИП":
                    return type;
                default:
                    return written;
            }
        }

        public int GetIndex() => LeadingNumber(_parts[1]);
        public int GetCountryCod() => LeadingNumber(_parts[0]);
        public string GetCountry() => WithoutCode(_parts[0]);
        public int GetRegionCod() => LeadingNumber(_parts[2]);
        public string GetDistrict() => _parts[3];
        public string GetCity() => _parts[4];
        public string GetColony() => _parts[5];
        public string GetHouse() => _parts[7];
        public string GetBuilding() => _parts[8];
        public string GetFlat() => _parts[9];

        public override string ToString() => string.Join(",", _parts);

        private static int LeadingNumber(string text)
        {
            var digits = new string(text.TakeWhile(char.IsDigit).ToArray());
            return digits.Length > 0 && int.TryParse(digits, out var number) ? number : 0;
        }

        private static string WithoutCode(string text) => new string(text.SkipWhile(char.IsDigit).ToArray()).Trim();

        /// <summary>"Свердловская обл" gives "Свердловская" and "обл"; "Мира" gives "Мира" and "".</summary>
        private static void SplitType(string written, out string name, out string type)
        {
            var space = written.LastIndexOf(' ');
            if (space > 0 && char.IsLower(written[space + 1]))
            {
                name = written.Substring(0, space).TrimEnd();
                type = written.Substring(space + 1);
                return;
            }
            name = written;
            type = "";
        }
    }
}
