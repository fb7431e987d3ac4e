/*
 * Tests the objects a script gets from KZFactory: instances created by assembly and type name,
 * employment contracts that round-trip through a key=value string, order accessors that enforce
 * the account list's access, order wrappers, and GCloud and FSS registry documents written as XML.
 * Tests that need accounts write LsList as ls_list.txt into a TestKzHome before the factory's
 * objects are made. Written XML is loaded with LINQ to XML and checked under the namespace passed
 * to SerializeFuf.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TelnoVik.KZ.COM.FSS.SV;
using TelnoVik.KZ.COM.GCloud;
using TelnoVik.KZ.Core;
using TelnoVik.KZ.Core.Orders;
using TelnoVik.KZ.FSS.ELN;
using TelnoVik.KZ.Integration.GCloud.ComVisibleData.Parameters;
using Xunit;

namespace TelnoVik.KZ.COM.Tests.Root
{
    /// <summary>The objects a script gets from KZFactory: any class by name, contracts, orders, GCloud and FSS registries.</summary>
    public class FactoryObjectsTests
    {
        /// <summary>
        /// 1001 and 1002 have Filter 1 and All; 1003 has Filter 0 and ReadModel, which the order
        /// accessor refuses.
        /// </summary>
        private const string LsList = "Id;Tn;Snils;Selected;Filter;Access\n" +
                                      "p-1001;1001;112-233-445 95;0;1;All\n" +
                                      "p-1002;1002;123-456-789 64;0;1;All\n" +
                                      "p-1003;1003;987-654-321 00;0;0;ReadModel\n";

        [Fact]
        public void CreateObjectGivesTheHostToAnIkzConstructorAndUsesTheParameterlessOneOtherwise()
        {
            using (var home = new TestKzHome())
            {
                home.Write("ls_list.txt", LsList);
                var factory = new KZFactory();

                // Made through CreateObject, the accessor still refuses 1003, so it got the home's
                // account list.
                var accessor = (ScriptOrderAccessor)factory.CreateObject("TelnoVik.KZ.COM.dll", "TelnoVik.KZ.COM.ScriptOrderAccessor");
                var contract = factory.CreateObject("TelnoVik.KZ.COM.dll", "TelnoVik.KZ.COM.EmploymentContractScriptWrapper");

                Assert.Throws<AccessDeniedException>(() => accessor.GetOrdersForTn(1003, false));
                // The contract made through CreateObject is empty.
                Assert.True(((EmploymentContractScriptWrapper)contract).IsEmpty);
            }
        }

        [Fact]
        public void CreateObjectOfAnUnknownTypeFails()
        {
            // An unknown type name in a known assembly throws TypeLoadException.
            Assert.Throws<TypeLoadException>(() => new KZFactory().CreateObject("TelnoVik.KZ.COM.dll", "TelnoVik.KZ.COM.NoSuchManager"));
        }

        [Fact]
        public void EmploymentContractChangedThroughTheWrapperLoadsBackEqual()
        {
            var factory = new KZFactory();
            // Pairs are separated by ";", the date is dd.MM.yyyy and IsLimited=1 reads as true.
            var contract = (EmploymentContractScriptWrapper)factory.EmploymentContract("Number=12-тд;IsLimited=1;ContractDate=01.02.2024");
            contract.WorkType = 1;
            contract.HasTrialPeriod = true;
            contract.TrialPeriodDateEnd = new DateTime(2024, 5, 1);
            contract.Number = "12-тд/2";

            // Reloads from the changed contract's string.
            var loaded = (EmploymentContractScriptWrapper)factory.EmploymentContract(contract.SerializeToString());

            // The changed fields and the untouched ContractDate all survive the round trip.
            Assert.Equal(("12-тд/2", true, 1, new DateTime(2024, 2, 1), true, new DateTime(2024, 5, 1)),
                         (loaded.Number, loaded.IsLimited, loaded.WorkType, loaded.ContractDate, loaded.HasTrialPeriod, loaded.TrialPeriodDateEnd));
            // Serializing the reloaded contract yields the same string.
            Assert.Equal(contract.SerializeToString(), loaded.SerializeToString());
            // With no argument the contract is empty.
            Assert.True(((EmploymentContractScriptWrapper)factory.EmploymentContract()).IsEmpty);
        }

        [Theory]
        [InlineData(1003, false, typeof(AccessDeniedException))]
        [InlineData(9999, false, typeof(KeyNotFoundException))]
        [InlineData(1003, true, null)]
        [InlineData(9999, true, null)]
        public void OrdersForTnAreRefusedForAnUnknownAccountOrOneWithoutAccess(int tn, bool silent, Type error)
        {
            using (var home = new TestKzHome())
            {
                home.Write("ls_list.txt", LsList);
                var accessor = (ScriptOrderAccessor)new KZFactory().CreateOrderAccessor();

                // With silent true, both cases give an empty list; without it, 1003 raises
                // AccessDeniedException and 9999, absent from the list, KeyNotFoundException.
                if (error == null)
                    Assert.Empty(accessor.GetOrdersForTn(tn, silent));
                else
                    Assert.IsType(error, Record.Exception(() => accessor.GetOrdersForTn(tn, silent)));
            }
        }

        [Theory]
        [InlineData("p-1003", false, typeof(AccessDeniedException))]
        [InlineData("nobody", false, typeof(KeyNotFoundException))]
        [InlineData("p-1003", true, null)]
        [InlineData("nobody", true, null)]
        public void OrdersForLsIdAreRefusedForAnUnknownAccountOrOneWithoutAccess(string id, bool silent, Type error)
        {
            using (var home = new TestKzHome())
            {
                home.Write("ls_list.txt", LsList);
                var accessor = (ScriptOrderAccessor)new KZFactory().CreateOrderAccessor();

                // Same rules, with the account looked up by its Id column.
                if (error == null)
                    Assert.Empty(accessor.GetOrdersForLsId(id, silent));
                else
                    Assert.IsType(error, Record.Exception(() => accessor.GetOrdersForLsId(id, silent)));
            }
        }

        [Fact]
        public void OrderWrappersGiveTheOrderAndItsPersonsWithTheirPersonnelNumbers()
        {
            using (var home = new TestKzHome())
            {
                home.Write("ls_list.txt", LsList);
                // Order 7 with two persons, who refer to accounts by Id: p-1001 and p-1002.
                home.Write("orders.txt", "Id;OrgId;Number;Date;Type;Description;ModifiedTime;LastUserId\n" +
                                         "7;1;15-к;01.02.2015;Hire;Прием;01.02.2015 10:00;3\n");
                home.Write("order_persons.txt", "OrderId;Id;PersonId;PodrId;DoljnId;Status;ModifiedTime;LastUserId;Error\n" +
                                                "7;1;p-1001;10;1;Executed;01.02.2015 10:05;3;\n" +
                                                "7;2;p-1002;20;2;Error;01.02.2015 10:06;3;Нет ставки\n");
                var kz = new KZApp(true);
                // ReadOrders(null) gives every order read, here just one.
                var order = kz.GetService<IOrdersFactory>().ReadOrders(null).Single();

                // The ILsList turns each PersonId into a personnel number: p-1001 becomes 1001.
                var wrapper = new OrderInfoScriptWrapper(order, kz.GetService<ILsList>());

                Assert.Equal((7, "15-к", new DateTime(2015, 2, 1), OrderType.Hire), (wrapper.Id, wrapper.Number, wrapper.Date, wrapper.Type));
                // The first person's empty Error leaves a trailing space.
                Assert.Equal(new[] { "1001 p-1001 10 Executed ", "1002 p-1002 20 Error Нет ставки" },
                             wrapper.PersonsMeta.Cast<PersonMetaScriptWrapper>().Select(p => $"{p.Tn} {p.PersonId} {p.PodrId} {p.Status} {p.Error}"));
            }
        }

        [Fact]
        public void GCloudPayrollFilledByTheScriptIsWrittenAsXml()
        {
            using (var home = new TestKzHome())
            {
                var manager = (GCloudManager)new KZFactory().CreateGCloudManager();
                var payroll = (PayrollType)manager.CreatePayroll();
                payroll.Year = 2025;
                payroll.OrganizationName = "ООО Ромашка";
                var employee = payroll.AddEmployee();
                employee.Surname = "Иванов";
                employee.AddAccrual(101, "Оклад", 30000);
                payroll.AddEmployee().Surname = "Петрова";
                var file = home.PathOf("payroll.xml");

                // Every element checked below is under urn:payroll.
                manager.SerializeFuf(file, payroll, "urn:payroll");

                XNamespace ns = "urn:payroll";
                var root = XDocument.Load(file).Root;
                Assert.Equal(ns + "Payroll", root.Name);
                Assert.Equal("ООО Ромашка", (string)root.Element(ns + "OrganizationName"));
                Assert.Equal(new[] { "Иванов", "Петрова" }, root.Elements(ns + "Employee").Select(e => (string)e.Element(ns + "Surname")));
                // The accrual 30000 is written without decimals, and the file starts with a utf-8
                // declaration.
                Assert.Equal("30000", (string)root.Element(ns + "Employee").Element(ns + "Accrual").Element(ns + "Sum"));
                Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", File.ReadAllText(file));
            }
        }

        [Theory]
        [InlineData(0, "submitCovidWorkerRegistrRequest", "worker")]
        [InlineData(1, "insuredData", "insured")]
        [InlineData(2, "submit2023WorkerRegistrRequest", "worker")]
        public void FssRegistriesFilledByTheScriptAreWrittenUnderTheirRoots(int kind, string root, string entry)
        {
            using (var home = new TestKzHome())
            {
                var manager = (FssSvManager)new KZFactory().CreateFssSvManager();
                // Kind 0, 1 and 2 pick the SV, insured and 2023 worker registries, all cast to
                // FssRegistryRequestListType.
                var registry = (FssRegistryRequestListType)(kind == 0 ? manager.CreateRegistrySv() : kind == 1 ? manager.CreateRegistryInsured() : manager.CreateRegistryWorker2023());
                registry.RegNum = "6601000001";
                foreach (var surname in new[] { "Иванов", "Петрова" })
                {
                    // Each registry type must have exactly one public method starting with "Add",
                    // or Single throws; it adds a person and returns it.
                    var person = (FssRegistryPersonType)registry.GetType().GetMethods().Single(m => m.Name.StartsWith("Add")).Invoke(registry, null);
                    person.Surname = surname;
                }
                var file = home.PathOf("registry.xml");

                manager.SerializeFuf(file, registry, "urn:fss");

                XNamespace ns = "urn:fss";
                var xml = XDocument.Load(file).Root;
                // Kind 0 writes submitCovidWorkerRegistrRequest with worker entries, 1 insuredData
                // with insured, 2 submit2023WorkerRegistrRequest with worker.
                Assert.Equal(ns + root, xml.Name);
                Assert.Equal("6601000001", (string)xml.Element(ns + "regNum"));
                // Entries keep the order they were added in, with lower-case element names.
                Assert.Equal(new[] { "Иванов", "Петрова" }, xml.Elements(ns + entry).Select(e => (string)e.Element(ns + "surname")));
            }
        }
    }
}
