/*
 * Reads EPS situation lists by code: Consultar_Deactivo always sends 2, the parameterless
 * Consultar_Activo sends 1, and its overload sends any code the caller gives.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class SituacionEPS
    {
        public static List<Item> Consultar_Deactivo()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Situacion_EPS(2);
        }

        public static List<Item> Consultar_Activo()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Situacion_EPS(1);
        }

        public static List<Item> Consultar_Activo(int Codigo)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Situacion_EPS(Codigo);
        }
    }
}
