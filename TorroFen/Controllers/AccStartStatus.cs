/*
 * Holds one settable flag, false until some code sets it.
 */
namespace TorroFen.Controllers
{
    /// <summary>
    /// 全局加速状态
    /// </summary>
    public class AccStartStatus
    {
        public bool IsStart { get; set; }
    }
}
