/*
 * Groups one or more utterance dictionaries under a single display item and exposes bindable
 * properties derived from them. These cover text rendered through OxkConverter, an image fallback
 * loaded from the cache folder, and brushes picked from shared colors. Entries are appended with
 * Add and merged in place by Update, which raises PropertyChanged so bindings re-read every
 * property. Static fields hold state shared by every instance: the selected utterance identifier,
 * the HTML template passed to OxkConverter, and a callback reporting locked utterances. Derived
 * properties are recomputed on each read rather than cached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Newtonsoft.Json;
using UDTalk_NetworkLibrary;
using UDTalk;

namespace UDTalk
{
    /// <summary>
    /// 発話情報のコンテナ
    /// </summary>
    public class UtteranceContainer : INotifyPropertyChanged
    {
        public DateTime timestamp;
        private string _name;
        private string _editor;
        private string _number;
        private string _snr;
        public static string currentUtteranceIdentifier;
        /// <summary>
        /// Template handed to makeHTML for each oxk entry; if it is null when such an entry is
        /// rendered, string.Replace on it throws.
        /// </summary>
        public static string OxkHtmlTemplate;
        public delegate Boolean IsLockedUtteranceDelegate(string utteranceIdentifier);
        /// <summary>
        /// Optional callback; while it is null, EditorForeground treats every utterance as
        /// unlocked.
        /// </summary>
        public static IsLockedUtteranceDelegate IsLockedUtterance;

        /// <summary>
        /// Each element is expected to be a Dictionary&lt;string, object&gt;; the getters cast
        /// without checking, so any other element type throws InvalidCastException.
        /// </summary>
        List<object> utteranceList;

        /// <summary>
        /// Constructor
        /// </summary>
        public UtteranceContainer()
        {
            utteranceList = new List<object>();
        }

        /// <summary>
        /// 発話識別子 ※ 代表の文字起こしの識別子で代用する。 
        /// </summary>
        public string utteranceIdentifier
        {
            set
            {
                ;
            }
            get
            {
                // The first entry represents the container, so its identifier stands for all of
                // them; an empty container yields an empty string.
                if (0 < utteranceList.Count)
                {
                    return (string)((Dictionary<string, object>)(utteranceList[0]))["utteranceIdentifier"];
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// ユニーク識別子 ※ WithinPage か BetweenPage の表示を判定するために使用する。 
        /// </summary>
        public string uniqueIdentifier { get; set; }

        /// <summary>
        /// Name, snr and number are plain storage and raise no change notification.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        public string snr
        {
            get
            {
                return _snr;
            }
            set
            {
                _snr = value;
            }
        }

        public string number
        {
            get
            {
                return _number;
            }
            set
            {
                _number = value;
            }
        }

        /// <summary>
        /// 文字起こし結果のテキスト
        /// </summary>
        public string Text
        {
            get
            {
                // Concatenates every entry in order. An oxk entry holds a JSON string whose Text
                // field is rendered with fixed layout values, and a text entry is appended as is.
                // A single entry with neither key makes the whole result null, which switches the
                // item into image mode.
                var html = new System.Text.StringBuilder();

                for (var i = 0; i < utteranceList.Count; i++)
                {
                    var utterance = (Dictionary<string, object>)utteranceList[i];

                    if (utterance.ContainsKey("oxk"))
                    {
                        var aData = JsonConvert.DeserializeObject<Dictionary<string, object>>((string)utterance["oxk"]);
                        html.Append(OxkConverter.makeHTML((string)aData["Text"], "left", "center", "200%", "768px", OxkHtmlTemplate));
                    }
                    else if (utterance.ContainsKey("text"))
                    {
                        html.Append(utterance["text"]);
                    }
                    else
                    {
                        return null;
                    }
                }
                return html.ToString();
            }
            set
            {
                ;
            }
        }
        
        public int ImageHeight
        {
            get
            {
                // Image mode reserves a fixed height of 50; text mode gives the image no height.
                if (IsImage == Visibility.Hidden)
                {
                    return 0;
                }
                else
                {
                    return 50; 
                }
            }            
        }

        public int TextHeight 
        {
            get
            {
                // Mirrors ImageHeight: 0 in image mode and -1 in text mode.
                if (IsImage != Visibility.Hidden)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
        }

        public ImageSource Image
        {
            get
            {
                // The image is looked up only when Text is null, and each read renders every entry
                // again to decide this.
                if (Text == null)
                {
                    try
                    {
                        var utterance = (Dictionary<string, object>)utteranceList[0];
                        // The first entry's identifier names a PNG in the cache folder; the fully
                        // resolved path must still begin with the folder path, so an identifier
                        // whose .. segments lead elsewhere returns null.
                        var cacheFolder = Path.GetFullPath(RoomTalkOperator.ImageCachePath + "\\");
                        var imagePath = Path.GetFullPath(cacheFolder + utterance["utteranceIdentifier"] + ".png");
                        if (!imagePath.StartsWith(cacheFolder, StringComparison.OrdinalIgnoreCase))
                        {
                            return null;
                        }
                        // The file is read fully into memory before decoding, and any failure,
                        // such as a missing file, undecodable bytes or an empty container, gives
                        // null.
                        MemoryStream lMemory = new MemoryStream(System.IO.File.ReadAllBytes(imagePath));
                        ImageSource lw_SourceImage = System.Windows.Media.Imaging.BitmapFrame.Create(lMemory);

                        return lw_SourceImage;
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            set
            {
                ;
            }
        }

        public Visibility IsImage
        {
            get
            {
                // IsImage and IsText are exact opposites, both driven by whether Text is null.
                if (Text == null)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Hidden;
                }
            }
        }

        public Visibility IsText
        {
            get
            {
                if (Text != null)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// 編集者
        /// </summary>
        public string Editor
        {
            get
            {
                return _editor;
            }
            set
            {
                _editor = value;
                // Raised with no name, so bindings treat every property as possibly changed.
                OnPropertyChanged();
            }
        }

        public void Add(Dictionary<string, object> utterance)
        {
            // No duplicate check is made: an entry whose identifier is already present is appended
            // again.
            utteranceList.Add(utterance);
        }

        public void Update(Dictionary<string, object> utterance)
        {
            // Only the first entry with the same utteranceIdentifier is merged: keys in the update
            // overwrite or are added, and keys absent from it are kept. Skipping the identical
            // reference avoids changing a dictionary while enumerating its own Keys, which would
            // throw.
            for (var i = 0; i < utteranceList.Count; i++)
            {
                var targetUtterance = (Dictionary<string, object>)utteranceList[i];
                if (targetUtterance["utteranceIdentifier"].Equals(utterance["utteranceIdentifier"]))
                {
                    if (utterance != targetUtterance)
                    {
                        foreach (var key in utterance.Keys)
                        {
                            if (targetUtterance.ContainsKey(key))
                            {
                                targetUtterance.Remove(key);
                                targetUtterance.Add(key, utterance[key]);
                            }
                            else
                            {
                                targetUtterance.Add(key, utterance[key]);
                            }
                        }
                    }
                    break;
                }
            }

            // Raised even when no entry matched, with a null name so every binding refreshes.
            OnPropertyChanged();
        }

        public string phase
        {
            set
            {
                ;
            }
            get
            {
                // The phase comes from the most recently added entry; Last throws on an empty
                // container.
                return (string)((Dictionary<string, object>)(utteranceList.Last()))["phase"];
            }
        }

        public SolidColorBrush Background
        {
            set
            {
                ;
            }
            get
            {
                // Highlighted only when the shared selected identifier equals this container's
                // identifier; otherwise a new brush with the normal background is returned.
                if (currentUtteranceIdentifier != null  && currentUtteranceIdentifier.Equals(this.utteranceIdentifier))
                {
                    return new SolidColorBrush(UDTalk_NetworkLib.SelectingBackgroundColor);
                }
                else
                {
                    return new SolidColorBrush(UDTalk_NetworkLib.BackgroundColor);
                }
            }
        }
        
        public SolidColorBrush Foreground
        {
            set
            {
                ;
            }
            get
            {
                return new SolidColorBrush(UDTalk_NetworkLib.ForegroundColor);
            }
        }
        
        public SolidColorBrush EditorForeground
        {
            set
            {
                ;
            }
            get
            {
                // An utterance reported as locked by the shared callback is drawn in the editing
                // color.
                if (IsLockedUtterance != null && IsLockedUtterance(this.utteranceIdentifier))
                {
                    return new SolidColorBrush(UDTalk_NetworkLib.EditingColor);
                }
                else
                {
                    return new SolidColorBrush(UDTalk_NetworkLib.ForegroundColor);
                }
            }
        }

        public SolidColorBrush EditingForeground
        {
            set
            {
                ;
            }
            get
            {
                // Any phase other than finalized or direct is shown in the editing color; a
                // missing or null phase throws here.
                if((phase.Equals("finalized") == false) && 
                   (phase.Equals("direct") == false))
                {
                    return new SolidColorBrush(UDTalk_NetworkLib.EditingColor);
                }
                else
                {
                    return new SolidColorBrush(UDTalk_NetworkLib.ForegroundColor);
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name = null)
        {
            // A null name, the default, tells WPF bindings that all properties may have changed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
