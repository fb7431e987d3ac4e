// Stand-in for the KZ host's EmploymentContract and WorkType (TelnoVik.KZ.Core): the employment contract kept in a
// personal card as one string ("Name=value" pairs separated by ';', values URI-escaped, dates as dd.MM.yyyy;
// fields with their empty value are left out).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TelnoVik.KZ.Core
{
    public enum WorkType
    {
        Main = 0,
        ExternalPartTime = 1,
        InternalPartTime = 2
    }

    public class EmploymentContract
    {
        public EmploymentContract()
        {
        }

        /// <summary>Loads a contract saved by SerializeToString; an empty string gives an empty contract.</summary>
        public EmploymentContract(string serialized)
        {
            foreach (var pair in (serialized ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var eq = pair.IndexOf('=');
                if (eq <= 0)
                    throw new FormatException($"Неверная запись трудового договора: \"{pair}\"");
                Set(pair.Substring(0, eq).Trim(), Uri.UnescapeDataString(pair.Substring(eq + 1)));
            }
        }

        public bool IsLimited { get; set; }
        public string Number { get; set; } = "";
        public WorkType WorkType { get; set; }
        public DateTime ContractDate { get; set; } = Consts.EmptyDate;
        public DateTime ContractStartDate { get; set; } = Consts.EmptyDate;
        public DateTime ContractStopDate { get; set; } = Consts.EmptyDate;
        public DateTime LimitedContractStopDate { get; set; } = Consts.EmptyDate;
        public int LimitedContractReason { get; set; }
        public bool HasTrialPeriod { get; set; }
        public DateTime TrialPeriodDateEnd { get; set; } = Consts.EmptyDate;
        public bool IsContractStopped { get; set; }
        public int ContractStopReason { get; set; }
        public int ContractStopDocument { get; set; }
        public DateTime ContractStopDocumentDate { get; set; } = Consts.EmptyDate;
        public string ContractStopDocumentNumber { get; set; } = "";
        public DateTime LaborUnionReviewDate { get; set; } = Consts.EmptyDate;
        public string LaborUnionReviewNumber { get; set; } = "";

        public bool IsEmpty => Values().All(v => v.Value.Length == 0);

        public string SerializeToString()
        {
            return string.Join(";", Values().Where(v => v.Value.Length > 0).Select(v => v.Key + "=" + Uri.EscapeDataString(v.Value)));
        }

        private IEnumerable<KeyValuePair<string, string>> Values()
        {
            yield return Pair(nameof(IsLimited), IsLimited ? "1" : "");
            yield return Pair(nameof(Number), Number ?? "");
            yield return Pair(nameof(WorkType), WorkType == WorkType.Main ? "" : ((int)WorkType).ToString(CultureInfo.InvariantCulture));
            yield return Pair(nameof(ContractDate), DateText(ContractDate));
            yield return Pair(nameof(ContractStartDate), DateText(ContractStartDate));
            yield return Pair(nameof(ContractStopDate), DateText(ContractStopDate));
            yield return Pair(nameof(LimitedContractStopDate), DateText(LimitedContractStopDate));
            yield return Pair(nameof(LimitedContractReason), Number0(LimitedContractReason));
            yield return Pair(nameof(HasTrialPeriod), HasTrialPeriod ? "1" : "");
            yield return Pair(nameof(TrialPeriodDateEnd), DateText(TrialPeriodDateEnd));
            yield return Pair(nameof(IsContractStopped), IsContractStopped ? "1" : "");
            yield return Pair(nameof(ContractStopReason), Number0(ContractStopReason));
            yield return Pair(nameof(ContractStopDocument), Number0(ContractStopDocument));
            yield return Pair(nameof(ContractStopDocumentDate), DateText(ContractStopDocumentDate));
            yield return Pair(nameof(ContractStopDocumentNumber), ContractStopDocumentNumber ?? "");
            yield return Pair(nameof(LaborUnionReviewDate), DateText(LaborUnionReviewDate));
            yield return Pair(nameof(LaborUnionReviewNumber), LaborUnionReviewNumber ?? "");
        }

        private static KeyValuePair<string, string> Pair(string name, string value) => new KeyValuePair<string, string>(name, value);

        private static string Number0(int value) => value == 0 ? "" : value.ToString(CultureInfo.InvariantCulture);

        private static int Int(string value) => int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);

        private static string DateText(DateTime date) =>
            date == Consts.EmptyDate ? "" : date.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);

        private static DateTime Date(string value)
        {
            if (!DateTime.TryParseExact(value, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                throw new FormatException($"Неверная дата в трудовом договоре: \"{value}\"");
            return date;
        }

        private void Set(string name, string value)
        {
            switch (name)
            {
                case nameof(IsLimited): IsLimited = value == "1"; break;
                case nameof(Number): Number = value; break;
                case nameof(WorkType): WorkType = (WorkType)Int(value); break;
                case nameof(ContractDate): ContractDate = Date(value); break;
                case nameof(ContractStartDate): ContractStartDate = Date(value); break;
                case nameof(ContractStopDate): ContractStopDate = Date(value); break;
                case nameof(LimitedContractStopDate): LimitedContractStopDate = Date(value); break;
                case nameof(LimitedContractReason): LimitedContractReason = Int(value); break;
                case nameof(HasTrialPeriod): HasTrialPeriod = value == "1"; break;
                case nameof(TrialPeriodDateEnd): TrialPeriodDateEnd = Date(value); break;
                case nameof(IsContractStopped): IsContractStopped = value == "1"; break;
                case nameof(ContractStopReason): ContractStopReason = Int(value); break;
                case nameof(ContractStopDocument): ContractStopDocument = Int(value); break;
                case nameof(ContractStopDocumentDate): ContractStopDocumentDate = Date(value); break;
                case nameof(ContractStopDocumentNumber): ContractStopDocumentNumber = value; break;
                case nameof(LaborUnionReviewDate): LaborUnionReviewDate = Date(value); break;
                case nameof(LaborUnionReviewNumber): LaborUnionReviewNumber = value; break;
                default: throw new FormatException($"Неизвестное поле трудового договора: \"{name}\"");
            }
        }
    }
}
