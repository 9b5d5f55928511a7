/*
 * Percibo catalogue access: reads by filter entity, by ID, by a fixed type code or for
 * commissions, plus writes and activation toggles, each a direct call to the data layer whose
 * result is returned unchanged.
 */
using Lanmefen.Data;
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.Configuracion;
using System.Collections.Generic;


namespace Lanmefen.Business
{
    public class Percibo
    {

        public static List<Lanmefen.Entities.Configuracion.Percibo> Consultar(Lanmefen.Entities.Configuracion.Percibo oPercibo)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Percibo(oPercibo);

        }

        /// <summary>
        /// Even the lookup by ID yields a list rather than a single entity.
        /// </summary>
        public static List<Lanmefen.Entities.Configuracion.Percibo> Consultar(int iPerciboId)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Percibo_By_Id(iPerciboId);

        }

        /// <summary>
        /// Consultar_Ingreso, Consultar_Descuento and Consultar_Tributos call the same
        /// Consultar_Percibo overload and differ only in the fixed code they pass: 1, 2 and 3.
        /// </summary>
        public static List<Lanmefen.Entities.Configuracion.Percibo> Consultar_Ingreso()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Percibo(1);
        }

        public static List<Lanmefen.Entities.Configuracion.Percibo> Consultar_Descuento()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Percibo(2);
        }
        public static List<Lanmefen.Entities.Configuracion.Percibo> Consultar_Tributos()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Percibo(3);
        }

        /// <summary>
        /// Tipo goes unchanged to Consultar_PerciboComision, a separate query from the fixed-code
        /// reads above.
        /// </summary>
        public static List<Lanmefen.Entities.Configuracion.Percibo> Consultar_Percibo_Comision(int Tipo) 
        {
            return DataAccessHelper.GetDataAccess().Consultar_PerciboComision(Tipo);
        }

        public static int Insertar(Lanmefen.Entities.Configuracion.Percibo oPercibo)
        {
            return DataAccessHelper.GetDataAccess().Insertar_Percibo(oPercibo);
        }

        public static int Actualizar(Lanmefen.Entities.Configuracion.Percibo oPercibo)
        {
            return DataAccessHelper.GetDataAccess().Actualizar_Percibo(oPercibo);
        }

        public static int Eliminar(Lanmefen.Entities.Configuracion.Percibo oPercibo)
        {
            return DataAccessHelper.GetDataAccess().Eliminar_Percibo(oPercibo);
        }


        /// <summary>
        /// Activar and Inactivar take the numeric Codigo rather than an entity, unlike Insertar,
        /// Actualizar and Eliminar.
        /// </summary>
        public static int Activar(int Codigo)
        {
            return DataAccessHelper.GetDataAccess().Activar_Percibo(Codigo);
        }

        public static int Inactivar(int Codigo)
        {
            return DataAccessHelper.GetDataAccess().Inactivar_Percibo(Codigo);
        }




    }
}
