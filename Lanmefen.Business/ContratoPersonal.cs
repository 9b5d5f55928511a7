/*
 * Two reads keyed by a date passed as the string s_Fecha with no parsing here; the first returns
 * ContratoPersonal entities, the second a raw DataTable from a separate data-layer method.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.Configuracion;
using System.Collections.Generic;
using System.Data;

namespace Lanmefen.Business
{
   public class ContratoPersonal
    {

        public static List<Lanmefen.Entities.Configuracion.ContratoPersonal> Consultar_Contratos_Vencidos(string s_Fecha)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Contratos_Vencidos(s_Fecha);
        }


        public static DataTable Consultar_Contratos_Vencidos_2(string s_Fecha)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Contratos_Vencidos_2(s_Fecha);
        }
    }
}
