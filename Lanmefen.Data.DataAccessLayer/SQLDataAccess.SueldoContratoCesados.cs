/*
 * Saves and reads payroll records (salaries, contracts, employees, terminations and an entity
 * lookup) through SQL Server stored procedures, as overrides of DataAccess. Each public method
 * builds a fresh SqlCommand, adds typed parameters with AddParamToSQLCmd, names the procedure with
 * SetCommandType, then runs it with ExecuteNonQuery or hands TExecuteReaderCmd a mapper that walks
 * the reader and fills a list passed by ref. Date strings go out through ReverseFecha and come
 * back through RevokeReverse. Exceptions raised inside the try blocks are caught: the catch writes
 * a method-prefixed message into Error and returns 0 or null, so callers must check both.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Lanmefen.Entities;
using Lanmefen.Entities.Configuracion;
using Lanmefen.Entities.Planilla;
using Lanmefen.Entities.General;
using Lanmefen.Entities.Asistencia;

namespace Lanmefen.Data.DataAccessLayer
{
    partial class SQLDataAccess : DataAccess
    {
        #region  Sueldos
        /// <summary>
        /// Insertar un sueldo
        /// </summary>
        /// <param name="oSueldoEmpleado"></param>
        public override int Insertar_SueldoEmpleado(SueldoEmpleado oSueldoEmpleado)
        {
            // Stays 0 unless the procedure call completes, so 0 is the failure result callers see,
            // with the cause left in Error.
            Int32 nIdSueldo = 0;

            try
            {
                SqlCommand cmdSql = new SqlCommand();
                // The entity's own ID goes to the same procedure that receives the salary fields,
                // so whether the row is new or existing is decided inside the procedure, not here.
                AddParamToSQLCmd(cmdSql, "@Id", SqlDbType.Int, 0, ParameterDirection.Input, oSueldoEmpleado.ID);
                // Trabajador must be set: a null Trabajador throws NullReferenceException here,
                // which the catch turns into a 0 result.
                AddParamToSQLCmd(cmdSql, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, oSueldoEmpleado.Trabajador.ID);
                // Amounts are sent as SqlDbType.Float, while TGenerate_Consultar_Sueldo_FromReader
                // reads Suel_Monto back with Convert.ToDecimal.
                AddParamToSQLCmd(cmdSql, "@Suel_Monto", SqlDbType.Float, 0, ParameterDirection.Input, oSueldoEmpleado.Monto);
                AddParamToSQLCmd(cmdSql, "@Suel_HorasLey", SqlDbType.Int, 0, ParameterDirection.Input, oSueldoEmpleado.Horas_Ley);
                AddParamToSQLCmd(cmdSql, "@Suel_MontoXHora", SqlDbType.Float, 0, ParameterDirection.Input, oSueldoEmpleado.Monto_Hora);
                AddParamToSQLCmd(cmdSql, "@Suel_MontoDia", SqlDbType.Float, 0, ParameterDirection.Input, oSueldoEmpleado.Monto_Dia);
                // Fecha_Aumento is converted by ReverseFecha and sent as an Int; the same string
                // also feeds the two parameters below, so all three must read one date layout the
                // same way.
                AddParamToSQLCmd(cmdSql, "@Suel_FechaAumento", SqlDbType.Int, 4, ParameterDirection.Input, DataAccess.ReverseFecha(oSueldoEmpleado.Fecha_Aumento));
                // Convert.ToDateTime parses with the current culture; an unparseable date throws
                // FormatException, caught below, and the procedure is never run. The int year goes
                // to a VarChar parameter of length 4, e.g. 2023 as "2023".
                AddParamToSQLCmd(cmdSql, "@Suel_Anio", SqlDbType.VarChar, 4, ParameterDirection.Input, Convert.ToDateTime(oSueldoEmpleado.Fecha_Aumento).Year);
                // Takes the two characters starting at index 3 as the period: with "15/07/2023"
                // that is "07", passed to the Int parameter. A string shorter than five characters
                // throws ArgumentOutOfRangeException and the method returns 0.
                AddParamToSQLCmd(cmdSql, "@Id_Periodo", SqlDbType.Int, 4, ParameterDirection.Input, oSueldoEmpleado.Fecha_Aumento.Substring(3, 2));
                AddParamToSQLCmd(cmdSql, "@Suel_NroSemana", SqlDbType.Int, 4, ParameterDirection.Input, oSueldoEmpleado.Suel_NroSemana);
                // Output slot the procedure fills with its result; it is read only after
                // ExecuteNonQuery, since output values exist once the command has run.
                AddParamToSQLCmd(cmdSql, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);

                SetCommandType(cmdSql, CommandType.StoredProcedure, PWR_SueldoEmpleado_Mat);
                ExecuteNonQuery(cmdSql);

                // The output value is converted with DataAccess.ToNullInt32 and becomes the
                // method's result.
                nIdSueldo = DataAccess.ToNullInt32(cmdSql.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                // nIdSueldo keeps 0 here, which is what the caller receives alongside the message.
                Error = "Lanmefen.Data.SQLDataAccesLayer.Insertar_SueldoEmpleado:" + ex.Message;
            }
            return nIdSueldo;
        }
        #endregion
        #region Contrato personal
        /// <summary>
        /// Insertar un contrato empleado
        /// </summary>
        public override int Insertar_ContratoEmpleado(ContratoPersonal oContratoPersonal)
        {
            // 0 marks failure, as in Insertar_SueldoEmpleado.
            Int32 nIdContrato = 0;

            try
            {
                SqlCommand cmdSql = new SqlCommand();
                AddParamToSQLCmd(cmdSql, "@Id", SqlDbType.Int, 0, ParameterDirection.Input, oContratoPersonal.ID);
                AddParamToSQLCmd(cmdSql, "@Cont_NroContrato", SqlDbType.Int, 0, ParameterDirection.Input, oContratoPersonal.NroContrato);
                // Fecha_Ingreso always goes through ReverseFecha; unlike Fecha_Cese it gets no
                // blank check.
                AddParamToSQLCmd(cmdSql, "@Cont_FecIng", SqlDbType.Int, 4, ParameterDirection.Input, DataAccess.ReverseFecha(oContratoPersonal.Fecha_Ingreso));
                // A blank or whitespace-only end date is stored as NULL instead of being passed to
                // ReverseFecha. A null Fecha_Cese throws on Trim and ends in the catch with 0
                // returned.
                if (oContratoPersonal.Fecha_Cese.Trim() != "")
                {
                    AddParamToSQLCmd(cmdSql, "@Cont_FecFin", SqlDbType.Int, 0, ParameterDirection.Input, DataAccess.ReverseFecha(oContratoPersonal.Fecha_Cese));
                }
                else
                {
                    AddParamToSQLCmd(cmdSql, "@Cont_FecFin", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                // Nro_Meses is sent as Float; the contract mapper reads Cont_NroMeses back with
                // ToNullInt32.
                AddParamToSQLCmd(cmdSql, "@Cont_NroMeses", SqlDbType.Float, 0, ParameterDirection.Input, oContratoPersonal.Nro_Meses);
                AddParamToSQLCmd(cmdSql, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, oContratoPersonal.Trabajador.ID);
                AddParamToSQLCmd(cmdSql, "@Cont_Estado", SqlDbType.SmallInt, 0, ParameterDirection.Input, oContratoPersonal.Estado);

                // 0 is treated as no value: Id_MotivoFinPeriodo = 0 sends DBNull, while 5 sends 5.
                if (oContratoPersonal.Id_MotivoFinPeriodo == 0)
                {
                    AddParamToSQLCmd(cmdSql, "@Id_MotivoFinPeriodo", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmdSql, "@Id_MotivoFinPeriodo", SqlDbType.Int, 0, ParameterDirection.Input, oContratoPersonal.Id_MotivoFinPeriodo);
                }
                AddParamToSQLCmd(cmdSql, "@Id_TipoTrabajador", SqlDbType.Int, 0, ParameterDirection.Input, oContratoPersonal.Id_TipoTrabajador);
                AddParamToSQLCmd(cmdSql, "@Id_RegimenSalud", SqlDbType.Int, 0, ParameterDirection.Input, oContratoPersonal.Id_RegimenSalud);
                // Same 0-to-NULL rule for Id_Eps; Id_TipoTrabajador, Id_RegimenSalud and
                // Id_RegPensionario are sent as given, zero included.
                if (oContratoPersonal.Id_Eps == 0)
                {
                    AddParamToSQLCmd(cmdSql, "@Id_Eps", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmdSql, "@Id_Eps", SqlDbType.Int, 0, ParameterDirection.Input, oContratoPersonal.Id_Eps);
                }
                AddParamToSQLCmd(cmdSql, "@Id_RegPensionario", SqlDbType.Int, 0, ParameterDirection.Input, oContratoPersonal.Id_RegPensionario);
                AddParamToSQLCmd(cmdSql, "@Cont_Cuspp", SqlDbType.VarChar, 80, ParameterDirection.Input, oContratoPersonal.Cont_Cuspp);
                AddParamToSQLCmd(cmdSql, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);

                SetCommandType(cmdSql, CommandType.StoredProcedure, PWR_ContratoPersonal_Mat);
                ExecuteNonQuery(cmdSql);

                // The procedure's output becomes the returned contract id.
                nIdContrato = DataAccess.ToNullInt32(cmdSql.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Insertar_ContratoEmpleado:" + ex.Message;
            }
            return nIdContrato;
        }
        #endregion
        #region Empleado
        /// <summary>
        /// Consultar empleado por ID
        /// </summary>
        public override List<Empleado> Consultar_Empleado(int IdEmpleado)
        {
            // On failure this returns null rather than an empty list, so callers can tell no rows
            // (empty list) from an error (null, message in Error).
            try
            {
                SqlCommand cmdSql = new SqlCommand();
                AddParamToSQLCmd(cmdSql, "@IdEmpleado", SqlDbType.Int, 0, ParameterDirection.Input, IdEmpleado);
                SetCommandType(cmdSql, CommandType.StoredProcedure, PRW_Consultar_EmpleadoId);
                // The list is filled in place by the mapper through the ref argument.
                List<Empleado> TEmpleado_ID = new List<Empleado>();
                // TExecuteReaderCmd receives the mapper as a delegate; each row read becomes one
                // Empleado, and when the procedure returns no rows the list stays empty.
                TExecuteReaderCmd<Empleado>(cmdSql, TGenerate_Consultar_Empleado_ID_FromReader<Empleado>, ref TEmpleado_ID);
                return TEmpleado_ID;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Empleado:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Consultar empleado, generar desde un reader
        /// </summary>
        void TGenerate_Consultar_Empleado_ID_FromReader<T>(SqlDataReader returnData, ref List<Empleado> vClass)
        {
            // Creates a new Empleado for every row, maps columns by name and appends it; related
            // records come back as stubs holding only an ID or Codigo.
            Empleado oEmpleado = null;
            while (returnData.Read())
            {
                oEmpleado = new Empleado();
                // A column name absent from the result set makes the reader indexer throw
                // IndexOutOfRangeException, so the procedure's column list and these names must
                // match.
                oEmpleado.ID = DataAccess.ToNullInt32(returnData["ID"]);
                oEmpleado.Codigo = Convert.ToString(returnData["Emple_Cod"]);
                oEmpleado.Paterno = Convert.ToString(returnData["Emple_ApePat"]);
                oEmpleado.Materno = Convert.ToString(returnData["Emple_ApeMat"]);
                oEmpleado.Nombre = Convert.ToString(returnData["Emple_Nombres"]);
                oEmpleado.Direccion = Convert.ToString(returnData["Emple_Dir"]);
                oEmpleado.Celular = Convert.ToString(returnData["Emple_Cel"]);
                oEmpleado.Telefono = Convert.ToString(returnData["Emple_Tel"]);
                oEmpleado.DNI = Convert.ToString(returnData["Emple_Dni"]);
                oEmpleado.Email = Convert.ToString(returnData["Emple_Email"]);
                oEmpleado.Observaciones = Convert.ToString(returnData["Emple_Obs"]);
                // Dates come back through RevokeReverse; FechaNacimiento and FechaIngreso have no
                // empty check, unlike FechaCese below.
                oEmpleado.FechaNacimiento = DataAccess.RevokeReverse(Convert.ToString(returnData["Emple_FecNacim"]));
                oEmpleado.EsSalud = Convert.ToString(returnData["Emple_LibEssalud"]);
                oEmpleado.CtaCTS = Convert.ToString(returnData["Emple_CtaCts"]);
                // Banks are built as stubs carrying only the ID; their other fields are not loaded
                // here.
                oEmpleado.BancoRemuneracion = new Banco { ID = DataAccess.ToNullInt32(returnData["Id_BancoPago"]) };
                oEmpleado.BancoCTS = new Banco { ID = DataAccess.ToNullInt32(returnData["Id_BancoCTS"]) };
                oEmpleado.NroCuenta = Convert.ToString(returnData["Emple_NroCta"]);
                oEmpleado.CuentaContable = Convert.ToString(returnData["Emple_CuentaContable"]);
                // Convert.ToString turns DBNull into an empty string, so a NULL cessation date
                // skips RevokeReverse and stays "".
                if (Convert.ToString(returnData["Emple_FCese"]) == "")
                {
                    oEmpleado.FechaCese = "";
                }
                else
                {
                    oEmpleado.FechaCese = DataAccess.RevokeReverse(Convert.ToString(returnData["Emple_FCese"]));
                }
                oEmpleado.Id_Attachment = DataAccess.ToNullInt32(returnData["Id_Attachment"]);
                oEmpleado.FechaIngreso = DataAccess.RevokeReverse(Convert.ToString(returnData["Emple_FIngreso"]));
                oEmpleado.NroCtaRemuneraciones = Convert.ToString(returnData["Emple_NCtarem"]);
                // Flag columns go through ToNullInt32 then Convert.ToBoolean: 0 gives false, any
                // other number true.
                oEmpleado.Autogenerado = Convert.ToBoolean(DataAccess.ToNullInt32(returnData["Emple_Autogenerado"]));
                oEmpleado.Id_SituacionEspecial = DataAccess.ToNullInt32(returnData["Id_SituacionEspecial"]);
                oEmpleado.Id_RegimenLaboral = DataAccess.ToNullInt32(returnData["Id_RegimenLaboral"]);
                oEmpleado.NroTarjeta = Convert.ToString(returnData["Emple_NroTarjeta"]);
                oEmpleado.AfectaSeguro = Convert.ToBoolean(DataAccess.ToNullInt32(returnData["Emple_AfectSeguroAFP"]));
                if (Convert.ToString(returnData["Emple_FecIngPensionario"]) == "")
                {
                    oEmpleado.FechaIngRegimenPensionario = "";
                }
                else
                {
                    oEmpleado.FechaIngRegimenPensionario = DataAccess.RevokeReverse(Convert.ToString(returnData["Emple_FecIngPensionario"]));
                }
                oEmpleado.SueldoFijo = Convert.ToBoolean(DataAccess.ToNullInt32(returnData["Emple_SueldoFijo"]));
                oEmpleado.Liquidado = new Entities.Item { Codigo = DataAccess.ToNullInt32(returnData["Emple_Liquidado"]) };
                oEmpleado.Cargo_Empleado = new Cargo { ID = DataAccess.ToNullInt32(returnData["Id_Cargo"]) };
                // SqlDataReader falls back to a case-insensitive name match, so ID_Situacion and
                // Id_Situacion reach the same column. When it is NULL the property is left
                // unassigned, unlike EPSID below, which gets Codigo 0.
                if (Convert.ToString(returnData["ID_Situacion"]) != "")
                {
                    oEmpleado.ID_Situacion = new Item { Codigo = DataAccess.ToNullInt32(returnData["Id_Situacion"]) };
                }
                // A NULL id yields a stub with Codigo 0, so EPSID is never left null for this row.
                if (Convert.ToString(returnData["Id_EPS"]) != "")
                {
                    oEmpleado.EPSID = new Item { Codigo = DataAccess.ToNullInt32(returnData["Id_EPS"]) };
                }
                else
                {
                    oEmpleado.EPSID = new Item { Codigo = 0 };
                }
                oEmpleado.EstadoPlanilla = DataAccess.ToNullInt32(returnData["Emple_ActivoPlanilla"]);
                oEmpleado.Emp_Cuspp = Convert.ToString(returnData["Cont_Cuspp"]);
                // TipoDocumento is the only Item here that also takes a description from the row.
                oEmpleado.TipoDocumento = new Item { Codigo = DataAccess.ToNullInt32(returnData["Id_TipoDocumento"]), Descripcion = Convert.ToString(returnData["TipoDoc_Des"]) };
                oEmpleado.Via = new Item { Codigo = DataAccess.ToNullInt32(returnData["Id_Via"]) };
                oEmpleado.Zona = new Item { Codigo = DataAccess.ToNullInt32(returnData["Id_Zona"]) };
                // Ubigeo ids are kept as strings straight from the row, not converted with
                // ToNullInt32.
                oEmpleado.Ubigeo_Trabajador = new Entities.General.Ubigeo { DistritoID = Convert.ToString(returnData["Id_Ubigeo"]), DepartamentoID = Convert.ToString(returnData["id_departamento"]), ProvinciaID = Convert.ToString(returnData["id_provincia"]) };
                oEmpleado.EstadoCivil = new Item { Codigo = DataAccess.ToNullInt32(returnData["Id_EstadoCivil"]) };
                oEmpleado.Tipo_Trabajador = new Item { Codigo = DataAccess.ToNullInt32(returnData["Id_TipoTrabajador"]) };
                oEmpleado.Nivel_Edicativo = new Item { Codigo = DataAccess.ToNullInt32(returnData["Id_NivelEducativo"]) };
                oEmpleado.Nacionalidad = new Item { Codigo = DataAccess.ToNullInt32(returnData["Id_Nacionalidad"]) };
                if (Convert.ToString(returnData["Id_ModalidadFormativa"]) != "")
                {
                    oEmpleado.ModalidadFormativa = new Item { Codigo = DataAccess.ToNullInt32(returnData["Id_ModalidadFormativa"]) };
                }
                else
                {
                    oEmpleado.ModalidadFormativa = new Item { Codigo = 0 };
                }
                oEmpleado.DepartamentoID = new Departamento { ID = DataAccess.ToNullInt32(returnData["Id_Departamento"]) };
                oEmpleado.Categoria = new Item { Codigo = DataAccess.ToNullInt32(returnData["Id_Categoria"]) };
                // Turno, like Pais and MotivoFinPeriodo further down, stays unassigned when its
                // column is NULL.
                if (Convert.ToString(returnData["Id_Turno"]) != "")
                {
                    oEmpleado.Turno = new Item { Codigo = DataAccess.ToNullInt32(returnData["Id_Turno"]) };
                }
                oEmpleado.Sede = new Sucursal { ID = DataAccess.ToNullInt32(returnData["Id_Sede"]) };
                oEmpleado.TipoPago = new Item { Codigo = DataAccess.ToNullInt32(returnData["Id_TipoPago"]) };
                if (Convert.ToString(returnData["Id_Ocupacion"]) != "")
                {
                    oEmpleado.Ocupacion = new Item { Codigo = DataAccess.ToNullInt32(returnData["Id_Ocupacion"]) };
                }
                else
                {
                    oEmpleado.Ocupacion = new Item { Codigo = 0 };
                }
                oEmpleado.Regimen = new RegimenPensionario { ID = DataAccess.ToNullInt32(returnData["Id_RegPensionario"]) };
                if (Convert.ToString(returnData["Id_CentroCosto"]) != "")
                {
                    oEmpleado.CCostos = new CentroCosto { ID = DataAccess.ToNullInt32(returnData["Id_CentroCosto"]) };
                }
                else
                {
                    oEmpleado.CCostos = new CentroCosto { ID = 0 };
                }
                oEmpleado.Sexo = new Item { Codigo = DataAccess.ToNullInt32(returnData["Id_Sexo"]) };
                oEmpleado.MonedaID = new Moneda { ID = DataAccess.ToNullInt32(returnData["Id_Moneda"]) };
                oEmpleado.Cesado = new Item { Codigo = DataAccess.ToNullInt32(returnData["Emple_Cesado"]) };
                if (Convert.ToString(returnData["Id_Pais"]) != "")
                {
                    oEmpleado.Pais = new Item { Codigo = DataAccess.ToNullInt32(returnData["Id_Pais"]) };
                }
                oEmpleado.Afilia_Pension = DataAccess.ToNullInt32(returnData["Emple_AfiliaTuPension"]);
                oEmpleado.Afiliado_EPS = DataAccess.ToNullInt32(returnData["Emple_AfiliadoEPS"]);
                /*CONSULTA OBJETOS EXTERNOS*/
                oEmpleado.Contrato = Consultar_ContratoPersonal(DataAccess.ToNullInt32(returnData["ID"]));
                // This and the contract lookup just above issue two more stored procedure calls
                // for every row, so one employee costs three database calls in all; each returns
                // null if it fails, overwriting Error with its own message.
                oEmpleado.Sueldo = Consultar_SueldoEmpleado(DataAccess.ToNullInt32(returnData["ID"]));
                oEmpleado.TipoContrato = new Item { Codigo = DataAccess.ToNullInt32(returnData["Id_TipoContrato"]) };
                oEmpleado.Periodicidad = new Item { Codigo = DataAccess.ToNullInt32(returnData["Id_Periodicidad"]) };
                if (Convert.ToString(returnData["Id_MotivoFinPeriodo"]) != "")
                {
                    oEmpleado.MotivoFinPeriodo = new Item { Codigo = DataAccess.ToNullInt32(returnData["Id_MotivoFinPeriodo"]) };
                }
                oEmpleado.Empe_Comision = DataAccess.ToNullInt32(returnData["Emple_Comision"]);
                oEmpleado.Activar_Reloj = DataAccess.ToNullInt32(returnData["Emple_Reloj"]);
                oEmpleado.Activar_Refrigerio = DataAccess.ToNullInt32(returnData["Emple_Refrigerio"]);
                oEmpleado.TipoHorario = new TipoHorario { ID = DataAccess.ToNullInt32(returnData["Id_TipoHorario"]) };
                oEmpleado.Reloj = new Reloj { ID = DataAccess.ToNullInt32(returnData["Id_Reloj"]) };
                oEmpleado.NombreVia = Convert.ToString(returnData["Emple_NomVia"]);
                oEmpleado.NombreZona = Convert.ToString(returnData["Emple_NomZona"]);
                oEmpleado.Numero = Convert.ToString(returnData["Emple_Numero"]);
                oEmpleado.Interior = Convert.ToString(returnData["Emple_Interior"]);
                oEmpleado.Referencia = Convert.ToString(returnData["Emple_Referencia"]);
                vClass.Add(oEmpleado);
            }
        }
        #endregion
        #region Cesados
        public override int Cesar_Empleado(Cesados oCesados)
        {
            int nIdCesado = 0;

            try
            {
                SqlCommand cmdSql = new SqlCommand();
                AddParamToSQLCmd(cmdSql, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oCesados.ID);
                // Both dates are passed to ReverseFecha without the blank check that contract end
                // dates get.
                AddParamToSQLCmd(cmdSql, "@Ces_FIngreso", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oCesados.FIngreso));
                AddParamToSQLCmd(cmdSql, "@Ces_FCese", SqlDbType.Int, 4, ParameterDirection.Input, ReverseFecha(oCesados.FCese));
                AddParamToSQLCmd(cmdSql, "@Ces_Motivo", SqlDbType.VarChar, 500, ParameterDirection.Input, oCesados.Motivo);
                // Id_Empleado is a plain int on Cesados, not a Trabajador object as in the salary
                // and contract entities, so this line cannot throw on a missing employee object.
                AddParamToSQLCmd(cmdSql, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, oCesados.Id_Empleado);
                AddParamToSQLCmd(cmdSql, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);

                SetCommandType(cmdSql, CommandType.StoredProcedure, PRW_MatCesados);
                ExecuteNonQuery(cmdSql);

                nIdCesado = DataAccess.ToNullInt32(cmdSql.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Cesar_Empleado:" + ex.Message;
            }
            return nIdCesado;
        }
        #endregion

        #region Contrato Personal
        /// <summary>
        /// Consultar contratos personales de un empleado
        /// </summary>
        public override List<ContratoPersonal> Consultar_ContratoPersonal(int IdEmpleado)
        {
            // Called directly and from the employee mapper for each row; returns every contract
            // row the procedure yields for the employee, or null on failure.
            try
            {
                SqlCommand cmdSql = new SqlCommand();
                AddParamToSQLCmd(cmdSql, "@IdEmpleado", SqlDbType.Int, 0, ParameterDirection.Input, IdEmpleado);
                SetCommandType(cmdSql, CommandType.StoredProcedure, PWR_Consultar_ContratoPersonal);
                List<ContratoPersonal> TContratoPersonal = new List<ContratoPersonal>();
                TExecuteReaderCmd<ContratoPersonal>(cmdSql, TGenerate_Consultar_Contrato_FromReader<ContratoPersonal>, ref TContratoPersonal);
                return TContratoPersonal;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_ContratoPersonal:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Consultar contrato personal, generar desde un reader
        /// </summary>
        void TGenerate_Consultar_Contrato_FromReader<T>(SqlDataReader returnData, ref List<ContratoPersonal> vClass)
        {
            ContratoPersonal oContConsulta = null;
            // One ContratoPersonal per row; Trabajador is a stub holding only the employee id.
            while (returnData.Read())
            {
                oContConsulta = new ContratoPersonal();
                oContConsulta.ID = DataAccess.ToNullInt32(returnData["ID"]);
                oContConsulta.NroContrato = DataAccess.ToNullInt32(returnData["Cont_NroContrato"]);
                oContConsulta.Fecha_Ingreso = DataAccess.RevokeReverse(Convert.ToString(returnData["Cont_FecIng"]));
                // A NULL end date maps to "", matching Insertar_ContratoEmpleado, which sends NULL
                // for a blank Fecha_Cese.
                if (Convert.ToString(returnData["Cont_FecFin"]) != "")
                {
                    oContConsulta.Fecha_Cese = DataAccess.RevokeReverse(Convert.ToString(returnData["Cont_FecFin"]));
                }
                else
                {
                    oContConsulta.Fecha_Cese = "";
                }
                oContConsulta.Nro_Meses = DataAccess.ToNullInt32(returnData["Cont_NroMeses"]);
                oContConsulta.Trabajador = new Empleado { ID = DataAccess.ToNullInt32(returnData["Id_Empleado"]) };
                oContConsulta.Estado = DataAccess.ToNullInt32(returnData["Cont_Estado"]);
                // Id_MotivoFinPeriodo and Id_Eps are read with ToNullInt32; on the write side, 0
                // is what becomes NULL.
                oContConsulta.Id_MotivoFinPeriodo = DataAccess.ToNullInt32(returnData["Id_MotivoFinPeriodo"]);
                oContConsulta.Id_TipoTrabajador = DataAccess.ToNullInt32(returnData["Id_TipoTrabajador"]);
                oContConsulta.Id_RegimenSalud = DataAccess.ToNullInt32(returnData["Id_RegimenSalud"]);
                oContConsulta.Id_Eps = DataAccess.ToNullInt32(returnData["Id_Eps"]);
                oContConsulta.Id_RegPensionario = DataAccess.ToNullInt32(returnData["Id_RegPensionario"]);
                oContConsulta.Cont_Cuspp = Convert.ToString(returnData["Cont_Cuspp"]);

                vClass.Add(oContConsulta);
            }
        }
        #endregion

        #region Lista Cesados
        /// <summary>
        /// Lists the termination records for one employee; null signals failure.
        /// </summary>
        public override List<Cesados> Consultar_Cesados(int Id_Empleado)
        {
            try
            {
                SqlCommand cmdSql = new SqlCommand();
                AddParamToSQLCmd(cmdSql, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, Id_Empleado);
                SetCommandType(cmdSql, CommandType.StoredProcedure, PWR_Consultar_Cesados);
                List<Cesados> TListaCesados = new List<Cesados>();
                TExecuteReaderCmd<Cesados>(cmdSql, TGenerate_Consultar_Cesados_FromReader<Cesados>, ref TListaCesados);
                return TListaCesados;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Cesados:" + ex.Message;
                return null;
            }
        }
        /// <summary>
        /// Consultar cesados, generar desde un reader
        /// </summary>
        void TGenerate_Consultar_Cesados_FromReader<T>(SqlDataReader returnData, ref List<Cesados> vClass)
        {
            Cesados oCesados = null;
            // Only ID, both dates and Motivo are mapped; the employee id is left at its default.
            while (returnData.Read())
            {
                oCesados = new Cesados();
                oCesados.ID = DataAccess.ToNullInt32(returnData["ID"]);
                oCesados.FIngreso = DataAccess.RevokeReverse(Convert.ToString(returnData["Ces_FIngreso"]));
                // FCese has no empty check here, unlike contract end dates.
                oCesados.FCese = DataAccess.RevokeReverse(Convert.ToString(returnData["Ces_FCese"]));
                oCesados.Motivo = Convert.ToString(returnData["Ces_Motivo"]);
                vClass.Add(oCesados);
            }
        }
        #endregion

        #region Eliminar Cesado
        public override int Eliminar_Cesado(int Id_Empleado)
        {
            int nRows = 0;
            try
            {
                SqlCommand cmdSql = new SqlCommand();
                AddParamToSQLCmd(cmdSql, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, Id_Empleado);
                SetCommandType(cmdSql, CommandType.StoredProcedure, PWR_Eliminar_Cesado);
                // Returns ExecuteNonQuery's result directly, with no output parameter; 0 also
                // results when the call throws.
                nRows = ExecuteNonQuery(cmdSql);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Eliminar_Cesado:" + ex.Message;
            }
            return nRows;
        }
        #endregion

        #region

        /// <summary>
        /// Also called per row by the employee mapper; null on failure, an empty list when the
        /// procedure returns no salary rows.
        /// </summary>
        public override List<SueldoEmpleado> Consultar_SueldoEmpleado(int IdEmpleado)
        {
            try
            {
                SqlCommand cmdSql = new SqlCommand();
                AddParamToSQLCmd(cmdSql, "@IdEmpleado", SqlDbType.Int, 0, ParameterDirection.Input, IdEmpleado);
                SetCommandType(cmdSql, CommandType.StoredProcedure, PWR_Consultar_Sueldo_Empleado);
                List<SueldoEmpleado> TListaSueldo = new List<SueldoEmpleado>();
                TExecuteReaderCmd<SueldoEmpleado>(cmdSql, TGenerate_Consultar_Sueldo_FromReader<SueldoEmpleado>, ref TListaSueldo);
                return TListaSueldo;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_SueldoEmpleado:" + ex.Message;
                return null;
            }
        }

        void TGenerate_Consultar_Sueldo_FromReader<T>(SqlDataReader returnData, ref List<SueldoEmpleado> vClass)
        {
            SueldoEmpleado oSueldo = null;
            // Only ID, amount, raise date and employee id are mapped; hours, hourly and daily
            // amounts and the week number written by Insertar_SueldoEmpleado are not read back
            // here.
            while (returnData.Read())
            {
                oSueldo = new SueldoEmpleado();
                oSueldo.ID = DataAccess.ToNullInt32(returnData["ID"]);
                // Convert.ToDecimal throws InvalidCastException on a NULL amount, unlike the
                // columns read with ToNullInt32.
                oSueldo.Monto = Convert.ToDecimal(returnData["Suel_Monto"]);
                oSueldo.Fecha_Aumento = DataAccess.RevokeReverse(Convert.ToString(returnData["Suel_FechaAumento"]));
                oSueldo.Trabajador = new Empleado { ID = DataAccess.ToNullInt32(returnData["Id_Empleado"]) };
                vClass.Add(oSueldo);
            }
        }
        #endregion
        
        #region Actualizar Haber Básico
        /// <summary>
        /// Runs PWR_Actualizar_HaberBasico for one employee within the current company and returns
        /// its output value, or 0 on failure.
        /// </summary>
        public override int Actualizar_Haber_Basico(int Id_Empleado)
        {
            Int32 Afectacion = 0;

            try
            {
                SqlCommand cmdSql = new SqlCommand();
                AddParamToSQLCmd(cmdSql, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, Id_Empleado);
                // EmpresaId is read from the class member, so the value current on this instance
                // at call time is what the procedure receives.
                AddParamToSQLCmd(cmdSql, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                
                AddParamToSQLCmd(cmdSql, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);

                SetCommandType(cmdSql, CommandType.StoredProcedure, PWR_Actualizar_HaberBasico);
                ExecuteNonQuery(cmdSql);
                
                Afectacion = DataAccess.ToNullInt32(cmdSql.Parameters["@ReturnValue"].Value);

            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Actualizar_Haber_Basico:" + ex.Message;
            }

            return Afectacion;
        }
        #endregion

                #region Consultar Entidad RUC
        /// <summary>
        /// Looks up entities for a company id and an optional RUC string; null on failure.
        /// </summary>
        public override List<Entidad> Consultar_Entidad(int EmpresaId, string NroRuc = "")
        {
            try
            {
                SqlCommand cmdSql = new SqlCommand();
                // The procedure type is set before the parameters here, the reverse of the other
                // methods; both are in place before the reader runs.
                SetCommandType(cmdSql, CommandType.StoredProcedure, PWR_Consultar_EmpresaId);
                // EmpresaId here is the method parameter, which hides the class member of the same
                // name used in Actualizar_Haber_Basico.
                AddParamToSQLCmd(cmdSql, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                // When NroRuc is omitted, its default is sent unchanged as the VarChar(11) value,
                // not as DBNull.
                AddParamToSQLCmd(cmdSql, "@Emp_Ruc", SqlDbType.VarChar, 11, ParameterDirection.Input, NroRuc);

                List<Entidad> TConsultarEntidad = new List<Entidad>();
                // TGenerate_Consultar_Entidad_FromReader maps the rows into TConsultarEntidad in
                // place through the ref argument.
                TExecuteReaderCmd<Entidad>(cmdSql, TGenerate_Consultar_Entidad_FromReader<Entidad>, ref TConsultarEntidad);
                return TConsultarEntidad;
            }
            catch (Exception ex)
            {
                Error = "VELRIVEX.Lanmefen.Data.SQLdataAccesLayer.Consultar_Entidad:" + ex.Message;
                return null;
            }
        }
        #endregion
    }
}
