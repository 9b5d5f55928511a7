/*
 * Returns the TipoTrabajador lookup list from the data layer as Item entries, unchanged.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using Lanmefen.Entities.InformePlanilla;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class TipoTrabajador
    {
        public static List<Item> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_TipoTrabajador();
        }
    }
}
