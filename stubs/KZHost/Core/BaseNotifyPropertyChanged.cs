// Stand-in for the KZ host's BaseNotifyPropertyChanged (TelnoVik.KZ.Core).
using System;
using System.Collections.Generic;

namespace TelnoVik.KZ.Core
{
    public class BaseNotifyPropertyChanged : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
