namespace TorroFen.BLL
{
    /// <summary>
    /// Constructed by the views; no member of it is called yet.
    /// </summary>
    internal class UserBLL
    {
    }
}
