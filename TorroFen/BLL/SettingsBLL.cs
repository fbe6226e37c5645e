/*
 * Fetches the settings record by delegating Find to a private UserDAL.
 */
using OSExtension;
using OSExtension.ViewModels;

namespace TorroFen.BLL
{
    internal class SettingsBLL
    {
        private readonly UserDAL dal = new UserDAL();

        internal Settings Find()
        {
            return dal.SettingsFind();
        }
    }
}
