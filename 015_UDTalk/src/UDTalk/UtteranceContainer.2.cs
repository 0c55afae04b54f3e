/*
 * Collects the command dictionaries received for one utterance and exposes them as a single item:
 * Text joins every entry's text, phase is the last entry's phase, and the identifier comes from
 * the first entry. Add appends a segment; Update replaces the first entry with a matching
 * identifier and then raises PropertyChanged for all properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;

namespace UDTalk
{
    class UtteranceContainer : INotifyPropertyChanged
    {
        private string _name;
        private string _editor;
        private string _uniqueIdentifier;

        /// <summary>
        /// Static fields are shared by every container.
        /// </summary>
        public static string currentUtteranceIdentifier;

        private List<object> utteranceList;

        public delegate bool IsLockedUtteranceDelegate(string utteranceIdentifier);
        public static IsLockedUtteranceDelegate IsLockedUtterance;

        public UtteranceContainer()
        {
            this.utteranceList = new List<object>();
        }

        public string utteranceIdentifier
        {
            get
            {
                // Empty until the first Add; the setter ignores assignments.
                if (utteranceList.Count > 0)
                    return (string)((Dictionary<string, object>)utteranceList[0])["utteranceIdentifier"];
                else
                    return "";
            }
            set
            {
                ;
            }
        }

        public string uniqueIdentifier {
            get { return _uniqueIdentifier; }
            set { _uniqueIdentifier = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Text
        {
            get
            {
                StringBuilder output = new StringBuilder();
                // Segments are joined in the order they were added, with no separator.
                for (int i = 0; i < utteranceList.Count; i++ )
                {
                    Dictionary<string, object> utterance = (Dictionary<string, object>)utteranceList[i];
                    output.Append(utterance["text"]);
                }
                return output.ToString();
            }
            set
            {
            }
        }

        public string Editor {
            get {
                return _editor;
            }
            set
            {
                _editor = value;
                OnPropertyChanged();
            }
        }


        public void Add(Dictionary<string, object> utterance)
        {
            utteranceList.Add(utterance);
        }

        public void Update(Dictionary<string, object> utterance)
        {
            for (int i = 0; i < utteranceList.Count; i++)
            {
                // When all entries share one identifier, as RoomTalkOperator adds them, this
                // replaces the first entry; with no match the list is unchanged but the event
                // still fires.
                if (((Dictionary<string, object>)utteranceList[i])["utteranceIdentifier"].Equals(utterance["utteranceIdentifier"]))
                {
                    utteranceList.RemoveAt(i);
                    utteranceList.Insert(i, utterance);
                    break;
                }
            }

            OnPropertyChanged();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name = null)
        {
            if (PropertyChanged != null)
            {
                // A null name tells bindings that every property may have changed.
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        public string phase
        {
            get
            {
                // Last throws InvalidOperationException on an empty container.
                Dictionary<string, object> utterance = (Dictionary<string, object>)utteranceList.Last();
                return (string)utterance["phase"];
            }
            set
            {
                ;
            }
        }

        public static string OxkHtmlTemplate;

    } // End class

}
