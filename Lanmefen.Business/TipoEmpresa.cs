/*
 * Unlike Comun.Consultar_Regimen_Laboral, this calls the data layer's Consultar_RegimenLaboral
 * with no company-type argument.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using Lanmefen.Entities.InformePlanilla;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class TipoEmpresa
    {
        public static List<Item> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_RegimenLaboral();
        }
    }
}
