/*
 * Holds the options and organization details for building a registry of slips, plus the list of
 * items. Each item pairs one person's data with their slip rows.
 */
using System.Collections.Generic;
using TelnoVik.KZ.COM.ChecksRegistry.Interfaces;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.ChecksRegistry
{
    internal class ChecksRegistryContext
    {
        public IChecksRegistryOptions RegistryOptions { get; }
        public List<ChecksRegistryItem> Items { get; }

        public string OrganizationName { get; set; }
        public string OrganizationInn { get; set; }

        /// <summary>
        /// Month and Year each convert the selected absolute month to a date on every read.
        /// </summary>
        public int Month { get { return RegistryOptions.SelectedMonth.AbsMonthToDate().Month; } }
        public int Year { get { return RegistryOptions.SelectedMonth.AbsMonthToDate().Year; } }

        public ChecksRegistryContext(IChecksRegistryOptions registryOptions)
        {
            RegistryOptions = registryOptions;
            Items = new List<ChecksRegistryItem>();
        }

        /// <summary>
        /// Returns a new context with the same options object and the same organization fields, and
        /// a fresh, empty item list.
        /// </summary>
        public ChecksRegistryContext CloneWithoutItems()
        {
            return new ChecksRegistryContext(RegistryOptions)
            {
                OrganizationInn = OrganizationInn,
                OrganizationName = OrganizationName
            };
        }
    }

    public class ChecksRegistryItem : IChecksRegistryItem
    {
        public IChecksRegistryPersonData PersonData { get; set; }
        public IList<IChecksRegistryCheckRow> CheckRows { get; set; }
    }
}
