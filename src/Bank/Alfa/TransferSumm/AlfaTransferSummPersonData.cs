/*
 * One payee row for the transfer registry: name parts, card number, amount, and the period as
 * text.
 */
using System;
using TelnoVik.KZ.Core.Reporting;

namespace TelnoVik.KZ.COM.Bank.Alfa.TransferSumm {
  public class AlfaTransferSummPersonData : IPersonData {
    public string CardNumber { get; set; }
    public string Surname { get; set; }
    public string Name { get; set; }
    public string Patronymic { get; set; }
    public double Summ { get; set; }
    public string Fio {
      get {
        // The name parts are joined with single spaces. TrimEnd removes trailing spaces when the
        // patronymic is empty, but an empty surname still leaves a leading space.
        return (Surname + " " + Name + " " + Patronymic).TrimEnd();
      }
    }
    public string Year { get; set; }
    public string Month { get; set; }
  }
}
