/*
 * Runs the stored procedures behind CTS records, service-time and liquidation calculations, the
 * AFP and EsSalud reports, the late-arrival report and vacation records, each scoped to the
 * EmpresaId this object holds. Each public method builds a new SqlCommand, adds parameters with
 * AddParamToSQLCmd, names the procedure with SetCommandType and runs it in one of three ways:
 * ExecuteNonQuery with an int read back from @ReturnValue, TExecuteReaderCmd with a row-mapping
 * delegate that fills a typed list, or ExecuteDatatable. Dates sent to the database are ints
 * produced by ReverseFecha. No public method lets an exception out: each catches it, writes a
 * message into Error and returns 0, null or an empty DataTable, depending on its return type.
 * Callers must therefore check Error to tell a failure from a real zero or empty result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Lanmefen.Entities;
using Lanmefen.Entities.Planilla;

namespace Lanmefen.Data.DataAccessLayer
{
    internal partial class SQLDataAccess : DataAccess
    {
        /// <summary>
        /// Turns every row of the reader into a CTS and appends it to the caller's list, so rows
        /// keep the order the procedure returns them and an existing list is added to, not
        /// replaced. Most column names mirror the @ parameters of Insertar_CTS, so a field added on
        /// one side needs its match on the other. Money columns use Convert.ToDecimal, which throws
        /// on DBNull, and an exception leaves the rows read so far in the list.
        /// </summary>
        private void TGenerate_CTS_FromReader<T>(SqlDataReader returnData, ref List<CTS> vClass)
        {
            CTS oEntity = null;

            while (returnData.Read())
            {
                oEntity = new CTS();
                // Text columns go through Convert.ToString, so a NULL becomes an empty string
                // rather than null.
                oEntity.Codigo = Convert.ToString(returnData["Emple_Cod"]);
                oEntity.Id_Empleado = ToNullInt32(returnData["Id_Empleado"]);
                oEntity.ID = ToNullInt32(returnData["ID"]);
                oEntity.Nombre = Convert.ToString(returnData["Nombres"]);
                oEntity.Mes_Laborales = ToNullInt32(returnData["CTS_MesLab"]);
                oEntity.Dias_Laborales = ToNullInt32(returnData["CTS_DiasLab"]);
                // The three dates are turned into text and then passed through RevokeReverse,
                // while Insertar_CTS sends the same fields through ReverseFecha as Int parameters.
                oEntity.Fecha = RevokeReverse(Convert.ToString(returnData["CTS_Fecha"]));
                oEntity.Fecha_Inicio = RevokeReverse(Convert.ToString(returnData["CTS_FIni"]));
                oEntity.Fecha_Fin = RevokeReverse(Convert.ToString(returnData["CTS_FFin"]));
                oEntity.Categoria = Convert.ToString(returnData["CTS_Categoria"]);

                // These amounts are held as decimals here, but Insertar_CTS binds the same values
                // as SqlDbType.Float parameters.
                oEntity.Remuneracion_Semestral = Convert.ToDecimal(returnData["CTS_RemuSemestral"]);
                oEntity.Promedio_Remuneracion = Convert.ToDecimal(returnData["CTS_PromeRemune"]);
                oEntity.Promedio_Gratificacion = Convert.ToDecimal(returnData["CTS_PromeGrati"]);
                oEntity.Total_Promedio = Convert.ToDecimal(returnData["CTS_TotalProme"]);

                oEntity.Total_Meses = ToNullInt32(returnData["CTS_TotalMeses"]);
                oEntity.Total_Dias = ToNullInt32(returnData["CTS_TotalDias"]);

                oEntity.Total_Mes_Laborales = ToNullInt32(returnData["CTS_TotMesLab"]);
                oEntity.Total_Dias_Laborales = ToNullInt32(returnData["CTS_TotDiasLab"]);

                oEntity.Total_CTS_S = Convert.ToDecimal(returnData["CTS_TotalCTS_S"]);
                oEntity.Total_CTS_D = Convert.ToDecimal(returnData["CTS_Total_CTS_D"]);
                oEntity.Cambio = Convert.ToDecimal(returnData["CTS_Cambio"]);
                oEntity.Asignacion_Familiar = Convert.ToDecimal(returnData["CTS_AsigFamiliar"]);
                oEntity.Bonificacion = Convert.ToDecimal(returnData["CTS_Bonificacion"]);
                oEntity.Comision = Convert.ToDecimal(returnData["CTS_Comision"]);
                oEntity.Horas_Extras = Convert.ToDecimal(returnData["CTS_HorasExtras"]);
                oEntity.Otros = Convert.ToDecimal(returnData["CTS_Otros"]);
                oEntity.Periodo = Convert.ToString(returnData["CTS_Periodo"]);
                oEntity.Dias_Falta = ToNullInt32(returnData["CTS_DiasFalta"]);
                oEntity.Tardanzas = ToNullInt32(returnData["CTS_Tardanzas"]);
                vClass.Add(oEntity);
            }
        }
        public override int Verificar_CTS(string s_Periodo, int Id_Categoria)
        {
            int i = 0;

            try
            {
                SqlCommand oSql = new SqlCommand();
                // @Periodo allows up to 80 characters, the same size Insertar_CTS gives
                // @CTS_Periodo.
                AddParamToSQLCmd(oSql, "@Periodo", SqlDbType.VarChar, 80, ParameterDirection.Input, s_Periodo);
                AddParamToSQLCmd(oSql, "@Id_Categoria", SqlDbType.Int, 0, ParameterDirection.Input, Id_Categoria);
                // EmpresaId comes from this object's state, not from the caller, so every call is
                // limited to the company the object currently holds.
                AddParamToSQLCmd(oSql, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(oSql, "@ReturnValue", SqlDbType.Int, 0, ParameterDirection.InputOutput, 0);

                SetCommandType(oSql, CommandType.StoredProcedure, PWR_Verificar_CTS);

                ExecuteNonQuery(oSql);
                i = ToNullInt32(oSql.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                // The exception is swallowed: the message goes into Error and the method falls
                // through to return the 0 that i started with.
                Error = "Configuracion.DSucursal.Verificar_CTS:" + ex.Message;
            }
            return i;
        }
        public override int Insertar_CTS(CTS oCTS)
        {
            int i = 0;

            try
            {
                SqlCommand oSql = new SqlCommand();

                AddParamToSQLCmd(oSql, "@CTS_MesLab", SqlDbType.Int, 0, ParameterDirection.Input, oCTS.Mes_Laborales);
                AddParamToSQLCmd(oSql, "@CTS_DiasLab", SqlDbType.Int, 0, ParameterDirection.Input, oCTS.Dias_Laborales);
                // Dates go through ReverseFecha and travel as Int parameters, the same conversion
                // every date in this class uses on its way to the database.
                AddParamToSQLCmd(oSql, "@CTS_Fecha", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oCTS.Fecha));
                AddParamToSQLCmd(oSql, "@CTS_FIni", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oCTS.Fecha_Inicio));
                AddParamToSQLCmd(oSql, "@CTS_FFin", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oCTS.Fecha_Fin));
                AddParamToSQLCmd(oSql, "@CTS_Categoria", SqlDbType.VarChar, 0, ParameterDirection.Input, oCTS.Categoria);

                // Decimal amounts are bound as SqlDbType.Float, and TGenerate_CTS_FromReader reads
                // the same columns back with Convert.ToDecimal.
                AddParamToSQLCmd(oSql, "@CTS_RemuSemestral", SqlDbType.Float, 0, ParameterDirection.Input, oCTS.Remuneracion_Semestral);
                AddParamToSQLCmd(oSql, "@CTS_PromeRemune", SqlDbType.Float, 0, ParameterDirection.Input, oCTS.Promedio_Remuneracion);
                AddParamToSQLCmd(oSql, "@CTS_PromeGrati", SqlDbType.Float, 0, ParameterDirection.Input, oCTS.Promedio_Gratificacion);
                AddParamToSQLCmd(oSql, "@CTS_TotalProme", SqlDbType.Float, 0, ParameterDirection.Input, oCTS.Total_Promedio);

                AddParamToSQLCmd(oSql, "@CTS_TotalMeses", SqlDbType.Int, 0, ParameterDirection.Input, oCTS.Total_Meses);
                AddParamToSQLCmd(oSql, "@CTS_TotalDias", SqlDbType.Int, 0, ParameterDirection.Input, oCTS.Total_Dias);

                AddParamToSQLCmd(oSql, "@CTS_TotMesLab", SqlDbType.Int, 0, ParameterDirection.Input, oCTS.Total_Mes_Laborales);
                AddParamToSQLCmd(oSql, "@CTS_TotDiasLab", SqlDbType.Int, 0, ParameterDirection.Input, oCTS.Total_Dias_Laborales);

                AddParamToSQLCmd(oSql, "@CTS_TotalCTS_S", SqlDbType.Float, 0, ParameterDirection.Input, oCTS.Total_CTS_S);
                AddParamToSQLCmd(oSql, "@CTS_Total_CTS_D", SqlDbType.Float, 0, ParameterDirection.Input, oCTS.Total_CTS_D);
                AddParamToSQLCmd(oSql, "@CTS_Cambio", SqlDbType.Float, 0, ParameterDirection.Input, oCTS.Cambio);
                AddParamToSQLCmd(oSql, "@CTS_AsigFamiliar", SqlDbType.Float, 0, ParameterDirection.Input, oCTS.Asignacion_Familiar);
                AddParamToSQLCmd(oSql, "@CTS_Bonificacion", SqlDbType.Float, 0, ParameterDirection.Input, oCTS.Bonificacion);
                AddParamToSQLCmd(oSql, "@CTS_Comision", SqlDbType.Float, 0, ParameterDirection.Input, oCTS.Comision);
                AddParamToSQLCmd(oSql, "@CTS_HorasExtras", SqlDbType.Float, 0, ParameterDirection.Input, oCTS.Horas_Extras);
                AddParamToSQLCmd(oSql, "@CTS_Otros", SqlDbType.Float, 0, ParameterDirection.Input, oCTS.Otros);
                AddParamToSQLCmd(oSql, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, oCTS.Id_Empleado);
                AddParamToSQLCmd(oSql, "@CTS_Periodo", SqlDbType.VarChar, 80, ParameterDirection.Input, oCTS.Periodo);
                AddParamToSQLCmd(oSql, "@CTS_DiasFalta", SqlDbType.Int, 0, ParameterDirection.Input, oCTS.Dias_Falta);
                AddParamToSQLCmd(oSql, "@CTS_Tardanzas", SqlDbType.Int, 0, ParameterDirection.Input, oCTS.Tardanzas);
                AddParamToSQLCmd(oSql, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(oSql, "@Id_Tipo_Trabajador", SqlDbType.Int, 0, ParameterDirection.Input, oCTS.Tipo_Trabajador);
                AddParamToSQLCmd(oSql, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oCTS.ID);
                // @ReturnValue starts at 0 and is read only after ExecuteNonQuery returns. A call
                // that throws never reaches that read, so i keeps 0.
                AddParamToSQLCmd(oSql, "@ReturnValue", SqlDbType.Int, 0, ParameterDirection.InputOutput, 0);

                SetCommandType(oSql, CommandType.StoredProcedure, PWR_Insertar_CTS);

                ExecuteNonQuery(oSql);
                i = ToNullInt32(oSql.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Insertar_CTS:" + ex.Message;
            }
            return i;
        }
        /// <summary>
        /// Takes the same parameters and handles the return the same way as Verificar_CTS, but
        /// calls PWR_Anular_CTS. A period and category pair, within the current EmpresaId, is what
        /// the call acts on.
        /// </summary>
        public override int Anular_CTS(string s_Periodo, int Id_Categoria)
        {
            int i = 0;

            try
            {
                SqlCommand oSql = new SqlCommand();
                AddParamToSQLCmd(oSql, "@Periodo", SqlDbType.VarChar, 80, ParameterDirection.Input, s_Periodo);
                AddParamToSQLCmd(oSql, "@Id_Categoria", SqlDbType.Int, 0, ParameterDirection.Input, Id_Categoria);
                AddParamToSQLCmd(oSql, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(oSql, "@ReturnValue", SqlDbType.Int, 0, ParameterDirection.InputOutput, 0);

                SetCommandType(oSql, CommandType.StoredProcedure, PWR_Anular_CTS);

                ExecuteNonQuery(oSql);
                i = ToNullInt32(oSql.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Anular_CTS:" + ex.Message;
            }
            return i;
        }

        /// <summary>
        /// Sends two dates to PWR_Verifica_Fecha_Liquidacion and returns the rows it produces as
        /// Item objects built by TGenerate_Tiempo_Servicio_FromReader. Unlike the DataTable
        /// methods, a failure returns null rather than an empty result, so callers must check for
        /// null before iterating.
        /// </summary>
        public override List<Item> Verificar_Tiempo_Servicios(string Fecha_Ini, string Fecha_Fin)
        {
            try
            {
                SqlCommand oSql = new SqlCommand();
                // Both bounds go through ReverseFecha and are sent as Int.
                AddParamToSQLCmd(oSql, "@Fecha_Ini", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(Fecha_Ini));
                AddParamToSQLCmd(oSql, "@Fecha_Fin", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(Fecha_Fin));

                SetCommandType(oSql, CommandType.StoredProcedure, PWR_Verifica_Fecha_Liquidacion);

                List<Item> vClass = new List<Item>();
                // TExecuteReaderCmd takes the mapper as a TGenerateListFromReader delegate
                // together with vClass by ref, so the rows end up in the list created just above.
                TExecuteReaderCmd<Item>(oSql, new TGenerateListFromReader<Item>(
                    TGenerate_Tiempo_Servicio_FromReader<Item>), ref vClass);
                return vClass;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Proceso_CTS:" + ex.Message;
                // Null, not an empty list, marks failure for this method.
                return null;
            }
        }

        /// <summary>
        /// Maps each row into a generic Item, putting MES in Saldo and DIA in Valor, so callers
        /// must read those two columns back from those property names. For example, a row with MES
        /// 5 and DIA 12 becomes an Item with Saldo 5 and Valor 12. Both columns use
        /// Convert.ToDecimal, so a NULL in either throws.
        /// </summary>
        private void TGenerate_Tiempo_Servicio_FromReader<T>(SqlDataReader returnData, ref List<Item> vClass)
        {
            Item oEntity = null;

            while (returnData.Read())
            {
                oEntity = new Item();
                oEntity.Saldo = Convert.ToDecimal(returnData["MES"]);
                oEntity.Valor = Convert.ToDecimal(returnData["DIA"]);
                vClass.Add(oEntity);
            }
        }

        public override List<Liquidacion> Consultar_Liquidacion(int Id_Empleado, string Fecha_Ingreso, string Fecha_Fin,
            int Falta, ref decimal Sueldo_Promedio)
        {
            try
            {
                SqlCommand oSql = new SqlCommand();
                AddParamToSQLCmd(oSql, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, Id_Empleado);
                AddParamToSQLCmd(oSql, "@Fecha_Ingreso", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(Fecha_Ingreso));
                AddParamToSQLCmd(oSql, "@Fecha_Cese", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(Fecha_Fin));
                AddParamToSQLCmd(oSql, "@Dias_Falta", SqlDbType.Int, 0, ParameterDirection.Input, Falta);
                AddParamToSQLCmd(oSql, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                // @Promedio_Sueldo is declared VarChar and Output, so its value is converted to
                // decimal when read, once the command has run.
                AddParamToSQLCmd(oSql, "@Promedio_Sueldo", SqlDbType.VarChar, 80, ParameterDirection.Output, 0);

                SetCommandType(oSql, CommandType.StoredProcedure, PWR_Calcular_Liquidacion);

                List<Liquidacion> vClass = new List<Liquidacion>();
                TExecuteReaderCmd<Liquidacion>(oSql, new TGenerateListFromReader<Liquidacion>(
                    TGenerate_Liquidacion_FromReader<Liquidacion>), ref vClass);
                // This read must stay after the reader step, because SqlClient fills output
                // parameters only after the reader is closed. Convert.ToDecimal parses the string
                // with the current culture, and a DBNull value throws, which sends control to the
                // catch.
                Sueldo_Promedio = Convert.ToDecimal(oSql.Parameters["@Promedio_Sueldo"].Value);
                return vClass;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Liquidacion:" + ex.Message;
                // On failure the list is dropped and null is returned, so callers cannot get
                // partial rows.
                return null;
            }
        }

        /// <summary>
        /// Builds one Liquidacion per row. For each of the CTS, vacaciones, remuneración and
        /// gratificación groups it reads the Mes, MesTotal, Dia and DiaTotal columns, then
        /// Retenciones, Aportaciones and Otros_Egresos. Every amount uses Convert.ToDecimal, so a
        /// NULL in any of them throws and Consultar_Liquidacion returns null.
        /// </summary>
        private void TGenerate_Liquidacion_FromReader<T>(SqlDataReader returnData, ref List<Liquidacion> vClass)
        {
            Liquidacion oEntity = null;

            while (returnData.Read())
            {
                oEntity = new Liquidacion();
                // ID goes through ToNullInt32, while the name and code columns below become empty
                // strings when NULL.
                oEntity.ID = ToNullInt32(returnData["ID"]);
                oEntity.Nombre_Empleado = Convert.ToString(returnData["Nombre"]);
                oEntity.Codigo = Convert.ToString(returnData["Emple_Cod"]);
                oEntity.CTS_Mes = Convert.ToDecimal(returnData["Liqui_CtsMes"]);
                oEntity.CTS_MesTotal = Convert.ToDecimal(returnData["Liqui_CtsMesTotal"]);
                oEntity.CTS_Dia = Convert.ToDecimal(returnData["Liqui_CtsDia"]);
                oEntity.CTS_DiaTotal = Convert.ToDecimal(returnData["Liqui_CtsDiaTotal"]);
                oEntity.CTS_VacacionesMes = Convert.ToDecimal(returnData["Liqui_VacacionesMes"]);
                oEntity.CTS_VacacionesMesTotal = Convert.ToDecimal(returnData["Liqui_VacacionesMesTotal"]);
                oEntity.CTS_VacacionesDia = Convert.ToDecimal(returnData["Liqui_VacacionesDia"]);
                oEntity.CTS_VacacionesDiaTotal = Convert.ToDecimal(returnData["Liqui_VacacionesDiaTotal"]);
                oEntity.CTS_RemuneracionMes = Convert.ToDecimal(returnData["Liqui_RemuneracionNMes"]);
                oEntity.CTS_RemuneracionMesTotal = Convert.ToDecimal(returnData["Liqui_RemuneracionMesTotal"]);
                oEntity.CTS_RemuneracionDia = Convert.ToDecimal(returnData["Liqui_RemuneracionDia"]);
                oEntity.CTS_RemuneracionDiaTotal = Convert.ToDecimal(returnData["Liqui_RemuneracionDiaTotal"]);
                oEntity.CTS_GratificacionMes = Convert.ToDecimal(returnData["Liqui_GratificacionMes"]);
                oEntity.CTS_GratificacionMesTotal = Convert.ToDecimal(returnData["Liqui_GratificacionMesTotal"]);
                oEntity.CTS_GratificacionDia = Convert.ToDecimal(returnData["Liqui_GratificacionDia"]);
                oEntity.CTS_GratificacionDiaTotal = Convert.ToDecimal(returnData["Liqui_GratificacionDiaTotal"]);

                oEntity.Retenciones = Convert.ToDecimal(returnData["Liqui_Retenciones"]);
                oEntity.Aportaciones = Convert.ToDecimal(returnData["Liqui_Aportaciones"]);
                oEntity.Otros_Egresos = Convert.ToDecimal(returnData["Liqui_OtrosEgresos"]);

                vClass.Add(oEntity);
            }
        }

        /// <summary>
        /// Returns the rows of PWR_Consultar_AFP_Mensual for the given table name and regime within
        /// the current EmpresaId. odt starts as an empty DataTable and is replaced only when
        /// ExecuteDatatable returns. A failure therefore gives back an empty table, and callers
        /// must check Error to tell it from a query with no rows.
        /// </summary>
        public override DataTable Consultar_AFP_Mensual(string s_tabla, int i_Regimen)
        {
            DataTable odt = new DataTable();
            try
            {
                SqlCommand oSql = new SqlCommand();
                AddParamToSQLCmd(oSql, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(oSql, "@Tabla", SqlDbType.VarChar, 50, ParameterDirection.Input, s_tabla);
                AddParamToSQLCmd(oSql, "@Id_Regimen", SqlDbType.Int, 0, ParameterDirection.Input, i_Regimen);

                SetCommandType(oSql, CommandType.StoredProcedure, PWR_Consultar_AFP_Mensual);

                // If ExecuteDatatable throws, odt keeps the empty table made at the top.
                odt = ExecuteDatatable(oSql);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_AFP_Mensual:" + ex.Message;
            }
            return odt;
        }

        /// <summary>
        /// Takes the same parameters and handles errors the same way as Consultar_AFP_Mensual, but
        /// runs PWR_Consultar_AFP_Mensual_Resumen.
        /// </summary>
        public override DataTable Consultar_AFP_Mensual_Resumen(string s_tabla, int i_Regimen)
        {
            DataTable odt = new DataTable();
            try
            {
                SqlCommand oSql = new SqlCommand();
                AddParamToSQLCmd(oSql, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(oSql, "@Tabla", SqlDbType.VarChar, 50, ParameterDirection.Input, s_tabla);
                AddParamToSQLCmd(oSql, "@Id_Regimen", SqlDbType.Int, 0, ParameterDirection.Input, i_Regimen);

                SetCommandType(oSql, CommandType.StoredProcedure, PWR_Consultar_AFP_Mensual_Resumen);

                odt = ExecuteDatatable(oSql);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_AFP_Mensual_Resumen:" + ex.Message;
            }
            return odt;
        }

        public override DataTable Consultar_AFP_Anual(string s_Anio, int Id_Regimen, int i_Todos)
        {
            DataTable odt = new DataTable();
            try
            {
                SqlCommand oSql = new SqlCommand();
                AddParamToSQLCmd(oSql, "@Anio", SqlDbType.VarChar, 4, ParameterDirection.Input, s_Anio);
                AddParamToSQLCmd(oSql, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(oSql, "@Id_Regimen", SqlDbType.Int, 0, ParameterDirection.Input, Id_Regimen);
                AddParamToSQLCmd(oSql, "@Todos", SqlDbType.Int, 0, ParameterDirection.Input, i_Todos);

                SetCommandType(oSql, CommandType.StoredProcedure, PWR_Consultar_AFP_Anual);

                odt = ExecuteDatatable(oSql);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_AFP_Anual:" + ex.Message;
            }
            return odt;
        }

        /// <summary>
        /// Only the year and EmpresaId are sent, so unlike the AFP reports no regime narrows the
        /// rows. An empty table with Error set signals failure.
        /// </summary>
        public override DataTable Consultar_EsSalud_Anual(string s_Anio)
        {
            DataTable odt = new DataTable();
            try
            {
                SqlCommand oSql = new SqlCommand();
                AddParamToSQLCmd(oSql, "@Anio", SqlDbType.VarChar, 4, ParameterDirection.Input, s_Anio);
                AddParamToSQLCmd(oSql, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);

                SetCommandType(oSql, CommandType.StoredProcedure, PWR_Consultar_EsSalud_Anual);

                odt = ExecuteDatatable(oSql);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_EsSalud_Anual:" + ex.Message;
            }
            return odt;
        }

        /// <summary>
        /// Both dates go through ReverseFecha like every other date here. s_Empleados is forwarded
        /// as one string, so the list's format is whatever PWR_Reporte_Tardanza accepts. A failure
        /// returns an empty table.
        /// </summary>
        public override DataTable Reporte_Tardanzas(string Fecha_Ini, string Fecha_Fin,
            string s_Empleados)
        {
            DataTable odt = new DataTable();
            try
            {
                SqlCommand oSql = new SqlCommand();
                AddParamToSQLCmd(oSql, "@Fecha_Ini", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(Fecha_Ini));
                AddParamToSQLCmd(oSql, "@Fecha_Fin", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(Fecha_Fin));
                // @Empleados takes the whole list of employees, however long.
                AddParamToSQLCmd(oSql, "@Empleados", SqlDbType.VarChar, 0, ParameterDirection.Input, s_Empleados);
                AddParamToSQLCmd(oSql, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);

                SetCommandType(oSql, CommandType.StoredProcedure, PWR_Reporte_Tardanza);

                odt = ExecuteDatatable(oSql);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_EsSalud_Anual:" + ex.Message;
            }
            return odt;
        }

        public override int Insertar_Vacaciones(Vacaciones oVacaciones)
        {
            int i = 0;

            try
            {
                SqlCommand oSql = new SqlCommand();
                AddParamToSQLCmd(oSql, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 1);
                AddParamToSQLCmd(oSql, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oVacaciones.ID);
                AddParamToSQLCmd(oSql, "@Vaca_Anio", SqlDbType.Int, 0, ParameterDirection.Input, oVacaciones.Anio);
                AddParamToSQLCmd(oSql, "@Vaca_Periodo", SqlDbType.VarChar, 50, ParameterDirection.Input, oVacaciones.Mes_Periodo);
                AddParamToSQLCmd(oSql, "@Vaca_FechaIng", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oVacaciones.Fecha_Inicio));
                AddParamToSQLCmd(oSql, "@Vaca_FechaSal", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oVacaciones.Fecha_Fin));
                AddParamToSQLCmd(oSql, "@Vaca_FecRetorno", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oVacaciones.Fecha_Retorno));
                AddParamToSQLCmd(oSql, "@Vaca_Observaciones", SqlDbType.VarChar, 400, ParameterDirection.Input, oVacaciones.Observaciones);
                // Estado is a bool, converted to 1 or 0 for the Int parameter.
                AddParamToSQLCmd(oSql, "@Var_Estado", SqlDbType.Int, 0, ParameterDirection.Input, oVacaciones.Estado ? 1 : 0);
                // Trabajador and Periodo are dereferenced on these lines. If either is null, the
                // NullReferenceException lands in the catch and the method returns 0.
                AddParamToSQLCmd(oSql, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, oVacaciones.Trabajador.ID);
                AddParamToSQLCmd(oSql, "@Id_Periodo", SqlDbType.Int, 0, ParameterDirection.Input, oVacaciones.Periodo.Codigo);
                AddParamToSQLCmd(oSql, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(oSql, "@ReturnValue", SqlDbType.Int, 0, ParameterDirection.InputOutput, 0);

                SetCommandType(oSql, CommandType.StoredProcedure, PWR_Vacaciones_Mant);

                ExecuteNonQuery(oSql);
                // The result is read only after the procedure runs, and 0 also stands for failure,
                // which is reported through Error.
                i = ToNullInt32(oSql.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Insertar_Vacaciones:" + ex.Message;
            }
            return i;
        }

        public override int Actualizar_Vacaciones(Vacaciones oVacaciones)
        {
            int i = 0;

            try
            {
                SqlCommand oSql = new SqlCommand();
                // @Opcion 2 is the only value that differs from Insertar_Vacaciones. Every other
                // parameter matches it one for one.
                AddParamToSQLCmd(oSql, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 2);
                AddParamToSQLCmd(oSql, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oVacaciones.ID);
                AddParamToSQLCmd(oSql, "@Vaca_Anio", SqlDbType.Int, 0, ParameterDirection.Input, oVacaciones.Anio);
                AddParamToSQLCmd(oSql, "@Vaca_Periodo", SqlDbType.VarChar, 50, ParameterDirection.Input, oVacaciones.Mes_Periodo);
                AddParamToSQLCmd(oSql, "@Vaca_FechaIng", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oVacaciones.Fecha_Inicio));
                AddParamToSQLCmd(oSql, "@Vaca_FechaSal", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oVacaciones.Fecha_Fin));
                AddParamToSQLCmd(oSql, "@Vaca_FecRetorno", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oVacaciones.Fecha_Retorno));
                AddParamToSQLCmd(oSql, "@Vaca_Observaciones", SqlDbType.VarChar, 400, ParameterDirection.Input, oVacaciones.Observaciones);
                AddParamToSQLCmd(oSql, "@Var_Estado", SqlDbType.Int, 0, ParameterDirection.Input, oVacaciones.Estado ? 1 : 0);
                AddParamToSQLCmd(oSql, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, oVacaciones.Trabajador.ID);
                AddParamToSQLCmd(oSql, "@Id_Periodo", SqlDbType.Int, 0, ParameterDirection.Input, oVacaciones.Periodo.Codigo);
                AddParamToSQLCmd(oSql, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(oSql, "@ReturnValue", SqlDbType.Int, 0, ParameterDirection.InputOutput, 0);

                SetCommandType(oSql, CommandType.StoredProcedure, PWR_Vacaciones_Mant);

                ExecuteNonQuery(oSql);
                i = ToNullInt32(oSql.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Actualizar_Vacaciones:" + ex.Message;
            }
            return i;
        }
    }
}
