/*
 * Gathers the message dictionaries that make up one utterance and exposes them as bindable
 * properties. RoomTalkOperator creates one container per utteranceIdentifier, appends segments
 * with Add and replaces entries with Update. The identifier, text and phase are read from the
 * stored dictionaries, while uniqueIdentifier, Name and Editor are kept in fields.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using TelvaNia;
using System.ComponentModel;
using System.Linq;


namespace UDTalk
{
    /// <summary>
    /// Raises PropertyChanged only from Update and from the Editor setter; Add does not notify.
    /// </summary>
    class UtteranceContainer : INotifyPropertyChanged
    {
        private string _name = null;
        private string _editor = null;
        private string _uniqueIdentifier = null;

        public delegate bool IsLockedUtteranceDelegate(string utteranceIdentifier);

        /// <summary>
        /// These static members are shared by every container.
        /// </summary>
        public static string currentUtteranceIdentifier = null;
        public static IsLockedUtteranceDelegate IsLockedUtterance = null;
        public static string OxkHtmlTemplate;

        private List<object> utteranceList;

        public UtteranceContainer()
        {
            utteranceList = new List<object>();
        }


        /// <summary>
        /// Read from the first stored entry, or empty when nothing has been added; the setter
        /// discards the value.
        /// </summary>
        public string utteranceIdentifier
        {
            get
            {
                if (utteranceList.Count > 0)
                {
                    Dictionary<string, object> firstUtterance = (Dictionary<string, object>)utteranceList[0];
                    return (string)firstUtterance["utteranceIdentifier"];
                }
                else
                {
                    return "";
                }
            }
            set
            {
            }
        }

        public string uniqueIdentifier
        {
            get
            {
                return this._uniqueIdentifier;
            }
            set
            {
                this._uniqueIdentifier = value;
            }
        }
        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// Joins the text of every entry in order; an entry without a text key throws
        /// KeyNotFoundException. The setter discards the value.
        /// </summary>
        public string Text 
        {
            get
            {
                StringBuilder text = new StringBuilder();
                for (int i = 0; i < utteranceList.Count; i++)
                {
                    Dictionary<string, object> currentUtterance = (Dictionary<string, object>)utteranceList[i];
                    text.Append(currentUtterance["text"]);
                }
                return text.ToString();
            }
            set
            {
            }
        }         

        public string Editor
        {
            get
            {
                return this._editor;
            }
            set
            {
                this._editor = value;
                OnPropertyChanged();
            }
        }

        public void Add(Dictionary<string, object> utterance)
        {
            utteranceList.Add(utterance);
        }

        /// <summary>
        /// Replaces the first entry whose utteranceIdentifier matches and keeps its position; with
        /// no match the list is unchanged. The notification passes a null name, which tells
        /// listeners that every property may have changed.
        /// </summary>
        public void Update(Dictionary<string, object> utterance)
        {
            for (int i = 0; i < utteranceList.Count; i++)
            {
                Dictionary<string, object> currentUtterance = (Dictionary<string, object>)utteranceList[i];
                if (currentUtterance["utteranceIdentifier"].Equals(utterance["utteranceIdentifier"]))
                {
                    utteranceList.RemoveAt(i);
                    utteranceList.Insert(i, utterance);
                    break;
                }
            }
            OnPropertyChanged();
        }

        /// <summary>
        /// Phase of the newest entry; Last throws InvalidOperationException on an empty container.
        /// </summary>
        public string phase
        {
            get
            {
                Dictionary<string, object> lastUtterance = (Dictionary<string, object>)utteranceList.Last<object>();
                return (string)lastUtterance["phase"];
            }
            set
            {
            }
        }
        
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name = null)
        {
            // Copying the handler first keeps the null check and the call on the same delegate,
            // even if a subscriber is removed in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }   
        
      
    }
}
