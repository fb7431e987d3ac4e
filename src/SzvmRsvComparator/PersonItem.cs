/*
 * Holds a person's full name and SNILS. The hash code is built from the text of both; Equals is
 * not overridden, so two instances are equal only if they are the same object.
 */
namespace TelnoVik.KZ.COM.SzvmRsvComparator
{
    internal class PersonItem 
    {
        public string Fio { get; set; }
        public string Snils { get; set; }

        public override string ToString()
        {
            return "ФИО:" + Fio + " СНИЛС:" + Snils;
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
    }
}
