/*
 * Gives COM scripts an order's fields as read-only properties that read through to the wrapped
 * order on each access. The order's person entries are wrapped as PersonMetaScriptWrapper objects
 * and kept in an ArrayList, which late-bound script clients can enumerate.
 */
using System;
using System.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Orders;

namespace TelnoVik.KZ.COM
{
    [ComVisible(true)]
    public class OrderInfoScriptWrapper
    {
        private readonly IOrderInfo _orderInfo;

        public OrderInfoScriptWrapper(IOrderInfo orderInfo, ILsList lsList)
        {
            _orderInfo = orderInfo;
            // The ToList copy fixes which entries the list holds at construction; the lsList is
            // passed to each entry to resolve its Tn.
            PersonsMeta = new ArrayList(_orderInfo.PersonsMeta.Select(meta => new PersonMetaScriptWrapper(meta, lsList)).ToList());
        }

        public int Id => _orderInfo.Id;
        public int OrgId => _orderInfo.OrgId;
        public string Number => _orderInfo.Number;
        public DateTime Date => _orderInfo.Date;
        public OrderType Type => _orderInfo.Type;
        public string Description => _orderInfo.Description;

        public ArrayList PersonsMeta { get; }
        
        public DateTime ModifiedTime => _orderInfo.ModifiedTime;

        public int LastUserId => _orderInfo.LastUserId;
    }
}
