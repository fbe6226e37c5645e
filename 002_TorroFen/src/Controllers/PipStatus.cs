namespace TorroFen.Controllers
{
    /// <summary>
    /// What the helper is told to do with the settings it receives.
    /// </summary>
    public enum PipStatus
    {
        Start,
        Stop
    }
}
