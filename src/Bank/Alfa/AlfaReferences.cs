/*
 * Supplies the reference data the Alfa bank dialogs bind to: an empty card-type list, two file
 * types and a fixed table of payment codes with their Russian descriptions. All values are filled
 * once in the constructor. PaymentCodes has a private setter that goes through the base class's
 * SetProperty, so only this class can replace the table.
 */
using System.Collections.Generic;
using TelnoVik.KZ.COM.Bank.Common;

namespace TelnoVik.KZ.COM.Bank.Alfa {
  public class AlfaReferences : References {
    private IDictionary<string, string> _paymentCodes;
    public IDictionary<string, string> PaymentCodes {
      get {
        return _paymentCodes;
      }
      private set {
        SetProperty(ref _paymentCodes, value, "PaymentCodes");
      }
    }

    public AlfaReferences() {
      // CardTypes is left empty, so any card-type list bound to it starts with no entries.
      CardTypes = new List<ReferenceItem>();
      // File type ids are stored as strings, "2" for Excel and "1" for Xml, so code matching them
      // must compare strings, not integers.
      FileTypes = new List<ReferenceItem> {
        new ReferenceItem(2.ToString(), "Excel"),
        new ReferenceItem(1.ToString(), "Xml")
      };
      // Keys are string codes and are not contiguous; for example 7 and 12 through 94 are absent.
      // AlfaTransferSummManager defaults a blank DialogOptions.PaymentCode to "1", and
      // AlfaTransferSummBusinessManager writes the chosen code string unchanged into the Info
      // sheet.
      PaymentCodes = new Dictionary<string, string>() {
        {"1","Заработная плата"},
        {"2","Аванс по заработной плате"},
        {"3","Перечисление премии"},
        {"4","Возмещение командировочных расходов"},
        {"5","Страховая выплата"},
        {"6","Стипендия и иные выпл.обуч."},
        {"8","Пособие из средств ФСС"},
        {"9","Материальная помощь"},
        {"10","Алименты заявл.алиментоплательщика"},
        {"11","Выплата алиментов по решению суда"},
        {"95","Компенсация за молоко"},
        {"96","Компенсация в части родит.платы"},
        {"97","Оплата вредн./опасн. условий труда"},
        {"99","Выплата на энергозатраты и питание"},
        {"100","Гонорар авторам...(аванс.платеж)"},
        {"101","Гонорар авторам...(послед.платеж)"},
        {"102","Гранты"},
        {"104","Отпускные"},
        {"105","Расчеты при увольнении"},
        {"106","Компенсация"},
        {"107","Предварит.оплата за оказ.усл.(ГПХ)"},
        {"108","Оплата за оказ.усл.(ГПХ)"},
        {"109","Дивиденды акционерам"},
        {"110","Дивиденды (доходы) участникам"},
        {"111","Перевод средств под отчет на хоз.н."},
        {"112","Распределение на пл.карту"},
        {"264","Возврат НДФЛ"},
        {"265","Соц.выпл.бывш.сотруд.при сокращении"},
        {"266","Соц.выходное пособие при увольнении"},
        {"267","Социальное пособие на погребение"},
        {"268","Возмещение расходов ГСМ"},
        {"269","Заработная плата при увольнении"},
        {"270","Зарплата за первую половину месяца"},
        {"271","Командировочные расходы"},
        {"272","Компенсация за задержку зарплаты"},
        {"273","Командировочные подотчет"},
        {"274","Пособие на погребение"},
        {"275","Пособие по временной нетрудоспособ."},
        {"276","Мир.пособие по беременности и родам"},
        {"277","Мир.пособие вставшим на учет"},
        {"278","Мир.пособие при рождении ребенка"},
        {"279","Мир.пособие по уходу за ребенком"},
        {"280","Мир.пособие по вр.нетруд.(радиация)"},
        {"284","Пособие ФСС на карту МИР"}
      };
    }
  }
}
