/*
 * Holds one host entry for UI binding. Command must contain "appName" before EditCount or
 * IsSpeaking is read, or the dictionary lookup throws. Setters raise PropertyChanged with a null
 * name, which bindings treat as every property changing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace UDTalk
{
	public class HostInfo : INotifyPropertyChanged
	{
		private string _name;
		public string Name
		{
			get { return _name; }
			set
			{
				_name = value;
				OnPropertyChanged();
			}
		}
		public Dictionary<string, object> Command;

		int _editCount;
		public object EditCount
		{
			get
			{
				// For these two app names the count is shown as an empty string; otherwise its
				// decimal text is returned.
				if (Command["appName"].Equals("udtalk_ios") || Command["appName"].Equals("udtalk_android"))
				{
					return "";
				}
				return _editCount.ToString();
			}
			set
			{
				// The value must be a boxed int; any other type throws InvalidCastException.
				_editCount = (int)value;
				OnPropertyChanged();
			}
		}

		bool _isSpeaking;
		public bool IsSpeaking
		{
			get
			{
				// Speaking is reported only for the same two app names, and only when the flag is
				// set.
				return (Command["appName"].Equals("udtalk_ios") || Command["appName"].Equals("udtalk_android")) && _isSpeaking;
			}
			set
			{
				_isSpeaking = value;
				OnPropertyChanged();
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
		public void OnPropertyChanged(string name = null)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}
	}
}
