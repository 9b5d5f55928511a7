/*
 * Departamento operations, each handing its arguments to the data layer and returning the result
 * without validation or transaction.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using Lanmefen.Entities.Configuracion;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class Departamento
    {
        /// <summary>
        /// Filters by whatever fields are set on the passed Departamento and returns full entities.
        /// </summary>
        public static List<Lanmefen.Entities.Configuracion.Departamento> Consultar(Lanmefen.Entities.Configuracion.Departamento oDepartamento)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Departamento(oDepartamento);
        }
        /// <summary>
        /// Generic lookup returning Item entries instead of Departamento entities; Campo, valor and
        /// tipo are forwarded untouched, so their meaning is settled entirely by
        /// Consultar_Departamento.
        /// </summary>
        public static List<Item> Consultar(string Campo, string valor, int tipo)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Departamento(Campo, valor, tipo);
        }
        public static int Insertar(Lanmefen.Entities.Configuracion.Departamento oDepartamento)
        {
            return DataAccessHelper.GetDataAccess().Insertar_Departamento(oDepartamento);
        }
        public static int Actualizar(Lanmefen.Entities.Configuracion.Departamento oDepartamento)
        {
            return DataAccessHelper.GetDataAccess().Actualizar_Departamento(oDepartamento);
        }
        public static int Eliminar(Lanmefen.Entities.Configuracion.Departamento oDepartamento)
        {
            return DataAccessHelper.GetDataAccess().Eliminar_Departamento(oDepartamento);
        }
    }
}
