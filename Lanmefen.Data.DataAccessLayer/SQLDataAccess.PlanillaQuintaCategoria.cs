/*
 * Runs the stored procedures named by the PWR_ constants for the company in EmpresaId and turns
 * their results into entity lists, DataTables, output messages or integer codes. Each public
 * method builds a SqlCommand with AddParamToSQLCmd, names the procedure with SetCommandType and
 * runs it through ExecuteNonQuery, ExecuteDatatable or TExecuteReaderCmd. The list-returning
 * methods hand a private FromReader method to TExecuteReaderCmd, which fills a list passed by ref
 * one row at a time. No public method rethrows: a failure writes a prefixed message to the shared
 * Error member and returns an empty string, empty DataTable, null or 0, so callers have to check
 * Error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Lanmefen.Constantes;
using Lanmefen.Entities;
using Lanmefen.Entities.Configuracion;
using Lanmefen.Entities.Planilla;

using Cls = Lanmefen.Entities;

namespace Lanmefen.Data.DataAccessLayer
{
    internal partial class SQLDataAccess : DataAccess
    {
        #region Metodos

        #region Planilla


        /// <summary>
        /// Maps each row of the reader to one RegistroPlanilla appended to vClass, which must
        /// already exist; if a later row throws, the rows added before it stay in the list.
        /// </summary>
        private void TGenerate_Consultar_Planilla_FromReader<T>(SqlDataReader returnData, ref List<RegistroPlanilla> vClass)
        {
            RegistroPlanilla entidad = null;
            while (returnData.Read())
            {
                // A new object per row, so each list entry is distinct even though the entidad
                // variable is reused.
                entidad = new RegistroPlanilla();
                entidad.ID = ToNullInt32(returnData["ID"]);
                entidad.CodigoEmpleado = Convert.ToString(returnData["Plani_CodEmple"]);
                entidad.NombresApellidos = Convert.ToString(returnData["Plani_NombresApellidos"]);
                entidad.Cargo = Convert.ToString(returnData["Plani_Cargo"]);
                entidad.Categoria = Convert.ToString(returnData["Plani_Categoria"]);
                entidad.Sede = Convert.ToString(returnData["Plani_sede"]);
                // Columns read with Convert.ToDecimal must not be NULL, because
                // Convert.ToDecimal(DBNull.Value) throws InvalidCastException and stops the loop;
                // the Convert.ToString reads above turn NULL into an empty string instead.
                entidad.EmpBasico = Convert.ToDecimal(returnData["Plani_EmpBasico"]);
                entidad.Basico = Convert.ToDecimal(returnData["Plani_Basico"]);
                entidad.Dias = Convert.ToDecimal(returnData["Plani_Dias"]);
                entidad.AsignacionFamiliar = Convert.ToDecimal(returnData["Plani_IngFamiliar"]);
                entidad.Refrigerio = Convert.ToDecimal(returnData["Plani_Refrigerio"]);
                entidad.TotalNetoIngresos = Convert.ToDecimal(returnData["Plani_TotalNetoIngreso"]);
                entidad.AdelantoQuincena = Convert.ToDecimal(returnData["Plani_EgreAdelantosQuincenas"]);
                entidad.QuintaCategoria = Convert.ToDecimal(returnData["Plani_EgreQuinta"]);
                entidad.SNP = Convert.ToDecimal(returnData["Plani_EgreSnp"]);
                entidad.Comision = Convert.ToDecimal(returnData["Plani_EgreComisionAfpMonto"]);
                entidad.Descuentos = Convert.ToDecimal(returnData["Plani_DescuentoNoDeducible"]);
                entidad.TotalAportes = Convert.ToDecimal(returnData["Plani_TotalAporte"]);
                entidad.TotalNeto = Convert.ToDecimal(returnData["Plani_NetoPagar"]);
                entidad.TotalEgreso = Convert.ToDecimal(returnData["Plani_TotalEgreso"]);
                entidad.Seguro = Convert.ToDecimal(returnData["Plani_EgreSeguroAfpMonto"]);
                entidad.Aporte = Convert.ToDecimal(returnData["Plani_EgreAporteAfpMonto"]);
                entidad.TotalAfp = Convert.ToDecimal(returnData["Plani_EgreAfpTotal"]);
                entidad.Regimen = Convert.ToString(returnData["Plani_Regimen"]);
                entidad.AporteEsSalud = Convert.ToDecimal(returnData["Plani_AporteEsSalud"]);
                entidad.Prestamo = Convert.ToDecimal(returnData["Plani_EgrePrestamo"]);
                entidad.AporteSenati = Convert.ToDecimal(returnData["Plani_EgreLey26272"]);
                // From here on the hour and overtime columns go through ToNullDecimal and
                // ToNullInt32 rather than Convert.
                entidad.HorasTotal = ToNullDecimal(returnData["Plani_HorasTot"]);
                entidad.HorasDias = ToNullDecimal(returnData["Plani_HorasDia"]);
                entidad.BasicoDia = ToNullDecimal(returnData["Plani_BasicoDia"]);
                entidad.TotalHoras = ToNullInt32(returnData["Plani_THoras"]);
                entidad.DiasLaborales = ToNullInt32(returnData["Plani_DiasLaborales"]);
                // The three overtime bands repeat one column pattern: band 1 has no suffix and
                // bands 2 and 3 append 2 or 3, so Plani_HoraTiempo2 feeds Hora_Tiempo_2, while the
                // percentage comes from Plani_HePorc1/2/3 and the amount from
                // Plani_IngTotHoraMontoEx1/2/3.
                entidad.Basico_Hora_Normal_1 = ToNullDecimal(returnData["Plani_BasicoHoraNormal"]);
                entidad.Hora_Tiempo_1 = ToNullDecimal(returnData["Plani_HoraTiempo"]);
                entidad.Minuto_Tiempo_1 = ToNullDecimal(returnData["Plani_MinutoTiempo"]);
                entidad.Basico_Porcentaje_Hora_1 = ToNullDecimal(returnData["Plani_HePorc1"]);
                entidad.Total_HE_1 = ToNullDecimal(returnData["Plani_IngTotHoraMontoEx1"]);
                entidad.Basico_Hora_Normal_2 = ToNullDecimal(returnData["Plani_BasicoHoraNormal2"]);
                entidad.Hora_Tiempo_2 = ToNullDecimal(returnData["Plani_HoraTiempo2"]);
                entidad.Minuto_Tiempo_2 = ToNullDecimal(returnData["Plani_MinutoTiempo2"]);
                entidad.Basico_Porcentaje_Hora_2 = ToNullDecimal(returnData["Plani_HePorc2"]);
                entidad.Total_HE_2 = ToNullDecimal(returnData["Plani_IngTotHoraMontoEx2"]);
                entidad.Basico_Hora_Normal_3 = ToNullDecimal(returnData["Plani_BasicoHoraNormal3"]);
                entidad.Hora_Tiempo_3 = ToNullDecimal(returnData["Plani_HoraTiempo3"]);
                entidad.Minuto_Tiempo_3 = ToNullDecimal(returnData["Plani_MinutoTiempo3"]);
                entidad.Basico_Porcentaje_Hora_3 = ToNullDecimal(returnData["Plani_HePorc3"]);
                entidad.Total_HE_3 = ToNullDecimal(returnData["Plani_IngTotHoraMontoEx3"]);
                vClass.Add(entidad);
            }
        }

        public override string Envia_Planilla_Historico(string NombreTabla, string Tipo, string Anio, int Periodo, ref int Id_Error)
        {
            string s_Mensaje = string.Empty;
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@NombreTabla", SqlDbType.VarChar, 50, ParameterDirection.Input, NombreTabla);
                AddParamToSQLCmd(cmd, "@Tipo", SqlDbType.VarChar, 20, ParameterDirection.Input, Tipo);
                // EmpresaId is instance state, so the call uses whatever company it holds at the
                // moment of the call.
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Anio", SqlDbType.VarChar, 4, ParameterDirection.Input, Anio);
                // @Maquina carries the name of the machine running this code, not a value from the
                // caller.
                AddParamToSQLCmd(cmd, "@Maquina", SqlDbType.VarChar, 80, ParameterDirection.Input, Environment.MachineName);
                AddParamToSQLCmd(cmd, "@Mes", SqlDbType.Int, 0, ParameterDirection.Input, Periodo);
                AddParamToSQLCmd(cmd, "@Error", SqlDbType.Int, 0, ParameterDirection.Output, Environment.MachineName);
                AddParamToSQLCmd(cmd, "@Mensaje", SqlDbType.VarChar, 120, ParameterDirection.Output, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Envia_Historico_Planilla);
                ExecuteNonQuery(cmd);
                // Outputs are read only after ExecuteNonQuery has run; a NULL @Mensaje becomes an
                // empty string through Convert.ToString.
                s_Mensaje = Convert.ToString(cmd.Parameters["@Mensaje"].Value);
                // ToNullInt32 reads a NULL @Error as 0.
                Id_Error = ToNullInt32(cmd.Parameters["@Error"].Value);
            }
            catch (Exception ex)
            {
                // On any exception the returned message stays empty and Id_Error keeps whatever
                // the caller passed in, because it is assigned only on the success path; Error
                // holds the reason.
                Error = "Lanmefen.Data.SQLDataAccesLayer.Planilla.Envia_Planilla_Historico:" + ex.Message;
            }
            return s_Mensaje;
        }

        public override string Recalcula_Planilla(string NombreTabla, string Tipo, string Anio, int Periodo, int i_TipoCalculo, int i_sede, int Id_Empleado, ref int Id_Error)
        {
            string s_Mensaje = string.Empty;
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@NombreTabla", SqlDbType.VarChar, 50, ParameterDirection.Input, NombreTabla);
                AddParamToSQLCmd(cmd, "@Tipo", SqlDbType.VarChar, 20, ParameterDirection.Input, Tipo);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Anio", SqlDbType.VarChar, 4, ParameterDirection.Input, Anio);
                AddParamToSQLCmd(cmd, "@Maquina", SqlDbType.VarChar, 80, ParameterDirection.Input, Environment.MachineName);
                AddParamToSQLCmd(cmd, "@Mes", SqlDbType.Int, 0, ParameterDirection.Input, Periodo);
                AddParamToSQLCmd(cmd, "@TipoCalculo", SqlDbType.Int, 0, ParameterDirection.Input, i_TipoCalculo);
                AddParamToSQLCmd(cmd, "@Id_Sede", SqlDbType.Int, 0, ParameterDirection.Input, i_sede);
                AddParamToSQLCmd(cmd, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, Id_Empleado);
                AddParamToSQLCmd(cmd, "@Error", SqlDbType.Int, 0, ParameterDirection.Output, Environment.MachineName);
                AddParamToSQLCmd(cmd, "@Mensaje", SqlDbType.VarChar, 120, ParameterDirection.Output, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Recalcula_Planilla);
                ExecuteNonQuery(cmd);
                s_Mensaje = Convert.ToString(cmd.Parameters["@Mensaje"].Value);
                // Same rule as in Envia_Planilla_Historico: a NULL @Error reads as 0.
                Id_Error = ToNullInt32(cmd.Parameters["@Error"].Value);
            }
            catch (Exception ex)
            {
                // As in Envia_Planilla_Historico, a failure leaves the message empty and Id_Error
                // untouched.
                Error = "Lanmefen.Data.SQLDataAccesLayer.Planilla.Recalcula_Planilla:" + ex.Message;
            }
            return s_Mensaje;
        }


        /// <summary>
        /// Returns the result set of PWR_Consultar_Reporte_Planilla as a DataTable; besides the
        /// arguments it sends the shared EmpresaId and Usuario. The parameters are added in a
        /// different order from the signature, which does not matter because stored procedure
        /// parameters are bound by name.
        /// </summary>
        public override DataTable Reporte_Planilla(string NombreTabla, int i_Periodo, string s_Periodicidad,
            string s_Titulo, int i_sede, string s_TipoTrabajador)
        {
            // Created up front so a failure returns an empty table with no columns rather than
            // null, unlike the Quinta_Categoria and Verificacion methods, which return null.
            DataTable dTable = new DataTable();
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Tabla", SqlDbType.VarChar, 50, ParameterDirection.Input, NombreTabla);
                AddParamToSQLCmd(cmd, "@Periodo", SqlDbType.Int, 0, ParameterDirection.Input, i_Periodo);
                AddParamToSQLCmd(cmd, "@Sede", SqlDbType.Int, 0, ParameterDirection.Input, i_sede);
                AddParamToSQLCmd(cmd, "@Periodicidad", SqlDbType.VarChar, 50, ParameterDirection.Input, s_Periodicidad);
                AddParamToSQLCmd(cmd, "@TipoTrabajador", SqlDbType.VarChar, 100, ParameterDirection.Input, s_TipoTrabajador);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Usuario", SqlDbType.VarChar, 100, ParameterDirection.Input, Usuario);
                AddParamToSQLCmd(cmd, "@Titulo", SqlDbType.VarChar, 250, ParameterDirection.Input, s_Titulo);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Reporte_Planilla);
                // The empty table is replaced only when ExecuteDatatable returns without throwing.
                dTable = ExecuteDatatable(cmd);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Planilla.Reporte_Planilla:" + ex.Message;
            }
            return dTable;
        }

        /// <summary>
        /// Same parameters and flow as Boleta_Trabajador, but runs PWR_Generar_Boleta_Trabajador_II
        /// instead.
        /// </summary>
        public override DataTable Boleta_Trabajador_II(string s_tabla, string s_Empleado, int i_Tipo, int i_Periodo)
        {
            DataTable dTable = new DataTable();

            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Tabla", SqlDbType.VarChar, 80, ParameterDirection.Input, s_tabla);
                // s_Empleado is bound as VarChar(500) rather than an int, so the procedure
                // receives it as text.
                AddParamToSQLCmd(cmd, "@Id_Empleado", SqlDbType.VarChar, 500, ParameterDirection.Input, s_Empleado);
                AddParamToSQLCmd(cmd, "@Tipo", SqlDbType.Int, 0, ParameterDirection.Input, i_Tipo);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Id_Periodo", SqlDbType.Int, 0, ParameterDirection.Input, i_Periodo);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Generar_Boleta_Trabajador_II);
                dTable = ExecuteDatatable(cmd);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Planilla.Boleta_Trabajador:" + ex.Message;
            }
            return dTable;
        }

        /// <summary>
        /// Runs PWR_Generar_Boleta_Trabajador for the table, employee text, type and period of the
        /// company in EmpresaId and returns its rows; on failure the result is an empty DataTable
        /// and Error is set.
        /// </summary>
        public override DataTable Boleta_Trabajador(string s_tabla, string s_Empleado, int i_Tipo, int i_Periodo)
        {
            DataTable dTable = new DataTable();

            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Tabla", SqlDbType.VarChar, 80, ParameterDirection.Input, s_tabla);
                AddParamToSQLCmd(cmd, "@Id_Empleado", SqlDbType.VarChar, 500, ParameterDirection.Input, s_Empleado);
                AddParamToSQLCmd(cmd, "@Tipo", SqlDbType.Int, 0, ParameterDirection.Input, i_Tipo);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Id_Periodo", SqlDbType.Int, 0, ParameterDirection.Input, i_Periodo);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Generar_Boleta_Trabajador);
                dTable = ExecuteDatatable(cmd);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Planilla.Boleta_Trabajador:" + ex.Message;
            }
            return dTable;
        }

        #endregion Planilla

        #region Quinta_Categoria


        /// <summary>
        /// Runs PWR_Consultar_Contratos_Vencidos and maps the rows into ContratoPersonal objects;
        /// Consultar_Contratos_Vencidos_2 runs the same procedure with the same parameters but
        /// returns the unmapped DataTable.
        /// </summary>
        public override List<ContratoPersonal> Consultar_Contratos_Vencidos(string s_Fecha)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                // s_Fecha passes through ReverseFecha and is bound as an Int parameter, so that
                // result has to convert to an integer; if it does not, executing the command
                // throws, the catch sets Error and null is returned.
                AddParamToSQLCmd(cmd, "@Fecha", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(s_Fecha));
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Contratos_Vencidos);
                List<ContratoPersonal> lista = new List<ContratoPersonal>();
                TExecuteReaderCmd(cmd, TGenerate_Consultar_Contratos_Vencidos_FromReader<ContratoPersonal>, ref lista);
                // An empty list means the procedure returned no rows; null is returned only from
                // the catch.
                return lista;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Proyectar_Quinta_Categoria:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Writes into nested members of each ContratoPersonal, so the constructor must already
        /// have created Trabajador and its Cargo_Empleado, DepartamentoID, Sede and TipoContrato
        /// objects; a null one would throw NullReferenceException on the first row.
        /// </summary>
        private void TGenerate_Consultar_Contratos_Vencidos_FromReader<T>(SqlDataReader returnData, ref List<ContratoPersonal> vClass)
        {
            ContratoPersonal entidad = null;
            while (returnData.Read())
            {
                entidad = new ContratoPersonal();
                entidad.Trabajador.Codigo = Convert.ToString(returnData["Emple_Cod"]);
                entidad.Trabajador.ID = ToNullInt32(returnData["ID"]);
                entidad.Trabajador.Nombre = Convert.ToString(returnData["Nombres"]);
                entidad.Trabajador.DNI = Convert.ToString(returnData["Emple_Dni"]);
                entidad.Trabajador.Cargo_Empleado.Descripcion = Convert.ToString(returnData["Car_Descrip"]);
                entidad.Trabajador.DepartamentoID.Descripcion = Convert.ToString(returnData["Dep_des"]);
                entidad.Trabajador.Sede.Nombre = Convert.ToString(returnData["Sed_Descripcion"]);
                entidad.Trabajador.TipoContrato.Descripcion = Convert.ToString(returnData["TipCon_DesAbr"]);
                // The dates are kept as strings exactly as Convert.ToString renders the column
                // value, so for a date column the text follows the current thread's culture.
                entidad.Fecha_Ingreso = Convert.ToString(returnData["FechaIngreso"]);
                entidad.Fecha_Cese = Convert.ToString(returnData["FechaCese"]);
                entidad.NroContrato = ToNullInt32(returnData["NroContrato"]);
                entidad.Nro_Meses = ToNullInt32(returnData["NroMeses"]);
                vClass.Add(entidad);
            }
        }

        /// <summary>
        /// Table-shaped twin of Consultar_Contratos_Vencidos: every column the procedure sends is
        /// kept because nothing is mapped, and null is returned on failure.
        /// </summary>
        public override DataTable Consultar_Contratos_Vencidos_2(string s_Fecha)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Fecha", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(s_Fecha));
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Contratos_Vencidos);
                return ExecuteDatatable(cmd);
            }
            catch (Exception ex)
            {
                Error = "Data.SQLDataAccesLayer.Proyectar_Quinta_Categoria:" + ex.Message;
                return null;
            }
        }

        public override List<Cls.Planilla.QuintaCategoria> Proyectar_Quinta_Categoria(int i_Anio, int i_Todos,
            int i_TipoTrabajador, int i_Sede, int i_Tipo)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Anio", SqlDbType.Int, 0, ParameterDirection.Input, i_Anio);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Todos", SqlDbType.Int, 0, ParameterDirection.Input, i_Todos);
                AddParamToSQLCmd(cmd, "@Id_TipoTrabajador", SqlDbType.Int, 0, ParameterDirection.Input, i_TipoTrabajador);
                AddParamToSQLCmd(cmd, "@Id_Sede", SqlDbType.Int, 0, ParameterDirection.Input, i_Sede);
                AddParamToSQLCmd(cmd, "@Tipo", SqlDbType.Int, 0, ParameterDirection.Input, i_Tipo);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Calcular_Quinta_Categoria);
                List<Cls.Planilla.QuintaCategoria> lista = new List<Cls.Planilla.QuintaCategoria>();
                TExecuteReaderCmd(cmd, TGenerate_Proyectar_Quinta_Categoria_FromReader<Cls.Planilla.QuintaCategoria>, ref lista);
                return lista;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Proyectar_Quinta_Categoria:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Reads the monthly and total figures from columns named by number, so the procedure's
        /// column aliases define the mapping: columns 1 to 12 go to Mes_1 to Mes_12 and columns 21
        /// to 32 to P_Mes_1 to P_Mes_12, so P_Mes_n reads column n + 20 and P_Mes_5 reads column
        /// 25.
        /// </summary>
        private void TGenerate_Proyectar_Quinta_Categoria_FromReader<T>(SqlDataReader returnData, ref List<Cls.Planilla.QuintaCategoria> vClass)
        {
            Cls.Planilla.QuintaCategoria entidad = null;

            while (returnData.Read())
            {
                entidad = new Cls.Planilla.QuintaCategoria();
                // The Emple_Cod value is stored in Empleado.Defecto and the Empleado column in
                // Empleado.Nombre.
                entidad.Empleado.Defecto = Convert.ToString(returnData["Emple_Cod"]);
                entidad.Empleado.Nombre = Convert.ToString(returnData["Empleado"]);
                entidad.Cargo.Nombre = Convert.ToString(returnData["Car_Descrip"]);
                entidad.HaberBasico = Convert.ToDecimal(returnData["Basico"]);
                entidad.AsignacionFamiliar = Convert.ToDecimal(returnData["Asig_Familiar"]);
                entidad.OtrosAfectos = Convert.ToDecimal(returnData["OtrosAfectos"]);
                entidad.Mes_1 = Convert.ToDecimal(returnData["1"]);
                entidad.Mes_2 = Convert.ToDecimal(returnData["2"]);
                entidad.Mes_3 = Convert.ToDecimal(returnData["3"]);
                entidad.Mes_4 = Convert.ToDecimal(returnData["4"]);
                entidad.Mes_5 = Convert.ToDecimal(returnData["5"]);
                entidad.Mes_6 = Convert.ToDecimal(returnData["6"]);
                entidad.Mes_7 = Convert.ToDecimal(returnData["7"]);
                entidad.Mes_8 = Convert.ToDecimal(returnData["8"]);
                entidad.Mes_9 = Convert.ToDecimal(returnData["9"]);
                entidad.Mes_10 = Convert.ToDecimal(returnData["10"]);
                entidad.Mes_11 = Convert.ToDecimal(returnData["11"]);
                entidad.Mes_12 = Convert.ToDecimal(returnData["12"]);
                // Columns 13 to 20 sit between the two monthly blocks and hold Total_Mes, Afecto,
                // the five UIT fields and TotalRenta; a NULL in any of them, or in any other
                // column read with Convert.ToDecimal, throws and makes Proyectar_Quinta_Categoria
                // return null.
                entidad.Total_Mes = Convert.ToDecimal(returnData["13"]);
                entidad.Afecto = Convert.ToDecimal(returnData["14"]);
                entidad.UIT_5 = Convert.ToDecimal(returnData["15"]);
                entidad.UIT_20 = Convert.ToDecimal(returnData["16"]);
                entidad.UIT_35 = Convert.ToDecimal(returnData["17"]);
                entidad.UIT_45 = Convert.ToDecimal(returnData["18"]);
                entidad.UIT_50 = Convert.ToDecimal(returnData["19"]);
                entidad.TotalRenta = Convert.ToDecimal(returnData["20"]);
                entidad.P_Mes_1 = Convert.ToDecimal(returnData["21"]);
                entidad.P_Mes_2 = Convert.ToDecimal(returnData["22"]);
                entidad.P_Mes_3 = Convert.ToDecimal(returnData["23"]);
                entidad.P_Mes_4 = Convert.ToDecimal(returnData["24"]);
                entidad.P_Mes_5 = Convert.ToDecimal(returnData["25"]);
                entidad.P_Mes_6 = Convert.ToDecimal(returnData["26"]);
                entidad.P_Mes_7 = Convert.ToDecimal(returnData["27"]);
                entidad.P_Mes_8 = Convert.ToDecimal(returnData["28"]);
                entidad.P_Mes_9 = Convert.ToDecimal(returnData["29"]);
                entidad.P_Mes_10 = Convert.ToDecimal(returnData["30"]);
                entidad.P_Mes_11 = Convert.ToDecimal(returnData["31"]);
                entidad.P_Mes_12 = Convert.ToDecimal(returnData["32"]);
                // Column 33 is the last one read; if the procedure returns fewer numbered columns,
                // the reader indexer throws IndexOutOfRangeException for the first missing name.
                entidad.TotalRemuneracion = Convert.ToDecimal(returnData["33"]);
                vClass.Add(entidad);
            }
        }

        #endregion Quinta_Categoria

        #region Verificacion


        /// <summary>
        /// Runs PWR_Verificar_Tabla with a table name and returns one Item per row, built from the
        /// row's name column; an empty list means no rows and null means a failure.
        /// </summary>
        public override List<Item> Verificar_Tabla(string s_Tabla)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Tabla", SqlDbType.VarChar, 80, ParameterDirection.Input, s_Tabla);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Verificar_Tabla);
                List<Item> lista = new List<Item>();
                TExecuteReaderCmd(cmd, TGenerate_Verificar_Tabla_FromReader<Item>, ref lista);
                return lista;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Verificar_Tabla:" + ex.Message;
                return null;
            }
        }

        private void TGenerate_Verificar_Tabla_FromReader<T>(SqlDataReader returnData, ref List<Item> vClass)
        {
            Item entidad = null;
            while (returnData.Read())
            {
                entidad = new Item();
                // Only Nombre is set; every other Item member keeps its default.
                entidad.Nombre = Convert.ToString(returnData["name"]);
                vClass.Add(entidad);
            }
        }

        #endregion Verificacion

        #region Retenciones

        /// <summary>
        /// Runs PWR_Consultar_Retenciones for an employee type and year of the company in
        /// EmpresaId; the Retenciones objects it returns carry the IDs that Actualizar_Retenciones
        /// later sends back.
        /// </summary>
        public override List<Retenciones> Consultar_Retenciones(int i_Tipo_Empleado, int i_Anio)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Tipo_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, i_Tipo_Empleado);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Anio", SqlDbType.Int, 0, ParameterDirection.Input, i_Anio);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Retenciones);
                List<Retenciones> lista = new List<Retenciones>();
                TExecuteReaderCmd(cmd, TGenerate_Retenciones_FromReader<Retenciones>, ref lista);
                return lista;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Retenciones:" + ex.Message;
                return null;
            }
        }

        private void TGenerate_Retenciones_FromReader<T>(SqlDataReader returnData, ref List<Retenciones> vClass)
        {
            Retenciones entidad = null;
            while (returnData.Read())
            {
                entidad = new Retenciones();
                entidad.Empleado.Codigo = ToNullInt32(returnData["ID"]);
                entidad.Empleado.Nombre = Convert.ToString(returnData["ApellidoNombre"]);
                // Emple_Cod is stored in Empleado.Tipo. Anio is not read here, so it keeps its
                // default unless the caller sets it before Actualizar_Retenciones sends it as
                // @Anio.
                entidad.Empleado.Tipo = Convert.ToString(returnData["Emple_Cod"]);
                entidad.ID = ToNullInt32(returnData["Id_Retencion"]);
                entidad.Monto = Convert.ToDecimal(returnData["Rete_MontoPer"]);
                entidad.Monto_Retencion = Convert.ToDecimal(returnData["Rete_MontoRete"]);
                vClass.Add(entidad);
            }
        }

        public override int Actualizar_Retenciones(Retenciones oRetenciones)
        {
            int i_Codigo = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Retencion", SqlDbType.Int, 0, ParameterDirection.Input, oRetenciones.ID);
                AddParamToSQLCmd(cmd, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, oRetenciones.Empleado.Codigo);
                // Monto and Monto_Retencion are bound as SQL float, so the decimal values are
                // converted to double precision when the command is sent.
                AddParamToSQLCmd(cmd, "@Monto", SqlDbType.Float, 0, ParameterDirection.Input, oRetenciones.Monto);
                AddParamToSQLCmd(cmd, "@Monto_Rete", SqlDbType.Float, 0, ParameterDirection.Input, oRetenciones.Monto_Retencion);
                AddParamToSQLCmd(cmd, "@Anio", SqlDbType.VarChar, 4, ParameterDirection.Input, oRetenciones.Anio);
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Actualizar_Retenciones);
                ExecuteNonQuery(cmd);
                // @ReturnValue is an output parameter here, not the procedure's RETURN value; if
                // the procedure leaves it NULL, ToNullInt32 gives 0.
                i_Codigo = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Actualizar_Retenciones:" + ex.Message;
            }
            return i_Codigo;
        }

        #endregion Retenciones

        #region Contratos

        /// <summary>
        /// Runs PWR_Actualizar_Estado_Contrato for one employee and returns whatever
        /// ExecuteNonQuery returns. It returns 0 when the call throws, so a 0 alone does not show
        /// which path ran and Error has to be checked.
        /// </summary>
        public override int Actualizar_Contratos(int Id_Empleado)
        {
            int i_Codigo = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, Id_Empleado);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Actualizar_Estado_Contrato);
                i_Codigo = ExecuteNonQuery(cmd);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Actualizar_Contratos:" + ex.Message;
            }
            return i_Codigo;
        }

        #endregion Contratos

        #endregion Metodos
    }
}
