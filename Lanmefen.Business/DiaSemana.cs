/*
 * Reads the DiaSemana rows for a year and period, and asks the data layer to create them for a
 * whole year, returning its int result.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.General;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class DiaSemana
    {
        public static List<Semana> Consultar(int Anio, int Id_Periodo)
        {
            return DataAccessHelper.GetDataAccess().Consultar_DiaSemana(Anio,Id_Periodo);
        }

        public static int Crear_DiaSemana(int Anio)
        {
            return DataAccessHelper.GetDataAccess().Crear_DiaSemana(Anio);
        }
    }
}
