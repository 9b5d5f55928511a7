/*
 * Maps attendance, pay advance and payroll calculation requests onto stored procedures in SQL
 * Server, as one part of the SQLDataAccess class. Each public method builds a new SqlCommand, adds
 * parameters with AddParamToSQLCmd, names the procedure with SetCommandType and then runs it with
 * ExecuteNonQuery or TExecuteReaderCmd. Query methods pass a private FromReader method that turns
 * reader rows into entities and appends them to a list given by ref. Insert and update pairs call
 * the same maintenance procedure and differ only in the @Opcion value, 1 or 2. No public method
 * here lets an exception escape: each one writes the message to the shared Error member and
 * returns 0 or null instead.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Lanmefen.Entities;
using Lanmefen.Entities.InformePlanilla;
using Lanmefen.Entities.Planilla;
using Lanmefen.Constantes;

namespace Lanmefen.Data.DataAccessLayer
{
    internal partial class SQLDataAccess : DataAccess
    {
        #region "Métodos Genericos"

        /// <summary>
        /// Walks every row of the open reader and adds a ControlAsistencia only when Suel_Monto,
        /// read through ToNullDecimal, is not zero, so the list can be shorter than the result set.
        /// Columns read with int.Parse or decimal.Parse go through ToString first; a DBNull value
        /// becomes an empty string and makes the parse throw FormatException, which ends the loop
        /// and leaves the rows already added in vClass.
        /// </summary>
        private void TGenerate_Consultar_Asistencia_FromReader<T>(SqlDataReader returnData, ref List<ControlAsistencia> vClass)
        {
            // A new instance is created for each accepted row, so the entries added to vClass
            // never share one object.
            ControlAsistencia mMarca = null;
            while (returnData.Read())
            {
                // A row with Suel_Monto 1500.00 is mapped, while a row with 0 or 0.00 is skipped
                // entirely.
                if (ToNullDecimal(returnData["Suel_Monto"].ToString()) != 0)
                {
                    mMarca = new ControlAsistencia();
                    mMarca.ID = int.Parse(returnData["ID"].ToString());
                    // The worker item takes its ID and Codigo from two separate columns, and the
                    // salary amount used by the filter above is kept as Saldo.
                    mMarca.Trabajador = new Item()
                    {
                        ID = ToNullInt32(returnData["Id_Empleado"]),
                        Codigo = ToNullInt32(returnData["Emple_Cod"]),
                        Nombre = returnData["Nombre"].ToString(),
                        Saldo = ToNullDecimal(returnData["Suel_Monto"].ToString())
                    };

                    // The day counts go through the ToNull helpers, unlike most of the following
                    // fields, which are parsed directly from their text form.
                    mMarca.Dias_laborales = ToNullDecimal(returnData["Info_DiasLab"]);
                    mMarca.Dias_Trabajador = ToNullDecimal(returnData["Info_diasTra"]);
                    mMarca.Dias_Falta = ToNullDecimal(returnData["Info_DiasFalta"]);
                    // Permission hours and late minutes are read as integers, so a column value
                    // such as 1.5 in either of them makes int.Parse throw.
                    mMarca.Horas_Permiso = int.Parse(returnData["Info_Hors_Per"].ToString());
                    mMarca.Minutos_Tardanza = int.Parse(returnData["Info_MinuTar"].ToString());
                    // decimal.Parse with no format provider follows the current culture, the same
                    // culture ToString used to produce the text.
                    mMarca.Importe_Hora = decimal.Parse(returnData["Info_ImporteHoraTra"].ToString());
                    mMarca.Nro_Horas_Trabajadas = decimal.Parse(returnData["Infor_NroHoraTra"].ToString());
                    mMarca.Estado = int.Parse(returnData["Estado"].ToString());
                    mMarca.Hora_Extra_1 = decimal.Parse(returnData["HoraExtra1"].ToString());
                    mMarca.Hora_Extra_2 = decimal.Parse(returnData["HoraExtra2"].ToString());
                    mMarca.Hora_Extra_3 = decimal.Parse(returnData["HoraExtra3"].ToString());
                    mMarca.Nro_Semana = ToNullInt32(returnData["Info_NroSemana"]);

                    vClass.Add(mMarca);
                }
            }
        }
        #endregion

        #region "Consultar Asistencia"


        /// <summary>
        /// Impletenmentación del metodo de Insertar
        /// </summary>
        public override int Insertar_ControlAsistencia(ControlAsistencia oControlAsistencia)
        {

            // Holds 0 until the output @ReturnValue is read, so a caught exception also leaves the
            // caller with 0.
            int i_ret = 0;



            try
            {
                SqlCommand cmdSQL = new SqlCommand();

                // Opcion 1 selects the insert branch of PWR_InformePlanilla_Mant;
                // Actualizar_ControlAsistencia sends 2 with the same parameter list.
                AddParamToSQLCmd(cmdSQL, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 1);
                // Los datos a insertar
                AddParamToSQLCmd(cmdSQL, "@Id", SqlDbType.Int, 0, ParameterDirection.Input, oControlAsistencia.ID);
                // All three dates pass through ReverseFecha and are sent as VarChar parameters
                // sized for eight characters.
                AddParamToSQLCmd(cmdSQL, "@Info_FRegistro", SqlDbType.VarChar, 8, ParameterDirection.Input, ReverseFecha(oControlAsistencia.Fecha_Registro));
                AddParamToSQLCmd(cmdSQL, "@Info_FIni", SqlDbType.VarChar, 8, ParameterDirection.Input, ReverseFecha(oControlAsistencia.Fecha_Inicio));
                AddParamToSQLCmd(cmdSQL, "@Info_FFin", SqlDbType.VarChar, 8, ParameterDirection.Input, ReverseFecha(oControlAsistencia.Fecha_Fin));
                // Decimal quantities are sent as Float parameters, while minutes, hours of
                // permission and week number go as Int.
                AddParamToSQLCmd(cmdSQL, "@Info_diasTra", SqlDbType.Float, 0, ParameterDirection.Input, oControlAsistencia.Dias_Trabajador);
                AddParamToSQLCmd(cmdSQL, "@Info_MinuTar", SqlDbType.Int, 0, ParameterDirection.Input, oControlAsistencia.Minutos_Tardanza);
                AddParamToSQLCmd(cmdSQL, "@Info_Hors_Per", SqlDbType.Int, 0, ParameterDirection.Input, oControlAsistencia.Horas_Permiso);
                AddParamToSQLCmd(cmdSQL, "@Info_Anio", SqlDbType.VarChar, 4, ParameterDirection.Input, oControlAsistencia.Anio);
                AddParamToSQLCmd(cmdSQL, "@Info_NroSemana", SqlDbType.Int, 0, ParameterDirection.Input, oControlAsistencia.Nro_Semana);
                AddParamToSQLCmd(cmdSQL, "@Infor_NroHoraTra", SqlDbType.Float, 0, ParameterDirection.Input, oControlAsistencia.Nro_Horas_Trabajadas);
                AddParamToSQLCmd(cmdSQL, "@Info_ImporteHoraTra", SqlDbType.Float, 0, ParameterDirection.Input, oControlAsistencia.Importe_Hora);
                AddParamToSQLCmd(cmdSQL, "@Info_DiasFalta", SqlDbType.Float, 0, ParameterDirection.Input, oControlAsistencia.Dias_Falta);
                // Insert and update both send Trabajador.ID as the employee key.
                AddParamToSQLCmd(cmdSQL, "@Id_Empleado", SqlDbType.VarChar, 15, ParameterDirection.Input, oControlAsistencia.Trabajador.ID);
                // Periodo and Periodicidad are dereferenced here, so a null in either raises an
                // exception inside the try, which is reported through Error with a return of 0.
                AddParamToSQLCmd(cmdSQL, "@Id_Periodo", SqlDbType.Int, 0, ParameterDirection.Input, oControlAsistencia.Periodo.Codigo);
                AddParamToSQLCmd(cmdSQL, "@Id_Periodicidad", SqlDbType.Int, 0, ParameterDirection.Input, oControlAsistencia.Periodicidad.Codigo);
                AddParamToSQLCmd(cmdSQL, "@HoraExtra_1", SqlDbType.Float, 0, ParameterDirection.Input, oControlAsistencia.Hora_Extra_1);
                AddParamToSQLCmd(cmdSQL, "@HoraExtra_2", SqlDbType.Float, 0, ParameterDirection.Input, oControlAsistencia.Hora_Extra_2);
                AddParamToSQLCmd(cmdSQL, "@HoraExtra_3", SqlDbType.Float, 0, ParameterDirection.Input, oControlAsistencia.Hora_Extra_3);
                // The company key comes from the class's EmpresaId, not from the entity, so every
                // record is written under the current company.
                AddParamToSQLCmd(cmdSQL, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmdSQL, "@Info_DiasLab", SqlDbType.Float, 0, ParameterDirection.Input, oControlAsistencia.Dias_laborales);
                // The procedure reports its result through this output parameter rather than
                // through rows affected.
                AddParamToSQLCmd(cmdSQL, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                // The procedure name and command type are set only after all parameters are in
                // place, just before execution.
                SetCommandType(cmdSQL, CommandType.StoredProcedure, PWR_InformePlanilla_Mant);
                ExecuteNonQuery(cmdSQL);
                // The output value is available only after ExecuteNonQuery has run, which is why
                // it is read on this line and not earlier.
                i_ret = ToNullInt32(cmdSQL.Parameters["@ReturnValue"].Value);
            }
            catch (Exception Ex)
            {
                // The message is stored for the caller to read; the method still returns normally.
                Error = "Lanmefen.Data.SQLDataAccesLayer.Insertar_ControlAsistencia:" + Ex.Message;
            }
            return i_ret;


        }
        /// <summary>
        /// Impletenmentación del metodo de Actualizar
        /// </summary>
        public override int Actualizar_ControlAsistencia(ControlAsistencia oControlAsistencia)
        {

            // Stays 0 on any failure, matching the insert method's convention.
            int i_ret = 0;



            try
            {
                SqlCommand cmdSQL = new SqlCommand();

                // Opcion 2 selects the update branch; every other parameter matches
                // Insertar_ControlAsistencia, so both procedures branches see the same shape and a
                // change to one list must be made in the other.
                AddParamToSQLCmd(cmdSQL, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 2);
                // Los datos a actualizar
                AddParamToSQLCmd(cmdSQL, "@Id", SqlDbType.Int, 0, ParameterDirection.Input, oControlAsistencia.ID);
                AddParamToSQLCmd(cmdSQL, "@Info_FRegistro", SqlDbType.VarChar, 8, ParameterDirection.Input, ReverseFecha(oControlAsistencia.Fecha_Registro));
                AddParamToSQLCmd(cmdSQL, "@Info_FIni", SqlDbType.VarChar, 8, ParameterDirection.Input, ReverseFecha(oControlAsistencia.Fecha_Inicio));
                AddParamToSQLCmd(cmdSQL, "@Info_FFin", SqlDbType.VarChar, 8, ParameterDirection.Input, ReverseFecha(oControlAsistencia.Fecha_Fin));
                AddParamToSQLCmd(cmdSQL, "@Info_diasTra", SqlDbType.Float, 0, ParameterDirection.Input, oControlAsistencia.Dias_Trabajador);
                AddParamToSQLCmd(cmdSQL, "@Info_MinuTar", SqlDbType.Int, 0, ParameterDirection.Input, oControlAsistencia.Minutos_Tardanza);
                AddParamToSQLCmd(cmdSQL, "@Info_Hors_Per", SqlDbType.Int, 0, ParameterDirection.Input, oControlAsistencia.Horas_Permiso);
                AddParamToSQLCmd(cmdSQL, "@Info_Anio", SqlDbType.VarChar, 4, ParameterDirection.Input, oControlAsistencia.Anio);
                AddParamToSQLCmd(cmdSQL, "@Info_NroSemana", SqlDbType.Int, 0, ParameterDirection.Input, oControlAsistencia.Nro_Semana);
                AddParamToSQLCmd(cmdSQL, "@Infor_NroHoraTra", SqlDbType.Float, 0, ParameterDirection.Input, oControlAsistencia.Nro_Horas_Trabajadas);
                AddParamToSQLCmd(cmdSQL, "@Info_ImporteHoraTra", SqlDbType.Float, 0, ParameterDirection.Input, oControlAsistencia.Importe_Hora);
                AddParamToSQLCmd(cmdSQL, "@Info_DiasFalta", SqlDbType.Float, 0, ParameterDirection.Input, oControlAsistencia.Dias_Falta);
                AddParamToSQLCmd(cmdSQL, "@Id_Empleado", SqlDbType.VarChar, 15, ParameterDirection.Input, oControlAsistencia.Trabajador.ID);
                AddParamToSQLCmd(cmdSQL, "@Id_Periodo", SqlDbType.Int, 0, ParameterDirection.Input, oControlAsistencia.Periodo.Codigo);
                AddParamToSQLCmd(cmdSQL, "@Id_Periodicidad", SqlDbType.Int, 0, ParameterDirection.Input, oControlAsistencia.Periodicidad.Codigo);
                AddParamToSQLCmd(cmdSQL, "@HoraExtra_1", SqlDbType.Float, 0, ParameterDirection.Input, oControlAsistencia.Hora_Extra_1);
                AddParamToSQLCmd(cmdSQL, "@HoraExtra_2", SqlDbType.Float, 0, ParameterDirection.Input, oControlAsistencia.Hora_Extra_2);
                AddParamToSQLCmd(cmdSQL, "@HoraExtra_3", SqlDbType.Float, 0, ParameterDirection.Input, oControlAsistencia.Hora_Extra_3);
                AddParamToSQLCmd(cmdSQL, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmdSQL, "@Info_DiasLab", SqlDbType.Float, 0, ParameterDirection.Input, oControlAsistencia.Dias_laborales);
                // Same output parameter as the insert, read back after execution.
                AddParamToSQLCmd(cmdSQL, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(cmdSQL, CommandType.StoredProcedure, PWR_InformePlanilla_Mant);
                ExecuteNonQuery(cmdSQL);
                // The procedure's own return code is handed back unchanged to the caller.
                i_ret = ToNullInt32(cmdSQL.Parameters["@ReturnValue"].Value);
            }
            catch (Exception Ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Insertar_ControlAsistencia:" + Ex.Message;
            }
            return i_ret;

        }


        #endregion

        #region "Adelanto por Categoría"

        /// <summary>
        /// Metodo de implementación de Consultar_Quincenas
        /// </summary>
        public override List<Adelantos> Consultar_Quincenas(int Id_Periodo, int Anio, int Id_Categoria)
        {
            // Returns a populated list on success and null when anything in the block throws,
            // including a parse failure inside the reader method.
            try
            {
                SqlCommand cmdSQL = new SqlCommand();
                //Los datos que espera la consulta del sp.
                AddParamToSQLCmd(cmdSQL, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmdSQL, "@Id_Periodo", SqlDbType.Int, 0, ParameterDirection.Input, Id_Periodo);
                AddParamToSQLCmd(cmdSQL, "@Anio", SqlDbType.Int, 0, ParameterDirection.Input, Anio);
                // Id_Tipo is fixed at 1 here; callers choose only the period, year and category.
                AddParamToSQLCmd(cmdSQL, "@Id_Tipo", SqlDbType.Int, 0, ParameterDirection.Input, 1);
                AddParamToSQLCmd(cmdSQL, "@Id_Categoria", SqlDbType.Int, 0, ParameterDirection.Input, Id_Categoria);

                //El nombre del SP
                SetCommandType(cmdSQL, CommandType.StoredProcedure, PWR_ConstrolAdelantos);
                // declaramos una lista de tipo adelantos.
                List<Adelantos> ListAdelantos = new List<Adelantos>();
                // ListAdelantos starts empty and is filled through the ref parameter by the
                // mapping method, so a result set with no rows yields an empty list, not null.
                TExecuteReaderCmd<Adelantos>(cmdSQL, TGenerate_Consultar_Adelantos_FromReader<Adelantos>, ref ListAdelantos);

                return ListAdelantos;
            }
            catch (Exception Ex)
            {
                // On failure the message is stored in Error and the null return below tells the
                // caller no list was built.
                Error = "Lanmefen.Data.SQLDataAccesLayer.Conaultar_Quincenas:" + Ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Metodo generico Consultar_Adelantos
        /// </summary>
        private void TGenerate_Consultar_Adelantos_FromReader<T>(SqlDataReader returnData, ref List<Adelantos> vClass)
        {
            Adelantos objAdelantos = null;
            while (returnData.Read())
            {
                // Unlike the attendance reader, every row is kept with no salary filter.
                objAdelantos = new Adelantos();
                objAdelantos.ID = int.Parse(returnData["ID"].ToString());
                // The employee code is stored as text in Item.Tipo, not in Codigo, and Suel_Monto
                // goes through decimal.Parse, so a DBNull there throws.
                objAdelantos.Trabajador = new Item()
                {
                    Tipo = returnData["Emple_Cod"].ToString(),
                    Nombre = returnData["Nombre"].ToString(),
                    Saldo = decimal.Parse(returnData["Suel_Monto"].ToString())
                };
                // Sede is written to without being created here, so a new Adelantos must already
                // carry a Sede instance.
                objAdelantos.Sede.Descripcion = returnData["Sed_Descripcion"].ToString();
                // Convert.ToDecimal throws InvalidCastException when the column holds DBNull.
                objAdelantos.Monto = Convert.ToDecimal(returnData["Adel_Monto"]);

                if (returnData["Adel_Fecha"] != null)
                {
                    // The stored date text goes through RevokeReverse before it is kept as Fecha.
                    objAdelantos.Fecha = RevokeReverse(returnData["Adel_Fecha"].ToString());
                }
                else
                {
                    objAdelantos.Fecha = "";
                }

                // Estado is parsed from text, so it needs a non-null integer value in every row.
                objAdelantos.Estado = int.Parse(returnData["Estado"].ToString());
                vClass.Add(objAdelantos);
            }
        }

        #endregion

        #region "Mantenimiento de Adelantos"

        /// <summary>
        /// Implementación de Insertar_Adelantos
        /// </summary>
        public override int Insertar_Adelantos(Adelantos oAdelantos)
        {
            // Returns the procedure's output code, or 0 when an exception was caught.
            int i_ret = 0;

            try
            {
                SqlCommand cmdSQL = new SqlCommand();

                // Opcion 1 inserts and Opcion 2 updates in PWR_AdelantoQuincena_Mat;
                // Actualizar_Adelantos sends the same values otherwise.
                AddParamToSQLCmd(cmdSQL, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 1);
                // Los datos a insertar
                AddParamToSQLCmd(cmdSQL, "@Id", SqlDbType.Int, 0, ParameterDirection.Input, oAdelantos.ID);
                AddParamToSQLCmd(cmdSQL, "@Adel_Monto", SqlDbType.Float, 0, ParameterDirection.Input, oAdelantos.Monto);
                // The year is sent as four-character text and the date through ReverseFecha as
                // eight characters.
                AddParamToSQLCmd(cmdSQL, "@Adel_Año", SqlDbType.VarChar, 4, ParameterDirection.Input, oAdelantos.Anio);
                AddParamToSQLCmd(cmdSQL, "@Adel_Fecha", SqlDbType.VarChar, 8, ParameterDirection.Input, ReverseFecha(oAdelantos.Fecha));
                // The description parameter is always an empty string; nothing from the entity is
                // passed for it.
                AddParamToSQLCmd(cmdSQL, "@Adel_Descrip", SqlDbType.VarChar, 150, ParameterDirection.Input, "");
                AddParamToSQLCmd(cmdSQL, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, oAdelantos.ID);
                // TipoAdelanto and Periodo are dereferenced, so both must be set on the entity or
                // the call ends in the catch block with a return of 0.
                AddParamToSQLCmd(cmdSQL, "@Id_TipoAdelanto", SqlDbType.Int, 0, ParameterDirection.Input, oAdelantos.TipoAdelanto.Codigo);
                AddParamToSQLCmd(cmdSQL, "@Id_Periodo", SqlDbType.Int, 0, ParameterDirection.Input, oAdelantos.Periodo.Codigo);
                AddParamToSQLCmd(cmdSQL, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(cmdSQL, CommandType.StoredProcedure, PWR_AdelantoQuincena_Mat);
                ExecuteNonQuery(cmdSQL);
                // Read only after execution, once the procedure has filled the output parameter.
                i_ret = ToNullInt32(cmdSQL.Parameters["@ReturnValue"].Value);
            }
            catch (Exception Ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Insertar_Adelantos:" + Ex.Message;
            }
            return i_ret;
        }

        /// <summary>
        /// Implementación de Actualizar_Adelantos
        /// </summary>
        public override int Actualizar_Adelantos(Adelantos oAdelantos)
        {
            // Stays 0 if the update fails before the output value is read.
            int i_ret = 0;

            try
            {
                SqlCommand cmdSQL = new SqlCommand();

                // Opcion 2 selects the update branch of the same procedure used by
                // Insertar_Adelantos.
                AddParamToSQLCmd(cmdSQL, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 2);
                // Los datos a actualizar
                AddParamToSQLCmd(cmdSQL, "@Id", SqlDbType.Int, 0, ParameterDirection.Input, oAdelantos.ID);
                AddParamToSQLCmd(cmdSQL, "@Adel_Monto", SqlDbType.Float, 0, ParameterDirection.Input, oAdelantos.Monto);
                AddParamToSQLCmd(cmdSQL, "@Adel_Año", SqlDbType.VarChar, 4, ParameterDirection.Input, oAdelantos.Anio);
                AddParamToSQLCmd(cmdSQL, "@Adel_Fecha", SqlDbType.VarChar, 8, ParameterDirection.Input, ReverseFecha(oAdelantos.Fecha));
                AddParamToSQLCmd(cmdSQL, "@Adel_Descrip", SqlDbType.VarChar, 150, ParameterDirection.Input, "");
                AddParamToSQLCmd(cmdSQL, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, oAdelantos.ID);
                AddParamToSQLCmd(cmdSQL, "@Id_TipoAdelanto", SqlDbType.Int, 0, ParameterDirection.Input, oAdelantos.TipoAdelanto.Codigo);
                AddParamToSQLCmd(cmdSQL, "@Id_Periodo", SqlDbType.Int, 0, ParameterDirection.Input, oAdelantos.Periodo.Codigo);
                AddParamToSQLCmd(cmdSQL, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(cmdSQL, CommandType.StoredProcedure, PWR_AdelantoQuincena_Mat);

                ExecuteNonQuery(cmdSQL);
                // The procedure's return code is passed back unchanged.
                i_ret = ToNullInt32(cmdSQL.Parameters["@ReturnValue"].Value);
            }
            catch (Exception Ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Actualizar_Adelantos:" + Ex.Message;
            }
            return i_ret;
        }

        #endregion

        #region "Eliminar Contratos y Sueldos de un Trabajador"

        /// <summary>
        /// Metodo de implementaciòn de Eliminar Contratos
        /// </summary>
        public override int Eliminar_Contratos(int Id_Empleado)
        {
            // The command is created before the try, but every step that can fail sits inside it.
            SqlCommand cmdSQL = new SqlCommand();
            int i_ret = 0;
            try
            {
                AddParamToSQLCmd(cmdSQL, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, Id_Empleado);
                SetCommandType(cmdSQL, CommandType.StoredProcedure, PWR_Eliminar_Contrato);
                // The result is the value returned by the ExecuteNonQuery helper, not an output
                // parameter as in the insert and update methods, and stays 0 on failure.
                i_ret = ExecuteNonQuery(cmdSQL);

            }
            catch (Exception Ex)
            {
                Error = "Configuracion.DSucursal.Eliminar_Contratos:" + Ex.Message;
            }
            return i_ret;
        }

        /// <summary>
        /// Metodo de implementaciòn de Eliminar Sueldo
        /// </summary>
        public override int Eliminar_Sueldo(int Id_Empleado)
        {
            // Same shape as Eliminar_Contratos, differing only in the procedure it runs.
            SqlCommand cmdSQL = new SqlCommand();
            int i_ret = 0;
            try
            {
                AddParamToSQLCmd(cmdSQL, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, Id_Empleado);
                SetCommandType(cmdSQL, CommandType.StoredProcedure, PWR_Eliminar_Sueldo);
                // Returns what ExecuteNonQuery reports for PWR_Eliminar_Sueldo, or 0 when an
                // exception is caught.
                i_ret = ExecuteNonQuery(cmdSQL);
            }
            catch (Exception Ex)
            {
                Error = "Configuracion.DSucursal.Eliminar_Contratos:" + Ex.Message;
            }
            return i_ret;
        }


        #endregion 

        #region "Mantenimiento de Planilla y Adelantos"

        /// <summary>
        /// Implemetación de Insertar_Planilla_Obrero
        /// </summary>
        public override int Insertar_Planilla_Obrero(int i_sede, string s_FechaProceso, int i_periodo, string s_anio, int i_semana, string s_fechapago, string f_Inicio, string f_Fin, int i_TipoCalculo, int Id_Empleado,int Id_TipoTrabajador)
        {
            // Returns the procedure's output code, or 0 when anything in the try block throws.
            int i_ret = 0;
            try
            {
                SqlCommand cmdSQL = new SqlCommand();

                // Company comes from EmpresaId and the sede, period and week from the arguments.
                AddParamToSQLCmd(cmdSQL, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmdSQL, "@Id_Sede", SqlDbType.Int, 0, ParameterDirection.Input, i_sede);
                // FechaProceso, Fechapago, FDel and FAl each go through ReverseFecha but are
                // declared Int, so the reversed text must be purely numeric for the value to be
                // accepted.
                AddParamToSQLCmd(cmdSQL, "@FechaProceso", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(s_FechaProceso));
                // The month parameter receives i_periodo.
                AddParamToSQLCmd(cmdSQL, "@Mes", SqlDbType.Int, 0, ParameterDirection.Input, i_periodo);
                AddParamToSQLCmd(cmdSQL, "@Anio", SqlDbType.VarChar, 4, ParameterDirection.Input, s_anio);
                AddParamToSQLCmd(cmdSQL, "@Semana", SqlDbType.Int, 0, ParameterDirection.Input, i_semana);
                AddParamToSQLCmd(cmdSQL, "@Fechapago", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(s_fechapago));
                AddParamToSQLCmd(cmdSQL, "@FDel", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(f_Inicio));
                AddParamToSQLCmd(cmdSQL, "@FAl", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(f_Fin));
                // The calculation type and worker type are passed straight through to the
                // procedure.
                AddParamToSQLCmd(cmdSQL, "@TipoCalculo", SqlDbType.Int, 0, ParameterDirection.Input, i_TipoCalculo);
                AddParamToSQLCmd(cmdSQL, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, Id_Empleado);
                AddParamToSQLCmd(cmdSQL, "@Id_TipoTrabajador", SqlDbType.Int, 0, ParameterDirection.Input, Id_TipoTrabajador);
                // The name of the computer running this code is sent with every calculation
                // request.
                AddParamToSQLCmd(cmdSQL, "@Maquina", SqlDbType.VarChar, 150, ParameterDirection.Input, System.Environment.MachineName);
                AddParamToSQLCmd(cmdSQL, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
               
                // This method and Insertar_Planilla send identical parameters; only the procedure
                // name differs, PWR_Calcular_Planilla_Obrero here.
                SetCommandType(cmdSQL, CommandType.StoredProcedure, PWR_Calcular_Planilla_Obrero);
                ExecuteNonQuery(cmdSQL);

                // The output code from the calculation procedure is read after execution and
                // returned.
                i_ret = ToNullInt32(cmdSQL.Parameters["@ReturnValue"].Value);

            }
            catch (Exception Ex)
            {
                Error = "Configuracion.DSucursal.Insertar_Sede:" + Ex.Message;
            }
            return i_ret;
        }

        /// <summary>
        /// Implemetación de Insertar_Planilla Empleado
        /// </summary>
        public override int Insertar_Planilla(int i_sede, string s_FechaProceso, int i_periodo, string s_anio, int i_semana,
            string s_fechapago, string f_Inicio, string f_Fin, int i_TipoCalculo, int Id_Empleado, int Id_TipoTrabajador)
        {
            // Same return convention as Insertar_Planilla_Obrero: the output code, or 0 after a
            // caught exception.
            int i_ret = 0;
            try
            {
                SqlCommand cmdSQL = new SqlCommand();

                AddParamToSQLCmd(cmdSQL, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmdSQL, "@Id_Sede", SqlDbType.Int, 0, ParameterDirection.Input, i_sede);
                AddParamToSQLCmd(cmdSQL, "@FechaProceso", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(s_FechaProceso));
                AddParamToSQLCmd(cmdSQL, "@Mes", SqlDbType.Int, 0, ParameterDirection.Input, i_periodo);
                AddParamToSQLCmd(cmdSQL, "@Anio", SqlDbType.VarChar, 4, ParameterDirection.Input, s_anio);
                AddParamToSQLCmd(cmdSQL, "@Semana", SqlDbType.Int, 0, ParameterDirection.Input, i_semana);
                AddParamToSQLCmd(cmdSQL, "@Fechapago", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(s_fechapago));
                AddParamToSQLCmd(cmdSQL, "@FDel", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(f_Inicio));
                AddParamToSQLCmd(cmdSQL, "@FAl", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(f_Fin));
                AddParamToSQLCmd(cmdSQL, "@TipoCalculo", SqlDbType.Int, 0, ParameterDirection.Input, i_TipoCalculo);
                AddParamToSQLCmd(cmdSQL, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, Id_Empleado);
                AddParamToSQLCmd(cmdSQL, "@Id_TipoTrabajador", SqlDbType.Int, 0, ParameterDirection.Input, Id_TipoTrabajador);
                
                // Sends the local machine name, the same value Insertar_Planilla_Obrero sends.
                AddParamToSQLCmd(cmdSQL, "@Maquina", SqlDbType.VarChar, 150, ParameterDirection.Input, System.Environment.MachineName);
                AddParamToSQLCmd(cmdSQL, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);

                // PWR_Calcular_Planilla is the only difference from Insertar_Planilla_Obrero.
                SetCommandType(cmdSQL, CommandType.StoredProcedure,PWR_Calcular_Planilla);
                ExecuteNonQuery(cmdSQL);

                // The calculation result code comes back through the output parameter.
                i_ret = ToNullInt32(cmdSQL.Parameters["@ReturnValue"].Value);

            }
            catch (Exception Ex)
            {
                Error = "Configuracion.DSucursal.Insertar_Sede:" + Ex.Message;
            }
            return i_ret;
        }
        #endregion

        /// <summary>
        /// Reads payroll process rows filtered by a machine name and maps them with
        /// TGenerate_Consultar_Planilla_FromReader, returning a list on success and null when
        /// anything throws.
        /// </summary>
        public override List<RegistroPlanilla> Consultar_Proceso_Planilla(string s_maquina, string s_anio, int i_mes)
        {
            try
            {
                 SqlCommand cmdSQL = new SqlCommand();
                // The calculation methods send Environment.MachineName as @Maquina, so a caller
                // can pass that same kind of value here.
                AddParamToSQLCmd(cmdSQL, "@Maquina", SqlDbType.VarChar, 120, ParameterDirection.Input, s_maquina);
                SetCommandType(cmdSQL, CommandType.StoredProcedure, PWR_Consultar_Proceso_Planilla);
                // The list starts empty and is filled through the ref parameter, so no matching
                // rows gives an empty list, not null.
                List<RegistroPlanilla> lregistros = new List<RegistroPlanilla>();
                TExecuteReaderCmd<RegistroPlanilla>(cmdSQL, TGenerate_Consultar_Planilla_FromReader<RegistroPlanilla>, ref lregistros);
                return lregistros;
            }
            catch (Exception Ex)
            {
                // On failure the message goes to Error and the null return signals that no list
                // was built.
                Error = "Lanmefen.Data.SQLDataAccesLayer.Conaultar_Quincenas:" + Ex.Message;
                return null;
            }
        }

    }
}
