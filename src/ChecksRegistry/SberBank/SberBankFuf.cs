/*
 * Describes the XML layout of the Sber payroll-slip registry for XmlSerializer. The root element
 * carries organisation, period and tax-number attributes and holds one element per pay slip. Each
 * slip has employee data plus income, deduction, payment and reference sections. Amounts and
 * counts are strings, so values arrive here already formatted.
 */
using System.Xml.Serialization;

namespace TelnoVik.KZ.COM.ChecksRegistry.SberBank {

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlRootAttribute("РеестрРасчетныхЛистов")]
    public class SberBankFuf {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Организация {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ПериодНачисленияМесяц {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ПериодНачисленияГод {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ИНН {
            get;
            set;
        }
            
        /// <summary>
        /// XmlElementAttribute on the array writes each slip as a repeated РасчетныйЛист element
        /// directly under the root, with no wrapping list element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("РасчетныйЛист")]
        public РасчетныйЛист[] РасчетныйЛист {
            get;
            set;
        }
    }

    public class РасчетныйЛист {
        
        /// <summary>
        /// Sequence number written as an attribute; the generator numbers slips from 1 within each
        /// file.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Нпп {
            get;
            set;
        }
        
        /// <summary>
        /// Properties with no attribute become child elements named after the property. A null
        /// section is left out of the output, which is how empty income, deduction or payment lists
        /// disappear.
        /// </summary>
        public Сотрудник Сотрудник {
            get;
            set;
        }
        
        public Начисления Начисления {
            get;
            set;
        }
        
        public Удержания Удержания {
            get;
            set;
        }
        
        public Выплаты Выплаты {
            get;
            set;
        }

        public Справочно Справочно {
            get;
            set;
        }
    }

    /// <summary>
    /// Plain child elements; the generator cuts Подразделение and Должность to length limits before
    /// they land here.
    /// </summary>
    public class Сотрудник {
        
        public string ФИО {
            get;
            set;
        }
        
        public string НомерЛицевогоСчета {
            get;
            set;
        }
        
        public string ТабельныйНомер {
            get;
            set;
        }
        
        public string Подразделение {
            get;
            set;
        }
        
        public string Должность {
            get;
            set;
        }
    }

    public class Начисления {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Всего {
            get;
            set;
        }
        
        /// <summary>
        /// Each entry becomes a repeated Начисление element beside the Всего attribute, which holds
        /// the section total.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Начисление")]
        public Элемент[] Начисление {
            get;
            set;
        }
    }

    public class Удержания {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Всего {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Удержание")]
        public Элемент[] Удержание {
            get;
            set;
        }
    }

    public class Выплаты {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Всего {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Выплачено")]
        public Элемент[] Выплачено {
            get;
            set;
        }
    }

    /// <summary>
    /// Shared row shape for all three money sections: the kind, an optional note and the amount,
    /// all as attributes. A null Описание is simply omitted.
    /// </summary>
    public class Элемент {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Вид {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Описание {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Сумма {
            get;
            set;
        }
    }

    /// <summary>
    /// The generator in this document never sets this section, so it stays null and is not written.
    /// </summary>
    public class Справочно {
        
        /// <summary>
        /// Without an XmlElement attribute, the array is wrapped in an Информация element holding
        /// one Инфо element per entry.
        /// </summary>
        public Инфо[] Информация {
            get;
            set;
        }
    }

    public class Инфо {
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Вид {
            get;
            set;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Количество {
            get;
            set;
        }
    }
}
