/*
 * Saves employee data through one stored procedure, whose name is held in PWR_Empleado_Mat, with
 * the @Opcion parameter choosing the operation: 1 for the full save and 3 for changing only the
 * cesado flag. Insertar_Empleado maps each field of an Empleado onto a named parameter, turning
 * empty date strings and zero lookup codes into database NULLs. Activar_Empleado sends just the ID
 * and the flag. Both methods build the command with AddParamToSQLCmd, name the procedure with
 * SetCommandType, run it with ExecuteNonQuery and read the integer left in the output
 * @ReturnValue. Neither lets an exception escape: failures leave a message in Error and the method
 * returns 0, so callers must check Error to tell a failure from a real result.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Lanmefen.Entities.Configuracion;

namespace Lanmefen.Data.DataAccessLayer
{
    internal partial class SQLDataAccess : DataAccess
    {
        #region Empleado

        public override int Insertar_Empleado(Empleado oEmpleado)
        {
            // Stays 0 unless the procedure runs and its output is read, so 0 is also the failure
            // value.
            int ID = 0;
            try
            {
                // The command is created with no text or connection. SetCommandType supplies the
                // procedure name and command type further down, and ExecuteNonQuery runs it.
                SqlCommand oSQLCmd = new SqlCommand();
                
                // Option 1 selects the full-save path of the shared procedure. Activar_Empleado
                // calls the same procedure with option 3.
                AddParamToSQLCmd(oSQLCmd, "@Opcion", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, 1);
                AddParamToSQLCmd(oSQLCmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.ID);
                AddParamToSQLCmd(oSQLCmd, "@Emple_Cod", SqlDbType.VarChar, 10, ParameterDirection.Input, oEmpleado.Codigo);
                AddParamToSQLCmd(oSQLCmd, "@Emple_Nombres", SqlDbType.VarChar, 100, ParameterDirection.Input, oEmpleado.Nombre);

                AddParamToSQLCmd(oSQLCmd, "@Emple_ApePat", SqlDbType.VarChar, 25, ParameterDirection.Input, oEmpleado.Paterno);
                AddParamToSQLCmd(oSQLCmd, "@Emple_ApeMat", SqlDbType.VarChar, 25, ParameterDirection.Input, oEmpleado.Materno);
                AddParamToSQLCmd(oSQLCmd, "@Emple_Dir", SqlDbType.VarChar, 100, ParameterDirection.Input, oEmpleado.Direccion);
                AddParamToSQLCmd(oSQLCmd, "@Emple_Cel", SqlDbType.VarChar, 10, ParameterDirection.Input, oEmpleado.Celular);

                AddParamToSQLCmd(oSQLCmd, "@Emple_Tel", SqlDbType.VarChar, 10, ParameterDirection.Input, oEmpleado.Telefono);
                AddParamToSQLCmd(oSQLCmd, "@Emple_Dni", System.Data.SqlDbType.VarChar, 12, ParameterDirection.Input, oEmpleado.DNI);
                AddParamToSQLCmd(oSQLCmd, "@Emple_Email", SqlDbType.VarChar, 50, ParameterDirection.Input, oEmpleado.Email);
                AddParamToSQLCmd(oSQLCmd, "@Emple_Obs", System.Data.SqlDbType.VarChar, 255, ParameterDirection.Input, oEmpleado.Observaciones);

                // Dates travel as strings. An empty string means no date and is sent as NULL. Any
                // other value goes through ReverseFecha and is bound to an Int parameter. The same
                // pattern is repeated for every date field below.
                if (oEmpleado.FechaNacimiento != "")
                {
                    // ReverseFecha's result must be usable as an int, since the parameter is typed
                    // SqlDbType.Int with size 4.
                    AddParamToSQLCmd(oSQLCmd, "@Emple_FecNacim", System.Data.SqlDbType.Int, 4, ParameterDirection.Input, ReverseFecha(oEmpleado.FechaNacimiento));
                }
                else
                {    
                    AddParamToSQLCmd(oSQLCmd, "@Emple_FecNacim", SqlDbType.Int, 4, ParameterDirection.Input, DBNull.Value);
                }

                AddParamToSQLCmd(oSQLCmd, "@Emple_LibEssalud", System.Data.SqlDbType.VarChar, 10, ParameterDirection.Input, oEmpleado.EsSalud);
                AddParamToSQLCmd(oSQLCmd, "@Emple_CtaCts", System.Data.SqlDbType.VarChar, 10, ParameterDirection.Input, oEmpleado.CtaCTS);

                // Both bank IDs are sent as they are, so an unset bank reaches the procedure as 0,
                // not NULL. This differs from the optional lookups further down, where 0 is mapped
                // to NULL.
                AddParamToSQLCmd(oSQLCmd, "@CodBancoRem", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.BancoRemuneracion.ID);
                AddParamToSQLCmd(oSQLCmd, "@CodBancoCts", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.BancoCTS.ID);
                
                AddParamToSQLCmd(oSQLCmd, "@Emple_NroCta", System.Data.SqlDbType.VarChar, 10, ParameterDirection.Input, oEmpleado.NroCuenta);
                AddParamToSQLCmd(oSQLCmd, "@Emple_CuentaContable", System.Data.SqlDbType.VarChar, 10, ParameterDirection.Input, oEmpleado.CuentaContable);

                // Vacation start date follows the same empty-string-to-NULL rule as the birth
                // date.
                if (oEmpleado.FIniVacaciones != "")
                {
                    AddParamToSQLCmd(oSQLCmd, "@Emple_FIniVacaciones", SqlDbType.Int, 4, ParameterDirection.Input, ReverseFecha(oEmpleado.FIniVacaciones));
                }
                else
                {
                    AddParamToSQLCmd(oSQLCmd, "@Emple_FIniVacaciones", SqlDbType.Int, 4, ParameterDirection.Input, DBNull.Value);
                }

                // Vacation end date, same rule.
                if (oEmpleado.FFinVacaciones != "")
                {
                    AddParamToSQLCmd(oSQLCmd, "@Emple_FFinVacaciones", SqlDbType.Int, 4, ParameterDirection.Input, ReverseFecha(oEmpleado.FFinVacaciones));
                }
                else
                {
                    AddParamToSQLCmd(oSQLCmd, "@Emple_FFinVacaciones", SqlDbType.Int, 4, ParameterDirection.Input, DBNull.Value);
                }

                // Termination date, same rule. It is independent of the @Emple_Cesado flag sent
                // further down.
                if (oEmpleado.FechaCese != "")
                {
                    AddParamToSQLCmd(oSQLCmd, "@Emple_FCese", SqlDbType.Int, 4, ParameterDirection.Input, ReverseFecha(oEmpleado.FechaCese));
                }
                else
                {
                    AddParamToSQLCmd(oSQLCmd, "@Emple_FCese", SqlDbType.Int, 4, ParameterDirection.Input, DBNull.Value);
                }

                // Hire date, same rule.
                if (oEmpleado.FechaIngreso != "")
                {
                    AddParamToSQLCmd(oSQLCmd, "@Emple_FIngreso", SqlDbType.Int, 4, ParameterDirection.Input, ReverseFecha(oEmpleado.FechaIngreso));
                }
                else
                {
                    AddParamToSQLCmd(oSQLCmd, "@Emple_FIngreso", SqlDbType.Int, 4, ParameterDirection.Input, DBNull.Value);
                }

                AddParamToSQLCmd(oSQLCmd, "@Emple_NCtarem", System.Data.SqlDbType.VarChar, 15, ParameterDirection.Input, oEmpleado.NroCtaRemuneraciones);
                AddParamToSQLCmd(oSQLCmd, "@Id_SituacionEspecial", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Id_SituacionEspecial);
                AddParamToSQLCmd(oSQLCmd, "@Emple_Autogenerado", System.Data.SqlDbType.Bit, 0, ParameterDirection.Input, oEmpleado.Autogenerado);
                AddParamToSQLCmd(oSQLCmd, "@Emple_NroTarjeta", System.Data.SqlDbType.VarChar, 15, ParameterDirection.Input, oEmpleado.NroTarjeta);
                AddParamToSQLCmd(oSQLCmd, "@Emple_AfectSeguroAFP", SqlDbType.Bit, 0, ParameterDirection.Input, oEmpleado.AfectaSeguro);

                // Pension-regime entry date, same rule.
                if (oEmpleado.FechaIngRegimenPensionario != "")
                {
                    AddParamToSQLCmd(oSQLCmd, "@Emple_FecIngPensionario", SqlDbType.Int, 4, ParameterDirection.Input, ReverseFecha(oEmpleado.FechaIngRegimenPensionario));
                }
                else
                {
                    AddParamToSQLCmd(oSQLCmd, "@Emple_FecIngPensionario", SqlDbType.Int, 4, ParameterDirection.Input, DBNull.Value);
                }

                AddParamToSQLCmd(oSQLCmd, "@Emple_SueldoFijo", SqlDbType.Bit, 0, ParameterDirection.Input, oEmpleado.SueldoFijo);
                // Liquidado.Codigo is turned into a bit with Convert.ToBoolean. For a numeric
                // code, 0 gives false and any other value gives true. For example, 2 is sent as
                // true.
                AddParamToSQLCmd(oSQLCmd, "@Emple_Liquidado", SqlDbType.Bit, 0, ParameterDirection.Input, Convert.ToBoolean(oEmpleado.Liquidado.Codigo));


                // Cargo, situation and document type are sent without a zero check, so a code of 0
                // reaches the procedure as 0.
                AddParamToSQLCmd(oSQLCmd, "@Id_Cargo", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Cargo_Empleado.ID);
                AddParamToSQLCmd(oSQLCmd, "@ID_Situacion", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.ID_Situacion.Codigo);
                AddParamToSQLCmd(oSQLCmd, "@Id_TipoDocumento", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.TipoDocumento.Codigo);

                // A code of 0 means no road type was chosen, so NULL is sent instead of 0.
                if (oEmpleado.Via.Codigo == 0)
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_Via", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_Via", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Via.Codigo);
                }

                // Zone type uses the same rule: 0 becomes NULL.
                if (oEmpleado.Zona.Codigo == 0)
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_Zona", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_Zona", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Zona.Codigo);
                }

                // DistritoID is a string and is tested with IsNullOrEmpty rather than against 0. A
                // non-empty value is bound to an Int parameter, so it must hold a valid integer
                // when the command runs, or the failure ends in the catch block.
                if(string.IsNullOrEmpty(oEmpleado.Ubigeo_Trabajador.DistritoID))
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_Ubigeo", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_Ubigeo", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Ubigeo_Trabajador.DistritoID);
                }

                // These three codes go out unchecked, so 0 is passed through as 0.
                AddParamToSQLCmd(oSQLCmd, "@Id_EstadoCivil", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.EstadoCivil.Codigo);
                AddParamToSQLCmd(oSQLCmd, "@Id_NivelEducativo", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Nivel_Edicativo.Codigo);
                AddParamToSQLCmd(oSQLCmd, "@Id_Nacionalidad", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Nacionalidad.Codigo);

                // Training modality, when 0, is sent as NULL, the same as Via and Zona.
                if (oEmpleado.ModalidadFormativa.Codigo != 0)
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_ModalidadFormativa", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.ModalidadFormativa.Codigo);
                }
                else
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_ModalidadFormativa", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }

                // Department and category are required here: their values are passed without a
                // zero check.
                AddParamToSQLCmd(oSQLCmd, "@Id_Departamento", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.DepartamentoID.ID);
                AddParamToSQLCmd(oSQLCmd, "@Id_Categoria", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Categoria.Codigo);

                // Shift code 0 becomes NULL.
                if (oEmpleado.Turno.Codigo != 0)
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_Turno", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Turno.Codigo);
                }                
                else
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_Turno", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }

                AddParamToSQLCmd(oSQLCmd, "@Id_Sede", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Sede.ID);
                AddParamToSQLCmd(oSQLCmd, "@Id_TipoPago", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.TipoPago.Codigo);
                // The company comes from this data-access object's EmpresaId, not from the entity.
                // The employee is therefore saved under whatever company the instance is currently
                // set to.
                AddParamToSQLCmd(oSQLCmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);

                // Occupation code 0 becomes NULL.
                if (oEmpleado.Ocupacion.Codigo != 0)
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_Ocupacion", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Ocupacion.Codigo);
                }
                else
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_Ocupacion", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }

                // The cost centre is checked through CCostos.ID, not a Codigo, and 0 becomes NULL.
                if (oEmpleado.CCostos.ID != 0)
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_CentroCosto", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.CCostos.ID);
                }
                else
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_CentroCosto", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }

                AddParamToSQLCmd(oSQLCmd, "@Id_Sexo", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Sexo.Codigo);
                AddParamToSQLCmd(oSQLCmd, "@Id_Moneda", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.MonedaID.ID);

                // Cesado.Codigo is converted to a bit the same way as Liquidado. Activar_Empleado
                // sends this same parameter.
                AddParamToSQLCmd(oSQLCmd, "@Emple_Cesado", System.Data.SqlDbType.Bit, 0, ParameterDirection.Input, Convert.ToBoolean(oEmpleado.Cesado.Codigo));
                // EPS affiliation and pension affiliation are sent as SmallInt values taken
                // straight from the entity.
                AddParamToSQLCmd(oSQLCmd, "@Emple_AfiliadoEPS", System.Data.SqlDbType.SmallInt, 0, ParameterDirection.Input, oEmpleado.Afiliado_EPS);
                AddParamToSQLCmd(oSQLCmd, "@Emple_AfiliaTuPension", System.Data.SqlDbType.SmallInt, 0, ParameterDirection.Input, oEmpleado.Afilia_Pension);

                // Country, periodicity and contract type are typed SmallInt, so their codes must
                // fit in -32768..32767. In each of them, 0 becomes NULL.
                if (oEmpleado.Pais.Codigo != 0)
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_Pais", System.Data.SqlDbType.SmallInt, 0, ParameterDirection.Input, oEmpleado.Pais.Codigo);
                }
                else
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_Pais", System.Data.SqlDbType.SmallInt, 0, ParameterDirection.Input, DBNull.Value);
                }

                if (oEmpleado.Periodicidad.Codigo != 0)
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_Periodicidad", System.Data.SqlDbType.SmallInt, 0, ParameterDirection.Input, oEmpleado.Periodicidad.Codigo);
                }
                else
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_Periodicidad", System.Data.SqlDbType.SmallInt, 0, ParameterDirection.Input, DBNull.Value);
                }

                if (oEmpleado.TipoContrato.Codigo != 0)
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_TipoContrato", System.Data.SqlDbType.SmallInt, 0, ParameterDirection.Input, oEmpleado.TipoContrato.Codigo);
                }
                else
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_TipoContrato", System.Data.SqlDbType.SmallInt, 0, ParameterDirection.Input, DBNull.Value);
                }


                // The attachment ID is a BigInt, and 0 means no attachment, so NULL is sent.
                if (oEmpleado.Id_Attachment == 0)
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_Attachment", SqlDbType.BigInt, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_Attachment", SqlDbType.BigInt, 0, ParameterDirection.Input, oEmpleado.Id_Attachment);
                }
                // Commission and clock flags are sent as SmallInt values without conversion.
                AddParamToSQLCmd(oSQLCmd, "@Emple_Comision", System.Data.SqlDbType.SmallInt, 0, ParameterDirection.Input, oEmpleado.Empe_Comision);
                AddParamToSQLCmd(oSQLCmd, "@Emple_Reloj", System.Data.SqlDbType.SmallInt, 0, ParameterDirection.Input, oEmpleado.Activar_Reloj);


                // Schedule type checks TipoHorario.ID. An ID of 0 becomes NULL.
                if (oEmpleado.TipoHorario.ID == 0)
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_TipoHorario", System.Data.SqlDbType.SmallInt, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_TipoHorario", System.Data.SqlDbType.SmallInt, 0, ParameterDirection.Input, oEmpleado.TipoHorario.ID);
                }

                AddParamToSQLCmd(oSQLCmd, "@Emple_Refrigerio", System.Data.SqlDbType.SmallInt, 0, ParameterDirection.Input, oEmpleado.Activar_Refrigerio);

                // Clock device checks Reloj.ID the same way: 0 becomes NULL.
                if (oEmpleado.Reloj.ID == 0)
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_Reloj", System.Data.SqlDbType.SmallInt, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(oSQLCmd, "@Id_Reloj", System.Data.SqlDbType.SmallInt, 0, ParameterDirection.Input, oEmpleado.Reloj.ID);
                }

                // Domiciled status is always sent as NULL, whatever the entity holds.
                AddParamToSQLCmd(oSQLCmd, "@Emple_Domiciliado", System.Data.SqlDbType.SmallInt, 0, ParameterDirection.Input, DBNull.Value);
                // Address parts are copied from the entity as they are, with no empty-to-NULL
                // mapping.
                AddParamToSQLCmd(oSQLCmd, "@Emple_NomVia", SqlDbType.VarChar, 120, ParameterDirection.Input, oEmpleado.NombreVia);
                AddParamToSQLCmd(oSQLCmd, "@Emple_Numero", SqlDbType.VarChar, 10, ParameterDirection.Input, oEmpleado.Numero);
                AddParamToSQLCmd(oSQLCmd, "@Emple_Interior", SqlDbType.VarChar, 10, ParameterDirection.Input, oEmpleado.Interior);
                AddParamToSQLCmd(oSQLCmd, "@Emple_NomZona", SqlDbType.VarChar, 120, ParameterDirection.Input, oEmpleado.NombreZona);
                AddParamToSQLCmd(oSQLCmd, "@Emple_Referencia", SqlDbType.VarChar, 200, ParameterDirection.Input, oEmpleado.Referencia);
                // The payroll state is sent as an Int taken directly from the entity.
                AddParamToSQLCmd(oSQLCmd, "@Emple_EstadoPlanilla", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.EstadoPlanilla);
                // The license field is always sent as NULL.
                AddParamToSQLCmd(oSQLCmd, "@Emple_Licencia", SqlDbType.VarChar, 80, ParameterDirection.Input, DBNull.Value);
                // The three regimen IDs are passed without a zero check.
                AddParamToSQLCmd(oSQLCmd, "@Id_RegimenPensionario", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Regimen.ID);
                AddParamToSQLCmd(oSQLCmd, "@Id_RegimenAseguramiento", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Id_RegimenAseguramiento);
                AddParamToSQLCmd(oSQLCmd, "@Id_RegimenLaboral", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.Id_RegimenLaboral);
                AddParamToSQLCmd(oSQLCmd, "@Emple_Sindicalizado", System.Data.SqlDbType.SmallInt, 0, ParameterDirection.Input, oEmpleado.Emple_Sindicalizado);
                // The procedure's result comes back through this output parameter. The 0 given
                // here only seeds the parameter before execution.
                AddParamToSQLCmd(oSQLCmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                // Runs after all parameters are added and before execution, setting the command to
                // call the procedure named by PWR_Empleado_Mat.
                SetCommandType(oSQLCmd, CommandType.StoredProcedure, PWR_Empleado_Mat);

                ExecuteNonQuery(oSQLCmd);
                // Output values are only filled in once the command has run, so this read must
                // stay after ExecuteNonQuery. ToNullInt32 turns the raw value into the int that is
                // returned.
                ID = DataAccess.ToNullInt32(oSQLCmd.Parameters["@ReturnValue"].Value);
                
            }
            catch (Exception ex)
            {
                // The exception is swallowed, and its message, prefixed with the method path, is
                // stored in Error. ID remains 0, so the caller gets 0 and must read Error to know
                // the save failed.
                this.Error = "Lanmefen.Data.SQLDataAccesLayer.Insertar_Empleado:" + ex.Message;                
            }
            return ID;
        }

        public override int Activar_Empleado(Empleado oEmpleado)
        {
            int ID = 0;
            try
            {
                SqlCommand oSQLCmd = new SqlCommand();

                // Option 3 selects the flag-only path, so none of the other employee parameters
                // are added.
                AddParamToSQLCmd(oSQLCmd, "@Opcion", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, 3);
                AddParamToSQLCmd(oSQLCmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oEmpleado.ID);                
                // For a numeric code, 0 sends false and any non-zero value sends true. For
                // example, Codigo 1 sends true.
                AddParamToSQLCmd(oSQLCmd, "@Emple_Cesado", System.Data.SqlDbType.Bit, 0, ParameterDirection.Input, Convert.ToBoolean(oEmpleado.Cesado.Codigo));              
                // The output parameter is declared the same way as in the full save, so both
                // operations report back through @ReturnValue.
                AddParamToSQLCmd(oSQLCmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);                
                SetCommandType(oSQLCmd, CommandType.StoredProcedure, PWR_Empleado_Mat);

                ExecuteNonQuery(oSQLCmd);
                // Read only after execution, for the same reason as in the full save.
                ID = DataAccess.ToNullInt32(oSQLCmd.Parameters["@ReturnValue"].Value);
               
            }
            catch (Exception ex)
            {
                // Failures are recorded under this method's own prefix, so a message in Error
                // shows which of the two operations failed.
                this.Error = "Lanmefen.Data.SQLDataAccesLayer.Activar_Empleado:" + ex.Message;              
            }
            return ID;
        }
#endregion

    }
}
