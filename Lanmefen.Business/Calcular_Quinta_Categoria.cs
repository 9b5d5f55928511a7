/*
 * Hands Quinta Categoria projection and retention requests to the data layer: Proyeccion forwards
 * its five filters in the same order, and the retention methods read or update retention rows.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.Planilla;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class Calcular_Quinta_Categoria
    {
        public static List<QuintaCategoria> Proyeccion(int i_Anio, int i_Todos, int i_TipoTrabajador, int i_Sede, int i_Tipo)
        {
            return DataAccessHelper.GetDataAccess().Proyectar_Quinta_Categoria(i_Anio, i_Todos, i_TipoTrabajador,i_Sede, i_Tipo);
        }

        public static List<Retenciones> Consultar_Retenciones(int i_Anio, int i_Tipo_Empleado)
        {
            // The data call takes the employee type before the year, so the two arguments are
            // swapped here.
            return DataAccessHelper.GetDataAccess().Consultar_Retenciones(i_Tipo_Empleado, i_Anio);
        }

        public static int Actualizar_Retenciones(Retenciones oRetenciones)
        {
            return DataAccessHelper.GetDataAccess().Actualizar_Retenciones(oRetenciones);
        }
    }
}
