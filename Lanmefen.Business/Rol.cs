/*
 * Role operations pass straight to the data layer, with Modificar and Eliminar returning bool
 * where Insertar returns int; ObtenerEmpresa is the one member that skips the data layer.
 */
using Lanmefen.Constantes;
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.Sistema;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class Rol
    {
        public static int Insertar(Lanmefen.Entities.Sistema.Rol obj)
        {
            return DataAccessHelper.GetDataAccess().Insertar_Rol(obj);
        }
        public static bool Modificar(Lanmefen.Entities.Sistema.Rol obj)
        {
            return DataAccessHelper.GetDataAccess().Modificar_Rol(obj);
        }
        /// <summary>
        /// Deletes by string Codigo, the same key that Consultar(string) filters on.
        /// </summary>
        public static bool Eliminar(string Codigo)
        {
            return DataAccessHelper.GetDataAccess().Eliminar_Rol(Codigo);
        }
        public static List<Lanmefen.Entities.Sistema.Rol> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Rol();
        }
        public static List<Lanmefen.Entities.Sistema.Rol> Consultar(string Codigo)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Rol(Codigo);
        }
        /// <summary>
        /// Reads the static Globales.gNombreEmpresa, so it returns whatever was last assigned
        /// there, with no database call.
        /// </summary>
        public static string ObtenerEmpresa()
        {
            return Globales.gNombreEmpresa;
        }
    }
}
