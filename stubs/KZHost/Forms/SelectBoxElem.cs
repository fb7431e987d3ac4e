// Stand-in for the KZ host's select box (TelnoVik.KZ.Forms): SelectBox, its elements (ISelectBoxElem, SelectBoxElem)
// and TypeSelectBox. Headless: the elements are printed and kept as they are, i.e. the pre-checked selection is chosen,
// unless the environment variable KZ_SELECT names the elements to check (ids or titles separated by ';').
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelnoVik.KZ.Forms
{
    public enum TypeSelectBox
    {
        /// <summary>Any number of elements may be checked.</summary>
        SELECT_BOX
    }

    public interface ISelectBoxElem
    {
        string Id { get; set; }
        string Title { get; set; }
        string Subtitle { get; set; }
        bool IsChecked { get; set; }
    }

    public class SelectBoxElem : ISelectBoxElem
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public bool IsChecked { get; set; }
    }

    public static class SelectBox
    {
        /// <summary>Lets the user check elements; true for OK (always, headless), false for cancel.</summary>
        public static bool Show(IList<ISelectBoxElem> elements, string title, string subtitle, TypeSelectBox type)
        {
            Console.WriteLine("[Выбор] " + title + (string.IsNullOrEmpty(subtitle) ? "" : " (" + subtitle + ")"));
            var chosen = Environment.GetEnvironmentVariable("KZ_SELECT");
            if (!string.IsNullOrWhiteSpace(chosen))
            {
                var names = chosen.Split(';').Select(n => n.Trim()).ToList();
                foreach (var element in elements)
                    element.IsChecked = names.Contains(element.Id) || names.Contains(element.Title);
            }
            foreach (var element in elements)
                Console.WriteLine("  [" + (element.IsChecked ? "x" : " ") + "] " + element.Title +
                                  (string.IsNullOrEmpty(element.Subtitle) ? "" : " - " + element.Subtitle));
            return true;
        }
    }
}
