/*
 * Holds two bindable lists of code/value pairs, card types and file types. Each is assigned
 * through SetProperty so that a change can notify listeners. Both start as empty lists, and
 * ReFillReferences does nothing here but is virtual so derived classes can reload the lists.
 */
using System.Collections.Generic;
using TelnoVik.KZ.Core;

namespace TelnoVik.KZ.COM.Bank.Common
{
    public class References : BaseNotifyPropertyChanged
    {
        public List<ReferenceItem> CardTypes
        {
            get => _cardTypes;
            set => SetProperty(ref _cardTypes, value);
        }

        public List<ReferenceItem> FileTypes
        {
            get => _fileTypes;
            set => SetProperty(ref _fileTypes, value);
        }

        private List<ReferenceItem> _cardTypes;
        private List<ReferenceItem> _fileTypes;

        public References()
        {
            CardTypes = new List<ReferenceItem>();
            FileTypes = new List<ReferenceItem>();
        }

        /// <summary>
        /// The base version ignores valueChanged and leaves both lists untouched.
        /// </summary>
        public virtual void ReFillReferences(bool valueChanged)
        {
        }
    }

    public class ReferenceItem
    {
        public ReferenceItem(string code, string value)
        {
            Code = code;
            Value = value;
        }

        public string Code { get; set; }
        public string Value { get; set; }
    }       
}
