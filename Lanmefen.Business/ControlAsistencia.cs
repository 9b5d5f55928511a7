/*
 * Carries attendance-control records between callers and the data layer: one query filtered by
 * period, year, category, periodicity, a date range given as strings and a week number, plus
 * single-record insert and update that return the data layer's int.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.InformePlanilla;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class ControlAsistencia
    {
        /// <summary>
        /// All seven filters go through in the same order; the dates stay strings, so their format
        /// is whatever the data layer accepts.
        /// </summary>
        public static List<Lanmefen.Entities.InformePlanilla.ControlAsistencia> Consultar(int Id_Periodo, int Anio, int Id_Categoria,int IdPeriodicidad, string FechaInicio,string FechaFin,int iNroSemana)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Asistencia(Id_Periodo, Anio, Id_Categoria,IdPeriodicidad,FechaInicio,FechaFin,iNroSemana);
        }

        public static int Insertar(Lanmefen.Entities.InformePlanilla.ControlAsistencia oControlAsistencia)
        {
            return DataAccessHelper.GetDataAccess().Insertar_ControlAsistencia(oControlAsistencia);
        }

        public static int Actualizar(Lanmefen.Entities.InformePlanilla.ControlAsistencia oControlAsistencia)
        {
            return DataAccessHelper.GetDataAccess().Actualizar_ControlAsistencia(oControlAsistencia);
        }
    }
}
