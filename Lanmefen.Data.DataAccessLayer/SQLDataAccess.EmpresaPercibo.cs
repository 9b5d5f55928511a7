/*
 * Sends company records and pay-concept (Percibo) records to SQL Server stored procedures and
 * reads them back, as one part of the partial SQLDataAccess class. Each database method builds a
 * fresh SqlCommand, adds typed parameters with AddParamToSQLCmd, names the procedure with
 * SetCommandType, and then runs it through ExecuteNonQuery or TExecuteReaderCmd. Write methods
 * return the integer left in the @ReturnValue parameter after execution, while read methods fill a
 * list through a reader-mapping delegate. Several calls draw on the instance's EmpresaId, so it
 * must hold the intended company before they run. Exceptions are caught and written to the shared
 * Error member with a method prefix, and the method then returns 0 or null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Lanmefen.Entities;
using Lanmefen.Entities.Contabilidad;
using Lanmefen.Entities.Planilla;
using Lanmefen.Entities.Seguridad;
using Lanmefen.Entities.Configuracion;
using Lanmefen.Constantes;

namespace Lanmefen.Data.DataAccessLayer
{
    internal partial class SQLDataAccess : DataAccess
    {
        #region Empresa

        public override int Modificar_Entidad(Lanmefen.Entities.Entidad oEntidad)
        {
            // Stays 0 unless the procedure runs and its output is read, so 0 doubles as the
            // failure result.
            int iRes = 0;
            try
            {
                var varCommand = new SqlCommand();
                // SqlClient binds stored-procedure parameters by name, so the order of these calls
                // is free, but each name must match the procedure's argument exactly.
                AddParamToSQLCmd(varCommand, "@Id", SqlDbType.Int, 0, ParameterDirection.Input, oEntidad.ID);
                AddParamToSQLCmd(varCommand, "@Emp_Nombre", SqlDbType.VarChar, 150, ParameterDirection.Input, oEntidad.NombreLargo);
                AddParamToSQLCmd(varCommand, "@Emp_NombreCorto", SqlDbType.VarChar, 150, ParameterDirection.Input, oEntidad.NombreCorto);
                AddParamToSQLCmd(varCommand, "@Emp_Codigo", SqlDbType.VarChar, 10, ParameterDirection.Input, oEntidad.Codigo);
                AddParamToSQLCmd(varCommand, "@Emp_Anio", SqlDbType.VarChar, 4, ParameterDirection.Input, oEntidad.Anio);
                AddParamToSQLCmd(varCommand, "@Emp_Mes", SqlDbType.VarChar, 2, ParameterDirection.Input, oEntidad.Mes);
                AddParamToSQLCmd(varCommand, "@Emp_Ruc", SqlDbType.VarChar, 15, ParameterDirection.Input, oEntidad.Ruc);
                AddParamToSQLCmd(varCommand, "@Emp_Direccion", SqlDbType.VarChar, 120, ParameterDirection.Input, oEntidad.Direccion);
                // Ubigeo is dereferenced here, so a null Ubigeo throws before anything reaches the
                // database, and the catch turns that into a 0 result and an Error message.
                AddParamToSQLCmd(varCommand, "@Id_Ubigeo", SqlDbType.Int, 0, ParameterDirection.Input, oEntidad.Ubigeo.ID);
                AddParamToSQLCmd(varCommand, "@Emp_Resolucion", SqlDbType.VarChar, 300, ParameterDirection.Input, oEntidad.Resolucion);
                AddParamToSQLCmd(varCommand, "@Emp_Email", SqlDbType.VarChar, 120, ParameterDirection.Input, oEntidad.CorreoElectronico);
                AddParamToSQLCmd(varCommand, "@Emp_Telefono", SqlDbType.VarChar, 120, ParameterDirection.Input, oEntidad.Emp_Telefono);
                AddParamToSQLCmd(varCommand, "@Emp_WebSite", SqlDbType.VarChar, 150, ParameterDirection.Input, oEntidad.sWeSite);
                AddParamToSQLCmd(varCommand, "@Id_Pais", SqlDbType.Int, 0, ParameterDirection.Input, oEntidad.Id_Pais);
                // An attachment id of 0 means no attachment, so it is stored as SQL NULL instead
                // of 0, while any other value, e.g. 17, is passed through as is.
                if (oEntidad.Id_Attachment == 0)
                {
                    AddParamToSQLCmd(varCommand, "@Id_Attachment", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(varCommand, "@Id_Attachment", SqlDbType.Int, 0, ParameterDirection.Input, oEntidad.Id_Attachment);
                }
                AddParamToSQLCmd(varCommand, "@Id_TipoEmpresa", SqlDbType.Int, 0, ParameterDirection.Input, oEntidad.Id_TipoEmpresa);
                // Unlike the other write methods in this file, @ReturnValue is InputOutput here,
                // so the starting 0 is sent to the procedure, which may then overwrite it.
                AddParamToSQLCmd(varCommand, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.InputOutput, 0);
                SetCommandType(varCommand, CommandType.StoredProcedure, PWR_Modificar_Empresa);
                // Ejecutar
                ExecuteNonQuery(varCommand);
                // Read only after ExecuteNonQuery has returned, because output parameter values
                // are filled in once the procedure has completed.
                iRes = ToNullInt32(varCommand.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                // The exception is not rethrown. Its message, prefixed with the method path, is
                // the only trace of the failure, and iRes stays 0.
                Error = "VELRIVEX.Lanmefen.Data.SQLdataAccesLayer.Modificar_Entidad:" + ex.Message;
            }
            return iRes;
        }

        public override int Crear_Tablas(int Id_Empresa)
        {
            int iRes = 0;
            try
            {
                var varCommand = new SqlCommand();
                // The consulted company comes from the instance rather than a parameter, so
                // EmpresaId must be set first. For example, with EmpresaId 3 and Id_Empresa 8, the
                // procedure receives 3 as consulted and 8 as new.
                AddParamToSQLCmd(varCommand, "@Id_Empresa_Consulta", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(varCommand, "@Id_Empresa_Nueva", SqlDbType.Int, 0, ParameterDirection.Input, Id_Empresa);
                // Declared Output only, so the starting 0 is not sent in, and only the procedure's
                // value comes back.
                AddParamToSQLCmd(varCommand, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(varCommand, CommandType.StoredProcedure, PWR_Crear_Tablas);
                 // Ejecutar
                ExecuteNonQuery(varCommand);
                iRes = ToNullInt32(varCommand.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Crear_Tablas:" + ex.Message;
            }
            return iRes;
        }

        /// <summary>
        /// Removes the tables for Id_Empresa through PWR_Eliminar_Tablas. Unlike Crear_Tablas, it
        /// does not read EmpresaId, so the target company is whatever id the caller passes.
        /// </summary>
        public override int Eliminar_Tablas(int Id_Empresa)
        {
            int iRes = 0;
            try
            {
                var varCommand = new SqlCommand();
                AddParamToSQLCmd(varCommand, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, Id_Empresa);
                AddParamToSQLCmd(varCommand, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(varCommand, CommandType.StoredProcedure, PWR_Eliminar_Tablas);
                // Ejecutar
                ExecuteNonQuery(varCommand);
                // A procedure result of 0 and a caught exception both come back as 0. Only Error,
                // set in the catch, tells them apart.
                iRes = ToNullInt32(varCommand.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Crear_Tablas:" + ex.Message;
            }
            return iRes;
        }
        /// <summary>
        /// Returns the twelve months as codes 1 to 12 with Spanish names, without touching the
        /// database. A new list is built on each call, so a caller can sort or edit its copy
        /// without affecting later calls.
        /// </summary>
        public override List<Periodos> Consultar_Periodos()
        {
            return new List<Periodos>()
            {
                new Periodos {Codigo=1, Descripcion="Enero"},
                new Periodos {Codigo=2, Descripcion="Febrero"},
                new Periodos {Codigo=3, Descripcion="Marzo"},
                new Periodos {Codigo=4, Descripcion="Abril"},
                new Periodos {Codigo=5, Descripcion="Mayo"},
                new Periodos {Codigo=6, Descripcion="Junio"},
                new Periodos {Codigo=7, Descripcion="Julio"},
                new Periodos {Codigo=8, Descripcion="Agosto"},
                new Periodos {Codigo=9, Descripcion="Septiembre"},
                new Periodos {Codigo=10, Descripcion="Octubre"},
                new Periodos {Codigo=11, Descripcion="Noviembre"},
                new Periodos {Codigo=12, Descripcion="Diciembre"},
            };
        }

        /// <summary>
        /// Reads the EPS catalogue from sp_ConsultarTablas into Item objects. On failure it returns
        /// null instead of a list, so callers must test for null before iterating.
        /// </summary>
        public override List<Item> Consultar_EPS()
        {
            try
            {
                SqlCommand SqlCmd = new SqlCommand();
                // The fixed value 44 selects the EPS catalogue of sp_ConsultarTablas; 45 is the
                // special-situation list (Consultar_SituacionEspecial).
                AddParamToSQLCmd(SqlCmd, "@opcion", SqlDbType.Int, 4, ParameterDirection.Input, 44);
                SetCommandType(SqlCmd, CommandType.StoredProcedure, sp_ConsultarTablas);
                // Created empty and passed by ref so TExecuteReaderCmd can fill it through the
                // Item row mapper.
                List<Item> oList = new List<Item>();
                TExecuteReaderCmd(SqlCmd, TGenerate_Consultar_Item_FromReader<Item>, ref oList);
                return oList;
            }
            catch (Exception ex)
            {
                // Only ex.Message is kept, so the stack trace and any inner exception are lost at
                // this point.
                Error = "Lanmefen.Data.DNacionalidad.Consultar_Nacionalidad:" + ex.Message;
                return null;
            }
        }
        #endregion
        #region Percibo

        /// <summary>
        /// Lists concepts of the instance's EmpresaId, filtered by TipoPercibo and Estado.Codigo,
        /// which are the only two fields of the argument that are read. A null argument or a null
        /// Estado throws inside the try and yields null.
        /// </summary>
        public override List<Lanmefen.Entities.Configuracion.Percibo> Consultar_Percibo(Lanmefen.Entities.Configuracion.Percibo oPercibo)
        {
            try
            {
                SqlCommand SqlCmd = new SqlCommand();
                // The company filter comes from EmpresaId, not from oPercibo, so the instance must
                // be set to the intended company before calling.
                AddParamToSQLCmd(SqlCmd, "@IdEmpresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(SqlCmd, "@Id_TipoPercibo", SqlDbType.VarChar, 10, ParameterDirection.Input, oPercibo.TipoPercibo);
                // Sent as SmallInt, the same type the write methods below use for @Per_Estado.
                AddParamToSQLCmd(SqlCmd, "@Per_Estado", SqlDbType.SmallInt, 0, ParameterDirection.Input, oPercibo.Estado.Codigo);
                SetCommandType(SqlCmd, CommandType.StoredProcedure, PR_Consultar_Percibo);
                List<Lanmefen.Entities.Configuracion.Percibo> oList = new List<Lanmefen.Entities.Configuracion.Percibo>();
                // Shares its row mapper with Consultar_Percibo_By_Id, so both methods return
                // Percibo objects filled the same way.
                TExecuteReaderCmd(SqlCmd, TGenerate_Consultar_Percibo_FromReader<Lanmefen.Entities.Configuracion.Percibo>, ref oList);
                return oList;
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DPercibo.Consultar_Percibo:" + ex.Message;
                // Returning null leaves the caller to read Error for the cause.
                return null;
            }
        }

        /// <summary>
        /// Looks up one concept by id through PR_Consultar_PerciboById but still returns a list, so
        /// callers take the first element and must handle the null returned on failure. No company
        /// filter is sent, unlike in Consultar_Percibo.
        /// </summary>
        public override List<Lanmefen.Entities.Configuracion.Percibo> Consultar_Percibo_By_Id(int iPerciboid)
        {
            try
            {
                SqlCommand SqlCmd = new SqlCommand();
                AddParamToSQLCmd(SqlCmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, iPerciboid);
                SetCommandType(SqlCmd, CommandType.StoredProcedure, PR_Consultar_PerciboById);
                List<Lanmefen.Entities.Configuracion.Percibo> oList = new List<Lanmefen.Entities.Configuracion.Percibo>();
                TExecuteReaderCmd(SqlCmd, TGenerate_Consultar_Percibo_FromReader<Lanmefen.Entities.Configuracion.Percibo>, ref oList);
                return oList;
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DPercibo.Consultar_Percibo:" + ex.Message;
                return null;
            }
        }

        public override int Insertar_Percibo(Lanmefen.Entities.Configuracion.Percibo oPercibo)
        {
            int iRes = 0;
            try
            {
                SqlCommand SqlCmd = new SqlCommand();
                // @Opcion picks the branch of PR_MantPercibo: this method sends 1,
                // Actualizar_Percibo sends 2, and Eliminar_Percibo sends 3.
                AddParamToSQLCmd(SqlCmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 1);
                // Sent on insert as well, which keeps the parameter list identical to the update
                // and delete calls.
                AddParamToSQLCmd(SqlCmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oPercibo.ID);
                AddParamToSQLCmd(SqlCmd, "@Per_Cod", SqlDbType.VarChar, 10, ParameterDirection.Input, oPercibo.Codigo);
                AddParamToSQLCmd(SqlCmd, "@Per_Descrip", SqlDbType.VarChar, 150, ParameterDirection.Input, oPercibo.Descripcion);
                AddParamToSQLCmd(SqlCmd, "@Per_Monto", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Monto);
                AddParamToSQLCmd(SqlCmd, "@Per_Porcentaje", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Porcentaje);
                AddParamToSQLCmd(SqlCmd, "@Per_Variable", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Variable);
                // MontoPorcentaje is the only Float among the concept fields. The flags around it
                // are all sent as Bit values.
                AddParamToSQLCmd(SqlCmd, "@Per_MontoPorcentaje", SqlDbType.Float, 0, ParameterDirection.Input, oPercibo.MontoPorcentaje);
                AddParamToSQLCmd(SqlCmd, "@Per_Temporal", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Temporal);
                AddParamToSQLCmd(SqlCmd, "@Per_Proporcional", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Proporcional);
                AddParamToSQLCmd(SqlCmd, "@Per_Afp", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Afp);
                AddParamToSQLCmd(SqlCmd, "@Per_Cate4", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Categoria4);
                AddParamToSQLCmd(SqlCmd, "@Per_Cate5", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Categoria5);
                AddParamToSQLCmd(SqlCmd, "@Per_Formula", SqlDbType.VarChar, 150, ParameterDirection.Input, oPercibo.Formula);
                AddParamToSQLCmd(SqlCmd, "@Per_CuentaContable", SqlDbType.VarChar, 15, ParameterDirection.Input, oPercibo.Cuenta);
                AddParamToSQLCmd(SqlCmd, "@Per_EsSaludSegReg", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.EsSaludSegReg);
                AddParamToSQLCmd(SqlCmd, "@Per_EsSaludCBSSP", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.EsSaludCBSSP);
                AddParamToSQLCmd(SqlCmd, "@Per_EsSaludAgrario", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.EsSaludAgrario);
                AddParamToSQLCmd(SqlCmd, "@Per_EsSaludSCTR", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.EsSaludSCTR);
                AddParamToSQLCmd(SqlCmd, "@Per_ImpuestoSoli", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.ImpuestoSoli);
                AddParamToSQLCmd(SqlCmd, "@Per_Senati", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Senati);
                AddParamToSQLCmd(SqlCmd, "@Per_SNP", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.SNP);
                AddParamToSQLCmd(SqlCmd, "@Per_EsSaludSeguro", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.EsSaludSeguro);
                AddParamToSQLCmd(SqlCmd, "@Per_ContribSoli", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.ContribSoli);
                AddParamToSQLCmd(SqlCmd, "@Per_EsSaludFondo", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.EsSaludFondo);
                // Estado is dereferenced here, so a concept with a null Estado fails before
                // execution, and the method returns 0 with Error set.
                AddParamToSQLCmd(SqlCmd, "@Per_Estado", SqlDbType.SmallInt, 0, ParameterDirection.Input, oPercibo.Estado.Codigo);
                // The owning company is taken from EmpresaId, never from oPercibo, so the concept
                // is written under whichever company the instance holds.
                AddParamToSQLCmd(SqlCmd, "@Id_Empresa", SqlDbType.SmallInt, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(SqlCmd, "@Id_TipoPercibo", SqlDbType.VarChar, 2, ParameterDirection.Input, oPercibo.TipoPercibo);
                AddParamToSQLCmd(SqlCmd, "@Per_Fondo", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.FondoComplementarioJubilacion);
                // Output-only, so it carries nothing in. Its value is read after ExecuteNonQuery
                // returns.
                AddParamToSQLCmd(SqlCmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(SqlCmd, CommandType.StoredProcedure, PR_MantPercibo);
                // Ejecutar
                ExecuteNonQuery(SqlCmd);
                iRes = ToNullInt32(SqlCmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                // The exception is swallowed and iRes is still 0, which callers must read as
                // failure together with Error.
                Error = "Configuracion.DPercibo.Insertar_Percibo:" + ex.Message;
            }
            return iRes;
        }

        /// <summary>
        /// Updates a concept through the update branch of PR_MantPercibo. Every field is sent, so
        /// any field left unset on oPercibo overwrites the stored value.
        /// </summary>
        public override int Actualizar_Percibo(Lanmefen.Entities.Configuracion.Percibo oPercibo)
        {
            int iRes = 0;
            try
            {
                SqlCommand SqlCmd = new SqlCommand();
                // Value 2 routes PR_MantPercibo to its update branch.
                AddParamToSQLCmd(SqlCmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 2);
                AddParamToSQLCmd(SqlCmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oPercibo.ID);
                AddParamToSQLCmd(SqlCmd, "@Per_Cod", SqlDbType.VarChar, 10, ParameterDirection.Input, oPercibo.Codigo);
                AddParamToSQLCmd(SqlCmd, "@Per_Descrip", SqlDbType.VarChar, 150, ParameterDirection.Input, oPercibo.Descripcion);
                AddParamToSQLCmd(SqlCmd, "@Per_Monto", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Monto);
                AddParamToSQLCmd(SqlCmd, "@Per_Porcentaje", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Porcentaje);
                AddParamToSQLCmd(SqlCmd, "@Per_Variable", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Variable);
                AddParamToSQLCmd(SqlCmd, "@Per_MontoPorcentaje", SqlDbType.Float, 0, ParameterDirection.Input, oPercibo.MontoPorcentaje);
                AddParamToSQLCmd(SqlCmd, "@Per_Temporal", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Temporal);
                AddParamToSQLCmd(SqlCmd, "@Per_Proporcional", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Proporcional);
                AddParamToSQLCmd(SqlCmd, "@Per_Afp", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Afp);
                AddParamToSQLCmd(SqlCmd, "@Per_Cate4", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Categoria4);
                AddParamToSQLCmd(SqlCmd, "@Per_Cate5", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Categoria5);
                AddParamToSQLCmd(SqlCmd, "@Per_Formula", SqlDbType.VarChar, 150, ParameterDirection.Input, oPercibo.Formula);
                AddParamToSQLCmd(SqlCmd, "@Per_CuentaContable", SqlDbType.VarChar, 15, ParameterDirection.Input, oPercibo.Cuenta);
                AddParamToSQLCmd(SqlCmd, "@Per_EsSaludSegReg", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.EsSaludSegReg);
                AddParamToSQLCmd(SqlCmd, "@Per_EsSaludCBSSP", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.EsSaludCBSSP);
                AddParamToSQLCmd(SqlCmd, "@Per_EsSaludAgrario", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.EsSaludAgrario);
                AddParamToSQLCmd(SqlCmd, "@Per_EsSaludSCTR", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.EsSaludSCTR);
                AddParamToSQLCmd(SqlCmd, "@Per_ImpuestoSoli", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.ImpuestoSoli);
                AddParamToSQLCmd(SqlCmd, "@Per_Senati", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Senati);
                AddParamToSQLCmd(SqlCmd, "@Per_SNP", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.SNP);
                AddParamToSQLCmd(SqlCmd, "@Per_EsSaludSeguro", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.EsSaludSeguro);
                AddParamToSQLCmd(SqlCmd, "@Per_ContribSoli", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.ContribSoli);
                AddParamToSQLCmd(SqlCmd, "@Per_EsSaludFondo", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.EsSaludFondo);
                // A null Estado throws here, so the update is never sent and the method returns 0.
                AddParamToSQLCmd(SqlCmd, "@Per_Estado", SqlDbType.SmallInt, 0, ParameterDirection.Input, oPercibo.Estado.Codigo);
                AddParamToSQLCmd(SqlCmd, "@Id_Empresa", SqlDbType.SmallInt, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(SqlCmd, "@Id_TipoPercibo", SqlDbType.VarChar, 5, ParameterDirection.Input, oPercibo.TipoPercibo);
                AddParamToSQLCmd(SqlCmd, "@Per_Fondo", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.FondoComplementarioJubilacion);
                AddParamToSQLCmd(SqlCmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(SqlCmd, CommandType.StoredProcedure, PR_MantPercibo);
                // Ejecutar
                ExecuteNonQuery(SqlCmd);
                // The procedure's result is returned as it came back. This method does not
                // interpret it.
                iRes = ToNullInt32(SqlCmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DPercibo.Actualizar_Percibo:" + ex.Message;
            }
            return iRes;
        }

        /// <summary>
        /// Deletes a concept through the delete branch of PR_MantPercibo. The whole record is still
        /// sent because the procedure declares every parameter, so oPercibo and its Estado must be
        /// non-null even though this is a delete.
        /// </summary>
        public override int Eliminar_Percibo(Lanmefen.Entities.Configuracion.Percibo oPercibo)
        {
            int iRes = 0;
            try
            {
                SqlCommand SqlCmd = new SqlCommand();
                // Value 3 routes PR_MantPercibo to its delete branch.
                AddParamToSQLCmd(SqlCmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 3);
                AddParamToSQLCmd(SqlCmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oPercibo.ID);
                AddParamToSQLCmd(SqlCmd, "@Per_Cod", SqlDbType.VarChar, 10, ParameterDirection.Input, oPercibo.Codigo);
                AddParamToSQLCmd(SqlCmd, "@Per_Descrip", SqlDbType.VarChar, 150, ParameterDirection.Input, oPercibo.Descripcion);
                AddParamToSQLCmd(SqlCmd, "@Per_Monto", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Monto);
                AddParamToSQLCmd(SqlCmd, "@Per_Porcentaje", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Porcentaje);
                AddParamToSQLCmd(SqlCmd, "@Per_Variable", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Variable);
                AddParamToSQLCmd(SqlCmd, "@Per_MontoPorcentaje", SqlDbType.Float, 0, ParameterDirection.Input, oPercibo.MontoPorcentaje);
                AddParamToSQLCmd(SqlCmd, "@Per_Temporal", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Temporal);
                AddParamToSQLCmd(SqlCmd, "@Per_Proporcional", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Proporcional);
                AddParamToSQLCmd(SqlCmd, "@Per_Afp", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Afp);
                AddParamToSQLCmd(SqlCmd, "@Per_Cate4", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Categoria4);
                AddParamToSQLCmd(SqlCmd, "@Per_Cate5", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Categoria5);
                AddParamToSQLCmd(SqlCmd, "@Per_Formula", SqlDbType.VarChar, 150, ParameterDirection.Input, oPercibo.Formula);
                AddParamToSQLCmd(SqlCmd, "@Per_CuentaContable", SqlDbType.VarChar, 15, ParameterDirection.Input, oPercibo.Cuenta);
                AddParamToSQLCmd(SqlCmd, "@Per_EsSaludSegReg", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.EsSaludSegReg);
                AddParamToSQLCmd(SqlCmd, "@Per_EsSaludCBSSP", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.EsSaludCBSSP);
                AddParamToSQLCmd(SqlCmd, "@Per_EsSaludAgrario", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.EsSaludAgrario);
                AddParamToSQLCmd(SqlCmd, "@Per_EsSaludSCTR", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.EsSaludSCTR);
                AddParamToSQLCmd(SqlCmd, "@Per_ImpuestoSoli", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.ImpuestoSoli);
                AddParamToSQLCmd(SqlCmd, "@Per_Senati", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.Senati);
                AddParamToSQLCmd(SqlCmd, "@Per_SNP", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.SNP);
                AddParamToSQLCmd(SqlCmd, "@Per_EsSaludSeguro", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.EsSaludSeguro);
                AddParamToSQLCmd(SqlCmd, "@Per_ContribSoli", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.ContribSoli);
                AddParamToSQLCmd(SqlCmd, "@Per_EsSaludFondo", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.EsSaludFondo);
                AddParamToSQLCmd(SqlCmd, "@Per_Estado", SqlDbType.SmallInt, 0, ParameterDirection.Input, oPercibo.Estado.Codigo);
                AddParamToSQLCmd(SqlCmd, "@Id_Empresa", SqlDbType.SmallInt, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(SqlCmd, "@Id_TipoPercibo", SqlDbType.VarChar, 10, ParameterDirection.Input, oPercibo.TipoPercibo);
                AddParamToSQLCmd(SqlCmd, "@Per_Fondo", SqlDbType.Bit, 0, ParameterDirection.Input, oPercibo.FondoComplementarioJubilacion);
                AddParamToSQLCmd(SqlCmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(SqlCmd, CommandType.StoredProcedure, PR_MantPercibo);
                // Ejecutar
                ExecuteNonQuery(SqlCmd);
                // As with insert and update, a caught exception leaves iRes at 0, so without
                // checking Error a caller cannot tell a failed delete from a procedure result of
                // 0.
                iRes = ToNullInt32(SqlCmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DPercibo.Eliminar_Percibo:" + ex.Message;
            }
            return iRes;
        }
        #endregion
    }
}
