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
            map.Add("77", "77");
            var list = new CheckBoxList();
            list.FillList(map);
            list.SetAllItems(true);

            Assert.Equal(new[] { "НО=Новгородская область", "ХМ=Ханты-Мансийский АО", "77=77" }, Selected(list));

            // Filled again, as on a refresh: the list gets its own "select all" entry, and every code is a code.
            map.Add("66", "Свердловская область");
            list.FillList(map);
            list.SetAllItems(true);

            Assert.Equal(5, list.Items.Count);
            Assert.Equal("Выбрать Все", list.Items[4]);
            Assert.Equal(new[] { "НО=Новгородская область", "ХМ=Ханты-Мансийский АО", "77=77", "66=Свердловская область" }, Selected(list));
        }

        private static List<string> Selected(CheckBoxList list)
        {
            IMapString selected = new MapString();
            list.GetSelectedItems(ref selected);

            var pairs = new List<string>();
            for (var more = selected.InitIterator(); more; more = selected.Next())
                pairs.Add(selected.GetCurKey() + "=" + selected.GetCurValue());
            return pairs;
        }
    }
}
