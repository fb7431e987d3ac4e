using System.Collections.Generic;
using TelnoVik.KZ.COM.Forms.Controls;
using usefulLib;
using Xunit;

namespace TelnoVik.KZ.COM.Tests.Root
{
    /// <summary>The add-in's check box list over a map of codes and names (Forms.Controls.CheckBoxList).</summary>
    public class CheckBoxListTests
    {
        [Fact]
        public void CheckedItemsGiveBackTheCodesAndNamesTheListWasFilledWith()
        {
            IMapString map = new MapString();
            map.Add("НО", "Новгородская область");
            map.Add("ХМ", "Ханты-Мансийский АО");
            // A code equal to its name is kept as it is.
            map.Add("77", "77");
            var list = new CheckBoxList();
            list.FillList(map);
            list.SetAllItems(true);

            IMapString selected = new MapString();
            list.GetSelectedItems(ref selected);

            var pairs = new List<string>();
            // The selected pairs come back in the order the map was filled.
            for (var more = selected.InitIterator(); more; more = selected.Next())
                pairs.Add(selected.GetCurKey() + "=" + selected.GetCurValue());
            Assert.Equal(new[] { "НО=Новгородская область", "ХМ=Ханты-Мансийский АО", "77=77" }, pairs);
        }
    }
}
