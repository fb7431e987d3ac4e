/*
 * FSS4 form constants: add or replace modes for data, form versions, attribute requirement kinds,
 * whether organization data is fetched, precision levels and worksheet numbers for each form
 * version.
 */
namespace TelnoVik.KZ.COM.Forms.FSS4
{
  /// <summary>
  /// Structs here serve only as containers for constants.
  /// </summary>
  public struct Data
  {
    public const int AddData = 1;

    public const int ReplaceData = 2;
  }

  public static class FormVersions
  {
    public const int Version2017 = 0;

    public const int Version2021 = 1;
  }

  public enum KindAttribute
  {
    NotRequired = 0,

    Required = 1,

    NoNull = 2
  }

  public struct OrgData
  {
    public const int NotRecieveOrgData = 0;

    public const int RecieveOrgData = 1;
  }

  public enum Precision
  {
    Zero = 0,

    Single = 1,

    Double = 2,

    Triple = 3
  }

  public static class WshNum2017
  {
    public const int Titul = 1; 

    public const int Travm = 2; 

    public const int Travm0 = 3; 

    public const int Travm1 = 4; 

    public const int Travm2 = 5; 

    public const int AttestRm = 6; 

    public const int OtchTravm = 7; 

    public const int PlatPor = 8; 

    public const int Reestr = 9; 

    public const int Ske = 10; 

    public const int ListInv = 11; 

    public const int OtchTrXm = 12; 
  }

  /// <summary>
  /// Sheet numbers differ between versions: Ske is 10 in 2017 but 3 in 2021, and 2021 has no Travm1
  /// or OtchTrXm, so use the table matching the FormVersions value.
  /// </summary>
  public static class WshNum2021
  {
    public const int Titul = 1; 

    public const int Travm = 2; 

    public const int Ske = 3; 

    public const int Travm0 = 4; 

    public const int Travm2 = 5; 

    public const int AttestRm = 6; 

    public const int PlatPor = 7; 

    public const int OtchTravm = 8; 

    public const int Reestr = 9; 

    public const int ListInv = 10; 
  }
}
