/*
 * Organization bank details: name, Bik, Inn, account and correspondent account, all held as
 * strings.
 */
namespace TelnoVik.KZ.COM.Bank.Common.Interfaces
{
  internal interface IHaveBankOrganizationInfo
  {
    string OrganizationName { get; set; }

    string OrganizationBik { get; set; }

    string OrganizationInn { get; set; }

    string OrganizationAccount { get; set; }

    string OrganizationCorrespondentAccount { get; set; }
  }
}
