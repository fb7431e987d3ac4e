// Stand-in for the KZ host's PvsoInsurerDataGetter (TelnoVik.KZ.Fss.Pvso): the insurer's data for the PVSO documents,
// from the enterprise's variables; the signatory's name, phone and e-mail fall back to the personal account card of
// the employee numbered in ПИЛФССТН when the enterprise does not give them.
using System;
using System.Runtime.InteropServices;
using TelnoVik.KZ.Common;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Helpers;
using TelnoVik.KZ.Fss.Pvso.ComVisibleData;
using usefulLib;

namespace TelnoVik.KZ.Fss.Pvso
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class PvsoInsurerDataGetter : IPvsoDataInsurer
    {
        public PvsoInsurerDataGetter(IEnterprise enterprise, ILsList lsList, IOptions options, IReferences references)
        {
            string Var(string name) => (enterprise.Var(name) ?? "").Trim();

            RegNum = Var("ФССНОМ");
            KodPodch = Var("КПОДЧ");
            var payerRegNum = Var("ФССНОМ0");
            PayerRegNum = KodPodch.Length == 5 && KodPodch[4] == '2' && payerRegNum.Length > 0 ? payerRegNum : RegNum;
            var inn = Var("ИНН");
            Inn = inn.Length == 10 ? "00" + inn : inn;
            Kpp = Var("КОДПОСУЧ");
            var shortName = Var("ИМЯП");
            var longName = Var("ИМЯП2");
            Name = shortName.Length > 0 ? shortName : longName;
            FullName = longName.Length > 0 ? longName : shortName;
            FssName = Var("ИМЯФСС");
            Address = Var("АДРП");
            Phone = Var("ПИЛФССТЕЛ");
            Email = Var("ПИЛФССЭЛП");
            Signatory = Var("ПИЛФССАВТ");

            int signatoryTn;
            if ((Signatory.Length == 0 || Phone.Length == 0 || Email.Length == 0) && int.TryParse(Var("ПИЛФССТН"), out signatoryTn) && signatoryTn > 0)
                FillFromCard(lsList, signatoryTn);
        }

        public string RegNum { get; }
        public string PayerRegNum { get; }
        public string KodPodch { get; }
        public string Inn { get; }
        public string Kpp { get; }
        public string Name { get; }
        public string FullName { get; }
        public string FssName { get; }
        public string Address { get; }
        public string Phone { get; private set; }
        public string Email { get; private set; }
        public string Signatory { get; private set; }

        private void FillFromCard(ILsList lsList, int tn)
        {
            var id = lsList.IdFromTn(tn);
            if (id == PersonId.EmptyId)
                return;
            using (var ls = lsList.ReadLS(id))
            {
                if (ls == null)
                    return;
                var card = ls.Kch(0);
                if (Signatory.Length == 0)
                    Signatory = (card.GetFIO() ?? "").Trim();
                if (Phone.Length == 0)
                    Phone = (card.GetStringValue(KchNum.Телефон_регистр) ?? "").Trim();
                if (Email.Length == 0)
                    Email = (card.GetStringValue(KchNum.Емайл_адрес) ?? "").Trim();
            }
        }
    }
}
