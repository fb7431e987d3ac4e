/*
 * Writes bank text files of person lines, choosing the layout by the person's runtime type.
 * Transfer-sum persons, and open-card persons in the 201706 format, use the base line as is.
 * Open-card persons in other formats have their last four fields replaced by a card-number tail.
 */
using System.Text;
using TelnoVik.KZ.COM.Bank.Common.Helpers;
using TelnoVik.KZ.COM.Bank.Valdevik.OpenCard;
using TelnoVik.KZ.COM.Bank.Valdevik.TransferSumm;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Valdevik
{
    public class ValdevikTxtWriter<TPersData> : TxtWriterBase<TPersData> where TPersData : IPersonData
    {
        /// <summary>
        /// Достаточно установить, если это нужно
        /// </summary>
        public FormatType FormatType { get; set; } = FormatType.Format201706;

        public ValdevikTxtWriter(string path, bool rewriteIfExist, Encoding encoding, char delimiter = '^') : base(path, rewriteIfExist)
        {
            Encoding = encoding;
            Delimiter = delimiter;
            RemoveLastDelimiter = false;
        }

        public void WriteOnePerson(TPersData person)
        {
            // Persons of any other type write nothing.
            if (person is TransferSumm.PersonData)
            {
                WriteOnePersonSummTransferSumm(person as TransferSumm.PersonData);
                return;
            }
            if (person is OpenCard.PersonData)
            {
                WriteOnePersonOpenCard(person as OpenCard.PersonData);
                return;
            }
        }
        private void WriteOnePersonSummTransferSumm(TransferSumm.PersonData person)
        {
            base.WriteOnePerson(person);
        }

        private void WriteOnePersonOpenCard(OpenCard.PersonData person)
        {
            if (FormatType == FormatType.Format201706)
            {
                base.WriteOnePerson(person);
                return;
            }

            string strResult = PersonAsString(person);

            // The loop runs four times, each step moving to the previous '^'. For 'a^b^c^d^e^f' it
            // stops at index 3, so the written line is 'a^b^^Y^N^^^^', with N being the
            // UnionCardNumber. The line must contain at least four '^'.
            var iCounter = 0;
            var iIndex1 = strResult.Length;
            while (++iCounter < 5)
            {
                iIndex1 = strResult.LastIndexOf("^", iIndex1 - 1);
            }

            string strCardNumber = "^^Y^" + person.UnionCardNumber + "^^^^";

            WriteLine(strResult.Substring(0, iIndex1) + strCardNumber);
        }
     }
}
