/*
 * Lists the stages a connection passes through and turns a stage into display text.
 */
namespace TorroFen.Enums
{
    enum State
    {
        NONE,
        Setting_Proxies,
        Creating_SSLocalProcess,
        Starting_SSLocalProcess,
        Built_Routetable,
        Proxy_Curren_Gameserver,
        Schedulering_WkrProcess,
        Connecting_Server,
        Connect_Server_Successed,
    }

    static class StateExtension
    {
        /// <summary>
        /// NONE maps to a fixed prompt; every other member shows its identifier as written,
        /// underscores included, e.g. Connecting_Server.
        /// </summary>
        internal static string GetStatusString(State state) =>
            state == State.NONE ? "Waiting for command" : state.ToString();
    }
}
