/*
 * Routes cost-centre queries and changes to the data layer. Consultar passes a whole CentroCosto
 * to the query, while Insertar, Eliminar and Actualizar each send one object and return the data
 * layer's int result, with no checks added here.
 */
using Lanmefen.Data.DataAccessLayer;
using System.Collections.Generic;
using Lanmefen.Entities.General;

namespace Lanmefen.Business
{
    public class CentroCostos
    {
        public static List<CentroCosto> Consultar(CentroCosto oCentroCosto)
        {
            return DataAccessHelper.GetDataAccess().Consultar_CentroCosto(oCentroCosto);
        }

        public static int Insertar(CentroCosto oCentroCosto)
        {
            return DataAccessHelper.GetDataAccess().Insertar_CentroCosto(oCentroCosto);
        }

        public static int Eliminar(CentroCosto oCentroCosto)
        {
            return DataAccessHelper.GetDataAccess().Eliminar_CentroCosto(oCentroCosto);
        }

        public static int Actualizar(CentroCosto oCentroCosto)
        {
            return DataAccessHelper.GetDataAccess().Actualizar_CentroCosto(oCentroCosto);
        }
    }
}
