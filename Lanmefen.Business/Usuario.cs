/*
 * User operations passed straight to the data layer, plus two cross-lookups between users and
 * profiles.
 */
using System.Collections.Generic;
using Lanmefen.Data;
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using Lanmefen.Entities.Sistema;
using System.Transactions;

namespace Lanmefen.Business
{
    public class Usuario
    {
        public static int Insertar(Lanmefen.Entities.Sistema.Usuario obj)
        {
            return DataAccessHelper.GetDataAccess().Insertar_Usuario(obj);
        }
        /// <summary>
        /// Actualizar maps to Modificar_Usuario on the data side.
        /// </summary>
        public static int Actualizar(Lanmefen.Entities.Sistema.Usuario obj)
        {
            return DataAccessHelper.GetDataAccess().Modificar_Usuario(obj);
        }
        /// <summary>
        /// Deletes by integer Id rather than by entity.
        /// </summary>
        public static int Eliminar(int Id)
        {
            return DataAccessHelper.GetDataAccess().Eliminar_Usuario(Id);
        }
        /// <summary>
        /// Users for one profile ID, while Consultar_Perfil goes the other way and returns the
        /// profiles of one user ID.
        /// </summary>
        public static List<Lanmefen.Entities.Sistema.Usuario> Consultar_Usuario(int iPerfilId)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Usuarios_Perfil(iPerfilId);
        }
        public static List<Lanmefen.Entities.Sistema.Usuario> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Usuarios();
        }
        public static List<Lanmefen.Entities.Sistema.Perfil> Consultar_Perfil(int iUserId)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Perfil(iUserId);
        }
    }
}
