/*
 * RegimenPensionario records through two reads and two writes, each a static pass-through that
 * returns the data layer's result.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.Configuracion;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class RegimenPensionario
    {
        /// <summary>
        /// Unfiltered overload; the one taking an entity narrows by its fields instead.
        /// </summary>
        public static List<Lanmefen.Entities.Configuracion.RegimenPensionario> Consultar_RegimenPensionario()
        {
            return DataAccessHelper.GetDataAccess().Consultar_RegimenPensionario();
        }
        /// <summary>
        /// The data side uses one method name for both reads too, picked by argument type.
        /// </summary>
        public static List<Lanmefen.Entities.Configuracion.RegimenPensionario> Consultar_RegimenPensionario(Lanmefen.Entities.Configuracion.RegimenPensionario oRegimenPensionario)
        {
            return DataAccessHelper.GetDataAccess().Consultar_RegimenPensionario(oRegimenPensionario);
        }
        /// <summary>
        /// There is no delete here; records change only through Insertar and Actualizar.
        /// </summary>
        public static int Insertar(Lanmefen.Entities.Configuracion.RegimenPensionario oRegimenPensionario)
        {
            return DataAccessHelper.GetDataAccess().Insertar_RegimenPensionario(oRegimenPensionario);
        }
        public static int Actualizar(Lanmefen.Entities.Configuracion.RegimenPensionario oRegimenPensionario)
        {
            return DataAccessHelper.GetDataAccess().Actualizar_RegimenPensionario(oRegimenPensionario);
        }
      

    }

}
