// Stand-in for the KZ host's Passport (TelnoVik.KZ.Common): an identity document read from the text the host keeps in
// a personal card. The stand-in's text is the parts separated by '|':
//   type code|series|number|date of issue|issued by|department code|valid until
// e.g. "21|45 08|123456|15.03.2010|ОВД района Арбат г. Москвы|770-001|"; dates as dd.MM.yyyy, missing parts empty.
using System;
using System.Globalization;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.Common
{
    public class Passport
    {
        private static readonly string[] DateFormats = { "dd.MM.yyyy", "d.M.yyyy", "yyyy-MM-dd" };
        private readonly IReferences _references;
        private string _stringValue = "";

        public Passport(IReferences references)
        {
            _references = references;
        }

        public string StringValue
        {
            get { return _stringValue; }
            set
            {
                _stringValue = value ?? "";
                var parts = _stringValue.Split('|');
                string Part(int i) => i < parts.Length ? parts[i].Trim() : "";
                TypeDoc = Part(0).Atoi();
                Ser = Part(1);
                Num = Part(2);
                Date = ParseDate(Part(3));
                Kem = Part(4);
                KodPodr = Part(5);
                DateEnd = ParseDate(Part(6));
            }
        }

        /// <summary>The code of the document type (21 for the passport of a citizen of Russia).</summary>
        public int TypeDoc { get; private set; }
        public string Ser { get; private set; } = "";
        public string Num { get; private set; } = "";
        /// <summary>The date of issue; DateTime.MinValue when not given.</summary>
        public DateTime Date { get; private set; }
        public string Kem { get; private set; } = "";
        public string KodPodr { get; private set; } = "";
        /// <summary>The last day of validity; DateTime.MinValue when not given.</summary>
        public DateTime DateEnd { get; private set; }

        public bool HasSer => !string.IsNullOrWhiteSpace(Ser);
        public bool HasKodPodr => !string.IsNullOrWhiteSpace(KodPodr);
        public bool IsEmpty => TypeDoc == 0 && !HasSer && string.IsNullOrWhiteSpace(Num);

        /// <summary>The name of the document type, from the references' document types (TypeDocs); "" when unknown.</summary>
        public string TypeDocStr
        {
            get
            {
                if (_references == null || TypeDoc == 0)
                    return "";
                return _references.TypeDocs.TryGetValue(TypeDoc, out var name) ? name ?? "" : "";
            }
        }

        private static DateTime ParseDate(string text)
        {
            return DateTime.TryParseExact(text, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : DateTime.MinValue;
        }
    }
}
