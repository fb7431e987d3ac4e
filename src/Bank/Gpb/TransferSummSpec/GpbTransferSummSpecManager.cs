/*
 * Drives the transfer format. When options load it sets the file number to 1 and the date to today
 * unless the options came from table data, it opens the options dialog, and it fills fields on
 * each received record: a running order number, the organization number and the document name
 * resolved from the document code.
 */
using TelnoVik.KZ.COM.Bank.Gpb.Helpers;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.Core;
using System.Windows;

namespace TelnoVik.KZ.COM.Bank.Gpb.TransferSummSpec
{
    public class GpbTransferSummSpecManager : 
        BankManagerBase<GpbTransferSummSpecPersonData, GpbTransferSummSpecTableManager, GpbTransferSummSpecBusinessManager,
            KeysHelper, GpbTransferSummSpecDialogOptions, GlobalOptions, GpbReferences>, 
        IProcessAfterReceivedData<GpbTransferSummSpecPersonData>
    {           
        /// <summary>
        /// Running counter shared by all records handled by this instance; the first record gets
        /// "1".
        /// </summary>
        private int _orderNumber;

        public GpbTransferSummSpecManager(GpbTransferSummSpecTableManager tablManager, GpbTransferSummSpecBusinessManager busManager) : base(tablManager, busManager)
        {
            OptionsLoaded += Manager_OptionsLoaded;
        }

        private void Manager_OptionsLoaded(object sender, System.EventArgs e)
        {
            // Here the check reads this dialog's own State, so options restored from table data
            // keep their saved file number and date.
            if (DialogOptions.State != BankOptionsState.InitializedByTableData)
            {
                DialogOptions.FileNumberVm.Value = 1;
                DialogOptions.SelectedDate = System.DateTime.Now.ToKDateString();
            }
        }
        public override Window CreateWindow()
        {
            return new GpbTransferSummSpecWindow(new GpbTransferSummSpecWindowsVm(DialogOptions, CommonDialogOptions, References ) { WindowTitle = "Зачисление денежных средств" });
        }

        public void ProcessAfterReceivedData(GpbTransferSummSpecPersonData data)
        {
            data.OrderNumber = (++_orderNumber).ToString();
            data.OrganizationNumber = CommonDialogOptions.OrganizationNumber.ToString();
            data.PasportType = GetPasportType(data.PasportDocCode).StringToGpbFormat();
        }

        private string GetPasportType(int pasportDocCode)
        {
            string name;
            // An unknown document code gives an empty string, so PasportType becomes empty rather
            // than staying unset.
            return BusinessMgr.ManagersCommon.References.TypeDocs.TryGetValue(pasportDocCode, out name) ? name : "";
        }
    }
}
