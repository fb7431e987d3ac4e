/*
 * Marks and unmarks list entries by personnel number. It checks the current selection flag first
 * and runs a script on the XMachine only when the state must change.
 */
using System.Linq;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.DC;
using XMachineLib;

namespace TelnoVik.KZ.COM.Helpers
{
    public class LsSelectHelper
    {
        public ILsList LsList { get; }
        public IXMachine XMachine { get; }
        public LsSelectHelper(ILsList lsList, IXMachine xMachine)
        {
            LsList = lsList;
            XMachine = xMachine;
        }

        public bool IsSelected(int tn)
        {
            return LsList.Full.Any(ls => ls.GlobalSelected && ls.Tn == tn);
        }

        /// <summary>
        /// Returns false without running the script when the entry is already selected. True only
        /// means the script ran: if the lookup inside it gives EOF, nothing is marked.
        /// </summary>
        public bool Select(int tn)
        {
            if (IsSelected(tn))
                return false;
            XMachine.Evaluate("int ind = poiskl(tn);if (ind != EOF) SetAtr(ind, ++porobr);", "tn", tn);
            return true;
        }

        public bool UnSelect(int tn)
        {
            if (!IsSelected(tn))
                return false;
            XMachine.Evaluate("int ind = poiskl(tn);if (ind != EOF) {SetAtr(ind, 0);}", "tn", tn);
            return true;
        }

        public void LsListRefresh()
        {
            Refs.Enterprises.GetEditor().Dispose();
        }
    }
}
