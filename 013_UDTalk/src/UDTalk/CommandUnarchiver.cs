/*
 * Parses a frame built by CommandArchiver back into a dictionary. Each loop iteration reads one
 * pair: an outer length, then a name field and a data field, each with its own 4-byte big-endian
 * length. A pair named "JSON" is deserialized with Json.NET and its entries merged into the
 * result; any other pair is stored as raw bytes under its name. A negative length, a length past
 * the remaining bytes, or an outer length above 10485760 makes the call return an empty
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;


namespace UDTalk
{
	public static class CommandUnarchiver
	{

		public static Dictionary<string, object> unarchiveCommand(byte[] data)
		{
			Dictionary<string, object> result = new Dictionary<string, object>();
			Stream stream = new MemoryStream(data);
			long readLength = (int)stream.Length;
			int index = 0;
			// readLength is reduced by each pair's declared outer length, not by the bytes
			// actually read. The loop ends once the declared lengths cover the buffer.
			while (readLength > 0)
			{
				byte[] dataLength = new byte[4];
				stream.Read(dataLength, 0, 4);
				if (BitConverter.IsLittleEndian == true)
				{
					dataLength = dataLength.Reverse().ToArray();
				}
				int commandLenth = BitConverter.ToInt32(dataLength, 0);
				if (commandLenth > 10485760 || commandLenth < 0 || commandLenth > stream.Length - stream.Position)
				{
					return new Dictionary<string, object>();
				}
				index = index + 4;
				readLength = readLength - (4 + commandLenth);
				String commandName = "";
				// length
				byte[] commandNameLengthData = new byte[4];
				byte[] commandData = null;
				stream.Read(commandNameLengthData, 0, 4);
				if (BitConverter.IsLittleEndian == true)
				{
					commandNameLengthData = commandNameLengthData.Reverse().ToArray();
				}
				Int32 commandNameLength = BitConverter.ToInt32(commandNameLengthData, 0);
				if (commandNameLength < 0 || commandNameLength > stream.Length - stream.Position)
				{
					return new Dictionary<string, object>();
				}
				index = index + 4;
				// command name
				byte[] commandNameData = new byte[commandNameLength];
				stream.Read(commandNameData, 0, commandNameLength);
				commandName = Encoding.UTF8.GetString(commandNameData, 0, commandNameData.Length);
				index = index + commandNameLength;


				// length
				stream.Read(commandNameLengthData, 0, 4);
				if (BitConverter.IsLittleEndian == true)
				{
					commandNameLengthData = commandNameLengthData.Reverse().ToArray();
				}
				// The data-field length is checked only against the bytes left in the stream, not
				// against the pair's outer length.
				commandNameLength = BitConverter.ToInt32(commandNameLengthData, 0);
				if (commandNameLength < 0 || commandNameLength > stream.Length - stream.Position)
				{
					return new Dictionary<string, object>();
				}
				index = index + 4;

				// command data
				try
				{
					commandData = new byte[commandNameLength];
				}
				catch (Exception e)
				{
				}
				stream.Read(commandData, 0, commandNameLength);
				index = index + commandNameLength;
				// JSON entries are merged with Add, so a key already present from an earlier pair
				// throws ArgumentException, while binary pairs overwrite by name. Json.NET yields
				// long for integers and its own token types for nested objects and arrays.
				if (commandName == "JSON")
				{
					Dictionary<string, object> resultJson = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(Encoding.UTF8.GetString(commandData, 0, commandData.Length));
					foreach ( KeyValuePair<string, object> pair in resultJson )
					{
						result.Add(pair.Key, pair.Value);
					}
				}
				else
				{
					result[commandName] = commandData;
				}
			}
			return result;
		}
	}
}
