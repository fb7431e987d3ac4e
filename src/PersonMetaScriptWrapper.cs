/*
 * Wraps one person entry of an order for COM scripts. Most properties read through to the wrapped
 * entry on each access, Tn is looked up once in the constructor from the person id through the
 * given ILsList, and PersonId is returned as a string.
 */
using System;
using System.Runtime.InteropServices;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Orders;

namespace TelnoVik.KZ.COM
{
    [ComVisible(true)]
    public class PersonMetaScriptWrapper
    {
        private readonly IPersonMeta _personMeta;

        public PersonMetaScriptWrapper(IPersonMeta personMeta, ILsList lsList)
        {
            _personMeta = personMeta;
            // Looked up once here; later reads of Tn return this stored value and do not query
            // lsList again.
            Tn = lsList.TnFromId(_personMeta.PersonId);
        }

        public int Id => _personMeta.Id;
        public int Tn { get; }
        public string PersonId => _personMeta.PersonId.ToString();
        public int PodrId => _personMeta.PodrId;
        public int DoljnId => _personMeta.DoljnId;
        public OrderStatus Status => _personMeta.Status;
        public DateTime ModifiedTime => _personMeta.ModifiedTime;
        public int LastUserId => _personMeta.LastUserId;
        public string Error => _personMeta.Error;
    }
}
