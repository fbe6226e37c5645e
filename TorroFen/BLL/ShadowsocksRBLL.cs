/*
 * Returns the ShadowsocksR server list by passing FindAll straight to a private UserDAL instance,
 * unchanged.
 */
using System.Collections.Generic;
using OSExtension;
using OSExtension.ViewModels;

namespace TorroFen.BLL
{
    internal class ShadowsocksRBLL
    {
        private readonly UserDAL dal = new UserDAL();

        internal List<ShadowsocksR> FindAll()
        {
            return dal.ShadowsocksRFindAll();
        }
    }
}
