/*
 * Cargo operations, each a static pass-through to the data layer that returns its result
 * unchanged.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using Lanmefen.Entities.Configuracion;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class Cargo
    {
        /// <summary>
        /// Filters by the fields of the passed Cargo entity and returns full entities.
        /// </summary>
        public static List<Lanmefen.Entities.Configuracion.Cargo> Consultar(Lanmefen.Entities.Configuracion.Cargo oCargo)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Cargo(oCargo);
        }
        /// <summary>
        /// Generic lookup that returns Item entries rather than Cargo entities; Campo, valor and
        /// tipo reach the data layer as given, with no checks here.
        /// </summary>
        public static List<Item> Consultar(string Campo, string valor, int tipo)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Cargo(Campo, valor, tipo);
        }
        public static int Insertar(Lanmefen.Entities.Configuracion.Cargo oCargo)
        {
            return DataAccessHelper.GetDataAccess().Insertar_Cargo(oCargo);
        }
        public static int Actualizar(Lanmefen.Entities.Configuracion.Cargo oCargo)
        {
            return DataAccessHelper.GetDataAccess().Actualizar_Cargo(oCargo);
        }
        public static int Eliminar(Lanmefen.Entities.Configuracion.Cargo oCargo)
        {
            return DataAccessHelper.GetDataAccess().Eliminar_Cargo(oCargo);
        }
    }
}
