// Stand-in for the KZ host's InsuredPersonWithTn (TelnoVik.KZ.Fss.Pvso): SEDO data of an insured person with the
// personnel number it was made for.
using TelnoVik.KZ.FSS.ELN.Sedo.Messages;

namespace TelnoVik.KZ.Fss.Pvso
{
    public class InsuredPersonWithTn
    {
        public InsuredPersonWithTn(InsuredPersonType person, int tn)
        {
            Person = person;
            Tn = tn;
        }

        public InsuredPersonType Person { get; }
        public int Tn { get; }
    }
}
