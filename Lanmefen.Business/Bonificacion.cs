/*
 * Writes a bonus header and one detail row as a unit inside a TransactionScope, committing only
 * when both calls return a positive value; Insertar and Actualizar differ only in the code they
 * pass to Mantenimiento_Bonificacion, 1 or 2.
 */
using Lanmefen.Entities.Planilla;
using System.Transactions;
using Lanmefen.Data.DataAccessLayer;

namespace Lanmefen.Business
{
    public class Bonificacion
    {
        public static int Insertar(Lanmefen.Entities.Planilla.Bonificacion oBonificacion, Lanmefen.Entities.Planilla.Bonificacion_Detalle oBonificacion_Detalle)
        {
            int iResult = 0;

            using (TransactionScope scope = new TransactionScope())
            {
                iResult = DataAccessHelper.GetDataAccess().Mantenimiento_Bonificacion(oBonificacion, 1);

                // A header result of 0 or less skips the detail and reaches the rollback branch;
                // e.g. header returns 57, detail gets Id_Bonificacion 57, and if the detail call
                // then returns 0 the scope ends uncompleted and the header write rolls back.
                if (iResult > 0)
                {
                    oBonificacion_Detalle.Id_Bonificacion = iResult;
                    iResult = DataAccessHelper.GetDataAccess().Mantenimiento_Bonificacion_Detalle(oBonificacion_Detalle);
                }
                if (iResult > 0) { scope.Complete(); } else { scope.Dispose(); }
            }
            return iResult;
        }
        public static int Actualizar(Lanmefen.Entities.Planilla.Bonificacion oBonificacion, Lanmefen.Entities.Planilla.Bonificacion_Detalle oBonificacion_Detalle)
        {
            int iResult = 0;

            using (TransactionScope scope = new TransactionScope())
            {
                iResult = DataAccessHelper.GetDataAccess().Mantenimiento_Bonificacion(oBonificacion, 2);

                if (iResult > 0)
                {
                    // The detail is keyed on whatever the update call returns, not on an ID
                    // already held by oBonificacion.
                    oBonificacion_Detalle.Id_Bonificacion = iResult;
                    iResult = DataAccessHelper.GetDataAccess().Mantenimiento_Bonificacion_Detalle(oBonificacion_Detalle);
                }
                if (iResult > 0) { scope.Complete(); } else { scope.Dispose(); }
            }
            return iResult;
        }




    }
}
