/*
 * Keeps log lines and publishes the newest 500 of them as one newline-joined string, raising
 * PropertyChanged for Strings so that bound controls update.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace SyncTimeBRADALIA_Agent
{
    public class LogClass: INotifyPropertyChanged {
        private string[] _arrayStrings = { "" };
        private string _strings;

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        public string[] ArrayStrings
        {
            get
            {
                // Skips the oldest entries beyond 500: with 620 stored it skips 120 and returns
                // 500; the stored array itself is not trimmed.
                return _arrayStrings.Skip(_arrayStrings.Length < 500 ? 0 : _arrayStrings.Length - 500).ToArray();
            }
            set
            {
                _arrayStrings = value;
                // Built from the capped getter, so this path gives Strings at most 500 lines, and
                // it raises the event even when the text is unchanged.
                Strings = string.Join("\n", ArrayStrings);
            }
        }

        public string Strings
        {
            get
            {
                return _strings;
            }
            set
            {
                _strings = value;
                NotifyPropertyChanged("Strings");
            }
        }
    }
}
