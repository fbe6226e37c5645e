/*
 * Thin static wrappers: IsJson defers to JsonSplit.IsJson, and ScriptDeserialize turns text into a
 * T through Newtonsoft's JsonConvert.
 */
using Newtonsoft.Json;
using TorroFen.Controllers;

namespace TorroFen.Service
{
    internal static class SerializationHelper
    {
        internal static bool IsJson(string text)
        {
            return JsonSplit.IsJson(text);
        }

        internal static T? ScriptDeserialize<T>(string text)
        {
            return JsonConvert.DeserializeObject<T>(text);
        }
    }
}
