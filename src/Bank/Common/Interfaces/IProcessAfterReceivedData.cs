/*
 * Hook for processing one person object after its data is received.
 */
namespace TelnoVik.KZ.COM.Bank.Common.Interfaces
{
  using KZ.Core.Reporting;

  public interface IProcessAfterReceivedData<TPersData> where TPersData : IPersonData
  {
    void ProcessAfterReceivedData(TPersData obj);
  }
}
