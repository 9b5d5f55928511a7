/*
 * TipoHorario records and their Horarios_Laborales rows through static pass-throughs; schedule
 * rows are linked by Id_Tipo_Horario and are read and inserted separately from their TipoHorario,
 * with no transaction joining the two here.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.Asistencia;
using System.Collections.Generic;
using System.Transactions;

namespace Lanmefen.Business
{
    public class TipoHorario
    {
        public static int Insertar(Lanmefen.Entities.Asistencia.TipoHorario oTipoHorario)
        {
            return DataAccessHelper.GetDataAccess().Insertar_TipoHorario(oTipoHorario);
        }
        public static int Actualizar(Lanmefen.Entities.Asistencia.TipoHorario oTipoHorario)
        {
            return DataAccessHelper.GetDataAccess().Actualizar_TipoHorario(oTipoHorario);
        }
        public static int Eliminar(Lanmefen.Entities.Asistencia.TipoHorario oTipoHorario)
        {
            return DataAccessHelper.GetDataAccess().Eliminar_TipoHorario(oTipoHorario);
        }
        public static List<Lanmefen.Entities.Asistencia.TipoHorario> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_TipoHorario();
        }

        /// <summary>
        /// Reads only the rows for the given Id_Tipo_Horario.
        /// </summary>
        public static List<Horarios_Laborales> Consultar_Horarios(int Id_Tipo_Horario)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Horarios_Laborales(Id_Tipo_Horario);
        }
        /// <summary>
        /// Inserts one Horarios_Laborales row per call and returns the data layer's int result.
        /// </summary>
        public static int Insertar_Horarios(Horarios_Laborales oHorario)
        {
            return DataAccessHelper.GetDataAccess().Insertar_Horarios(oHorario);
        }
    }
}
