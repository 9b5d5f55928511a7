/*
 * Moves vacation, clock, TipoHorario and Horarios_Laborales records between entity objects and SQL
 * Server stored procedures, using helpers inherited from DataAccess. Every method builds a fresh
 * SqlCommand, adds its parameters, names the procedure with SetCommandType and only then executes
 * it. Write methods share one maintenance procedure per entity, tell operations apart by the
 * integer @Opcion, and read their result back from the @ReturnValue parameter. List queries pass a
 * private row-mapping method to TExecuteReaderCmd, while export methods return a whole DataTable.
 * No method rethrows: each catches the exception, stores a message in Error and returns 0, null or
 * an empty table.
 */
using System;
using System.Data.SqlClient;
using Lanmefen.Entities;
using System.Data;
using Lanmefen.Constantes;
using System.Collections.Generic;
using Lanmefen.Entities.Asistencia;
using Lanmefen.Entities.Planilla;

namespace Lanmefen.Data.DataAccessLayer
{
    partial class SQLDataAccess : DataAccess
    {
        #region VACACIONES
        public override int Eliminar_Vacaciones(Vacaciones oVacaciones)
        {
            int iRetorno = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                // The Opcion value 3 is all that separates this call from Delete_Vacaciones, which
                // sends the same fields with Opcion 4; the stored procedure decides what each
                // value does.
                AddParamToSQLCmd(cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 3);

                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oVacaciones.ID);
                AddParamToSQLCmd(cmd, "@Vaca_Anio", SqlDbType.Int, 0, ParameterDirection.Input, oVacaciones.Anio);
                AddParamToSQLCmd(cmd, "@Vaca_Periodo", SqlDbType.VarChar, 50, ParameterDirection.Input, oVacaciones.Mes_Periodo);
                // The three dates go through ReverseFecha and are bound as Int.
                // Consultar_Vacaciones reads the same columns back through RevokeReverse, so the
                // two conversions must stay paired if the date format changes.
                AddParamToSQLCmd(cmd, "@Vaca_FechaIng", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oVacaciones.Fecha_Inicio)); //USA DataAccess
                AddParamToSQLCmd(cmd, "@Vaca_FechaSal", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oVacaciones.Fecha_Fin));
                AddParamToSQLCmd(cmd, "@Vaca_FecRetorno", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oVacaciones.Fecha_Retorno));
                AddParamToSQLCmd(cmd, "@Vaca_Observaciones", SqlDbType.VarChar, 400, ParameterDirection.Input, oVacaciones.Observaciones);
                // The bool is written as 1 or 0, while reading treats any non-zero Var_Estado as
                // true.
                AddParamToSQLCmd(cmd, "@Var_Estado", SqlDbType.Int, 0, ParameterDirection.Input, oVacaciones.Estado ? 1 : 0);
                AddParamToSQLCmd(cmd, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, oVacaciones.Trabajador.ID);
                AddParamToSQLCmd(cmd, "@Id_Periodo", SqlDbType.Int, 0, ParameterDirection.Input, oVacaciones.Periodo.Codigo);
                // The company id comes from the shared EmpresaId, not from the entity, so the
                // record is scoped to the current company whatever the entity holds.
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                // Declared InputOutput with a start value of 0 so the procedure can overwrite it.
                // Its value is read only after ExecuteNonQuery has run.
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 0, ParameterDirection.InputOutput, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Vacaciones_Mant);
                ExecuteNonQuery(cmd);
                // This read must follow ExecuteNonQuery; before it, the parameter still holds the
                // 0 set above.
                iRetorno = DataAccess.ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                // On failure iRetorno keeps its initial 0. A zero result alone cannot tell an
                // error from a procedure that returned 0, so callers check Error.
                Error = "Configuracion.DSucursal.Eliminar_Vacaciones:" + ex.Message;
            }
            return iRetorno;
        }

        public override int Delete_Vacaciones(Vacaciones oVacaciones)
        {
            int iRetorno = 0;
            try
            {

                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 4);

                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oVacaciones.ID);
                AddParamToSQLCmd(cmd, "@Vaca_Anio", SqlDbType.Int, 0, ParameterDirection.Input, oVacaciones.Anio);
                AddParamToSQLCmd(cmd, "@Vaca_Periodo", SqlDbType.VarChar, 50, ParameterDirection.Input, oVacaciones.Mes_Periodo);
                AddParamToSQLCmd(cmd, "@Vaca_FechaIng", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oVacaciones.Fecha_Inicio)); //USA DataAccess
                AddParamToSQLCmd(cmd, "@Vaca_FechaSal", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oVacaciones.Fecha_Fin));
                AddParamToSQLCmd(cmd, "@Vaca_FecRetorno", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oVacaciones.Fecha_Retorno));
                AddParamToSQLCmd(cmd, "@Vaca_Observaciones", SqlDbType.VarChar, 400, ParameterDirection.Input, oVacaciones.Observaciones);
                AddParamToSQLCmd(cmd, "@Var_Estado", SqlDbType.Int, 0, ParameterDirection.Input, oVacaciones.Estado ? 1 : 0);
                AddParamToSQLCmd(cmd, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, oVacaciones.Trabajador.ID);
                AddParamToSQLCmd(cmd, "@Id_Periodo", SqlDbType.Int, 0, ParameterDirection.Input, oVacaciones.Periodo.Codigo);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 0, ParameterDirection.InputOutput, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Vacaciones_Mant);
                ExecuteNonQuery(cmd);
                iRetorno = DataAccess.ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Eliminar_Vacaciones:" + ex.Message;
            }
            return iRetorno;
        }

        /// <summary>
        /// Lists the vacation periods recorded for the current company as generic Item rows.
        /// Returns an empty list when the procedure yields no rows and null when an exception is
        /// caught.
        /// </summary>
        public override List<Item> Muestra_Vacaciones()
        {
            try
            {
                SqlCommand cmd = new SqlCommand();

                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);

                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Muestra_Vacaciones);

                List<Item> Busquedas = new List<Item>();
                // The list is passed by ref and filled row by row by
                // TGenerate_Muestra_Vacaciones_FromReader.
                TExecuteReaderCmd<Item>(cmd, TGenerate_Muestra_Vacaciones_FromReader<Item>, ref Busquedas);
                return Busquedas;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Muestra_Vacaciones:" + ex.Message;
                // Returning null rather than an empty list lets a caller tell a failed query from
                // one that found nothing.
                return null;
            }
        }

        /// <summary>
        /// Reuses Item's fields for other purposes: Descripcion gets the upper-cased period
        /// description, Nombre the year and Tipo the period id, all as strings. For a row with
        /// Perio_Descrip "primero" and Id_Periodo 5, the item has Descripcion "PRIMERO" and Tipo
        /// "5".
        /// </summary>
        private void TGenerate_Muestra_Vacaciones_FromReader<T>(SqlDataReader returnData, ref List<Item> vClass)
        {
            Item e = null;
            while (returnData.Read())
            {
                e = new Item();
                // Convert.ToString turns a DBNull column into an empty string, so ToUpper never
                // receives null here.
                e.Descripcion = Convert.ToString(returnData["Perio_Descrip"]).ToUpper();
                e.Nombre = Convert.ToString(returnData["Vaca_Anio"]);
                e.Tipo = Convert.ToString(returnData["Id_Periodo"]);
                vClass.Add(e);
            }
        }
        /// <summary>
        /// Returns the current company's vacation records for one period id and year, each with its
        /// employee and period details filled in. Null signals a caught exception.
        /// </summary>
        public override List<Vacaciones> Consultar_Vacaciones(int id_Periodo, int Anio)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Id_Periodo", SqlDbType.Int, 0, ParameterDirection.Input, id_Periodo);
                // The int year is bound as a VarChar of length 4, so it reaches the procedure as
                // text.
                AddParamToSQLCmd(cmd, "@Anio", SqlDbType.VarChar, 4, ParameterDirection.Input, Anio);

                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Vacaciones);

                List<Vacaciones> Busquedas = new List<Vacaciones>();
                TExecuteReaderCmd<Vacaciones>(cmd, TGenerate_Consultar_Vacaciones_FromReader<Vacaciones>, ref Busquedas);
                return Busquedas;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Vacaciones:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Builds one Vacaciones per row. The Vaca_* columns fill the record itself, and the
        /// Perio_Descrip, Emple_Cod and Nombres columns fill its Periodo and Trabajador.
        /// </summary>
        private void TGenerate_Consultar_Vacaciones_FromReader<T>(SqlDataReader returnData, ref List<Vacaciones> vClass)
        {
            Vacaciones e = null;
            while (returnData.Read())
            {
                e = new Vacaciones();
                e.ID = DataAccess.ToNullInt32(returnData["ID"]);
                e.Anio = Convert.ToString(returnData["Vaca_Anio"]);
                e.Mes_Periodo = Convert.ToString(returnData["Vaca_Periodo"]);
                // Dates arrive in the stored form written through ReverseFecha and are turned back
                // into the entity's form by RevokeReverse.
                e.Fecha_Inicio = DataAccess.RevokeReverse(Convert.ToString(returnData["Vaca_FechaIng"]));
                e.Fecha_Fin = DataAccess.RevokeReverse(Convert.ToString(returnData["Vaca_FechaSal"]));
                e.Fecha_Retorno = DataAccess.RevokeReverse(Convert.ToString(returnData["Vaca_FecRetorno"]));
                e.Observaciones = Convert.ToString(returnData["Vaca_Observaciones"]);
                // Any non-zero value reads as true. For example, a stored 2 becomes true and is
                // then written back as 1 by the save methods.
                e.Estado = DataAccess.ToNullInt32(returnData["Var_Estado"]) != 0;
                // These lines set members of Periodo and Trabajador directly, so a new Vacaciones
                // must already hold non-null instances of both.
                e.Periodo.Codigo = DataAccess.ToNullInt32(returnData["Id_Periodo"]);
                e.Periodo.Nombre = Convert.ToString(returnData["Perio_Descrip"]);
                e.Trabajador.ID = DataAccess.ToNullInt32(returnData["Id_Empleado"]);
                e.Trabajador.Codigo = Convert.ToString(returnData["Emple_Cod"]);
                e.Trabajador.Nombre = Convert.ToString(returnData["Nombres"]);
                e.NombreEstado = Convert.ToString(returnData["NombreEstado"]);
                vClass.Add(e);
            }
        }

        /// <summary>
        /// Runs PWR_Exportar_Trabajador for the current company and returns its result set as a
        /// DataTable.
        /// </summary>
        public override DataTable Exporta_Trabajador()
        {
            // Starting from an empty DataTable means a failed call still returns a non-null table
            // with no rows or columns, while Error holds the message.
            DataTable Data = new DataTable();
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Exportar_Trabajador);
                Data = ExecuteDatatable(cmd);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Exporta_Empleado:" + ex.Message;
            }
            return Data;
        }

        /// <summary>
        /// Same pattern as Exporta_Trabajador but with PWR_Exportar_Empleado. The following exports
        /// differ from it only in the procedure they name.
        /// </summary>
        public override DataTable Exporta_Empleado()
        {
            DataTable Data = new DataTable();
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Exportar_Empleado);
                Data = ExecuteDatatable(cmd);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Exporta_Empleado:" + ex.Message;
            }
            return Data;
        }

        public override DataTable Exporta_Periodos()
        {
            DataTable Data = new DataTable();
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Exportar_Periodos);
                Data = ExecuteDatatable(cmd);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Exporta_Periodos:" + ex.Message;
            }
            return Data;
        }

        public override DataTable Exporta_Establecimiento()
        {
            DataTable Data = new DataTable();
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Exportar_Establecimientos);
                Data = ExecuteDatatable(cmd);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Exporta_Establecimiento:" + ex.Message;
            }
            return Data;
        }
        public override DataTable Exporta_JornadaLaboral()
        {
            DataTable Data = new DataTable();
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Exportar_JornadaLaboral);
                Data = ExecuteDatatable(cmd);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Exporta_JornadaLaboral:" + ex.Message;
            }
            return Data;
        }

        /// <summary>
        /// Unlike the other exports, the company id is a parameter here rather than the shared
        /// EmpresaId, so a caller can export for a company other than the current one.
        /// </summary>
        public override DataTable Exporta_Derechohabientes_Altas(int iEmpresa)
        {
            DataTable Data = new DataTable();
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, iEmpresa);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Exportar_DatosDha);
                Data = ExecuteDatatable(cmd);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Exporta_DHA:" + ex.Message;
            }
            return Data;
        }
        #endregion

        #region ASISTENCIA
       
        // Envio de Asistencia
        public override int Eliminar_Archivo_Temporal(int Id_Archivo)
        {
            // Deletes the temporary file record with the given id through its own procedure, which
            // takes no @Opcion and no @ReturnValue.
            int iRetorno = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();

                AddParamToSQLCmd(cmd, "@Id_Archivo_Temporal", SqlDbType.Int, 0, ParameterDirection.Input, Id_Archivo);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Eliminar_Archivo_Temporal);
                // The result is whatever the ExecuteNonQuery helper returns, not an output
                // parameter. It stays 0 if an exception is caught.
                iRetorno = ExecuteNonQuery(cmd);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Eliminar_Archivo_Temporal:" + ex.Message;
            }
            return iRetorno;
        }

        //Reloj
        public override int Insertar_Reloj(Reloj oReloj)
        {
            int iRetorno = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();

                // This is Opcion 1 on PWR_Mant_Relojes. Actualizar_Reloj and Eliminar_Reloj send
                // the identical parameter list with Opcion 2 and 3, so this value alone
                // distinguishes the three calls.
                AddParamToSQLCmd(cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 1);
                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oReloj.ID);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Reloj_Nombre", SqlDbType.VarChar, 80, ParameterDirection.Input, oReloj.Descripcion);
                AddParamToSQLCmd(cmd, "@Reloj_Ruta", SqlDbType.VarChar, 120, ParameterDirection.Input, oReloj.Ruta);

                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 0, ParameterDirection.InputOutput, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Mant_Relojes);
                ExecuteNonQuery(cmd);
                // Returns the procedure's @ReturnValue, or 0 with Error filled if anything throws.
                iRetorno = DataAccess.ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Insertar_Reloj:" + ex.Message;
            }
            return iRetorno;
        }

        public override int Actualizar_Reloj(Reloj oReloj)
        {
            int iRetorno = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();

                AddParamToSQLCmd(cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 2);

                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oReloj.ID);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Reloj_Nombre", SqlDbType.VarChar, 80, ParameterDirection.Input, oReloj.Descripcion);
                AddParamToSQLCmd(cmd, "@Reloj_Ruta", SqlDbType.VarChar, 120, ParameterDirection.Input, oReloj.Ruta);

                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 0, ParameterDirection.InputOutput, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Mant_Relojes);
                ExecuteNonQuery(cmd);
                iRetorno = DataAccess.ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Insertar_Reloj:" + ex.Message;
            }
            return iRetorno;
        }
        public override int Eliminar_Reloj(Reloj oReloj)
        {
            int iRetorno = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();

                AddParamToSQLCmd(cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 3);

                // The delete sends the same name and path as insert and update, keeping one
                // parameter list for all three options of PWR_Mant_Relojes.
                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oReloj.ID);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Reloj_Nombre", SqlDbType.VarChar, 80, ParameterDirection.Input, oReloj.Descripcion);
                AddParamToSQLCmd(cmd, "@Reloj_Ruta", SqlDbType.VarChar, 120, ParameterDirection.Input, oReloj.Ruta);

                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 0, ParameterDirection.InputOutput, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Mant_Relojes);
                ExecuteNonQuery(cmd);
                iRetorno = DataAccess.ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Insertar_Reloj:" + ex.Message;
            }
            return iRetorno;
        }

        /// <summary>
        /// Lists the clocks of the current company. Returns an empty list when there are none and
        /// null when an exception is caught.
        /// </summary>
        public override List<Reloj> Consultar_Reloj()
        {
            try
            {
                SqlCommand cmd = new SqlCommand();

                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Relojes);

                List<Reloj> Relojes = new List<Reloj>();
                TExecuteReaderCmd<Reloj>(cmd, TGenerate_Reloj_FromReader<Reloj>, ref Relojes);
                return Relojes;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Liquidacion:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Ruta is read from Reloj_Ruta, the path Insertar_Reloj/Actualizar_Reloj store.
        /// </summary>
        private void TGenerate_Reloj_FromReader<T>(SqlDataReader returnData, ref List<Reloj> vClass)
        {
            Reloj e = null;
            while (returnData.Read())
            {
                e = new Reloj();
                e.Descripcion = Convert.ToString(returnData["Reloj_Nombre"]);
                e.Ruta = Convert.ToString(returnData["Reloj_Ruta"]);
                // Codigo is read as a string from its own column, separate from the integer ID.
                e.Codigo = Convert.ToString(returnData["Codigo"]);
                e.ID = DataAccess.ToNullInt32(returnData["ID"]);
                vClass.Add(e);
            }
        }

        // Tipo Horario
        public override int Insertar_TipoHorario(TipoHorario oTipoHorario)
        {
            int iRetorno = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();

                // Uses the same Opcion scheme as the clocks: 1 here, 2 in Actualizar_TipoHorario
                // and 3 in Eliminar_TipoHorario, each sending ID, company and description.
                AddParamToSQLCmd(cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 1);
                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oTipoHorario.ID);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Tip_Descripcion", SqlDbType.VarChar, 120, ParameterDirection.Input, oTipoHorario.Descripcion);

                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 0, ParameterDirection.InputOutput, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Mant_TipoHorario);
                ExecuteNonQuery(cmd);
                // Returns the @ReturnValue the procedure sets, or 0 with Error filled if anything
                // throws.
                iRetorno = DataAccess.ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Insertar_TipoHorario:" + ex.Message;
            }
            return iRetorno;
        }

        public override int Actualizar_TipoHorario(TipoHorario oTipoHorario)
        {
            int iRetorno = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();

                AddParamToSQLCmd(cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 2);
                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oTipoHorario.ID);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Tip_Descripcion", SqlDbType.VarChar, 120, ParameterDirection.Input, oTipoHorario.Descripcion);

                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 0, ParameterDirection.InputOutput, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Mant_TipoHorario);
                ExecuteNonQuery(cmd);
                iRetorno = DataAccess.ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Insertar_TipoHorario:" + ex.Message;
            }
            return iRetorno;
        }

        public override int Eliminar_TipoHorario(TipoHorario oTipoHorario)
        {
            int iRetorno = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();

                AddParamToSQLCmd(cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 3);
                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oTipoHorario.ID);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Tip_Descripcion", SqlDbType.VarChar, 120, ParameterDirection.Input, oTipoHorario.Descripcion);

                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 0, ParameterDirection.InputOutput, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Mant_TipoHorario);
                ExecuteNonQuery(cmd);
                iRetorno = DataAccess.ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Eliminar_TipoHorario:" + ex.Message;
            }
            return iRetorno;
        }

        /// <summary>
        /// Lists the TipoHorario records of the current company. Returns an empty list when there
        /// are none and null when an exception is caught.
        /// </summary>
        public override List<TipoHorario> Consultar_TipoHorario()
        {
            try
            {
                SqlCommand cmd = new SqlCommand();

                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_TipoHorario);

                List<TipoHorario> TiposHorario = new List<TipoHorario>();
                TExecuteReaderCmd<TipoHorario>(cmd, TGenerate_TipoHorario_FromReader<TipoHorario>, ref TiposHorario);
                return TiposHorario;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Liquidacion:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Maps each row to a TipoHorario with its description, string Codigo and integer ID.
        /// </summary>
        private void TGenerate_TipoHorario_FromReader<T>(SqlDataReader returnData, ref List<TipoHorario> vClass)
        {
            TipoHorario e = null;
            while (returnData.Read())
            {
                e = new TipoHorario();
                e.Descripcion = Convert.ToString(returnData["Tip_Descripcion"]);
                e.Codigo = Convert.ToString(returnData["Codigo"]);
                e.ID = DataAccess.ToNullInt32(returnData["ID"]);
                vClass.Add(e);
            }
        }

        //Horarios Laborales
        public override List<Horarios_Laborales> Consultar_Horarios_Laborales(int Id_Tipo_Horario)
        {
            // Reads the Horarios_Laborales rows of one TipoHorario. Unlike the other queries here,
            // no company id is sent, so the TipoHorario id alone selects the rows.
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Tipo_Horario", SqlDbType.Int, 0, ParameterDirection.Input, Id_Tipo_Horario);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Horarios);

                List<Horarios_Laborales> oLista = new List<Horarios_Laborales>();
                TExecuteReaderCmd<Horarios_Laborales>(cmd, TGenerate_Horarios_Laborales_FromReader<Horarios_Laborales>, ref oLista);
                // Returns an empty list when the TipoHorario has no rows and null when an
                // exception is caught.
                return oLista;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Horarios_Laborales:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// The entry, exit and both break times are kept as strings, exactly as the procedure
        /// returns them. Only Hor_Orden and ID are converted to integers.
        /// </summary>
        private void TGenerate_Horarios_Laborales_FromReader<T>(SqlDataReader returnData, ref List<Horarios_Laborales> vClass)
        {
            Horarios_Laborales e = null;
            while (returnData.Read())
            {
                e = new Horarios_Laborales();
                e.Dia = Convert.ToString(returnData["Hor_Dia"]);
                e.Entrada = Convert.ToString(returnData["Hor_Entrada"]);
                e.Entrada_Refrigerio = Convert.ToString(returnData["Hor_Entrada_R"]);
                e.Salida = Convert.ToString(returnData["Hor_Salida"]);
                e.Salida_Refrigerio = Convert.ToString(returnData["Hor_Salida_R"]);
                e.Orden = DataAccess.ToNullInt32(returnData["Hor_Orden"]);
                e.ID = DataAccess.ToNullInt32(returnData["ID"]);
                // Tardanza and Falta are also copied as strings, with no conversion or validation.
                e.Tardanza = Convert.ToString(returnData["Hor_Tardanza"]);
                e.Falta = Convert.ToString(returnData["Hor_Falta"]);
                vClass.Add(e);
            }
        }
        #endregion
    }
}
