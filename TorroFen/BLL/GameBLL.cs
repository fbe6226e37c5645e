/*
 * Returns the game list by passing FindAll directly to a private UserDAL instance.
 */
using System.Collections.Generic;
using OSExtension;
using OSExtension.ViewModels;

namespace TorroFen.BLL
{
    internal class GameBLL
    {
        private readonly UserDAL dal = new UserDAL();

        internal List<Game> FindAll()
        {
            return dal.GameFindAll();
        }
    }
}
