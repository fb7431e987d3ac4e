/*
 * Builds per-bank, per-dialog managers for a COM client and resolves bank-specific settings field
 * names from a form kind. A BankCommon built from the form kind, and optionally a print table and
 * main id, decides the bank and dialog type. GetManager then pairs a table manager with a business
 * manager for that combination. All business managers share the single ManagersCommon held by this
 * instance, while each table manager gets its own fresh KeysHelper. The field-name lookups read
 * the bank's settings table through the options service and turn blank results into null.
 */
using System;
using System.Runtime.InteropServices;
using usefulLib;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Helpers;
using TelnoVik.KZ.Core.Reporting;
using TelnoVik.KZ.COM.Bank.Common.Interfaces;

namespace TelnoVik.KZ.COM.Bank.Common
{
    /// <summary>
    /// AutoDispatch exposes the public members to COM only through late-bound IDispatch, so COM
    /// callers reach them by name rather than through a typed vtable.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class BankMainManager : IBankMainManagerS
    {
        /// <summary>
        /// The one bundle of services passed to every business manager created here; it is assigned
        /// once in the constructor and never replaced.
        /// </summary>
        readonly ManagersCommon _managersCommon;

        /// <summary>
        /// Resolves each service from the kz container and packs them into a ManagersCommon.
        /// IOptions and IScriptService are each fetched twice: the script service once for its
        /// XMachine and once as itself, and the options once for the office service. Any service
        /// the container cannot supply fails here, before any manager exists.
        /// </summary>
        public BankMainManager(IKZ kz)
            : this(new ManagersCommon(
                kz.GetService<IOptions>(),
                kz.GetService<IReferences>(),
                kz.GetService<IEnterpriseList>(),
                kz.GetService<ILsList>(),
                kz.GetService<IScriptService>().GetXMachine(),
                kz.GetService<IKTableManager>(),
                kz.GetService<IUserInteraction>(),
                OfficeHelper.CreateOfficeService(kz.GetService<IOptions>(), null),
                kz.GetService<IScriptService>())) {}

        /// <summary>
        /// Takes a ready ManagersCommon and stores it as is; the IKZ constructor chains to this
        /// one, so both paths end with the same single field set.
        /// </summary>
        public BankMainManager(ManagersCommon managersCommon)
        {
            _managersCommon = managersCommon;
        }

        /// <summary>
        /// COM-facing entry that accepts an untyped object. The explicit cast throws
        /// InvalidCastException when the object does not implement IPrnTable, while a null passes
        /// through as a null table.
        /// </summary>
        public IBankManagerS GetManager(object table, string mainId, int kindForm)
        {
            return GetManager((IPrnTable)table, mainId, kindForm);
        }

        /// <summary>
        /// The result is null whenever the bank or the dialog type has no branch below. Each branch
        /// builds three objects in a fixed order: a TableManager over the table with a new
        /// KeysHelper and the main id, then a BusinessManager over the BankCommon and the shared
        /// services, then the Manager that joins them.
        /// </summary>
        IBankManagerS GetManager(IPrnTable table, string mainId, int kindForm)
        {
            // The BankCommon carries the derived Bank and DialogType and the table and main id
            // that the branches pass on. The table and main id are handed to the table managers as
            // BankCommon exposes them.
            var bankCommon = new BankCommon(table, kindForm, mainId);
            // Supported pairs are Valdevik with OpenCard, TransferSumm and ImportCard; Gpb with
            // those three plus TransferSummSpec; Vtb and Alfa with TransferSumm and ImportCard;
            // RosSelHoz with TransferSumm only; Ubrir with TransferSumm, OpenCard and ImportCard;
            // and Tinkoff with TransferSumm, TransferSummSpec, OpenCard, OpenCardSpec and
            // ImportCard.
            switch (bankCommon.Bank)
            {
                case Bank.Valdevik:
                    switch (bankCommon.DialogType)
                    {
                        case DialogType.OpenCard:
                        {
                            var tableManager = new Valdevik.OpenCard.TableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                            var businessManager = new Valdevik.OpenCard.BusinessManager(bankCommon, _managersCommon);
                            return new Valdevik.OpenCard.Manager(tableManager, businessManager);
                        }
                        case DialogType.TransferSumm:
                        {
                            var tableManager = new Valdevik.TransferSumm.TableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                            var businessManager = new Valdevik.TransferSumm.BusinessManager(bankCommon, _managersCommon);
                            return new Valdevik.TransferSumm.Manager(tableManager, businessManager);
                        }
                        case DialogType.ImportCard:
                        {
                            var tableManager = new Valdevik.ImportCard.TableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                            var businessManager = new Valdevik.ImportCard.BusinessManager(bankCommon, _managersCommon);
                            return new Valdevik.ImportCard.Manager(tableManager, businessManager);
                        }
                        // For example, a Valdevik form whose dialog type is TransferSummSpec lands
                        // here and yields null.
                        default:
                            return null;
                    }

                // Gpb is one of only two banks, with Tinkoff, that have a TransferSummSpec branch.
                case Bank.Gpb:
                    switch (bankCommon.DialogType)
                    {
                        case DialogType.OpenCard:
                        {
                            var tableManager = new Gpb.OpenCard.TableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                            var businessManager = new Gpb.OpenCard.BusinessManager(bankCommon, _managersCommon);
                            return new Gpb.OpenCard.Manager(tableManager, businessManager);
                        }
                        case DialogType.TransferSumm:
                        {
                            var tableManager = new Gpb.TransferSumm.TableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                            var businessManager = new Gpb.TransferSumm.BusinessManager(bankCommon, _managersCommon);
                            return new Gpb.TransferSumm.Manager(tableManager, businessManager);
                        }
                        case DialogType.TransferSummSpec:
                        {
                            var tableManager = new Gpb.TransferSummSpec.GpbTransferSummSpecTableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                            var businessManager = new Gpb.TransferSummSpec.GpbTransferSummSpecBusinessManager(bankCommon, _managersCommon);
                            return new Gpb.TransferSummSpec.GpbTransferSummSpecManager(tableManager, businessManager);
                        }
                        case DialogType.ImportCard:
                        {
                            var tableManager = new Gpb.ImportCard.TableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                            var businessManager = new Gpb.ImportCard.BusinessManager(bankCommon, _managersCommon);
                            return new Gpb.ImportCard.Manager(tableManager, businessManager);
                        }
                        default:
                            return null;
                    }

                // Vtb has no OpenCard branch, so an OpenCard form for this bank returns null.
                case Bank.Vtb:
                    switch (bankCommon.DialogType)
                    {
                        case DialogType.TransferSumm:
                        {
                            var tableManager = new Vtb.TransferSumm.TableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                            var businessManager = new Vtb.TransferSumm.BusinessManager(bankCommon, _managersCommon);
                            return new Vtb.TransferSumm.Manager(tableManager, businessManager);
                        }
                        case DialogType.ImportCard:
                        {
                            var tableManager = new Vtb.ImportCard.TableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                            var businessManager = new Vtb.ImportCard.BusinessManager(bankCommon, _managersCommon);
                            return new Vtb.ImportCard.Manager(tableManager, businessManager);
                        }
                        default:
                            return null;
                    }
                // The Alfa TransferSumm types carry a bank prefix in their names, while the Alfa
                // ImportCard types use the plain names from their own namespace.
                case Bank.Alfa:
                    switch (bankCommon.DialogType)
                    {
                        case DialogType.TransferSumm:
                        {
                            var tableManager = new Alfa.TransferSumm.AlfaTransferSummTableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                            var businessManager = new Alfa.TransferSumm.AlfaTransferSummBusinessManager(bankCommon, _managersCommon);
                            return new Alfa.TransferSumm.AlfaTransferSummManager(tableManager, businessManager);
                        }
                        case DialogType.ImportCard:
                        {
                            var tableManager = new Alfa.ImportCard.TableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                            var businessManager = new Alfa.ImportCard.BusinessManager(bankCommon, _managersCommon);
                            return new Alfa.ImportCard.Manager(tableManager, businessManager);
                        }
                        default:
                            return null;
                    }

                // RosSelHoz builds only the TransferSumm manager; every other dialog type gives
                // null.
                case Bank.RosSelHoz:
                    switch (bankCommon.DialogType)
                    {
                        case DialogType.TransferSumm:
                        {
                            var tableManager = new RosSelHoz.TransferSumm.TableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                            var businessManager = new RosSelHoz.TransferSumm.BusinessManager(bankCommon, _managersCommon);
                            return new RosSelHoz.TransferSumm.Manager(tableManager, businessManager);
                        }
                        default:
                            return null;
                    }
                // Ubrir checks TransferSumm first, but case order in a switch does not change
                // which branch matches.
                case Bank.Ubrir:
                    switch (bankCommon.DialogType)
                    {
                        case DialogType.TransferSumm:
                        {
                            var tableManager = new Ubrir.TransferSumm.UbrirTransferSummTableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                            var businessManager = new Ubrir.TransferSumm.UbrirTransferSummBusinessManager(bankCommon, _managersCommon);
                            return new Ubrir.TransferSumm.UbrirTransferSummManager(tableManager, businessManager);
                        }
                        case DialogType.OpenCard:
                        {
                            var tableManager = new Ubrir.OpenCard.UbrirOpenCardTableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                            var businessManager = new Ubrir.OpenCard.UbrirOpenCardBusinessManager(bankCommon, _managersCommon);
                            return new Ubrir.OpenCard.UbrirOpenCardManager(tableManager, businessManager);
                        }
                        case DialogType.ImportCard:
                        {
                            var tableManager = new Ubrir.ImportCard.UbrirImportCardTableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                            var businessManager = new Ubrir.ImportCard.UbrirImportCardBusinessManager(bankCommon, _managersCommon);
                            return new Ubrir.ImportCard.UbrirImportCardManager(tableManager, businessManager);
                        }
                        default:
                            return null;
                    }
                // Tinkoff is the only bank with an OpenCardSpec branch.
                case Bank.Tinkoff:
                    switch (bankCommon.DialogType)
                    {
                        case DialogType.TransferSumm:
                        {
                            var tableManager = new Tinkoff.TransferSumm.TinkoffTransferSummTableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                            var businessManager = new Tinkoff.TransferSumm.TinkoffTransferSummBusinessManager(bankCommon, _managersCommon);
                            return new Tinkoff.TransferSumm.TinkoffTransferSummManager(tableManager, businessManager);
                        }
                        case DialogType.TransferSummSpec:
                        {
                            var tableManager = new Tinkoff.TransferSummSpec.TinkoffTransferSummSpecTableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                            var businessManager = new Tinkoff.TransferSummSpec.TinkoffTransferSummSpecBusinessManager(bankCommon, _managersCommon);
                            return new Tinkoff.TransferSummSpec.TinkoffTransferSummSpecManager(tableManager, businessManager);
                        }
                        case DialogType.OpenCard:
                        {
                            var tableManager = new Tinkoff.OpenCard.TinkoffOpenCardTableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                            var businessManager = new Tinkoff.OpenCard.TinkoffOpenCardBusinessManager(bankCommon, _managersCommon);
                            return new Tinkoff.OpenCard.TinkoffOpenCardManager(tableManager, businessManager);
                        }
                        case DialogType.OpenCardSpec:
                        {
                            var tableManager = new Tinkoff.OpenCardSpec.TinkoffOpenCardSpecTableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                            var businessManager = new Tinkoff.OpenCardSpec.TinkoffOpenCardSpecBusinessManager(bankCommon, _managersCommon);
                            return new Tinkoff.OpenCardSpec.TinkoffOpenCardSpecManager(tableManager, businessManager);
                        }
                        case DialogType.ImportCard:
                        {
                            var tableManager = new Tinkoff.ImportCard.TinkoffImportCardTableManager(bankCommon.Table, new KeysHelper(), bankCommon.MainId);
                            var businessManager = new Tinkoff.ImportCard.TinkoffImportCardBusinessManager(bankCommon, _managersCommon);
                            return new Tinkoff.ImportCard.TinkoffImportCardManager(tableManager, businessManager);
                        }
                        default:
                            return null;
                    }
                // Banks with no case here, such as Rosfinalliance and Homecredit, get no manager
                // at all, even though GetCardNumberKchField accepts them.
                default:
                    return null;
            }
        }

        public string GetCardNumberKchField(int kindForm)
        {
            // The table is null and the main id empty because only the Bank derived from kindForm
            // is used.
            var bankCommon = new BankCommon(null, kindForm, "");
            return GetCardNumberKchField(bankCommon.Bank);
        }

        /// <summary>
        /// Instance form of the lookup that supplies the options held in the shared services.
        /// </summary>
        public string GetCardNumberKchField(Bank bank)
        {
            return GetCardNumberKchField(bank, _managersCommon.Options);
        }

        /// <summary>
        /// Static so that code without a BankMainManager can resolve the field by passing its own
        /// options. Nine banks are handled, two more than GetManager knows; any other bank gives
        /// null without reading options.
        /// </summary>
        public static string GetCardNumberKchField(Bank bank, IOptions options)
        {
            switch (bank)
            {
                case Bank.Gpb:
                case Bank.Valdevik:
                case Bank.Vtb:
                case Bank.Alfa:
                case Bank.RosSelHoz:
                case Bank.Ubrir:
                case Bank.Tinkoff:
                case Bank.Rosfinalliance:
                case Bank.Homecredit:
                    // Reads the CardFldNam setting from the settings table that
                    // BankCommon.GetNastrTableName names for this bank, then trims trailing
                    // spaces.
                    var fldnam = options.Get("CardFldNam", BankCommon.GetNastrTableName(bank)).TrimEnd();
                    // A value that is empty or only whitespace becomes null, so callers see null
                    // both for unconfigured banks and for banks outside the list.
                    if (!string.IsNullOrWhiteSpace(fldnam)) return fldnam;
                    else return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Same pattern as the card-number lookup, but only Tinkoff has a mobile phone field; every
        /// other bank returns null.
        /// </summary>
        public string GetMobilePhoneKchField(int kindForm)
        {
            var bankCommon = new BankCommon(null, kindForm, "");
            switch (bankCommon.Bank)
            {
                case Bank.Tinkoff:
                    // Unlike the card lookup, the table name comes from the NastrTableName of the
                    // BankCommon instance rather than from the static helper.
                    var fldnam = _managersCommon.Options.Get("mobileFld", bankCommon.NastrTableName).TrimEnd();
                    if (!string.IsNullOrWhiteSpace(fldnam)) return fldnam;
                    else return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds a throwaway BankCommon purely to map kindForm to its settings table name.
        /// </summary>
        public string GetTableName(int kindForm)
        {
            var bankCommon = new BankCommon(null, kindForm, "");
            return bankCommon.NastrTableName;
        }
    }
}
