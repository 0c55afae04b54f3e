// Stand-in for Codeplex.Data.DynamicJson (DynamicJson.dll): the one member called, Serialize, handed to Newtonsoft.Json.
using Newtonsoft.Json;

namespace Codeplex.Data
{
    public class DynamicJson
    {
        public static string Serialize(object obj) => JsonConvert.SerializeObject(obj);
    }
}
