/*
 * Commission operations as static pass-throughs: every method fetches the data-access object and
 * returns its result with no validation or transaction of its own.
 */
using Lanmefen.Data;
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using Lanmefen.Entities.Configuracion;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class Comision
    {
        /// <summary>
        /// Filter query driven by the fields set on oComision.
        /// </summary>
        public static List<Lanmefen.Entities.Configuracion.Comision> Consultar(Lanmefen.Entities.Configuracion.Comision oComision)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Comision(oComision);
        }

        /// <summary>
        /// Takes the same entity type as Consultar but goes to Consultar_Comision_By_ID; it still
        /// returns a list, so callers handle an empty result rather than a single entity.
        /// </summary>
        public static List<Lanmefen.Entities.Configuracion.Comision> Consultar_By_ID(Lanmefen.Entities.Configuracion.Comision oComision)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Comision_By_ID(oComision); 
        }

        public static int Insertar(Lanmefen.Entities.Configuracion.Comision oComision)
        {
            return DataAccessHelper.GetDataAccess().Insertar_Comision(oComision);
        }
        public static int Actualizar(Lanmefen.Entities.Configuracion.Comision oComision)
        {
            return DataAccessHelper.GetDataAccess().Actualizar_Comision(oComision);
        }
        public static int Eliminar(Lanmefen.Entities.Configuracion.Comision oComision)
        {
            return DataAccessHelper.GetDataAccess().Eliminar_Comision(oComision);
        }
    }
}
