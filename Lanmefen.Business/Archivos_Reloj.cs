/*
 * Static pass-through methods for Archivo_Reloj records: each call fetches the data-access object
 * from DataAccessHelper.GetDataAccess() and returns its result unchanged, with no transaction or
 * validation here.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.Asistencia;
using System.Collections.Generic;
using System.Transactions;

namespace Lanmefen.Business
{
    public class Archivos_Reloj
    {
        public static int Insertar(Archivo_Reloj oReloj)
        {
            return DataAccessHelper.GetDataAccess().Insertar_Archivos_Reloj(oReloj);
        }
        public static int Actualizar(Archivo_Reloj oReloj)
        {
            return DataAccessHelper.GetDataAccess().Actualizar_Archivos_Reloj(oReloj);
        }
        public static int Eliminar(Archivo_Reloj oReloj)
        {
            return DataAccessHelper.GetDataAccess().Eliminar_Archivos_Reloj(oReloj);
        }
        /// <summary>
        /// Takes no filter, so the list is whatever Consultar_Archivo_Reloj returns.
        /// </summary>
        public static List<Archivo_Reloj> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Archivo_Reloj();
        }
    }  
}
