/*
 * Reloj records and their Temporal_Reloj rows: CRUD calls for Reloj, inserts and reads of
 * temporary rows, and removal by Id_Archivo through Eliminar_Archivo_Temporal, all passed straight
 * to the data layer.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.Asistencia;
using System.Collections.Generic;
using System.Transactions;

namespace Lanmefen.Business
{
    public class Relojes
    {
        public static int Eliminar_Archivo_Temporal(int Id_Archivo)
        {
            return DataAccessHelper.GetDataAccess().Eliminar_Archivo_Temporal(Id_Archivo);
        }
        public static int Insertar(Reloj oReloj)
        {
            return DataAccessHelper.GetDataAccess().Insertar_Reloj(oReloj);
        }
        public static int Actualizar(Reloj oReloj)
        {
            return DataAccessHelper.GetDataAccess().Actualizar_Reloj(oReloj);
        }
        public static int Eliminar(Reloj oReloj)
        {
            return DataAccessHelper.GetDataAccess().Eliminar_Reloj(oReloj);
        }
        public static List<Reloj> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Reloj();
        }


        /// <summary>
        /// Temporal returns the data layer's int, while Temporal_Ingreso and Temporal_Ssalida
        /// return strings from Ingreso_Tempral_Reloj and Salida_Tempral_Reloj; each passes the same
        /// Temporal_Reloj argument unchanged.
        /// </summary>
        public static int Temporal(Temporal_Reloj oReloj)
        {
            return DataAccessHelper.GetDataAccess().Insertar_Temporal_Reloj(oReloj);
        }
        public static string Temporal_Ingreso(Temporal_Reloj oReloj)
        {
            return DataAccessHelper.GetDataAccess().Ingreso_Tempral_Reloj(oReloj);
        }
        public static string Temporal_Ssalida(Temporal_Reloj oReloj)
        {
            return DataAccessHelper.GetDataAccess().Salida_Tempral_Reloj(oReloj);
        }
    }
}
