/*
 * Stores dependents with their address lists: Insertar and Actualizar run the parent write and the
 * per-address inserts inside one TransactionScope and commit only when the parent call returns a
 * positive ID. Consultar_Derechohabiente rebuilds the same shape on read by attaching addresses to
 * the first result. The remaining methods are direct pass-throughs to the data layer.
 */
using Lanmefen.Data;
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.Configuracion;
using System.Collections.Generic;
using System.Transactions;

namespace Lanmefen.Business
{
    public class Derechohabiente
    {
        public static int Insertar(Lanmefen.Entities.Configuracion.Derechohabiente oDerechohabiente)
        {
            using (var scope = new TransactionScope())
            {
                int id = DataAccessHelper.GetDataAccess().Insertar_Derechohabiente(oDerechohabiente);
                // A result of 0 or less skips the addresses and leaves the scope uncompleted, so
                // the parent write rolls back and that value is returned; e.g. ID 12 with two
                // addresses stamps both with IdDerechohabiente 12 before inserting them.
                if (id > 0)
                {
                    List<DireccionDerechohabiente> lista = oDerechohabiente.Direccion;
                    if (lista != null)
                    {
                        foreach (DireccionDerechohabiente direccion in lista)
                        {
                            direccion.IdDerechohabiente = id;
                            // Results of the address inserts are not checked, so the scope
                            // completes even if one of them reports 0.
                            DataAccessHelper.GetDataAccess().Insertar_DireccionDerechohabiente(direccion);
                        }
                    }
                    scope.Complete();
                }
                return id;

            }
        }

        public static int Actualizar(Lanmefen.Entities.Configuracion.Derechohabiente oDerechohabiente)
        {
            using (var scope = new TransactionScope())
            {
                int id = DataAccessHelper.GetDataAccess().Actualizar_Derechohabiente(oDerechohabiente);
                // The ID returned by the update call, not one read from oDerechohabiente, becomes
                // the owner of each address, and every address goes through
                // Insertar_DireccionDerechohabiente.
                if (id > 0)
                {
                    List<DireccionDerechohabiente> lista = oDerechohabiente.Direccion;
                    if (lista != null)
                    {
                        foreach (DireccionDerechohabiente direccion in lista)
                        {
                            direccion.IdDerechohabiente = id;
                            DataAccessHelper.GetDataAccess().Insertar_DireccionDerechohabiente(direccion);
                        }
                    }
                    scope.Complete();
                }
                return id;
            }
        }
        public static List<Lanmefen.Entities.Configuracion.Derechohabiente> Consultar(int IdEmpleado)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Derechohabiente(IdEmpleado);
        }
        public static int Eliminar(Lanmefen.Entities.Configuracion.Derechohabiente oDerechohabiente)
        {
            return DataAccessHelper.GetDataAccess().Eliminar_Derechohabiente(oDerechohabiente);
        }
        public static int Estado(Lanmefen.Entities.Configuracion.Derechohabiente oDerechohabiente)
        {
            return DataAccessHelper.GetDataAccess().Estado_Derechohabiente(oDerechohabiente);
        }

        public static List<Lanmefen.Entities.Configuracion.Derechohabiente> Consultar_Derechohabiente(int Id_DerechoHabiente)
        {
            List<Lanmefen.Entities.Configuracion.Derechohabiente> lstDerechohabiente = DataAccessHelper.GetDataAccess().ConsultarDerechohabiente(Id_DerechoHabiente);
            // Only the first row receives addresses, fetched with the same Id_DerechoHabiente; an
            // empty list is returned without the second query.
            if (lstDerechohabiente.Count > 0)
            {
                lstDerechohabiente[0].Direccion = DataAccessHelper.GetDataAccess().Consultar_DireccionDerechohabiente(Id_DerechoHabiente);
            }
            return lstDerechohabiente;
        }

    }
}
