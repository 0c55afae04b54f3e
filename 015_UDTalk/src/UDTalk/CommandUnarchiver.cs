/*
 * Reverses CommandArchiver by reading records that each start with a four-byte big-endian length
 * and hold a name field and a data field, each with its own big-endian length. The fields of the
 * "JSON" record are parsed and merged into the result. For any other record, its name becomes a
 * key holding its raw bytes. Any negative or oversized length makes the whole call return an empty
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Linq;

using Newtonsoft.Json;

namespace UDTalk
{
	public static class CommandUnarchiver
	{
		public static Dictionary< String, object > unarchiveCommand( byte[] data )
		{
			Dictionary<string,object> dict = new Dictionary<string, object>();

			MemoryStream stream = new MemoryStream( data );
			long totalValue = stream.Length;
			int receivedSize = 0;
			
			while( totalValue > 0 )
			{
				byte[] tmpArray = new byte[ 4 ];
				stream.Read( tmpArray, 0, 4 );
				if(BitConverter.IsLittleEndian) {
					tmpArray = tmpArray.Reverse().ToArray();
				}
				int argSize = BitConverter.ToInt32(tmpArray, 0);
				// Outer records over 10 MiB (10,485,760 bytes) are refused.
				if(argSize < 0 || argSize > 1024 * 1024 * 10) {
					return new Dictionary<string, object>();
				}
				receivedSize += 4;
				totalValue -= 4 + argSize;

				string typeName = "";
				byte[] argData = null;
				byte[] intArray = new byte[ 4 ];
				
				for(int i=0; i<2; i++)
				{
					stream.Read( intArray, 0, 4 );
					if(BitConverter.IsLittleEndian) {
						intArray = intArray.Reverse().ToArray();
					}
					int dataSize = BitConverter.ToInt32(intArray, 0);
					// An inner field may not claim more bytes than remain in the stream.
					if(dataSize < 0 || dataSize > stream.Length - stream.Position) {
						return new Dictionary<string, object>();
					}
					receivedSize += 4;
					
					byte[] argumentData = new byte[ dataSize ];
					stream.Read( argumentData, 0, dataSize );
					receivedSize += dataSize;
					if(i==0) {
						typeName = Encoding.UTF8.GetString( argumentData, 0, argumentData.Length );
					} else {
						argData = argumentData;
					}
				}
				
				if(typeName == "JSON")
				{
					Dictionary<string, object> argDict = JsonConvert.DeserializeObject<Dictionary<string, object>>( Encoding.UTF8.GetString( argData, 0, argData.Length ) );
					foreach (var item in argDict)
					{
						// Add throws if an earlier record already set this key, while binary
						// records overwrite through the indexer.
						dict.Add( item.Key, item.Value );
					}
				}
				else
				{
					dict[ typeName ] = argData;
				}
			}

			return dict;
		}
	}
}
