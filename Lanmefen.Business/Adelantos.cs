/*
 * Passes advance records between callers and the data layer: Conultar_Quincena reads them for a
 * period, year and category, while Insertar and Actualizar write one record each and return the
 * data layer's int result unchanged.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.InformePlanilla;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class Adelantos
    {
        public static List<Lanmefen.Entities.InformePlanilla.Adelantos> Conultar_Quincena(int Id_Periodo, int Anio, int Id_Categoria)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Quincenas(Id_Periodo, Anio, Id_Categoria);
        }

        public static int Insertar(Lanmefen.Entities.InformePlanilla.Adelantos oAdelantos)
        {
            return DataAccessHelper.GetDataAccess().Insertar_Adelantos(oAdelantos);
        }

        public static int Actualizar(Lanmefen.Entities.InformePlanilla.Adelantos oAdelantos)
        {
            return DataAccessHelper.GetDataAccess().Actualizar_Adelantos(oAdelantos);
        }
    }
}
