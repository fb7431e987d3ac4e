// Stand-in for the KZ host's IOrdersFactory and OrdersManager (TelnoVik.KZ.Core.Orders): the orders kept in
// KZ_HOME/orders.txt (Id;OrgId;Number;Date;Type;Description;ModifiedTime;LastUserId) and KZ_HOME/order_persons.txt
// (OrderId;Id;PersonId;PodrId;DoljnId;Status;ModifiedTime;LastUserId;Error).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using CSharpFunctionalExtensions;

namespace TelnoVik.KZ.Core.Orders
{
    public interface IOrdersFactory
    {
        /// <summary>All orders, read within the context.</summary>
        IEnumerable<IOrderInfo> ReadOrders(IContext context);
    }

    public class OrdersManager
    {
        private readonly IContext _context;
        private readonly IOrdersFactory _factory;

        public OrdersManager(IContext context, IOrdersFactory factory)
        {
            _context = context;
            _factory = factory;
        }

        public Result<IEnumerable<IOrderInfo>> GetOrders(Expression<Func<IOrderInfo, bool>> predicate)
        {
            if (_context.IsDisposed)
                return Result.Fail<IEnumerable<IOrderInfo>>("Контекст данных уже закрыт");
            try
            {
                IEnumerable<IOrderInfo> orders = _factory.ReadOrders(_context).AsQueryable().Where(predicate).ToList();
                return Result.Ok(orders);
            }
            catch (Exception e)
            {
                return Result.Fail<IEnumerable<IOrderInfo>>("Не удалось прочитать приказы: " + e.Message, e);
            }
        }
    }

    internal class KzOrdersFactory : IOrdersFactory
    {
        public KzOrdersFactory()
        {
        }

        private static int Int(string text) => int.Parse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);

        private static DateTime Time(string text)
        {
            var value = text.Trim();
            if (value.Length == 0)
                return Consts.EmptyDate;
            return DateTime.ParseExact(value, new[] { "dd.MM.yyyy HH:mm:ss", "dd.MM.yyyy HH:mm", "dd.MM.yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        public IEnumerable<IOrderInfo> ReadOrders(IContext context)
        {
            var persons = TextTable.LoadOrEmpty(KzHome.PathOf("order_persons.txt")).Records()
                .Select(r => new
                {
                    OrderId = Int(r["OrderId"]),
                    Meta = new PersonMeta
                    {
                        Id = Int(r["Id"]),
                        PersonId = new PersonId(r["PersonId"]),
                        PodrId = KzLsList.ParseInt(r["PodrId"]),
                        DoljnId = KzLsList.ParseInt(r["DoljnId"]),
                        Status = (OrderStatus)Enum.Parse(typeof(OrderStatus), r["Status"].Trim().Length == 0 ? "Draft" : r["Status"].Trim(), true),
                        ModifiedTime = Time(r["ModifiedTime"]),
                        LastUserId = KzLsList.ParseInt(r["LastUserId"]),
                        Error = r["Error"].Trim()
                    }
                })
                .ToList();
            return TextTable.LoadOrEmpty(KzHome.PathOf("orders.txt")).Records()
                .Select(r =>
                {
                    var id = Int(r["Id"]);
                    return (IOrderInfo)new OrderInfo
                    {
                        Id = id,
                        OrgId = KzLsList.ParseInt(r["OrgId"]),
                        Number = r["Number"].Trim(),
                        Date = r["Date"].ToKDate(),
                        Type = (OrderType)Enum.Parse(typeof(OrderType), r["Type"].Trim().Length == 0 ? "Other" : r["Type"].Trim(), true),
                        Description = r["Description"].Trim(),
                        ModifiedTime = Time(r["ModifiedTime"]),
                        LastUserId = KzLsList.ParseInt(r["LastUserId"]),
                        PersonsMeta = persons.Where(p => p.OrderId == id).Select(p => (IPersonMeta)p.Meta).ToList()
                    };
                })
                .ToList();
        }
    }

    internal class OrderInfo : IOrderInfo
    {
        public int Id { get; set; }
        public int OrgId { get; set; }
        public string Number { get; set; }
        public DateTime Date { get; set; }
        public OrderType Type { get; set; }
        public string Description { get; set; }
        public IEnumerable<IPersonMeta> PersonsMeta { get; set; }
        public DateTime ModifiedTime { get; set; }
        public int LastUserId { get; set; }
    }

    internal class PersonMeta : IPersonMeta
    {
        public int Id { get; set; }
        public PersonId PersonId { get; set; }
        public int PodrId { get; set; }
        public int DoljnId { get; set; }
        public OrderStatus Status { get; set; }
        public DateTime ModifiedTime { get; set; }
        public int LastUserId { get; set; }
        public string Error { get; set; }
    }
}
