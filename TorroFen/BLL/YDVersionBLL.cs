using OSExtension;
using OSExtension.ViewModels;

namespace TorroFen.BLL
{
    internal class YDVersionBLL
    {
        private readonly UserDAL dal = new UserDAL();

        /// <summary>
        /// Null when no release has that ID.
        /// </summary>
        internal YDVersion? Find(string id)
        {
            return dal.YDVersionFind(id);
        }
    }
}
