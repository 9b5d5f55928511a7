/*
 * Data access for commission and department records on SQL Server, implemented as stored-procedure
 * calls that share one pattern. Each method builds a fresh SqlCommand, adds parameters through
 * AddParamToSQLCmd, names the procedure with SetCommandType, and then either executes it for an
 * output value or reads rows into a list. Write methods return an integer from the @ReturnValue
 * output parameter; queries return lists filled by a row-mapping callback. No method throws:
 * failures are recorded in the shared Error member, and the method returns 0 or null instead.
 * Department queries and writes are limited to the company in the EmpresaId member.
 */
using Lanmefen.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Lanmefen.Data.DataAccessLayer
{
    /// <summary>
    /// clase de la capa de datos para todas las
    /// operaciones realizadas con una Base
    /// de datos SQL Server
    /// </summary>
    partial class SQLDataAccess : DataAccess
    {
        /// <summary>
        /// Eliminar el monto de la comisión ligado al regimen y al empleado
        /// </summary>
        public override int Eliminar_Comision(Entities.Configuracion.Comision oComision)
        {
            // Stays 0 if anything in the try block throws, so a 0 result may mean failure; check
            // Error to tell.
            int valor = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                // The delete is chosen by @Opcion 3 on the shared PR_MatComision procedure, the
                // same option number Eliminar_Departamento sends to its procedure.
                AddParamToSQLCmd(cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 3);
                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oComision.ID);
                // Every field of the commission is sent even for a delete, so Regimen and Periodo
                // must not be null; a null one raises NullReferenceException here, which the catch
                // turns into an Error message and a 0 result.
                AddParamToSQLCmd(cmd, "@Monto", SqlDbType.Float, 0, ParameterDirection.Input, oComision.Monto);
                AddParamToSQLCmd(cmd, "@Tope", SqlDbType.Float, 0, ParameterDirection.Input, oComision.Tope);
                AddParamToSQLCmd(cmd, "@Id_RegPensionario", SqlDbType.Int, 0, ParameterDirection.Input, oComision.Regimen.ID);
                AddParamToSQLCmd(cmd, "@Id_Periodo", SqlDbType.Int, 0, ParameterDirection.Input, oComision.Periodo.Codigo);               
                AddParamToSQLCmd(cmd, "@Comi_Anio", SqlDbType.Int, 0, ParameterDirection.Input, oComision.Anio);
                // Size 4 with direction Output; the procedure writes its result here, and the
                // value is only readable after execution.
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PR_MatComision);
                ExecuteNonQuery(cmd);
                // Must come after ExecuteNonQuery, because ADO.NET fills output parameters only
                // once the command has run.
                valor = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);

            }
            catch (Exception ex)
            {
                // The prefix names the method so the logged message shows where it failed; valor
                // remains 0.
                Error = "Configuracion.DComision.Eliminar_Comision:" + ex.Message;
            }
            return valor;
        }
        /// <summary>
        /// Consulta la comisión registrada por su ID
        /// </summary>
        public override List<Entities.Configuracion.Comision> Consultar_Comision_By_ID(Entities.Configuracion.Comision oComision)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oComision.ID);
                SetCommandType(cmd, CommandType.StoredProcedure, PR_Consultar_Comision);
                List<Entities.Configuracion.Comision> vComision = new List<Entities.Configuracion.Comision>();
                // The mapping callback is handed in as a delegate, and the list goes by ref so the
                // reader can add each row to it.
                TExecuteReaderCmd(cmd, TGenerate_Consultar_Comision_FromReader<Entities.Configuracion.Comision>, ref vComision);
                return vComision;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Comision_By_ID:" + ex.Message;
                // Null, not an empty list, marks a failure, so callers must check for null before
                // iterating.
                return null;
            }
        }

        /// <summary>
        /// Metodo para consultar los departamentos existentes.
        /// </summary>
        public override List<Entities.Configuracion.Departamento> Consultar_Departamento(Entities.Configuracion.Departamento oDepartamento)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();

                // EmpresaId comes from instance state rather than the argument, so results depend
                // on the company set on this data-access object.
                AddParamToSQLCmd(cmd, "@IdEmpresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Dep_des", SqlDbType.VarChar, 150, ParameterDirection.Input, oDepartamento.Descripcion);
                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oDepartamento.ID);
                SetCommandType(cmd, CommandType.StoredProcedure, PR_Consultar_Departamentos);

                List<Entities.Configuracion.Departamento> vDepartamento = new List<Entities.Configuracion.Departamento>();
                TExecuteReaderCmd(cmd, TGenerate_Consultar_Departamento_FromReader<Entities.Configuracion.Departamento>, ref vDepartamento);
                return vDepartamento;
            }

            catch (Exception ex)
            {
                Error = "Configuracion.DDepartamento.Consultar_Departamento:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Generic filter overload: the caller names a column in Campo, gives a value, and passes a
        /// tipo code, and rows come back as Item entries rather than Departamento objects.
        /// </summary>
        public override List<Entities.Item> Consultar_Departamento(string Campo,string valor, int tipo)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@campo", SqlDbType.VarChar,100, ParameterDirection.Input, Campo);
                AddParamToSQLCmd(cmd, "@valor", SqlDbType.VarChar, 100, ParameterDirection.Input, valor);
                AddParamToSQLCmd(cmd, "@tipo", SqlDbType.Int, 4, ParameterDirection.Input, tipo);
                // Company scope is added here as well, so filtering never reaches another
                // company's departments.
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 4, ParameterDirection.Input, EmpresaId);


                SetCommandType(cmd, CommandType.StoredProcedure, Departamento_Filtrar);

                List<Entities.Item> vDepartamento = new List<Entities.Item>();
                TExecuteReaderCmd(cmd, TGenerate_Filtrar_FromReader<Entities.Item>, ref vDepartamento);
                return vDepartamento;
            }

            catch (Exception ex)
            {
                // Same message prefix as the other Consultar_Departamento overload, so the text
                // alone does not show which overload failed.
                Error = "Configuracion.DDepartamento.Consultar_Departamento:" + ex.Message;
                return null;
            }
        }
        /// <summary>
        /// Metodo para registrar un nuevo departamento.
        /// </summary>
        public override int Insertar_Departamento(Entities.Configuracion.Departamento oDepartamento)
        {
            int valor = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                // Insert, update and delete all call PR_MantDepartamento with the same parameter
                // list; only @Opcion differs (1 here, 2 in Actualizar_Departamento, 3 in
                // Eliminar_Departamento).
                AddParamToSQLCmd(cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 1);
                // ID is sent even on insert; the new department's identity, if any, comes back
                // only through @ReturnValue.
                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oDepartamento.ID);
                AddParamToSQLCmd(cmd, "@Dep_Cod", SqlDbType.VarChar, 5, ParameterDirection.Input, oDepartamento.Codigo);
                AddParamToSQLCmd(cmd, "@Dep_des", SqlDbType.VarChar, 100, ParameterDirection.Input, oDepartamento.Descripcion);
                AddParamToSQLCmd(cmd, "@Dep_CuentaPlan", SqlDbType.VarChar, 10, ParameterDirection.Input, oDepartamento.NroCuenta);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.VarChar, 3, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PR_MantDepartamento);
                ExecuteNonQuery(cmd);
                // The procedure's outcome is whatever it writes to @ReturnValue; a 0 can come from
                // the procedure itself or from the untouched default after an exception.
                valor = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);

            }
            catch (Exception ex)
            {
                Error = "Configuracion.DDepartamento.Insertar_Departamento:" + ex.Message;
            }
            return valor;
        }
        /// <summary>
        /// Metodo para actualizar un departamento existente.
        /// </summary>
        public override int Actualizar_Departamento(Entities.Configuracion.Departamento oDepartamento)
        {
            int valor = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                // Option 2 selects the update branch of the shared maintenance procedure.
                AddParamToSQLCmd(cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 2);
                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oDepartamento.ID);
                AddParamToSQLCmd(cmd, "@Dep_Cod", SqlDbType.VarChar, 5, ParameterDirection.Input, oDepartamento.Codigo);
                AddParamToSQLCmd(cmd, "@Dep_des", SqlDbType.VarChar, 100, ParameterDirection.Input, oDepartamento.Descripcion);
                AddParamToSQLCmd(cmd, "@Dep_CuentaPlan", SqlDbType.VarChar, 10, ParameterDirection.Input, oDepartamento.NroCuenta);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.VarChar, 3, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PR_MantDepartamento);
                ExecuteNonQuery(cmd);
                valor = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);

            }
            catch (Exception ex)
            {
                Error = "Configuracion.DDepartamento.Actualizar_Departamento:" + ex.Message;
            }
            return valor;
        }
        /// <summary>
        /// Metodo para eliminar un departamento existente.
        /// </summary>
        public override int Eliminar_Departamento(Entities.Configuracion.Departamento oDepartamento)
        {
            int valor = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                // Option 3 selects delete, yet the whole department is still sent, matching the
                // parameter list the procedure expects.
                AddParamToSQLCmd(cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 3);
                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oDepartamento.ID);
                AddParamToSQLCmd(cmd, "@Dep_Cod", SqlDbType.VarChar, 5, ParameterDirection.Input, oDepartamento.Codigo);
                AddParamToSQLCmd(cmd, "@Dep_des", SqlDbType.VarChar, 100, ParameterDirection.Input, oDepartamento.Descripcion);
                AddParamToSQLCmd(cmd, "@Dep_CuentaPlan", SqlDbType.VarChar, 10, ParameterDirection.Input, oDepartamento.NroCuenta);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.VarChar, 3, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PR_MantDepartamento);
                ExecuteNonQuery(cmd);
                valor = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);

            }
            catch (Exception ex)
            {
                Error = "Configuracion.DDepartamento.Eliminar_Departamento:" + ex.Message;
            }
            return valor;
        }
        /// <summary>
        /// Metodo para listar los departamentos existentes.
        /// </summary>
        private void TGenerate_Consultar_Departamento_FromReader<T>(SqlDataReader returnData, ref List<Entities.Configuracion.Departamento> vClass)
        {
            // Reused across iterations; each row either finds an existing entry or creates a new
            // one.
            Entities.Configuracion.Departamento oDep = null;

            // Reads until the reader runs out; with no rows the list is left as passed in.
            while (returnData.Read())
            {
                // A linear search over the list for each row removes duplicate IDs, so the cost
                // grows with the square of the row count. For rows with IDs 5, 7, 5 the list ends
                // with two departments, and department 5 keeps the values from its first row.
                oDep = vClass.Find(p => p.ID == ToNullInt32(returnData["ID"]));
                if (oDep == null)
                {
                    oDep = new Entities.Configuracion.Departamento();

                    oDep.ID = ToNullInt32(returnData["ID"]);
                    // Convert.ToString turns a DBNull column into an empty string rather than
                    // null, so text properties are never null after mapping.
                    oDep.Descripcion = Convert.ToString(returnData["Dep_des"]);
                    oDep.NroCuenta = Convert.ToString(returnData["Dep_CuentaPlan"]);
                    oDep.Codigo = Convert.ToString(returnData["Dep_Cod"]);
                    // Only new IDs are added; later rows with a known ID are skipped entirely.
                    vClass.Add(oDep);
                }
            }
        }

        /// <summary>
        /// Metodo para encontrar el Codigo de Empleado correspondiente al DNI.
        /// </summary>
        public override int Consultar_ID_Empleado(string s_DNI, int mId_Empresa)
        {
            int valor = 0;

            try
            {
                SqlCommand cmd = new SqlCommand();
                // DNI is limited to 10 characters by the parameter size.
                AddParamToSQLCmd(cmd, "@Emple_DNI", SqlDbType.VarChar, 10, ParameterDirection.Input, s_DNI);
                // Unlike the department methods, the company comes from the argument, not from
                // EmpresaId, so any company can be searched.
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, mId_Empresa);
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Empleado_DNI);

                // No rows are read; the employee code comes back only through the output
                // parameter.
                ExecuteNonQuery(cmd);

                valor = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);

            }
            catch (Exception ex)
            {
                 Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_ID_Empleado:" + ex.Message;
            }

            // Returns 0 when an exception was caught, and otherwise whatever the procedure wrote,
            // which may also be 0 when no employee matches.
            return valor;
        }
    }
}
