/*
 * Reads the detail rows of a bonus, using the passed Bonificacion_Detalle as the filter and
 * handing it straight to Consultar_Detalle_Bonificacion.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.Planilla;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class Bonificacion_Detalle
    {
        public static List<Lanmefen.Entities.Planilla.Bonificacion_Detalle> Consultar(Lanmefen.Entities.Planilla.Bonificacion_Detalle oBonificacion_Detalle)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Detalle_Bonificacion(oBonificacion_Detalle);
        }
    }
}
