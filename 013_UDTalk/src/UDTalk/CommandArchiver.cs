/*
 * Serializes a string-keyed command into a nested, length-prefixed binary frame that
 * CommandUnarchiver reads back. Values that are non-null and not byte arrays are gathered into one
 * JSON string stored under the name "JSON". Each byte array or null value becomes its own
 * name/value pair. Each length is written as BitConverter bytes reversed, which is big-endian on
 * little-endian hardware.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;


namespace UDTalk
{
	class CommandArchiver
	{
		public static byte[] archiveCommand(Dictionary<string, object> command)
		{
			Dictionary<string, object> jsonDictionary = new Dictionary<string, object>();
			Dictionary<string, object> binDictionary = new Dictionary<string, object>();
			foreach (KeyValuePair<string, object> pair in command)
			{
				// Null values take the binary path. recursiveData writes them as a zero-length
				// field, so they come back from the unarchiver as empty byte arrays, not null.
				if (pair.Value != null && pair.Value.GetType().Equals(typeof(byte[])) == false)
				{
					jsonDictionary.Add(pair.Key, pair.Value);
				}
				else
				{
					binDictionary.Add(pair.Key, pair.Value);
				}
			}
			var jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(jsonDictionary);
			List<object> dataList = new List<object>();
			List<object> data1List = new List<object>();
			data1List.Add(Encoding.UTF8.GetBytes("JSON"));
			data1List.Add(Encoding.UTF8.GetBytes(jsonString));
			dataList.Add(data1List);

			// Example: key "img" with a 3-byte value is written as an outer length 14, then length
			// 3 with "img", then length 3 with the data.
			foreach (KeyValuePair<string, object> d in binDictionary)
			{
				List<object> data2List = new List<object>();
				data2List.Add(Encoding.UTF8.GetBytes(d.Key));
				data2List.Add(d.Value);
				dataList.Add(data2List);
			}
			MemoryStream mStream = new MemoryStream();
			recursiveData(mStream, dataList);
			byte[] bin = new byte[mStream.Length];
			Buffer.BlockCopy(mStream.ToArray(), 0, bin, 0, (int)(mStream.Length));
			return bin;
		}

		/// <summary>
		/// A nested List&lt;object&gt; is first written to its own stream so its total byte length
		/// is known before its prefix is written. Any other non-null item must be a byte[], or the
		/// cast throws.
		/// </summary>
		private static void recursiveData(MemoryStream stream, List<object> dataList)
		{
			foreach (object data in dataList)
			{
				if (data != null)
				{
					if (data.GetType().Equals(typeof(List<object>)) == true)
					{
						MemoryStream recursiveStream = new MemoryStream();
						recursiveData(recursiveStream, (List<object>)data);
						byte[] length = BitConverter.GetBytes((int)(recursiveStream.Length));
						length = length.Reverse().ToArray();
						stream.Write(length, 0, length.Length);
						recursiveStream.WriteTo(stream);
					}
					else
					{
						byte[] d = (byte[])data;
						byte[] length = BitConverter.GetBytes(d.Length);
						length = length.Reverse().ToArray();
						stream.Write(length, 0, length.Length);
						stream.Write(d, 0, d.Length);
					}
				}
				else
				{
					byte[] length = BitConverter.GetBytes(0);
					length = length.Reverse().ToArray();
					stream.Write(length, 0, length.Length);
				}
			}
		}

	}
}
