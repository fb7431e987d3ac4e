/*
 * XmlTextWriter that lowercases the first character of each element name, attribute name and
 * qualified name it writes, leaving the rest unchanged. As a result, serializer output uses names
 * like companyInfo for members like CompanyInfo.
 */
using System.IO;
using System.Text;
using System.Xml;
using JetBrains.Annotations;

namespace TelnoVik.KZ.COM.ChecksRegistry.Vtb
{
    public class FirstLowerXmlTextWriter : XmlTextWriter
    {
        public FirstLowerXmlTextWriter([NotNull] Stream stream, Encoding encoding)
            : base(stream, encoding)
        {
        }

        /// <summary>
        /// "CompanyInfo" becomes "companyInfo" and "X" becomes "x". Empty names and names already
        /// starting in lowercase are returned as they are.
        /// </summary>
        internal static string MakeFirstLower(string name)
        {
            if(name.Length == 0)
                return name;
            if(char.IsLower(name[0]))
                return name;
            if(name.Length == 1)
                return name.ToLower();
            var chars = name.ToCharArray();
            chars[0] = char.ToLower(chars[0]);
            return new string(chars);
        }

        public override void WriteStartElement(string prefix, string localName, string ns)
        {
            base.WriteStartElement(prefix, MakeFirstLower(localName), ns);
        }

        public override void WriteStartAttribute(string prefix, string localName, string ns)
        {
            base.WriteStartAttribute(prefix, MakeFirstLower(localName), ns);
        }

        public override void WriteQualifiedName(string localName, string ns)
        {
            base.WriteQualifiedName(MakeFirstLower(localName), ns);
        }
    }
}
