/*
 * Lets COM scripts fetch the orders that involve one personal account, found either by tn or by an
 * lsid string. Both public entry points check that the account exists and that the current user
 * may read it. They then pass its PersonId to a shared routine that opens a child context, queries
 * an OrdersManager and wraps each order in OrderInfoScriptWrapper. bSilent chooses between
 * throwing and quietly returning an empty list when a check or the query fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Windows.Input;
using CSharpFunctionalExtensions;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Orders;

namespace TelnoVik.KZ.COM
{
    [ComVisible(true)]
    [Guid("741DE4A3-175F-4E48-BEA5-6E905A002B97")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class ScriptOrderAccessor
    {
        public ScriptOrderAccessor(IKZ kzApp)
        {
            _kzApp = kzApp;
        }

        public ArrayList GetOrdersForTn(int tn, bool bSilent)
        {
            var result = new ArrayList();
            var lsList = _kzApp.GetService<ILsList>();
            // A negative index means no account has this tn. The else binds to the inner if, so
            // silent mode returns the empty list and loud mode throws.
            var i = lsList.FindByTn(tn);
            if (i < 0)
                if (!bSilent)
                    throw new KeyNotFoundException($"Лицевой счет с ТН {tn} не найден");
                else
                    return result;
            var model = lsList.Full[i];
            if (!model.HasReadAccess)
                if (!bSilent)
                    throw new AccessDeniedException($"К лицевому счету с ТН {tn} нет доступа у текущего расчетчика");
                else
                    return result;
            return GetOrdersForIdInternal(model.Id, bSilent);
        }

        public ArrayList GetOrdersForLsId(string lsid, bool bSilent)
        {
            ArrayList result = new ArrayList();
            var lsList = _kzApp.GetService<ILsList>();
            var personId = new PersonId(lsid);
            var model = lsList.GetAccessLevel(personId);
            // Two levels are checked in turn. Without ReadModel the account is reported as not
            // found, and with ReadModel but without ReadAnyCalculationData it is reported as
            // access denied.
            if (!model.HasFlag(LsListElemAccessLevel.ReadModel))
                if (!bSilent)
                    throw new KeyNotFoundException("Лицевой счет с идентификатором " + lsid + " не найден");
                else
                    return result;
            if (!model.HasFlag(LsListElemAccessLevel.ReadAnyCalculationData))
                if (!bSilent)
                    throw new AccessDeniedException("К лицевому счету с с идентификатором " + lsid +
                                                    " нет доступа у текущего расчетчика");
                else
                    return result;
            return GetOrdersForIdInternal(personId, bSilent);
        }


        private ArrayList GetOrdersForIdInternal(PersonId personId, bool bSilent)
        {
            var result = new ArrayList();
            var lsList = _kzApp.GetService<ILsList>();

            var globalContextManager = _kzApp.GetService<IContextProvider>().GetGlobalContextManager();

            try
            {
                // The cursor is reset in the finally block, so it is cleared even when the error
                // below is thrown.
                Mouse.OverrideCursor = Cursors.Wait;

                var error = "";
                globalContextManager.CurrentContext.NewChildContext(ContextTypeFlags.Write)
                    .OnSuccessWithUsing(ctx =>
                    {
                        var helper = _kzApp.GetService<IOrdersFactory>();
                        var manager = new OrdersManager(ctx, helper);
                        // Built as an expression tree rather than a plain delegate and handed to
                        // GetOrders. It keeps an order when any person attached to it has this
                        // PersonId.
                        Expression<Func<IOrderInfo, bool>> predicate =
                            model => model.PersonsMeta.Any(person => person.PersonId.Equals(personId));
                        return manager.GetOrders(predicate).OnSuccess(infos =>
                        {
                            foreach (var info in infos)
                                result.Add(new OrderInfoScriptWrapper(info, lsList));
                        });
                    }
                ).OnFailure(err => { error = err; });

                // OnFailure only records the error. In silent mode it is swallowed and the caller
                // gets the list as it stands, which stays empty when GetOrders failed because
                // OnSuccess never ran.
                if (!string.IsNullOrEmpty(error) && !bSilent)
                    throw new Exception(error);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }

            return result;
        }


        private readonly IKZ _kzApp;
    }
}
