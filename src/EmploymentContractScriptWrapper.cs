/*
 * Exposes an employment contract to COM automation clients through a late-bound dispatch
 * interface. It holds one EmploymentContract instance and passes every property get and set
 * straight through to it. Values cross as bool, string, int and DateTime, and the work type enum
 * crosses as an int. SerializeToString turns the whole contract into a string, Load replaces it
 * from a string, and IsEmpty reports on whichever instance is currently held.
 */
using System;
using System.Runtime.InteropServices;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class EmploymentContractScriptWrapper
    {
        /// <summary>
        /// Starts as a freshly constructed contract, so the properties read whatever defaults
        /// EmploymentContract gives until a client sets them or calls Load.
        /// </summary>
        private EmploymentContract _employmentContract = new EmploymentContract();

        public bool IsLimited
        {
            set { _employmentContract.IsLimited = value; }
            get { return _employmentContract.IsLimited; } 
        }

        public string Number 
        {
            set { _employmentContract.Number = value; }
            get { return _employmentContract.Number; }
        }

        public int WorkType 
        {
            // A cast from int to an enum in C# does no range check, so any integer a script passes
            // is stored. The getter casts back, so a stored 7 reads as 7 even if WorkType has no
            // member with that value.
            set { _employmentContract.WorkType = (WorkType) value; }
            get { return (int)_employmentContract.WorkType; }
        }

        public DateTime ContractDate 
        {
            set { _employmentContract.ContractDate = value; }
            get { return _employmentContract.ContractDate; }
        }
        public DateTime ContractStartDate
        {
            set { _employmentContract.ContractStartDate = value; }
            get { return _employmentContract.ContractStartDate; }
        }

        public DateTime ContractStopDate
        {
            set { _employmentContract.ContractStopDate = value; }
            get { return _employmentContract.ContractStopDate; }
        }

        public DateTime LimitedContractStopDate
        {
            set { _employmentContract.LimitedContractStopDate = value; }
            get { return _employmentContract.LimitedContractStopDate; }
        }

        public int LimitedContractReason
        {
            set { _employmentContract.LimitedContractReason = value; }
            get { return _employmentContract.LimitedContractReason; }
        }

        public bool HasTrialPeriod
        {
            set { _employmentContract.HasTrialPeriod = value; }
            get { return _employmentContract.HasTrialPeriod; }
        }

        public DateTime TrialPeriodDateEnd
        {
            set { _employmentContract.TrialPeriodDateEnd = value; }
            get { return _employmentContract.TrialPeriodDateEnd; }
        }

        public bool IsContractStopped
        {
            set { _employmentContract.IsContractStopped = value; }
            get { return _employmentContract.IsContractStopped; }
        }

        public int ContractStopReason
        {
            set { _employmentContract.ContractStopReason = value; }
            get { return _employmentContract.ContractStopReason; }
        }

        public int ContractStopDocument
        {
            set { _employmentContract.ContractStopDocument = value; }
            get { return _employmentContract.ContractStopDocument; }
        }

        public DateTime ContractStopDocumentDate
        {
            set { _employmentContract.ContractStopDocumentDate = value; }
            get { return _employmentContract.ContractStopDocumentDate; }
        }

        public string ContractStopDocumentNumber
        {
            set { _employmentContract.ContractStopDocumentNumber = value; }
            get { return _employmentContract.ContractStopDocumentNumber; }
        }

        public DateTime LaborUnionReviewDate
        {
            set { _employmentContract.LaborUnionReviewDate = value; }
            get { return _employmentContract.LaborUnionReviewDate; }
        }

        public string LaborUnionReviewNumber
        {
            set { _employmentContract.LaborUnionReviewNumber = value; }
            get { return _employmentContract.LaborUnionReviewNumber; }
        }

        public string SerializeToString()
        {
            return _employmentContract.SerializeToString();
        }
        public void Load(string s)
        {
            // Replaces the held instance instead of updating it, so every value set earlier
            // through these properties is dropped and the getters then read the contract built
            // from s.
            _employmentContract = new EmploymentContract(s);
        }

        /// <summary>
        /// Read-only: it reflects the held contract and offers no setter.
        /// </summary>
        public bool IsEmpty { get { return _employmentContract.IsEmpty; } }
    }
}
