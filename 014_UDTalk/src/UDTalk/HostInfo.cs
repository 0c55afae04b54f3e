/*
 * Holds display state for one host: a name, an edit count and a speaking flag, each of which
 * raises PropertyChanged when set. The EditCount and IsSpeaking getters read the "appName" entry
 * from Command and choose their text by whether it starts with "udtalk_ios" or "udtalk_android".
 * Command must therefore hold a string "appName" before either getter is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace UDTalk
{
    public class HostInfo : INotifyPropertyChanged
    {

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The setters call this with no argument, so name is null, which binding listeners treat
        /// as every property having changed.
        /// </summary>
        public void OnPropertyChanged(string name = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #region -10- Name Property
        private string _name;
        public string Name
        {
            get
            {
                // A null or empty name is shown as "_".
                if (string.IsNullOrEmpty(_name))
                {
                    return "_";
                }
                return _name;
            }
            set
            {
                _name = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region editCount Property
        private int _editCount;

        public object EditCount
        {
            get
            {
                string appname = Command["appName"] as string;

                // For mobile apps the count is hidden as "". For any other app it is shown as
                // text, for example 3 becomes "3".
                if (appname.StartsWith("udtalk_ios") || appname.StartsWith("udtalk_android"))
                {
                    return "";
                }
                return (this._editCount.ToString());
            }
            set
            {
                // The value must be a boxed int, or the cast throws.
                _editCount = (int)value;
                OnPropertyChanged();
            }



        }
        #endregion

        #region isSpeaking Property
        private Boolean _isSpeaking = false;

        public object IsSpeaking
        {
            get
            {
                string appname = Command["appName"] as string;
                // This is the reverse of EditCount: only mobile apps see "ON" or "OFF", and all
                // others see "".
                if (appname.StartsWith("udtalk_ios") || appname.StartsWith("udtalk_android"))
                {
                    if (!_isSpeaking) return "OFF";
                    return "ON";
                }
                else
                {
                    return "";
                }
            }

            set
            {
                _isSpeaking = (Boolean)value;
                OnPropertyChanged();
            }

        }

        #endregion

        /// <summary>
        /// Must be set before EditCount or IsSpeaking is read.
        /// </summary>
        public Dictionary<string, object> Command;

    }

}
