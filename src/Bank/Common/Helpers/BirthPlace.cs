/*
 * Holds the four parts of a place of birth and joins the non-blank ones into one comma-separated
 * string.
 */
using System.Text;

namespace TelnoVik.KZ.COM.Bank.Common.Helpers
{
    public class BirthPlace
    {
        public BirthPlace(string country, string region, string district, string city)
        {
            Country = country;
            Region = region;
            District = district;
            City = city;
        }

        public string Country { get; set; }
        public string Region { get; set; }
        public string District { get; set; }
        public string City { get; set; }

        /// <summary>
        /// Each non-blank part is appended with a comma, without spaces. Country "A" and City "B",
        /// with Region and District blank, give "A,B"; all parts blank give "".
        /// </summary>
        public string StringValue
        {
            get
            {
                var sb = new StringBuilder();
                if (!string.IsNullOrWhiteSpace(Country))
                {
                    sb.Append(Country + ",");
                }
                if (!string.IsNullOrWhiteSpace(Region))
                {
                    sb.Append(Region + ",");
                }
                if (!string.IsNullOrWhiteSpace(District))
                {
                    sb.Append(District + ",");
                }
                if (!string.IsNullOrWhiteSpace(City))
                {
                    sb.Append(City + ",");
                }
                // Any appended part is at least two characters long, so whenever something was
                // written its last comma is removed here.
                if(sb.Length > 1 && sb[sb.Length - 1] == ',')
                {
                    sb.Remove(sb.Length - 1, 1);
                }
                return sb.ToString();
            }
        }
    }
}
