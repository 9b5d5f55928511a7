/*
 * Returns the NivelEducativo lookup list from the data layer as Item entries, with no filtering
 * here.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using Lanmefen.Entities.InformePlanilla;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class NivelEducativo
    {
        public static List<Item> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_NivelEducativo();
        }
    }
}
