/*
 * Maps an Empleado entity to and from SQL Server stored procedures for this partial data-access
 * class. The edit, photo-update and delete methods all call the same procedure and select the
 * operation through an @Opcion code. Each then reads an integer back from an @ReturnValue output
 * parameter. The two validators and the two queries instead run a reader through
 * TExecuteReaderCmd, which is handed one of the two private row-mapping methods at the bottom;
 * that mapper appends rows to a list the caller created. Company scope comes from the shared
 * EmpresaId, which the edit, validation and query methods send. Failures are reported by writing
 * Error and returning 0 or null rather than by throwing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Lanmefen.Constantes;
using Lanmefen.Entities.Configuracion;

namespace Lanmefen.Data.DataAccessLayer
{
    
    internal partial class SQLDataAccess : DataAccess
    {

        ///<summary>Método Actualizar_Empleado.SQL</summary>
        ///<remarks>Descripción de Métodos. SQL
        ///</remarks>        
        public override int Actualizar_Empleado(Empleado oEmpleado)
        {
            // Stays 0 when any step throws, so a caller gets 0 both on failure and when the
            // procedure itself hands back 0; only in the first case is Error written.
            int iIdentity = 0;
            // The whole build-and-execute sequence sits in one try. A null nested object on the
            // entity, for example BancoCTS or Via, raises inside it and lands in the catch. The
            // method then returns 0 without having executed the command.
            try
            {
                //Parámetros de Entrada
                SqlCommand cmdEntrada = new SqlCommand();
                //Codigo de operarcion
                AddParamToSQLCmd(cmdEntrada, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, (int)MantenimientoType.Editar);
                // @ID selects the row to edit. The photo and delete calls send only @ID plus a few
                // values, while this edit mode sends every column below.
                AddParamToSQLCmd(cmdEntrada, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.ID);
                // String fields are passed from the entity as they are, with no trimming or null
                // replacement in this method. The number before the direction is the length handed
                // to AddParamToSQLCmd.
                AddParamToSQLCmd(cmdEntrada, "@Emple_Cod", SqlDbType.VarChar, 10, ParameterDirection.Input, oEmpleado.Codigo);
                AddParamToSQLCmd(cmdEntrada, "@Emple_Nombres", SqlDbType.VarChar, 100, ParameterDirection.Input, oEmpleado.Nombre);
                AddParamToSQLCmd(cmdEntrada, "@Emple_ApePat", SqlDbType.VarChar, 25, ParameterDirection.Input, oEmpleado.Paterno);
                AddParamToSQLCmd(cmdEntrada, "@Emple_ApeMat", SqlDbType.VarChar, 25, ParameterDirection.Input, oEmpleado.Materno);
                AddParamToSQLCmd(cmdEntrada, "@Emple_Dir", SqlDbType.VarChar, 100, ParameterDirection.Input, oEmpleado.Direccion);
                AddParamToSQLCmd(cmdEntrada, "@Emple_Cel", SqlDbType.VarChar, 10, ParameterDirection.Input, oEmpleado.Celular);
                AddParamToSQLCmd(cmdEntrada, "@Emple_Tel", SqlDbType.VarChar, 10, ParameterDirection.Input, oEmpleado.Telefono);
                AddParamToSQLCmd(cmdEntrada, "@Emple_Dni", SqlDbType.VarChar, 12, ParameterDirection.Input, oEmpleado.DNI);
                AddParamToSQLCmd(cmdEntrada, "@Emple_Email", SqlDbType.VarChar, 50, ParameterDirection.Input, oEmpleado.Email);
                AddParamToSQLCmd(cmdEntrada, "@Emple_Obs", SqlDbType.VarChar, 255, ParameterDirection.Input, oEmpleado.Observaciones);
                // Date fields are held as strings on the entity. Only an exact empty string counts
                // as missing and is sent as database null; a null string fails this test and goes
                // to ReverseFecha like any other value. The vacation, cessation, hire and
                // pension-entry dates below repeat this pattern.
                if (oEmpleado.FechaNacimiento != "")
                {
                    // ReverseFecha converts the text date into the value bound to an Int
                    // parameter, so the date reaches the procedure as an integer rather than a
                    // date type. The query mapper below reads such columns back through
                    // RevokeReverse.
                    AddParamToSQLCmd(cmdEntrada, "@Emple_FecNacim", SqlDbType.Int, 4, ParameterDirection.Input, DataAccess.ReverseFecha(oEmpleado.FechaNacimiento));
                }
                else
                {
                    AddParamToSQLCmd(cmdEntrada, "@Emple_FecNacim", SqlDbType.Int, 4, ParameterDirection.Input, DBNull.Value);
                }
                AddParamToSQLCmd(cmdEntrada, "@Emple_LibEssalud", SqlDbType.VarChar, 10, ParameterDirection.Input, oEmpleado.EsSalud);
                AddParamToSQLCmd(cmdEntrada, "@Emple_CtaCts", SqlDbType.VarChar, 10, ParameterDirection.Input, oEmpleado.CtaCTS);
                // Both bank references are read through their ID without a zero check. An unset
                // bank therefore travels as 0 rather than as database null, unlike the guarded
                // lookups further down.
                AddParamToSQLCmd(cmdEntrada, "@CodBancoRem", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.BancoRemuneracion.ID);
                AddParamToSQLCmd(cmdEntrada, "@CodBancoCts", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.BancoCTS.ID);
                AddParamToSQLCmd(cmdEntrada, "@Emple_NroCta", SqlDbType.VarChar, 10, ParameterDirection.Input, oEmpleado.NroCuenta);
                AddParamToSQLCmd(cmdEntrada, "@Emple_CuentaContable", SqlDbType.VarChar, 10, ParameterDirection.Input, oEmpleado.CuentaContable);
                if (oEmpleado.FIniVacaciones != "")
                {
                    AddParamToSQLCmd(cmdEntrada, "@Emple_FIniVacaciones", SqlDbType.Int, 4, ParameterDirection.Input, DataAccess.ReverseFecha(oEmpleado.FIniVacaciones));
                }
                else
                {
                    AddParamToSQLCmd(cmdEntrada, "@Emple_FIniVacaciones", SqlDbType.Int, 4, ParameterDirection.Input, DBNull.Value);
                }
                if (oEmpleado.FFinVacaciones != "")
                {
                    AddParamToSQLCmd(cmdEntrada, "@Emple_FFinVacaciones", SqlDbType.Int, 4, ParameterDirection.Input, DataAccess.ReverseFecha(oEmpleado.FFinVacaciones));
                }
                else
                {
                    AddParamToSQLCmd(cmdEntrada, "@Emple_FFinVacaciones", SqlDbType.Int, 4, ParameterDirection.Input, DBNull.Value);
                }
                if (oEmpleado.FechaCese != "")
                {
                    AddParamToSQLCmd(cmdEntrada, "@Emple_FCese", SqlDbType.Int, 4, ParameterDirection.Input, DataAccess.ReverseFecha(oEmpleado.FechaCese));
                }
                else
                {
                    AddParamToSQLCmd(cmdEntrada, "@Emple_FCese", SqlDbType.Int, 4, ParameterDirection.Input, DBNull.Value);
                }
                if (oEmpleado.FechaIngreso != "")
                {
                    AddParamToSQLCmd(cmdEntrada, "@Emple_FIngreso", SqlDbType.Int, 4, ParameterDirection.Input, DataAccess.ReverseFecha(oEmpleado.FechaIngreso));
                }
                else
                {
                    AddParamToSQLCmd(cmdEntrada, "@Emple_FIngreso", SqlDbType.Int, 4, ParameterDirection.Input, DBNull.Value);
                }

                AddParamToSQLCmd(cmdEntrada, "@Emple_NCtarem", SqlDbType.VarChar, 15, ParameterDirection.Input, oEmpleado.NroCtaRemuneraciones);
                AddParamToSQLCmd(cmdEntrada, "@Id_SituacionEspecial", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Id_SituacionEspecial);
                // Autogenerado, AfectaSeguro and SueldoFijo go into Bit parameters straight from
                // the entity, with no conversion.
                AddParamToSQLCmd(cmdEntrada, "@Emple_Autogenerado", SqlDbType.Bit, 0, ParameterDirection.Input, oEmpleado.Autogenerado);
                AddParamToSQLCmd(cmdEntrada, "@Emple_NroTarjeta", SqlDbType.VarChar, 15, ParameterDirection.Input, oEmpleado.NroTarjeta);
                AddParamToSQLCmd(cmdEntrada, "@Emple_AfectSeguroAFP", SqlDbType.Bit, 0, ParameterDirection.Input, oEmpleado.AfectaSeguro);
                if (oEmpleado.FechaIngRegimenPensionario != "")
                {
                    AddParamToSQLCmd(cmdEntrada, "@Emple_FecIngPensionario", SqlDbType.Int, 4, ParameterDirection.Input, DataAccess.ReverseFecha(oEmpleado.FechaIngRegimenPensionario));
                }
                else
                {
                    AddParamToSQLCmd(cmdEntrada, "@Emple_FecIngPensionario", SqlDbType.Int, 4, ParameterDirection.Input, DBNull.Value);
                }
                AddParamToSQLCmd(cmdEntrada, "@Emple_SueldoFijo", SqlDbType.Bit, 0, ParameterDirection.Input, oEmpleado.SueldoFijo);
                // Liquidado and Cesado are lookup items whose integer Codigo is turned into a bit
                // with Convert.ToBoolean. 0 becomes false, and any other value, such as 1 or 2,
                // becomes true. The query mapper fills these same items from the LiquidadoId and
                // CesadoId columns.
                AddParamToSQLCmd(cmdEntrada, "@Emple_Liquidado", SqlDbType.Bit, 0, ParameterDirection.Input, Convert.ToBoolean(oEmpleado.Liquidado.Codigo));
                AddParamToSQLCmd(cmdEntrada, "@Id_Cargo", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Cargo_Empleado.ID);
                AddParamToSQLCmd(cmdEntrada, "@ID_Situacion", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.ID_Situacion.Codigo);
                AddParamToSQLCmd(cmdEntrada, "@Id_TipoDocumento", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.TipoDocumento.Codigo);
                // Lookups guarded this way treat a Codigo or ID of 0 as not chosen and send
                // database null instead. Via, Zona, ModalidadFormativa, Turno, Ocupacion, CCostos,
                // Pais, Periodicidad, TipoContrato, Id_Attachment, TipoHorario and Reloj follow
                // this rule. Other lookups, such as EstadoCivil, Sexo or Categoria, send 0
                // unchanged.
                if (oEmpleado.Via.Codigo == 0)
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_Via", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_Via", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Via.Codigo);
                }

                if (oEmpleado.Zona.Codigo == 0)
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_Zona", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_Zona", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Zona.Codigo);
                }
                // The district identifier is a string, so the test here is emptiness, not zero.
                // Null or "" sends database null, and any other text is bound as it is to the Int
                // parameter.
                if (string.IsNullOrEmpty(oEmpleado.Ubigeo_Trabajador.DistritoID))
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_Ubigeo", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_Ubigeo", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Ubigeo_Trabajador.DistritoID);
                }
                AddParamToSQLCmd(cmdEntrada, "@Id_EstadoCivil", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.EstadoCivil.Codigo);
                AddParamToSQLCmd(cmdEntrada, "@Id_NivelEducativo", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Nivel_Edicativo.Codigo);
                AddParamToSQLCmd(cmdEntrada, "@Id_Nacionalidad", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Nacionalidad.Codigo);
                if (oEmpleado.ModalidadFormativa.Codigo != 0)
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_ModalidadFormativa", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.ModalidadFormativa.Codigo);
                }
                else
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_ModalidadFormativa", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                AddParamToSQLCmd(cmdEntrada, "@Id_Departamento", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.DepartamentoID.ID);
                AddParamToSQLCmd(cmdEntrada, "@Id_Categoria", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Categoria.Codigo);
                if (oEmpleado.Turno.Codigo != 0)
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_Turno", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Turno.Codigo);
                }
                else
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_Turno", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                AddParamToSQLCmd(cmdEntrada, "@Id_Sede", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Sede.ID);
                AddParamToSQLCmd(cmdEntrada, "@Id_TipoPago", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.TipoPago.Codigo);
                // The company comes from the shared EmpresaId member, not from the entity. The
                // record is therefore sent under whichever company this data-access instance
                // holds.
                AddParamToSQLCmd(cmdEntrada, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                if (oEmpleado.Ocupacion.Codigo != 0)
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_Ocupacion", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Ocupacion.Codigo);
                }
                else
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_Ocupacion", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                if (oEmpleado.CCostos.ID != 0)
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_CentroCosto", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.CCostos.ID);
                }
                else
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_CentroCosto", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                AddParamToSQLCmd(cmdEntrada, "@Id_Sexo", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Sexo.Codigo);
                AddParamToSQLCmd(cmdEntrada, "@Id_Moneda", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.MonedaID.ID);
                // Cesado follows the same int-to-bit conversion as Liquidado: a Codigo of 0 sends
                // false, and anything else sends true.
                AddParamToSQLCmd(cmdEntrada, "@Emple_Cesado", SqlDbType.Bit, 0, ParameterDirection.Input, Convert.ToBoolean(oEmpleado.Cesado.Codigo));
                // The EPS, pension, commission, clock, lunch-break and union flags are sent as
                // SmallInt straight from the entity values, without any mapping.
                AddParamToSQLCmd(cmdEntrada, "@Emple_AfiliadoEPS", SqlDbType.SmallInt, 0, ParameterDirection.Input, oEmpleado.Afiliado_EPS);
                AddParamToSQLCmd(cmdEntrada, "@Emple_AfiliaTuPension", SqlDbType.SmallInt, 0, ParameterDirection.Input, oEmpleado.Afilia_Pension);
                if (oEmpleado.Pais.Codigo != 0)
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_Pais", SqlDbType.SmallInt, 0, ParameterDirection.Input, oEmpleado.Pais.Codigo);
                }
                else
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_Pais", SqlDbType.SmallInt, 0, ParameterDirection.Input, DBNull.Value);
                }
                if (oEmpleado.Periodicidad.Codigo != 0)
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_Periodicidad", SqlDbType.SmallInt, 0, ParameterDirection.Input, oEmpleado.Periodicidad.Codigo);
                }
                else
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_Periodicidad", SqlDbType.SmallInt, 0, ParameterDirection.Input, DBNull.Value);
                }
                if(oEmpleado.TipoContrato.Codigo != 0)
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_TipoContrato", SqlDbType.SmallInt, 0, ParameterDirection.Input, oEmpleado.TipoContrato.Codigo);
                }
                else
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_TipoContrato", SqlDbType.SmallInt, 0, ParameterDirection.Input, DBNull.Value);
                }
                // Id_Attachment is a plain number compared against 0 directly; 0 sends database
                // null. Actualizar_Foto_Empleado repeats the same rule.
                if(oEmpleado.Id_Attachment == 0)
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_Attachment", SqlDbType.BigInt, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_Attachment", SqlDbType.BigInt, 0, ParameterDirection.Input, oEmpleado.Id_Attachment);
                }
                AddParamToSQLCmd(cmdEntrada, "@Emple_Comision", SqlDbType.SmallInt, 0, ParameterDirection.Input, oEmpleado.Empe_Comision);                
                AddParamToSQLCmd(cmdEntrada, "@Emple_Reloj", SqlDbType.SmallInt, 0, ParameterDirection.Input, oEmpleado.Activar_Reloj);
                if (oEmpleado.TipoHorario.ID == 0)
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_TipoHorario", SqlDbType.SmallInt, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_TipoHorario", SqlDbType.SmallInt, 0, ParameterDirection.Input, oEmpleado.TipoHorario.ID);
                }
                AddParamToSQLCmd(cmdEntrada, "@Emple_Refrigerio", SqlDbType.SmallInt, 0, ParameterDirection.Input, oEmpleado.Activar_Refrigerio);
                if(oEmpleado.Reloj.ID == 0)
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_Reloj", SqlDbType.SmallInt, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_Reloj", SqlDbType.SmallInt, 0, ParameterDirection.Input, oEmpleado.Reloj.ID);
                }
                AddParamToSQLCmd(cmdEntrada, "@Emple_Domiciliado", SqlDbType.SmallInt, 0, ParameterDirection.Input, DBNull.Value);
                AddParamToSQLCmd(cmdEntrada, "@Emple_NomVia", SqlDbType.VarChar, 120, ParameterDirection.Input, oEmpleado.NombreVia);
                AddParamToSQLCmd(cmdEntrada, "@Emple_Numero", SqlDbType.VarChar, 10, ParameterDirection.Input, oEmpleado.Numero);
                AddParamToSQLCmd(cmdEntrada, "@Emple_Interior", SqlDbType.VarChar, 10, ParameterDirection.Input, oEmpleado.Interior);
                AddParamToSQLCmd(cmdEntrada, "@Emple_NomZona", SqlDbType.VarChar, 120, ParameterDirection.Input, oEmpleado.NombreZona);
                AddParamToSQLCmd(cmdEntrada, "@Emple_Referencia", SqlDbType.VarChar, 200, ParameterDirection.Input, oEmpleado.Referencia);
                AddParamToSQLCmd(cmdEntrada, "@Emple_EstadoPlanilla", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.EstadoPlanilla);
                AddParamToSQLCmd(cmdEntrada, "@Emple_Licencia", SqlDbType.VarChar, 80, ParameterDirection.Input, DBNull.Value);
                // The pension regime is read through Regimen.ID without a zero check. The
                // insurance and labour regimes are plain integers on the entity and are also sent
                // unguarded.
                AddParamToSQLCmd(cmdEntrada, "@Id_RegimenPensionario", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Regimen.ID);
                AddParamToSQLCmd(cmdEntrada, "@Id_RegimenAseguramiento", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Id_RegimenAseguramiento);
                AddParamToSQLCmd(cmdEntrada, "@Id_RegimenLaboral", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Id_RegimenLaboral);
                AddParamToSQLCmd(cmdEntrada, "@Emple_Sindicalizado", SqlDbType.SmallInt, 0, ParameterDirection.Input, oEmpleado.Emple_Sindicalizado);
                // The output parameter is registered last with an initial 0. Its value only
                // reflects the procedure's result after ExecuteNonQuery returns.
                AddParamToSQLCmd(cmdEntrada, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);

                // Every parameter is added before the procedure name is attached. The edit, photo
                // and delete methods share PWR_Empleado_Mat and differ only in the @Opcion value
                // and in how many parameters they send.
                SetCommandType(cmdEntrada, CommandType.StoredProcedure, PWR_Empleado_Mat);

                //Ejecución de comando
                ExecuteNonQuery(cmdEntrada);
                // The output value is read after execution. Reading it before ExecuteNonQuery
                // would only see the initial value given when the parameter was added.
                iIdentity = ToNullInt32(cmdEntrada.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                // The exception is not rethrown. The method name and the exception message are
                // stored in Error, and the caller gets 0.
                Error = string.Concat("Lanmefen.Data.SQLDataAccesLayer.Actualizar_Empleado:", ex.Message);
            }

            return iIdentity;
        }

        ///<summary>Método Actualizar_Foto_Empleado.SQL</summary>
        ///<remarks>Descripción de Métodos. SQL
        ///</remarks>        
        public override int Actualizar_Foto_Empleado(Empleado oEmpleado)
        {
            // Same contract as the edit: 0 comes back on failure or when the procedure returns 0.
            int iIdentity = 0;
            try
            {
                //Parámetros de Entrada
                SqlCommand cmdEntrada = new SqlCommand();
                //Codigo de operarcion
                AddParamToSQLCmd(cmdEntrada, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, (int)MantenimientoType.Fotografia);
                // In this mode only the row key and the attachment reference are sent, so no other
                // employee column or company id is passed. The Fotografia value of @Opcion selects
                // this call.
                AddParamToSQLCmd(cmdEntrada, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.ID);
                // A zero attachment id becomes database null, the same rule the full edit applies.
                if(oEmpleado.Id_Attachment == 0)
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_Attachment", SqlDbType.BigInt, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmdEntrada, "@Id_Attachment", SqlDbType.BigInt, 0, ParameterDirection.Input, oEmpleado.Id_Attachment);
                }
                AddParamToSQLCmd(cmdEntrada, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);

                SetCommandType(cmdEntrada, CommandType.StoredProcedure, PWR_Empleado_Mat);

                //Ejecución de comando
                ExecuteNonQuery(cmdEntrada);
                // The integer from @ReturnValue becomes the result, read only after execution for
                // the same reason as in the edit.
                iIdentity = ToNullInt32(cmdEntrada.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = string.Concat("Lanmefen.Data.SQLDataAccesLayer.Actualizar_Empleado:", ex.Message);
            }

            return iIdentity;
        }

        ///<summary>Método Eliminar_Empleado.SQL</summary>
        ///<remarks>Descripción de Métodos. SQL
        ///</remarks>        
        public override int Eliminar_Empleado(Empleado oEmpleado)
        {
            // Stays 0 if building or running the command throws.
            int iIdentity = 0;
            try
            {
                //Parámetros de Entrada
                SqlCommand cmdEntrada = new SqlCommand();
                //Codigo de operarcion
                AddParamToSQLCmd(cmdEntrada, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, (int)MantenimientoType.Eliminar);
                // Deletion is keyed by @ID alone; unlike the edit, no @Id_Empresa is sent with it.
                AddParamToSQLCmd(cmdEntrada, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.ID);
                AddParamToSQLCmd(cmdEntrada, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);

                // This uses the same shared procedure as the edit and photo calls, with the
                // Eliminar value of @Opcion.
                SetCommandType(cmdEntrada, CommandType.StoredProcedure, PWR_Empleado_Mat);

                //Ejecución de comando
                ExecuteNonQuery(cmdEntrada);
                // The procedure's integer result is returned to the caller unchanged; the
                // exception path leaves it at 0.
                iIdentity = ToNullInt32(cmdEntrada.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = string.Concat("Lanmefen.Data.SQLDataAccesLayer.Eliminar_Empleado:", ex.Message);
            }

            return iIdentity;
        }

        /// <summary>
        /// Método Validar_Codigo.SQL
        /// </summary>
        /// <remarks>
        /// Descripción de Métodos. SQL
        /// </remarks>        
        public override int Validar_Codigo(string campo)
        {
            // Validar_Codigo and Validar_DNI differ only in the ValidacionType code sent as
            // @Opcion. Both call PRW_ValidarEmpleado with the candidate value and the current
            // company.
            try
            {
                //Parámetros de Entrada
                SqlCommand cmdEntrada = new SqlCommand();

                //Codigo de operarcion
                AddParamToSQLCmd(cmdEntrada, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, (int)ValidacionType.Codigo);
                // campo is the value being checked, for example a proposed employee code, bound as
                // VarChar with length 100.
                AddParamToSQLCmd(cmdEntrada, "@campo", SqlDbType.VarChar, 100, ParameterDirection.Input, campo);
                // The company id limits the check to the company held by this instance.
                AddParamToSQLCmd(cmdEntrada, "@Id_Empresa", SqlDbType.Int, 4, ParameterDirection.Input, EmpresaId);

                SetCommandType(cmdEntrada, CommandType.StoredProcedure, PRW_ValidarEmpleado);

                // The list is created here and filled by the row mapper through the ref parameter.
                // Its count therefore equals the number of rows the procedure returned.
                List<Entities.Item> result = new List<Entities.Item>();
                //Ejecución de comando
                TExecuteReaderCmd(cmdEntrada, TGenerate_Validar_Empleado_FromReader<Entities.Item>, ref result);

                // The method reports how many rows came back, for example 1 if the procedure
                // returned a single row, and does not look at their content.
                return result.Count;
            }
            catch (Exception ex)
            {
                Error = string.Concat("Lanmefen.Data.SQLDataAccesLayer.Validar_Codigo:", ex.Message);
                // On failure the result is also 0. Callers must check Error to tell a failed check
                // from an empty result.
                return 0;
            }
        }

        /// <summary>
        /// Método Validar_DNI.SQL
        /// </summary>
        /// <remarks>
        /// Descripción de Métodos. SQL
        /// </remarks>        
        public override int Validar_DNI(string campo)
        {
            try
            {
                //Parámetros de Entrada
                SqlCommand cmdEntrada = new SqlCommand();

                //Codigo de operarcion
                AddParamToSQLCmd(cmdEntrada, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, (int)ValidacionType.NDoc);
                // Here campo carries the document number to check instead of an employee code.
                AddParamToSQLCmd(cmdEntrada, "@campo", SqlDbType.VarChar, 100, ParameterDirection.Input, campo);
                AddParamToSQLCmd(cmdEntrada, "@Id_Empresa", SqlDbType.Int, 4, ParameterDirection.Input, EmpresaId);

                SetCommandType(cmdEntrada, CommandType.StoredProcedure, PRW_ValidarEmpleado);

                List<Entities.Item> result = new List<Entities.Item>();
                //Ejecución de comando
                TExecuteReaderCmd(cmdEntrada, TGenerate_Validar_Empleado_FromReader<Entities.Item>, ref result);

                // As in Validar_Codigo, the row count is the result, and 0 means no rows came
                // back.
                return result.Count;
            }
            catch (Exception ex)
            {
                Error = string.Concat("Lanmefen.Data.SQLDataAccesLayer.Validar_DNI:", ex.Message);

                // Returns the same 0 as an empty result; only Error distinguishes the two.
                return 0;
            }
        }

        /// <summary>
        /// Row mapper for both validators. For each row the reader yields, it creates a new Item,
        /// copies only the first column as text into Nombre and appends the Item. Item.Codigo keeps
        /// its default value.
        /// </summary>
        private void TGenerate_Validar_Empleado_FromReader<T>(
           SqlDataReader returnData,
           ref List<Entities.Item> vClass
        )
        {
            // Read advances until no rows remain. An empty result leaves the list empty, so Count
            // is 0.
            while (returnData.Read())
            {
                Entities.Item result = new Entities.Item();

                // Column 0 is read by position and converted with ToString, so a database null
                // becomes an empty string instead of raising an error.
                result.Nombre = returnData[0].ToString();

                vClass.Add(result);
            }
        }

        
        /// <summary>
        /// Método Consultar_Empleado_Cesado.SQL
        /// </summary>
        /// <remarks>
        /// Descripción de Métodos. SQL
        /// </remarks>        
        public override List<Empleado> Consultar_Empleado_Cesado(Empleado oEmpleado)
        {
            // Consultar_Empleado_Cesado and Consultar_Empleado build identical parameters and
            // share the same row mapper; they differ only in the procedure name.
            try
            {
                //Parámetros de Entrada
                SqlCommand cmdEntrada = new SqlCommand();

                // The search filters come from the entity's name fields, and its ID and other
                // fields are not sent. The sizes here (20, 20 and 30) are smaller than the 25, 25
                // and 100 used for the same names when editing.
                AddParamToSQLCmd(cmdEntrada, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmdEntrada, "@Emple_ApePat", SqlDbType.VarChar, 20, ParameterDirection.Input, oEmpleado.Paterno);
                AddParamToSQLCmd(cmdEntrada, "@Emple_ApeMat", SqlDbType.VarChar, 20, ParameterDirection.Input, oEmpleado.Materno);
                AddParamToSQLCmd(cmdEntrada, "@Emple_Nombres", SqlDbType.VarChar, 30, ParameterDirection.Input, oEmpleado.Nombre);


                // This call uses the procedure for ceased employees; the row columns it must
                // return are the ones the shared mapper reads by name.
                SetCommandType(cmdEntrada, CommandType.StoredProcedure, PRW_Consultar_Empleado_Cesado);

                List<Empleado> result = new List<Empleado>();
                //Ejecución de comando
                TExecuteReaderCmd(cmdEntrada, TGenerate_Consultar_Empleado_FromReader<Empleado>, ref result);

                // An empty list, not null, comes back when the procedure returns no rows; null is
                // reserved for failures.
                return result;
            }
            catch (Exception ex)
            {
                Error = string.Concat("Lanmefen.Data.SQLDataAccesLayer.Consultar_Empleado:", ex.Message);
                // Null signals failure, and Error holds the message.
                return null;
            }
        }

        /// <summary>
        /// Método Consultar_Empleado.SQL
        /// </summary>
        /// <remarks>
        /// Descripción de Métodos. SQL
        /// </remarks>        
        public override List<Empleado> Consultar_Empleado(Empleado oEmpleado)
        {
            // Same filters and company scope as the ceased-employee query.
            try
            {
                //Parámetros de Entrada
                SqlCommand cmdEntrada = new SqlCommand();

                AddParamToSQLCmd(cmdEntrada, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmdEntrada, "@Emple_ApePat", SqlDbType.VarChar, 20, ParameterDirection.Input, oEmpleado.Paterno);
                AddParamToSQLCmd(cmdEntrada, "@Emple_ApeMat", SqlDbType.VarChar, 20, ParameterDirection.Input, oEmpleado.Materno);
                AddParamToSQLCmd(cmdEntrada, "@Emple_Nombres", SqlDbType.VarChar, 30, ParameterDirection.Input, oEmpleado.Nombre);
                
                // Only the procedure name differs from Consultar_Empleado_Cesado.
                SetCommandType(cmdEntrada, CommandType.StoredProcedure, PRW_Consultar_Empleado);

                List<Empleado> result = new List<Empleado>();
                //Ejecución de comando
                TExecuteReaderCmd(cmdEntrada, TGenerate_Consultar_Empleado_FromReader<Empleado>, ref result);

                // The list comes back empty rather than null when no employee matches.
                return result;
            }
            catch (Exception ex)
            {
                Error = string.Concat("Lanmefen.Data.SQLDataAccesLayer.Consultar_Empleado:", ex.Message);
                // As in the ceased-employee query, null here means an exception was caught and
                // Error was set.
                return null;
            }
        }

        /// <summary>
        /// Builds a fresh Empleado for each row and appends it, so the list keeps the order in
        /// which the reader returned the rows. Only the columns named below are copied; every other
        /// property keeps whatever the Empleado constructor gives it.
        /// </summary>
        private void TGenerate_Consultar_Empleado_FromReader<T>(
           SqlDataReader returnData,
           ref List<Empleado> vClass
        )
        {
            // The variable is declared outside the loop but reassigned on each pass, so every
            // appended element is a distinct object.
            Empleado result = null;
            while (returnData.Read())
            {
                // A new instance per row matters because the list holds references. Reusing one
                // object would make every element show the last row.
                result = new Empleado();

                result.ID = ToNullInt32(returnData["ID"]);
                // Convert.ToString turns a database null into an empty string, so these text
                // fields come back as "" rather than null when a column has no value.
                result.Codigo = Convert.ToString(returnData["Emple_Cod"]);
                result.Paterno = Convert.ToString(returnData["Emple_ApePat"]);
                result.Materno = Convert.ToString(returnData["Emple_ApeMat"]);
                result.Nombre = Convert.ToString(returnData["Emple_Nombres"]);
                result.Direccion = Convert.ToString(returnData["Emple_Dir"]);
                result.DNI = Convert.ToString(returnData["Emple_Dni"]);
                // RevokeReverse turns the stored date column back into the string form the entity
                // holds. This is the read-side counterpart of the ReverseFecha calls in the edit.
                result.FechaIngreso = RevokeReverse(Convert.ToString(returnData["Emple_FIngreso"]));
                result.FechaNacimiento = RevokeReverse(Convert.ToString(returnData["Emple_FecNacim"]));
                // Cesado, Liquidado and Categoria each get a new Item carrying both the code and
                // its display name from the row. The edit can later send Cesado.Codigo and
                // Liquidado.Codigo back as bits and Categoria.Codigo as an int.
                result.Cesado = new Entities.Item()
                {
                    Codigo = ToNullInt32(returnData["CesadoId"]),
                    Nombre = Convert.ToString(returnData["Nombre_Cesado"])
                };
                result.Liquidado = new Entities.Item()
                {
                    Codigo = ToNullInt32(returnData["LiquidadoId"]),
                    Nombre = Convert.ToString(returnData["Nombre_liquidado"])
                };
                result.Categoria = new Entities.Item()
                {
                    Codigo = ToNullInt32(returnData["Id_Categoria"]),
                    Nombre = Convert.ToString(returnData["Cat_Descrip"])
                };
                // Only the branch ID is set, and the rest of the Sucursal stays unfilled. An edit
                // that reads Sede.ID sends this value back.
                result.Sede = new Entities.General.Sucursal() { ID = ToNullInt32(returnData["Id_Sede"]) };
                // The integer clock flag comes from the Emple_Reloj column, the same field the
                // edit sends as @Emple_Reloj.
                result.Activar_Reloj = ToNullInt32(returnData["Emple_Reloj"]);

                // Appending to the caller's list through ref means the query methods see every
                // mapped row once the reader is exhausted.
                vClass.Add(result);
            }
        }


    }
}
