/*
 * Saves an employee with an optional attachment and child contract and salary rows in one
 * TransactionScope, and passes reads, deletes, validations and termination records straight to the
 * data layer. In Insertar and Actualizar the attachment is written first so its ID can go on the
 * employee, the employee write's result becomes the owner ID of every child row, and
 * Actualizar_Haber_Basico runs last, just before Complete. Nothing commits unless the employee
 * write returns a positive value.
 */
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.Configuracion;
using Lanmefen.Entities.General;
using System.Collections.Generic;
using System.Transactions;
using Lanmefen.Entities.Planilla;

namespace Lanmefen.Business
{
    public class Empleado
    {
        public static int Insertar(Lanmefen.Entities.Configuracion.Empleado oEmpleado, Attachments oAttachments)
        {
            int iResult = 0;
            using (TransactionScope oTransaction = new TransactionScope())
            {
                // A null oAttachments skips the attachment; a result of 0 or less from
                // Maintenance_Attachments leaves Id_Attachment as it was, and iResult is then
                // overwritten by the employee insert, so it does not stop the save.
                if (oAttachments != null)
                {
                    iResult = DataAccessHelper.GetDataAccess().Maintenance_Attachments(oAttachments, 1);
                    if (iResult > 0)
                    {
                        oEmpleado.Id_Attachment = iResult;
                    }
                }
                iResult = DataAccessHelper.GetDataAccess().Insertar_Empleado(oEmpleado);
                // Only a positive new ID leads to child rows and Complete; otherwise the scope is
                // disposed uncompleted and the attachment write rolls back with it.
                if (iResult > 0)
                {
                    if (oEmpleado.Contrato.Count != 0)
                    {
                        foreach (Lanmefen.Entities.Configuracion.ContratoPersonal contrato in oEmpleado.Contrato)
                        {
                            // Each contract's Trabajador.ID is set to the new employee ID, e.g.
                            // 340, before insert; the insert results are not checked.
                            contrato.Trabajador.ID = iResult;
                            DataAccessHelper.GetDataAccess().Insertar_ContratoEmpleado(contrato);
                        }
                    }
                    if (oEmpleado.Sueldo.Count != 0)
                    {
                        foreach (SueldoEmpleado oSueldo in oEmpleado.Sueldo)
                        {
                            oSueldo.Trabajador.ID = iResult;
                            DataAccessHelper.GetDataAccess().Insertar_SueldoEmpleado(oSueldo);
                        }
                    }
                    // Called with the new ID after the child inserts and inside the scope, so its
                    // work commits or rolls back together with them.
                    DataAccessHelper.GetDataAccess().Actualizar_Haber_Basico(iResult);
                    oTransaction.Complete();
                }
                return iResult;
            }
        }

        public static int Activar_Empleado(Lanmefen.Entities.Configuracion.Empleado oEmpleado)
        {
            return DataAccessHelper.GetDataAccess().Activar_Empleado(oEmpleado);
        }

        public static int Actualizar(Lanmefen.Entities.Configuracion.Empleado oEmpleado, Attachments oAttachments)
        {
            int iResult = 0;
            using (TransactionScope oTransaction = new TransactionScope())
            {

                if (oAttachments != null)
                {
                    // Passes code 2 where Insertar passes 1; the same positive-result rule decides
                    // whether Id_Attachment changes.
                    iResult = DataAccessHelper.GetDataAccess().Maintenance_Attachments(oAttachments, 2);
                    if (iResult > 0)
                    {
                        oEmpleado.Id_Attachment = iResult;
                    }
                }
                iResult = DataAccessHelper.GetDataAccess().Actualizar_Empleado(oEmpleado);
                if (iResult > 0)
                {
                    // Contracts are replaced only when the list is non-empty: stored rows are
                    // deleted by oEmpleado.ID, the new ones inserted under the ID returned by
                    // Actualizar_Empleado, then Actualizar_Contratos runs for that ID; an empty
                    // list leaves stored contracts untouched.
                    if (oEmpleado.Contrato.Count != 0)
                    {
                        DataAccessHelper.GetDataAccess().Eliminar_Contratos(oEmpleado.ID);
                        foreach (Lanmefen.Entities.Configuracion.ContratoPersonal contrato in oEmpleado.Contrato)
                        {
                            contrato.Trabajador.ID = iResult;
                            DataAccessHelper.GetDataAccess().Insertar_ContratoEmpleado(contrato);
                        }
                        DataAccessHelper.GetDataAccess().Actualizar_Contratos(iResult);
                    }
                    // Salaries follow the same delete-then-insert rule with no follow-up call;
                    // e.g. two contracts and no salaries replaces the contracts and keeps the
                    // stored salary rows.
                    if (oEmpleado.Sueldo.Count != 0)
                    {
                        DataAccessHelper.GetDataAccess().Eliminar_Sueldo(oEmpleado.ID);
                        foreach (SueldoEmpleado oSueldo in oEmpleado.Sueldo)
                        {
                            oSueldo.Trabajador.ID = iResult;
                            DataAccessHelper.GetDataAccess().Insertar_SueldoEmpleado(oSueldo);
                        }
                    }
                    DataAccessHelper.GetDataAccess().Actualizar_Haber_Basico(iResult);
                    oTransaction.Complete();
                }
                return iResult;
            }
        }
        public static int Eliminar(Lanmefen.Entities.Configuracion.Empleado oEmpleado)
        {
            return DataAccessHelper.GetDataAccess().Eliminar_Empleado(oEmpleado);
        }

        public static int Validar_Codigo(string Campo)
        {
            return DataAccessHelper.GetDataAccess().Validar_Codigo(Campo);
        }
        public static int Validar_DNI(string Campo)
        {
            return DataAccessHelper.GetDataAccess().Validar_DNI(Campo);
        }
        public static List<Lanmefen.Entities.Configuracion.Empleado> Consultar(Lanmefen.Entities.Configuracion.Empleado oEmpleado)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Empleado(oEmpleado);
        }

        public static List<Lanmefen.Entities.Configuracion.Empleado> Consultar_Empleado_Cesado(Lanmefen.Entities.Configuracion.Empleado oEmpleado)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Empleado_Cesado(oEmpleado);
        }

        public static List<Lanmefen.Entities.Configuracion.Empleado> Consultar(int Id_Empleado)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Empleado(Id_Empleado);
        }

        /// <summary>
        /// Looks up an employee ID by DNI within the company given by mId_Empresa.
        /// </summary>
        public static int Consultar_Id_Empleado(string s_DNI, int mId_Empresa)
        {
            return DataAccessHelper.GetDataAccess().Consultar_ID_Empleado(s_DNI,mId_Empresa);
        }

        /// <summary>
        /// Cesar_Empleado, Consultar_Cesado and Eliminar_Cesado work on Cesados data, keyed by
        /// employee ID for the read and the delete.
        /// </summary>
        public static int Cesar_Empleado(Cesados oCesados)
        {
            return DataAccessHelper.GetDataAccess().Cesar_Empleado(oCesados);
        }

        public static List<Cesados> Consultar_Cesado(int Id_Empleado)
        {
            return DataAccessHelper.GetDataAccess().Consultar_Cesados(Id_Empleado);
        }

        public static int Eliminar_Cesado(int Id_Empleado)
        {
            return DataAccessHelper.GetDataAccess().Eliminar_Cesado(Id_Empleado);
        }

    }

}
