namespace TorroFen.Common
{
    /// <summary>
    /// Named by MessageBoxViewStop's using static line; it has no members of its own.
    /// </summary>
    internal static class SettingUtils
    {
    }
}
