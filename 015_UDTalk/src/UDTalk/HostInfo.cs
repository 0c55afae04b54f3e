/*
 * Plain data holder: a name, a status and a string-to-string dictionary.
 */
using System.Collections.Generic;

namespace UDTalk
{
	public class HostInfo
	{
		public string Name { get; set; }
		public string Status { get; set; }
		public Dictionary<string, string> rawHostInfo { get; set; }
	}
}
