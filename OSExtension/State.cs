/// <summary>
/// 定义应用程序进程运行时的状态类。
/// </summary>
namespace OSExtension
{
    /// <summary>
    /// Lists process run states in life-cycle order; with no explicit values, Waiting is 0 and
    /// Terminating is 5, so default(State) is Waiting.
    /// </summary>
    public enum State
    {
        /// <summary>
        /// 等待（状态还不确定）
        /// </summary>
        Waiting,
        /// <summary>
        /// 正在启动中
        /// </summary>
        Starting,
        /// <summary>
        /// 已启动（正在运行中）
        /// </summary>
        Started,
        /// <summary>
        /// 正在停止中
        /// </summary>
        Stopping,
        /// <summary>
        /// 已停止（没有运行，但还没有退出）
        /// </summary>
        Stopped,
        /// <summary>
        /// 已经完全退出
        /// </summary>
        Terminating
    }
}
