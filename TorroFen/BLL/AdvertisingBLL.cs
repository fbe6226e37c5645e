/*
 * Returns the advertising list by passing FindAll straight to a private UserDAL instance,
 * unchanged.
 */
using System.Collections.Generic;
using OSExtension;
using OSExtension.ViewModels;

namespace TorroFen.BLL
{
    internal class AdvertisingBLL
    {
        private readonly UserDAL dal = new UserDAL();

        internal List<Advertising> FindAll()
        {
            return dal.AdvertisingFindAll();
        }
    }
}
