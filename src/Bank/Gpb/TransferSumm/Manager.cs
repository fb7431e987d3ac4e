/*
 * Coordinates the transfer-export dialog and enriches each received record. When options load, it
 * resets the file counter to 1 and the date to today, unless the dialog options were filled from
 * table data. CreateWindow builds the dialog with its view model. ProcessAfterReceivedData numbers
 * records in arrival order, stamps the organization number and fills in the passport type text
 * looked up from the document code.
 */
using System;
using System.Windows;
using TelnoVik.KZ.COM.Bank.Common;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;
using TelnoVik.KZ.COM.Bank.Gpb.Helpers;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Gpb.TransferSumm
{
    public class Manager : BankManagerBase<PersonData, TableManager, BusinessManager, KeysHelper, DialogOptions, GlobalOptions, GpbReferences>, IProcessAfterReceivedData<PersonData> 
    {
        /// <summary>
        /// Kept across calls for the life of this manager, so the first record gets "1" and the
        /// next "2".
        /// </summary>
        private int _orderNumber;
        public Manager(TableManager tablManager, BusinessManager busManager)
            : base(tablManager, busManager)
        {
            OptionsLoaded += Manager_OptionsLoaded;
        }

        void Manager_OptionsLoaded(object sender, System.EventArgs e)
        {
            var optState = CommonDialogOptions.State;
            if(DialogOptions.State != BankOptionsState.InitializedByTableData)
            {
                DialogOptions.FileNumberVm.Value = 1;
                DialogOptions.SelectedDate = DateTimeHelpers.ToKDateString(DateTime.Now);
            }
        }

        public override System.Windows.Window CreateWindow()
        {
            return new Window(new WindowsVm(DialogOptions, CommonDialogOptions, References) { WindowTitle = "Зачисление денежных средств" });
        }

        public void ProcessAfterReceivedData(PersonData data)
        {
            data.OrderNumber = (++_orderNumber).ToString();
            data.OrganizationNumber = CommonDialogOptions.OrganizationNumber.ToString();
            data.PasportType = GetPasportType(data.PasportDocCode).StringToGpbFormat();
        }

        private string GetPasportType(int pasportDocCode)
        {
            
            string result;
            // An unknown document code yields an empty passport type.
            if(!BusinessMgr.ManagersCommon.References.TypeDocs.TryGetValue(pasportDocCode, out result))
            {
                return "";
            }
            return result;
        }
    }
}
