/*
 * Routes Sucursal queries and changes to the data layer. One Consultar takes a Sucursal and
 * returns full Sucursal rows; the other takes a field, a value and a type and returns Item pairs.
 * Insertar, Actualizar and Eliminar return the data layer's int.
 */
using Lanmefen.Data.DataAccessLayer;
using System.Collections.Generic;
using Lanmefen.Entities;
using Lanmefen.Entities.General;

namespace Lanmefen.Business
{
    public class Sede
    {
        public static List<Sucursal> Consultar(Sucursal oSucursal)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Sede(oSucursal);
        }

        /// <summary>
        /// All three arguments are passed through unchanged, and their meaning is set by the data
        /// layer.
        /// </summary>
        public static List<Item> Consultar(string Campo, string valor, int tipo)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Sede(Campo,valor, tipo);
        }

        public static int Insertar(Sucursal oSucursal)
        {
            return DataAccessHelper.GetDataAccess().Insertar_Sede(oSucursal);
        }

        public static int Actualizar(Sucursal oSucursal)
        {
            return DataAccessHelper.GetDataAccess().Actualizar_Sede(oSucursal);
        }

        public static int Eliminar(Sucursal oSucursal)
        {
            return DataAccessHelper.GetDataAccess().Eliminar_Sede(oSucursal);
        }
    }
}
