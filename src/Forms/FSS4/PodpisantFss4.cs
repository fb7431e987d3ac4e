/*
 * Holds one signer for COM callers: a Kto code, full name, document and date as plain settable
 * values. Payer, Agent and Preemnik are get-only properties fixed to 1, 2 and 3 in the
 * constructor, the codes that Kto can be compared against.
 */
using System.Runtime.InteropServices;

namespace TelnoVik.KZ.COM.Forms.FSS4
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class PodpisantFss4
    {
        //
        // кто
        //
        public int Kto { get; set; }
        //
        // ФИО
        //
        public string Fio { get; set; }
        //
        // документ
        //
        public string Document { get; set; }
        //
        // дата
        //
        public string Data { get; set; }

        //
        // от страхователя
        //
        public int Payer { get; }
        //
        // от страховщика
        //
        public int Agent { get; }
        public int Preemnik { get; }

        public PodpisantFss4()
        {
            Payer = 1;
            Agent = 2;
            Preemnik = 3;
        }

    }
}
