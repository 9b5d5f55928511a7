/*
 * Forwards configuration updates and queries straight to the object that
 * DataAccessHelper.GetDataAccess() returns, adding no checks or logic of its own.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.Sistema;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    /// <summary>
    /// Facade for system configuration.
    /// </summary>
    public class Configuracion
    {
        /// <summary>
        /// Returns the data-access result unchanged.
        /// </summary>
        public static int Actualizar(Lanmefen.Entities.Sistema.Configuracion oConfiguracion)
        {
            return DataAccessHelper.GetDataAccess().Actualizar_Configuracion(oConfiguracion);
        }

        /// <summary>
        /// Returns the data-access list as it comes back, with no filtering, sorting or checks for
        /// null or empty results.
        /// </summary>
        public static List<Lanmefen.Entities.Sistema.Configuracion> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Configuracion();
        }
    }
}
