/*
 * Builds the fixed lookup lists the Valdevik dialogs bind to: format types, document types,
 * settlement and street abbreviations, file types and card types. The constructor fills all of
 * them once. Afterwards only CardTypes is replaced, through ReFillReferences, which uses the
 * current SelectedFormatType. CardTypes and FileTypes are inherited from References.
 */
using System.Collections.Generic;
using TelnoVik.KZ.COM.Bank.Common;

namespace TelnoVik.KZ.COM.Bank.Valdevik
{
    /// <summary>
    /// Bank-specific lookup lists for the Valdevik register; CardTypes depends on the chosen format
    /// and is rebuilt whenever the lists are refilled.
    /// </summary>
    public class ValdevikReferences : References
    {
        public List<ReferenceItem> DocType { get; set; }
        public List<ReferenceItem> ColonyType { get; set; }
        public List<ReferenceItem> StreetType { get; set; }
        public List<ReferenceItem> FormatTypes { get; set; }

        /// <summary>
        /// Set this before calling ReFillReferences, which reads it instead of taking a format
        /// argument.
        /// </summary>
        public FormatType SelectedFormatType { get; set; }

        /// <summary>
        /// Defaults to Format201706, the same format Manager picks when none is set.
        /// </summary>
        public ValdevikReferences() : this(FormatType.Format201706)
        {
        }

        public ValdevikReferences(FormatType formatType)
        {
            SelectedFormatType = formatType;
            FillCardTypes(formatType);


            // Keys are the enum values written as strings, so they match the int stored in
            // DialogOptions.SelectedFormatType.
            FormatTypes = new List<ReferenceItem>
            {
                new ReferenceItem(((int)FormatType.Old).ToString(), "Зачисление по номерам карт"),
                new ReferenceItem(((int) FormatType.Format201706).ToString(), "Зачисление по номерам картсчетов")
            };

            // Code-to-label pairs; the codes are kept as text, so leading zeros remain.
            DocType = new List<ReferenceItem>
            {
                new ReferenceItem("21", "Р"),
                new ReferenceItem("22", "П"),
                new ReferenceItem("07", "Б"),
                new ReferenceItem("04", "У"),
                new ReferenceItem("05", "О"),
                new ReferenceItem("14", "В"),
                new ReferenceItem("12", "Н"),
                new ReferenceItem("10", "Я"),
                new ReferenceItem("13", "Ц"),
                new ReferenceItem("19", "ч")
            };

            // Maps input abbreviations to the label shown; several keys share one label, e.g. both
            // 'д' and 'дер' map to 'д.'.
            ColonyType = new List<ReferenceItem>
            {
                new ReferenceItem("г", "г."),
                new ReferenceItem("п", "п."),
                new ReferenceItem("с", "с."),
                new ReferenceItem("пгт", "пгт."),
                new ReferenceItem("ст-ца", "ст-ца"),
                new ReferenceItem("аул", "аул"),
                new ReferenceItem("рп", "рп"),
                new ReferenceItem("д", "д."),
                new ReferenceItem("дер", "д."),
                new ReferenceItem("в/ч", "в/ч"),
                new ReferenceItem("сл", "сл."),
                new ReferenceItem("свх", "свх"),
                new ReferenceItem("совхоз", "свх"),
                new ReferenceItem("клх", "клх"),
                new ReferenceItem("колхоз", "свх"),
                new ReferenceItem("ж/д с", "ж/д с"),
                new ReferenceItem("ст", "ст."),
                new ReferenceItem("х", "х."),
                new ReferenceItem("п/ст", "п/ст"),
                new ReferenceItem("у", "у."),
                new ReferenceItem("кп", "кп"),
                new ReferenceItem("дск", "дск"),
                new ReferenceItem("нп", "нп"),
                new ReferenceItem("заст", "заст."),
                new ReferenceItem("д/о", "д/о")
            };
            // Same key-to-label form for street types; most labels repeat their key, while a few
            // give a fuller word.
            StreetType = new List<ReferenceItem>
            {
                new ReferenceItem("ал", "аллея"),
                new ReferenceItem("б-р", "б-р"),
                new ReferenceItem("городок", "городок"),
                new ReferenceItem("д", "д"),
                new ReferenceItem("дор", "дор"),
                new ReferenceItem("з-д", "заезд"),
                new ReferenceItem("кв-л", "кв-л"),
                new ReferenceItem("км", "км"),
                new ReferenceItem("кольцо", "кольцо"),
                new ReferenceItem("линия", "линия"),
                new ReferenceItem("мкр", "мкр"),
                new ReferenceItem("наб", "наб"),
                new ReferenceItem("остров", "остров"),
                new ReferenceItem("п", "п"),
                new ReferenceItem("парк", "парк"),
                new ReferenceItem("пер", "пер"),
                new ReferenceItem("переезд", "переезд"),
                new ReferenceItem("пл", "пл"),
                new ReferenceItem("пр-кт", "пр-кт"),
                new ReferenceItem("сад", "сад"),
                new ReferenceItem("ст", "ст"),
                new ReferenceItem("тракт", "тракт"),
                new ReferenceItem("туп", "туп"),
                new ReferenceItem("ул", "ул"),
                new ReferenceItem("уч-к", "уч-к"),
                new ReferenceItem("ш", "ш")
            };

            // Only the text file type is offered.
            FileTypes = new List<ReferenceItem>
            {
                new ReferenceItem(((int) FileType.Txt).ToString(), "Текстовый файл")
            };
        }

        public override void ReFillReferences(bool valueChanged)
        {
            // valueChanged is ignored; the card list is always rebuilt from SelectedFormatType.
            FillCardTypes(SelectedFormatType);
        }

        private void FillCardTypes(FormatType formatType)
        {
            // Any other format, such as NotDefined, leaves CardTypes as it was; each of the two
            // cases assigns a new list rather than changing the old one.
            switch (formatType)
            {
                case FormatType.Old:
                    CardTypes = new List<ReferenceItem>
                    {
                        new ReferenceItem("4", "VISA ELECTRON"),
                        new ReferenceItem("5", "VISA CLASSIC"),
                        new ReferenceItem("6", "VISA Gold"),
                        new ReferenceItem("44", "VISA Unembossed")
                    };
                    break;

                case FormatType.Format201706:
                    CardTypes = new List<ReferenceItem>
                    {
                        new ReferenceItem("VISA", "ПС VISA"),
                        new ReferenceItem("MIR", "ПС МИР")
                    };
                    break;
            }
        }
    }
}
