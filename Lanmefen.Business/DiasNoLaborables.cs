/*
 * Dias_No_Laborables records managed through four static calls that hand the entity to the data
 * layer and return its result; Consultar takes no filter.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.Asistencia;
using System.Collections.Generic;
using System.Transactions;

namespace Lanmefen.Business
{
    public class DiasNoLaborables
    {
        public static int Insertar(Dias_No_Laborables oDiaNoLaborable)
        {
            return DataAccessHelper.GetDataAccess().Insertar_Dia(oDiaNoLaborable);
        }
        public static int Actualizar(Dias_No_Laborables oDiaNoLaborable)
        {
            return DataAccessHelper.GetDataAccess().Actualizar_Dia(oDiaNoLaborable);
        }
        public static int Eliminar(Dias_No_Laborables oDiaNoLaborable)
        {
            return DataAccessHelper.GetDataAccess().Eliminar_Dia(oDiaNoLaborable);
        }
        /// <summary>
        /// Goes through Consultar_Dias_No_Labirables, spelled that way on the data side.
        /// </summary>
        public static List<Dias_No_Laborables> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Dias_No_Labirables();
        }



    }
}
