/*
 * Packs a string-keyed command dictionary into one length-prefixed byte array that
 * CommandUnarchiver.unarchiveCommand reads back. archiveCommand puts byte-array values into raw
 * parts and every other value into a single JSON part. It builds a list of two-item layers with
 * the JSON layer first and passes it to recursiveData. recursiveData writes every list and byte
 * array as a 4-byte big-endian length followed by its contents, sizing each nested list in a
 * scratch stream before writing that list's length.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UDTalk
{
    public class CommandArchiver
    {
        /// <summary>
        /// Example: an empty command serializes to the JSON text "{}", so the only layer is
        /// ["JSON", "{}"]. Its inner bytes total 4+4+4+2 = 14, so the result is 18 bytes: length
        /// 14, then length 4 and "JSON", then length 2 and "{}".
        /// </summary>
        public static byte[] archiveCommand(Dictionary<string, object> command)
        {
            Dictionary<string, object> jsonDictionary = new Dictionary<string, object>();
            Dictionary<string, object> byteDictionary = new Dictionary<string, object>();

            foreach (KeyValuePair<string, object> pair in command)
            {
                // Null values become empty strings in the JSON part, so the receiver gets ""
                // rather than null for that key.
                if (pair.Value != null)
                {
                    // This is an exact type match, so only byte[] values skip JSON; every other
                    // type, collections included, goes through JsonConvert.
                    if (!pair.Value.GetType().Equals(typeof(byte[])))
                    {
                        jsonDictionary.Add(pair.Key, pair.Value);
                    }
                    else
                    {
                        byteDictionary.Add(pair.Key, pair.Value);
                    }
                }
                else
                {
                    jsonDictionary.Add(pair.Key, "");
                }
            }

            string jsonString = JsonConvert.SerializeObject(jsonDictionary);
            List<object> data = new List<object>();
            List<object> jsonLayer = new List<object>();

            jsonLayer.Add(Encoding.UTF8.GetBytes("JSON"));
            jsonLayer.Add(Encoding.UTF8.GetBytes(jsonString));

            data.Add(jsonLayer);

            foreach (KeyValuePair<string, object> pair in byteDictionary)
            {
                List<object> layer = new List<object>();
                layer.Add(Encoding.UTF8.GetBytes(pair.Key));
                layer.Add(pair.Value);

                data.Add(layer);
            }

            MemoryStream stream = new MemoryStream();

            recursiveData(stream, data);

            byte[] output = new byte[stream.Length];
            Buffer.BlockCopy(stream.ToArray(), 0, output, 0, (int)stream.Length);

            return output;
        }

        /// <summary>
        /// Every element must be a List&lt;object&gt; or a byte[]: any other type fails the byte[]
        /// cast, and a null element fails at GetType.
        /// </summary>
        private static void recursiveData(MemoryStream stream, List<object> dataList)
        {
            foreach (object object_data in dataList)
            {
                if (object_data.GetType().Equals(typeof(List<object>)))
                {
                    MemoryStream stream2 = new MemoryStream();
                    recursiveData(stream2, (List<object>)object_data);

                    byte[] lengthByte = BitConverter.GetBytes((Int32)stream2.Length);

                    // BitConverter yields host byte order, so reversing on little-endian machines
                    // gives the big-endian order that the unarchiver and RoomTalkClient read.
                    if (BitConverter.IsLittleEndian)
                    {
                        lengthByte = lengthByte.Reverse().ToArray();
                    }
                    stream.Write(lengthByte, 0, lengthByte.Length);
                    stream2.WriteTo(stream);
                }
                else
                {
                    byte[] byteData = (byte[])object_data;

                    byte[] lengthByte = BitConverter.GetBytes(byteData.Length);

                    if (BitConverter.IsLittleEndian)
                    {
                        lengthByte = lengthByte.Reverse().ToArray();
                    }
                    stream.Write(lengthByte, 0, lengthByte.Length);
                    stream.Write(byteData, 0, byteData.Length);
                }
            }
        }
    }
}
