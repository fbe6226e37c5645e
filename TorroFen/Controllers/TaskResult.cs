namespace TorroFen.Controllers
{
    /// <summary>
    /// Whether a message was written to the pipe.
    /// </summary>
    public class TaskResult
    {
        public bool IsSuccess { get; set; }
    }
}
