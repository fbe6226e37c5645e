/*
 * Checks whether text parses as a JSON object with Newtonsoft's JObject.Parse.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TorroFen.Controllers;

/// <summary>
/// Json 拆包
/// </summary>
internal class JsonSplit
{
    /// <summary>
    /// 判断一个字符串是否为合法Json
    /// </summary>
    /// <param name="jsonStr"></param>
    /// <returns></returns>
    public static bool IsJson(string jsonStr)
    {
        try
        {
            // A valid JSON array or scalar also returns false, because JObject.Parse accepts only
            // an object.
            JObject.Parse(jsonStr);
            return true;
        }
        catch (JsonReaderException)
        {
            return false;
        }
    }
}
