/*
 * Stores and reads attendance, clock and pension-export data for the current company through SQL
 * Server stored procedures, as one part of the SQLDataAccess data layer. Every method follows the
 * same path: it builds a SqlCommand, adds typed parameters with AddParamToSQLCmd, names the
 * procedure with SetCommandType, then runs it with ExecuteNonQuery, TExecuteReaderCmd or
 * ExecuteDatatable. List queries pass a private generator that reads each row into an entity and
 * appends it to a list passed by ref. Company-scoped calls read the instance's EmpresaId, and
 * every failure is caught and described in the shared Error property instead of being thrown.
 */
using Lanmefen.Entities;
using Lanmefen.Entities.Asistencia;
using Lanmefen.Entities.Declaraciones;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Lanmefen.Data.DataAccessLayer
{
    partial class SQLDataAccess:DataAccess
    {
        /// <summary>
        /// Sends one working-hours row to the insert procedure and returns whatever ExecuteNonQuery
        /// reports; it does not read an output parameter. On any exception it returns 0 and sets
        /// Error, so callers should check Error rather than rely on the count alone.
        /// </summary>
        public override int Insertar_Horarios(Horarios_Laborales oHorarios_Laborales)
        {
            int ReturnValue = 0;
            try
            {
                SqlCommand Cmd = new SqlCommand();

                // The time fields are sent as VarChar(7) strings, not as time types, so the entity
                // must already hold them as text in the format the procedure expects.
                AddParamToSQLCmd(Cmd, "@Id", SqlDbType.Int, 0, ParameterDirection.Input, oHorarios_Laborales.ID);
                AddParamToSQLCmd(Cmd, "@Dia", SqlDbType.VarChar, 20, ParameterDirection.Input, oHorarios_Laborales.Dia);
                AddParamToSQLCmd(Cmd, "@Orden", SqlDbType.Int, 0, ParameterDirection.Input, oHorarios_Laborales.Orden);
                AddParamToSQLCmd(Cmd, "@Entrada", SqlDbType.VarChar, 7, ParameterDirection.Input, oHorarios_Laborales.Entrada);
                AddParamToSQLCmd(Cmd, "@Salida", SqlDbType.VarChar, 7, ParameterDirection.Input, oHorarios_Laborales.Salida);
                AddParamToSQLCmd(Cmd, "@Entrada_R", SqlDbType.VarChar, 7, ParameterDirection.Input, oHorarios_Laborales.Entrada_Refrigerio);
                AddParamToSQLCmd(Cmd, "@Salida_R", SqlDbType.VarChar, 7, ParameterDirection.Input, oHorarios_Laborales.Salida_Refrigerio);
                AddParamToSQLCmd(Cmd, "@Id_Tipo_Horario", SqlDbType.Int, 0, ParameterDirection.Input, oHorarios_Laborales.Id_TipoHorario);
                AddParamToSQLCmd(Cmd, "@Hor_Tardanza", SqlDbType.VarChar, 7, ParameterDirection.Input, oHorarios_Laborales.Tardanza);
                AddParamToSQLCmd(Cmd, "@Hor_Falta", SqlDbType.VarChar, 7, ParameterDirection.Input, oHorarios_Laborales.Falta);

                // The procedure name must be set after the parameters are added and before
                // execution, which is the order every method here follows.
                SetCommandType(Cmd, CommandType.StoredProcedure, PWR_Insertar_Horarios);

                ReturnValue = ExecuteNonQuery(Cmd);
            }
            catch (Exception ex)
            {
                // Catching here means a failure is never thrown; ReturnValue keeps its starting
                // value of 0.
                Error = "Configuracion.DSucursal.Insertar_Horarios:" + ex.Message;
            }

            return ReturnValue;
        }

        public override int Insertar_Dia(Dias_No_Laborables oDia)
        {
            int ReturnValue = 0;
            try
            {
                SqlCommand Cmd = new SqlCommand();

                // @Opcion selects the action inside the shared procedure: 1 here, 2 in
                // Actualizar_Dia and 3 in Eliminar_Dia, with the same parameter list each time.
                AddParamToSQLCmd(Cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 1);
                AddParamToSQLCmd(Cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oDia.ID);
                AddParamToSQLCmd(Cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, this.EmpresaId);
                AddParamToSQLCmd(Cmd, "@Tip_Descripcion", SqlDbType.VarChar, 120, ParameterDirection.Input, oDia.Descripcion);
                // Declared InputOutput with a starting value of 0 so the procedure can write its
                // result back; it is read only after execution.
                AddParamToSQLCmd(Cmd, "@ReturnValue", SqlDbType.Int, 0, ParameterDirection.InputOutput,0);

                 SetCommandType(Cmd, CommandType.StoredProcedure, PWR_Mant_Dias_No_Laborables);

                ExecuteNonQuery(Cmd);

               // Read only after ExecuteNonQuery has run, because output parameter values are
               // filled in when the command completes.
               ReturnValue= ToNullInt32(Cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Insertar_Dia:" + ex.Message;
            }

            return ReturnValue;
        }

        public override int Actualizar_Dia(Dias_No_Laborables oDia)
        {
            int ReturnValue = 0;
            try
            {
                SqlCommand Cmd = new SqlCommand();

                AddParamToSQLCmd(Cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 2);
                AddParamToSQLCmd(Cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oDia.ID);
                AddParamToSQLCmd(Cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, this.EmpresaId);
                AddParamToSQLCmd(Cmd, "@Tip_Descripcion", SqlDbType.VarChar, 120, ParameterDirection.Input, oDia.Descripcion);
                AddParamToSQLCmd(Cmd, "@ReturnValue", SqlDbType.Int, 0, ParameterDirection.InputOutput, 0);

                SetCommandType(Cmd, CommandType.StoredProcedure, PWR_Mant_Dias_No_Laborables);

                ExecuteNonQuery(Cmd);

                ReturnValue = ToNullInt32(Cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Insertar_Dia:" + ex.Message;
            }

            return ReturnValue;
        }

        public override int Eliminar_Dia(Dias_No_Laborables oDia)
        {
            int ReturnValue = 0;
            try
            {
                SqlCommand Cmd = new SqlCommand();

                AddParamToSQLCmd(Cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 3);
                AddParamToSQLCmd(Cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oDia.ID);
                AddParamToSQLCmd(Cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, this.EmpresaId);
                AddParamToSQLCmd(Cmd, "@Tip_Descripcion", SqlDbType.VarChar, 120, ParameterDirection.Input, oDia.Descripcion);
                AddParamToSQLCmd(Cmd, "@ReturnValue", SqlDbType.Int, 0, ParameterDirection.InputOutput, 0);

                SetCommandType(Cmd, CommandType.StoredProcedure, PWR_Mant_Dias_No_Laborables);

                ExecuteNonQuery(Cmd);

                ReturnValue = ToNullInt32(Cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Insertar_Dia:" + ex.Message;
            }

            return ReturnValue;
        }

        /// <summary>
        /// Lists the non-working days of the current company. It returns the filled list on success
        /// and null on any exception, so a caller can tell a failed query (null, with Error set)
        /// from one that found no rows.
        /// </summary>
        public override List<Dias_No_Laborables> Consultar_Dias_No_Labirables()
        {
            try
            {
                SqlCommand Cmd = new SqlCommand();



                AddParamToSQLCmd(Cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, this.EmpresaId);
                SetCommandType(Cmd, CommandType.StoredProcedure, PWR_Consultar_Dias_No_Laborables);

                List<Dias_No_Laborables> lista = new List<Dias_No_Laborables>();

                // The generator is passed with its type argument spelled out so it matches the
                // delegate TExecuteReaderCmd expects; it fills lista in place through the ref
                // parameter.
                this.TExecuteReaderCmd<Dias_No_Laborables>(Cmd, TGenerate_Dias_No_Laborales_FromReader<Dias_No_Laborables>, ref lista);

                return lista;
            }
            catch (Exception ex)
            {
                this.Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Dias_No_Labirables:" + ex.Message;
                // Returning null instead of an empty list marks the failure; callers must test for
                // null before iterating.
                return null;
            }
        }


        /// <summary>
        /// Reads every remaining row of the reader into a new Dias_No_Laborables and appends it to
        /// vClass in reader order, so items already in the list are kept.
        /// </summary>
        private void TGenerate_Dias_No_Laborales_FromReader<T>(SqlDataReader returnData, ref List<Dias_No_Laborables> vClass)
        {
            Dias_No_Laborables oItemDomain = null;

            // Read advances to each row in turn and returns false after the last one, so an empty
            // result adds nothing.
            while (returnData.Read())
            {
                oItemDomain = new Dias_No_Laborables();

                // Convert.ToString turns a DBNull column into an empty string, so missing text
                // values become "" rather than null.
                oItemDomain.Codigo = Convert.ToString(returnData["Codigo"]);
                oItemDomain.ID = ToNullInt32(returnData["ID"]);
                oItemDomain.Descripcion = Convert.ToString(returnData["Dia_Descripcion"]);

                vClass.Add(oItemDomain);
            }
        }

        public override int Insertar_Archivos_Reloj(Archivo_Reloj oArchivo_Reloj)
        {
            int ReturnValue = 0;
            try
            {
                SqlCommand Cmd = new SqlCommand();

                AddParamToSQLCmd(Cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 1);
                AddParamToSQLCmd(Cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oArchivo_Reloj.ID);
                // Dereferences the nested Id_Reloj object, so a record without one throws a
                // NullReferenceException inside the try, which is caught and turned into a return
                // of 0.
                AddParamToSQLCmd(Cmd, "@Id_Reloj", SqlDbType.Int, 0, ParameterDirection.Input, oArchivo_Reloj.Id_Reloj.ID);
                AddParamToSQLCmd(Cmd, "@Id_Usuario", SqlDbType.Int, 0, ParameterDirection.Input, oArchivo_Reloj.Id_Usuario);
                // Dates are passed through ReverseFecha before being sent as VarChar(10); the
                // reader method applies RevokeReverse to the same columns, so the two must stay
                // paired.
                AddParamToSQLCmd(Cmd, "@Arc_Fecha_Inicial", SqlDbType.VarChar, 10, ParameterDirection.Input, ReverseFecha(oArchivo_Reloj.Fecha_Inicio));
                AddParamToSQLCmd(Cmd, "@Arc_FechaFinal", SqlDbType.VarChar, 10, ParameterDirection.Input, ReverseFecha(oArchivo_Reloj.Fecha_Fin));
                AddParamToSQLCmd(Cmd, "@Arc_Fecha_Proceso", SqlDbType.VarChar, 10, ParameterDirection.Input, ReverseFecha(oArchivo_Reloj.Fecha_Proceso));

                AddParamToSQLCmd(Cmd, "@ReturnValue", SqlDbType.Int, 0, ParameterDirection.InputOutput, 0);

                SetCommandType(Cmd, CommandType.StoredProcedure, PWR_Mant_Archivos_Reloj);

                ExecuteNonQuery(Cmd);

               // The procedure's result is taken from the output parameter, not from
               // ExecuteNonQuery's return value.
               ReturnValue= ToNullInt32(Cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Insertar_Dia:" + ex.Message;
            }

            return ReturnValue;
        }

        public override int Actualizar_Archivos_Reloj(Archivo_Reloj oArchivo_Reloj)
        {
            int ReturnValue = 0;
            try
            {
                SqlCommand Cmd = new SqlCommand();

                AddParamToSQLCmd(Cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 2);
                AddParamToSQLCmd(Cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oArchivo_Reloj.ID);
                AddParamToSQLCmd(Cmd, "@Id_Reloj", SqlDbType.Int, 0, ParameterDirection.Input, oArchivo_Reloj.Id_Reloj.ID);
                AddParamToSQLCmd(Cmd, "@Id_Usuario", SqlDbType.Int, 0, ParameterDirection.Input, oArchivo_Reloj.Id_Usuario);
                AddParamToSQLCmd(Cmd, "@Arc_Fecha_Inicial", SqlDbType.VarChar, 10, ParameterDirection.Input, ReverseFecha(oArchivo_Reloj.Fecha_Inicio));
                AddParamToSQLCmd(Cmd, "@Arc_FechaFinal", SqlDbType.VarChar, 10, ParameterDirection.Input, ReverseFecha(oArchivo_Reloj.Fecha_Fin));
                AddParamToSQLCmd(Cmd, "@Arc_Fecha_Proceso", SqlDbType.VarChar, 10, ParameterDirection.Input, ReverseFecha(oArchivo_Reloj.Fecha_Proceso));
                AddParamToSQLCmd(Cmd, "@ReturnValue", SqlDbType.Int, 0, ParameterDirection.InputOutput, 0);
                SetCommandType(Cmd, CommandType.StoredProcedure, PWR_Mant_Archivos_Reloj);

                ExecuteNonQuery(Cmd);

                ReturnValue = ToNullInt32(Cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Insertar_Dia:" + ex.Message;
            }

            return ReturnValue;
        }

        public override int Eliminar_Archivos_Reloj(Archivo_Reloj oArchivo_Reloj)
        {
            int ReturnValue = 0;
            try
            {
                SqlCommand Cmd = new SqlCommand();

                AddParamToSQLCmd(Cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 3);
                AddParamToSQLCmd(Cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oArchivo_Reloj.ID);
                AddParamToSQLCmd(Cmd, "@Id_Reloj", SqlDbType.Int, 0, ParameterDirection.Input, oArchivo_Reloj.Id_Reloj.ID);
                AddParamToSQLCmd(Cmd, "@Id_Usuario", SqlDbType.Int, 0, ParameterDirection.Input, oArchivo_Reloj.Id_Usuario);
                AddParamToSQLCmd(Cmd, "@Arc_Fecha_Inicial", SqlDbType.VarChar, 10, ParameterDirection.Input, ReverseFecha(oArchivo_Reloj.Fecha_Inicio));
                AddParamToSQLCmd(Cmd, "@Arc_FechaFinal", SqlDbType.VarChar, 10, ParameterDirection.Input, ReverseFecha(oArchivo_Reloj.Fecha_Fin));
                AddParamToSQLCmd(Cmd, "@Arc_Fecha_Proceso", SqlDbType.VarChar, 10, ParameterDirection.Input, ReverseFecha(oArchivo_Reloj.Fecha_Proceso));
                AddParamToSQLCmd(Cmd, "@ReturnValue", SqlDbType.Int, 0, ParameterDirection.InputOutput, 0);
                SetCommandType(Cmd, CommandType.StoredProcedure, PWR_Mant_Archivos_Reloj);

                ExecuteNonQuery(Cmd);

                ReturnValue = ToNullInt32(Cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Insertar_Dia:" + ex.Message;
            }

            return ReturnValue;
        }

        /// <summary>
        /// Lists the clock files of the current company, returning null with Error set on failure,
        /// and otherwise the list filled by the generator.
        /// </summary>
        public override List<Archivo_Reloj> Consultar_Archivo_Reloj()
        {
            try
            {
                SqlCommand Cmd = new SqlCommand();

                AddParamToSQLCmd(Cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, this.EmpresaId);

                SetCommandType(Cmd, CommandType.StoredProcedure, PWR_Consultar_Archivos_Reloj);

                List<Archivo_Reloj> lista = new List<Archivo_Reloj>();

                this.TExecuteReaderCmd<Archivo_Reloj>(Cmd, TGenerate_Archivos_Reloj_FromReader<Archivo_Reloj>, ref lista);

                return lista;
            }
            catch (Exception ex)
            {
                this.Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Dias_No_Labirables:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Builds one Archivo_Reloj per row, converting stored dates back with RevokeReverse and
        /// filling the nested clock's ID and name from the joined columns.
        /// </summary>
        private void TGenerate_Archivos_Reloj_FromReader<T>(SqlDataReader returnData, ref List<Archivo_Reloj> vClass)
        {
            Archivo_Reloj oItemDomain = null;

            while (returnData.Read())
            {
                oItemDomain = new Archivo_Reloj();

                oItemDomain.Codigo = Convert.ToString(returnData["Codigo"]);
                oItemDomain.ID = ToNullInt32(returnData["ID"]);
                // RevokeReverse undoes the ReverseFecha conversion applied when saving, so dates
                // come back in the form the entity held before storage.
                oItemDomain.Fecha_Inicio = RevokeReverse(Convert.ToString(returnData["Arc_FechaInicial"]));
                oItemDomain.Fecha_Fin = RevokeReverse(Convert.ToString(returnData["Arc_FechaFinal"]));
                // Writes into the nested Id_Reloj object rather than replacing it, so it relies on
                // that object existing on a newly created Archivo_Reloj.
                oItemDomain.Id_Reloj.ID = ToNullInt32(returnData["Id_Reloj"]);
                oItemDomain.Id_Reloj.Descripcion = Convert.ToString(returnData["Reloj_Nombre"]);

                vClass.Add(oItemDomain);
            }
        }

        public override int Insertar_Temporal_Reloj(Temporal_Reloj oTemporal_Reloj)
        {
            int ReturnValue = 0;
            try
            {
                SqlCommand Cmd = new SqlCommand();
              
                // The @Id_Reloj parameter receives the clock file's id from Id_Archivo_Reloj,
                // linking each punch to the imported file rather than to a clock.
                AddParamToSQLCmd(Cmd, "@Id_Reloj", SqlDbType.Int, 0, ParameterDirection.Input, oTemporal_Reloj.Id_Archivo_Reloj);
                AddParamToSQLCmd(Cmd, "@Id_Usuario", SqlDbType.Int, 0, ParameterDirection.Input, oTemporal_Reloj.Id_Usuario);
                AddParamToSQLCmd(Cmd, "@TMP_Numero_Doc", SqlDbType.Int, 0, ParameterDirection.Input, oTemporal_Reloj.Numero_Doc);
                // The punch date goes through ReverseFecha before being bound; the hour is sent
                // separately as a VarChar(10) string.
                AddParamToSQLCmd(Cmd, "@TMP_Fecha_Mar", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oTemporal_Reloj.Fecha_Marcacion));
                AddParamToSQLCmd(Cmd, "@TMP_Hora_Mar", SqlDbType.VarChar, 10, ParameterDirection.Input, oTemporal_Reloj.Hora_Marcacion);
                AddParamToSQLCmd(Cmd, "@TMP_Tipo_Reg", SqlDbType.Int, 0, ParameterDirection.Input, oTemporal_Reloj.Tipo_Registro);
                AddParamToSQLCmd(Cmd, "@TMP_Estado", SqlDbType.Int, 0, ParameterDirection.Input, oTemporal_Reloj.Estado);
                AddParamToSQLCmd(Cmd, "@TMP_Des_Estado", SqlDbType.VarChar, 110, ParameterDirection.Input, oTemporal_Reloj.Nombre_Estado);
                AddParamToSQLCmd(Cmd, "@TMP_Orden", SqlDbType.Int, 0, ParameterDirection.Input, oTemporal_Reloj.Orden);
                AddParamToSQLCmd(Cmd, "@TMP_Observacion", SqlDbType.VarChar, 110, ParameterDirection.Input, oTemporal_Reloj.Observacion);
                AddParamToSQLCmd(Cmd, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, oTemporal_Reloj.Id_Empleado);              
                AddParamToSQLCmd(Cmd, "@ReturnValue", SqlDbType.Int, 0, ParameterDirection.InputOutput, 0);

                SetCommandType(Cmd, CommandType.StoredProcedure, PWR_Mant_Temporal_Reloj);

                ExecuteNonQuery(Cmd);

                ReturnValue = ToNullInt32(Cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.Insertar_Temporal_Reloj:" + ex.Message;
            }

            return ReturnValue;
        }
              
        public override string Ingreso_Tempral_Reloj(Temporal_Reloj oTemporal_Reloj)
        {
            string ReturnValue = string.Empty;
            try
            {
                SqlCommand Cmd = new SqlCommand();
                // Salida_Tempral_Reloj sends this same parameter list in the same order; only the
                // procedure differs, so changes here usually need mirroring there.
                AddParamToSQLCmd(Cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, this.EmpresaId);
                AddParamToSQLCmd(Cmd, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, oTemporal_Reloj.Id_Empleado);
                AddParamToSQLCmd(Cmd, "@Fecha", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oTemporal_Reloj.Fecha_Marcacion));
                AddParamToSQLCmd(Cmd, "@Hora", SqlDbType.VarChar, 10, ParameterDirection.Input, oTemporal_Reloj.Hora_Marcacion);
                AddParamToSQLCmd(Cmd, "@Mes", SqlDbType.Int, 0, ParameterDirection.Input, oTemporal_Reloj.Mes);
                AddParamToSQLCmd(Cmd, "@Anio", SqlDbType.VarChar, 4, ParameterDirection.Input, oTemporal_Reloj.Anio);
                AddParamToSQLCmd(Cmd, "@Id_Reloj", SqlDbType.Int, 0, ParameterDirection.Input, oTemporal_Reloj.Id_Archivo_Reloj);
                AddParamToSQLCmd(Cmd, "@Id_Usuario", SqlDbType.Int, 0, ParameterDirection.Input, oTemporal_Reloj.Id_Usuario);
                // InputOutput with an empty starting value and room for 500 characters; a longer
                // message from the procedure would not fit this parameter.
                AddParamToSQLCmd(Cmd, "@Mensaje", SqlDbType.VarChar, 500, ParameterDirection.InputOutput, "");

                SetCommandType(Cmd, CommandType.StoredProcedure, PWR_Ingreso_Hora_Trabajador);

                ExecuteNonQuery(Cmd);

                // Convert.ToString gives an empty string if the procedure leaves @Mensaje as
                // DBNull.
                ReturnValue = Convert.ToString( Cmd.Parameters["@Mensaje"].Value);                
            }
            catch (Exception ex)
            {
                Error = "Configuracion.Ingreso_Tempral_Reloj:" + ex.Message;
            }

            return ReturnValue;
        }

        public override string Salida_Tempral_Reloj(Temporal_Reloj oTemporal_Reloj)
        {
            string ReturnValue = string.Empty;
            try
            {
                SqlCommand Cmd = new SqlCommand();
                AddParamToSQLCmd(Cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, this.EmpresaId);
                AddParamToSQLCmd(Cmd, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, oTemporal_Reloj.Id_Empleado);
                AddParamToSQLCmd(Cmd, "@Fecha", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oTemporal_Reloj.Fecha_Marcacion));
                AddParamToSQLCmd(Cmd, "@Hora", SqlDbType.VarChar, 10, ParameterDirection.Input, oTemporal_Reloj.Hora_Marcacion);
                AddParamToSQLCmd(Cmd, "@Mes", SqlDbType.Int, 0, ParameterDirection.Input, oTemporal_Reloj.Mes);
                AddParamToSQLCmd(Cmd, "@Anio", SqlDbType.VarChar, 4, ParameterDirection.Input, oTemporal_Reloj.Anio);
                AddParamToSQLCmd(Cmd, "@Id_Reloj", SqlDbType.Int, 0, ParameterDirection.Input, oTemporal_Reloj.Id_Archivo_Reloj);
                AddParamToSQLCmd(Cmd, "@Id_Usuario", SqlDbType.Int, 0, ParameterDirection.Input, oTemporal_Reloj.Id_Usuario);
                AddParamToSQLCmd(Cmd, "@Mensaje", SqlDbType.VarChar, 500, ParameterDirection.InputOutput, "");

                SetCommandType(Cmd, CommandType.StoredProcedure, PWR_Salida_Hora_Trabajador);

                ExecuteNonQuery(Cmd);

                ReturnValue = Convert.ToString(Cmd.Parameters["@Mensaje"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.Ingreso_Tempral_Reloj:" + ex.Message;
            }

            return ReturnValue;
        }

        /// <summary>
        /// Produces the pension-fund export rows for the current company, filtered by the employee
        /// string and the table name given, and returns them as AFPNet items, or null with Error
        /// set on failure.
        /// </summary>
        public override List<AFPNet> Generar_AFP_NET(string s_Empleados,string Tabla)
        {
            try
            {
                SqlCommand Cmd = new SqlCommand();

                AddParamToSQLCmd(Cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, this.EmpresaId);
                AddParamToSQLCmd(Cmd, "@Empleado", SqlDbType.VarChar, 120, ParameterDirection.Input, s_Empleados);
                // Tabla is sent as an ordinary VarChar(80) parameter value; how the procedure uses
                // it is decided inside the procedure.
                AddParamToSQLCmd(Cmd, "@Table", SqlDbType.VarChar, 80, ParameterDirection.Input, Tabla);
                
                SetCommandType(Cmd, CommandType.StoredProcedure, PWR_Genear_AFP_Net);

                List<AFPNet> lista = new List<AFPNet>();

                // Each row the procedure returns becomes one AFPNet, in the order the reader
                // delivers them.
                this.TExecuteReaderCmd<AFPNet>(Cmd, TGenerate_Generar_AFP_NET_FromReader<AFPNet>, ref lista);

                return lista;
            }
            catch (Exception ex)
            {
                this.Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Dias_No_Labirables:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Maps each export row to an AFPNet, mixing text, integer and decimal columns, and appends
        /// it to vClass.
        /// </summary>
        private void TGenerate_Generar_AFP_NET_FromReader<T>(SqlDataReader returnData, ref List<AFPNet> vClass)
        {
            
            AFPNet oItemDomain = null;

            while (returnData.Read())
            {
                oItemDomain = new AFPNet();

                oItemDomain.ID = ToNullInt32(returnData["ID"]);
                oItemDomain.CUSPP = Convert.ToString(returnData["Nro_CUSPP"]);
                // Convert.ToInt32 and Convert.ToDecimal throw InvalidCastException on DBNull, so
                // the document-type, total, basic-pay and contribution columns must never come
                // back null or the row fill stops with an exception.
                oItemDomain.Tipo_Doc = Convert.ToInt32(returnData["Id_TipoDocumento"]);
                oItemDomain.DNI = Convert.ToString(returnData["Nro_DNI"]);
                oItemDomain.Materno = Convert.ToString(returnData["Ap_Materno"]);
                oItemDomain.Paterno = Convert.ToString(returnData["Ap_Paterno"]);
                oItemDomain.Nombres = Convert.ToString(returnData["Nombres"]);
                // Total and Basico are read as decimal, so the procedure must return numeric
                // values in these columns, not formatted text.
                oItemDomain.Total = Convert.ToDecimal(returnData["Total"]);
                oItemDomain.AFP_Net = Convert.ToString(returnData["Cod_AFP"]);
                oItemDomain.Basico = Convert.ToDecimal(returnData["Plani_EmpBasico"]);
                oItemDomain.RL = Convert.ToString(returnData["RL"]) ;
                oItemDomain.Inicio_RL = Convert.ToString(returnData["Inicio_RL"]);
                oItemDomain.Fin_RL= Convert.ToString(returnData["Fin_RL"]);
                oItemDomain.Exception_Aport = Convert.ToString(returnData["Exeption_Aport"]);
                oItemDomain.Aport_V= Convert.ToInt32(returnData["Aport_V"]);
                oItemDomain.Aport_A_SinFP= Convert.ToInt32(returnData["Aport_A_SinFP"]);
                oItemDomain.Aport_V_Emple = Convert.ToInt32(returnData["Aport_V_Emple"]);
                oItemDomain.Tipo_Rubro = Convert.ToString(returnData["Tipo_Rubro"]);

                vClass.Add(oItemDomain);
            }
        }

        /// <summary>
        /// Fetches the database server's date and time as a DataTable from a procedure that takes
        /// no parameters.
        /// </summary>
        public override DataTable Consultar_Fecha_Hora_Sistema()
        {
            // Created before the try so the method returns an empty table instead of null when the
            // call fails; callers can then test for zero rows.
            DataTable dTable = new DataTable();
            try
            {
                SqlCommand Cmd = new SqlCommand();               

                SetCommandType(Cmd, CommandType.StoredProcedure, PWR_Fecha_Hora_Sistema);

                // On success the table built by ExecuteDatatable replaces the empty one created
                // above.
                dTable = ExecuteDatatable(Cmd);                
            }
            catch (Exception ex)
            {
                this.Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Fecha_Hora_Sistema:" + ex.Message;
            }

            return dTable;
        }
    }
}
