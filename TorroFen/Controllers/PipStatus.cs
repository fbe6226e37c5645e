using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace TorroFen.Controllers
{
    /// <summary>
    /// What the helper is told to do with the settings it receives; it is sent as its name.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum PipStatus
    {
        Start,
        Stop
    }
}
