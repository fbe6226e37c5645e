/*
 * Base result with a raw Data string, empty by default, and a flag that starts true.
 */
#nullable disable warnings

namespace TorroFen.Controllers;

/// <summary>
/// 基础返回类
/// </summary>
public class NetBase
{
    public bool IsJSONResult = true;

    public string Data = string.Empty;
}
