/*
 * Concepto queries and writes that pass straight through to the data layer; the three reads differ
 * only in which keys narrow the result.
 */
using System.Collections.Generic;
using Lanmefen.Data;
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using Lanmefen.Entities.Configuracion;


namespace Lanmefen.Business
{
    public class Concepto
    {
        /// <summary>
        /// Concepts tied to one employee within one period.
        /// </summary>
        public static List<Lanmefen.Entities.Configuracion.Concepto> Consultar_Periodo(int Id_Empleado, int Id_Periodo)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Concepto_Periodo(Id_Empleado, Id_Periodo);
        }
        /// <summary>
        /// Narrowed by both IdSede and IdPercibo, whereas Consultar_All filters by IdPercibo alone.
        /// </summary>
        public static List<Lanmefen.Entities.Configuracion.Concepto> Consultar(int IdSede, int IdPercibo)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Concepto(IdSede, IdPercibo);
        }

        public static List<Lanmefen.Entities.Configuracion.Concepto> Consultar_All(int IdPercibo)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Concepto_Percibo(IdPercibo);
        }
        /// <summary>
        /// There is no Actualizar here; Insertar and Eliminar are the only writes.
        /// </summary>
        public static int Insertar(Lanmefen.Entities.Configuracion.Concepto oConcepto)
        {
            return DataAccessHelper.GetDataAccess().Insertar_Concepto(oConcepto);
        }
        public static int Eliminar(Lanmefen.Entities.Configuracion.Concepto oConcepto)
        {
            return DataAccessHelper.GetDataAccess().Eliminar_Concepto(oConcepto);
        }
    }
}
