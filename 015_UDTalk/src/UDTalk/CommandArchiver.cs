/*
 * Serializes a command dictionary into one byte array for sending. Each entry whose value is a
 * byte array becomes its own record of name and bytes. Every other entry, null included, is
 * collected into one JSON object, placed first under the record name "JSON". recursiveData then
 * writes each record, and each of its two fields, behind a four-byte length.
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
	class CommandArchiver
	{
		public static byte[] archiveCommand(Dictionary<string, object> command)
		{
			Dictionary< string, object > normalDataDict = new Dictionary<string, object>();
			Dictionary< string, object > binaryDataDict = new Dictionary<string, object>();
			
			foreach (var item in command)
			{
				// A null value has no type to ask for, so it is tested first and goes into the
				// JSON object as null.
				if (item.Value == null || !item.Value.GetType().Equals( typeof(byte[]) ))
				{
					normalDataDict.Add( item.Key, item.Value );
				}
				else
				{
					binaryDataDict.Add( item.Key, item.Value );
				}
			}
			String normalJson = JsonConvert.SerializeObject( normalDataDict );
			
			List< object > dataList = new List<object>();
			List< object > argumentList = new List<object>();
			argumentList.Add( Encoding.UTF8.GetBytes( "JSON" ) );
			argumentList.Add( Encoding.UTF8.GetBytes( normalJson ) );
			dataList.Add( argumentList );
			
			foreach (var item in binaryDataDict)
			{
				List< object > argumentList2 = new List<object>();
				argumentList2.Add( Encoding.UTF8.GetBytes( item.Key ) );
				argumentList2.Add( item.Value );
				dataList.Add( argumentList2 );
			}
			
			MemoryStream stream = new MemoryStream();
			recursiveData( stream, dataList );
			
			byte[] data = new byte[ stream.Length ];
			System.Buffer.BlockCopy( stream.ToArray(), 0, data, 0, (int)stream.Length );
			
			return data;
		}

		/// <summary>
		/// Each list is written as a length prefix followed by its recursively written contents.
		/// Any other non-null item must be a byte array or the cast throws. Lengths are the
		/// BitConverter bytes reversed, which is big-endian on little-endian hosts, so a 5-byte
		/// field is written as 00 00 00 05 followed by the bytes.
		/// </summary>
		private static void recursiveData(MemoryStream stream, List<object> dataList)
		{
			foreach (var item in dataList)
			{
				if(item == null) continue;
				if( item.GetType().Equals(typeof(List<object>)) )
				{
					MemoryStream argsStream = new MemoryStream();
					recursiveData( argsStream, (List<object>)item );

					byte[] dataSizeArray = BitConverter.GetBytes( (int)argsStream.Length );
					dataSizeArray = dataSizeArray.Reverse().ToArray();
					stream.Write( dataSizeArray, 0, dataSizeArray.Length );
					argsStream.WriteTo( stream );
				}
				else
				{
					byte[] argData = (byte[])item;

					byte[] dataSizeArray = BitConverter.GetBytes( argData.Length );
					dataSizeArray = dataSizeArray.Reverse().ToArray();
					stream.Write( dataSizeArray, 0, dataSizeArray.Length );
					stream.Write( argData, 0, argData.Length );
				}
			}
		}
	}
}
