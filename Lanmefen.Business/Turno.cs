/*
 * Reads and maintains Turno items through the data layer. Insertar, Actualizar and Eliminar share
 * one maintenance call and are told apart by the mode 1, 2 or 3.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using Lanmefen.Entities.InformePlanilla;
using System.Collections.Generic;

namespace Lanmefen.Business
{
    public class Turno
    {
        public static List<Item> Consultar()
        {
            return DataAccessHelper.GetDataAccess().Consultar_Turno();
        }

        /// <summary>
        /// Loads the full list and picks the first Item whose Codigo matches; List.Find gives null
        /// when none does, so callers must check.
        /// </summary>
        public static Item Consultar(int iCodigo)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Turno().Find(p => p.Codigo == iCodigo);
        }

        public static int Insertar(Item oTurno)
        {
            return DataAccessHelper.GetDataAccess().Mantenimiento_Turno(oTurno, 1);
        }

        public static int Actualizar(Item oTurno)
        {
            return DataAccessHelper.GetDataAccess().Mantenimiento_Turno(oTurno, 2);
        }

        public static int Eliminar(Item oTurno)
        {
            return DataAccessHelper.GetDataAccess().Mantenimiento_Turno(oTurno, 3);
        }
    }
}
