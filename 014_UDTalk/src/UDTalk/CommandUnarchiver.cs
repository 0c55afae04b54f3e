/*
 * Decodes the byte layout written by CommandArchiver back into a dictionary. unarchiveCommand
 * reads one outer frame at a time: a 4-byte big-endian frame length, then a length-prefixed name
 * and a length-prefixed value. A frame named "JSON" is parsed with Newtonsoft.Json and its entries
 * are merged in, while any other frame stores its raw bytes under its name. Any length that fails
 * a check makes the whole call return a new empty dictionary, dropping entries already decoded.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;

namespace UDTalk
{
    public static class CommandUnarchiver
    {
        public static Dictionary<string, object> unarchiveCommand(byte[] data)
        {
            Dictionary<string, object> outputDictionary = new Dictionary<string, object>();

            MemoryStream streamData = new MemoryStream(data);

            long dataLength = streamData.Length;

            int receivedLength = 0;

            // dataLength counts down by each frame's declared size, so the loop ends once the
            // frame lengths add up to the input, and an empty array returns an empty dictionary at
            // once. Example: for an 18-byte input whose frame length is 14, dataLength becomes 18
            // - (4 + 14) = 0 after one frame.
            while (dataLength > 0)
            {
                byte[] lengthByteData = new byte[4];
                streamData.Read(lengthByteData, 0, 4);

                if (BitConverter.IsLittleEndian)
                {
                    lengthByteData = lengthByteData.Reverse().ToArray();
                }
                int tempDataLength = BitConverter.ToInt32(lengthByteData, 0);

                if (tempDataLength < 0 || tempDataLength > 10 * 1024 * 1024) //Prevent Memory Error, set it 10MB...
                {
                    return new Dictionary<string, object>();
                }
                receivedLength += 4;

                dataLength -= 4 + tempDataLength;

                string name = "";
                byte[] byteData = null;

                byte[] nameLengthByteData = new byte[4];
                streamData.Read(nameLengthByteData, 0, 4);

                if (BitConverter.IsLittleEndian)
                {
                    nameLengthByteData = nameLengthByteData.Reverse().ToArray();
                }
                int nameLength = BitConverter.ToInt32(nameLengthByteData, 0);
                receivedLength += 4;

                // Name and value lengths are checked against the bytes left in the stream, not
                // against the declared frame length.
                if (nameLength < 0 || nameLength > streamData.Length - streamData.Position)
                {
                    return new Dictionary<string, object>();
                }

                byte[] nameByteData = new byte[nameLength];
                streamData.Read(nameByteData, 0, nameLength);

                name = Encoding.UTF8.GetString(nameByteData, 0, nameByteData.Length);
                receivedLength += nameLength;

                // The name-length buffer is reused for the value length; Read overwrites all four
                // bytes before they are reversed again.
                streamData.Read(nameLengthByteData, 0, 4);

                if (BitConverter.IsLittleEndian)
                {
                    nameLengthByteData = nameLengthByteData.Reverse().ToArray();
                }
                nameLength = BitConverter.ToInt32(nameLengthByteData, 0);
                receivedLength += 4;

                if (nameLength < 0 || nameLength > streamData.Length - streamData.Position)
                {
                    return new Dictionary<string, object>();
                }

                byteData = new byte[nameLength];
                streamData.Read(byteData, 0, nameLength);
                receivedLength += nameLength;

                if (name == "JSON")
                {
                    // Newtonsoft.Json turns nested objects and arrays into JObject and JArray
                    // values, which callers such as RoomTalkDetector cast directly. Add throws if
                    // the key is already present, whereas raw frames below overwrite an existing
                    // key.
                    Dictionary<string, object> tempDictionary = JsonConvert.DeserializeObject<Dictionary<string, object>>(Encoding.UTF8.GetString(byteData, 0, byteData.Length));

                    foreach (KeyValuePair<string, object> pair in tempDictionary)
                    {
                        outputDictionary.Add(pair.Key, pair.Value);
                    }
                }
                else
                {
                    outputDictionary[name] = byteData;
                }
            }

            return outputDictionary;
        }
    }
}
