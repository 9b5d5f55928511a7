/*
 * Saves and reads the payroll configuration of the company held in EmpresaId, using two stored
 * procedures whose names come from the PRW_Mat_Configuracion and PRW_Consultar_Configuracion
 * members. Actualizar_Configuracion copies each property of a Configuracion object into a named
 * parameter on a new SqlCommand. For most id-style properties, a value of zero is sent as DBNull
 * instead. It then adds EmpresaId and an output @ReturnValue, runs the procedure, and returns that
 * output as an int. Consultar_Configuracion sends only EmpresaId and lets TExecuteReaderCmd fill a
 * list through the TGenerate_Consultar_Configuracion_FromReader mapper. Neither method lets an
 * exception escape: both write a message to the shared Error member and return 0 or null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Lanmefen.Entities.Sistema;

namespace Lanmefen.Data.DataAccessLayer
{
    internal partial class SQLDataAccess : DataAccess
    {
        public override int Actualizar_Configuracion(Configuracion oConfiguration)
        {
            // The result starts at 0 and is assigned only after ExecuteNonQuery and the output
            // read both succeed. An exception anywhere earlier therefore leaves 0 as the return
            // value.
            int Filas = 0;

            try
            {
                // The command gets its parameters first; it gets its type and procedure name only
                // later, from SetCommandType, right before execution.
                var cmd = new SqlCommand();

                // @ID is sent exactly as it is, even when it is 0. The zero-to-NULL rule used for
                // the reference ids below does not apply to it.
                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.ID);

                // This is the pattern repeated for most id properties: zero means nothing is
                // chosen, so the procedure receives NULL rather than the id 0. For example,
                // Remuneracion = 0 sends DBNull.Value, while Remuneracion = 12 sends 12.
                if (oConfiguration.Remuneracion == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Remuneracion", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Remuneracion", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Remuneracion);
                }

                // Same zero-to-NULL mapping, here for Dominical into @Id_Dominical.
                if (oConfiguration.Dominical == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Dominical", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Dominical", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Dominical);
                }

                // The property name and the parameter name differ here: Familiar feeds
                // @Id_AsigFamiliar. Renaming either side must keep this pairing intact.
                if (oConfiguration.Familiar == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_AsigFamiliar", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_AsigFamiliar", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Familiar);
                }

                // Inafectos maps to @Id_OtrosInafectos and Afectos, a few blocks below, maps to
                // @Id_OtrosAfectos. Both use the zero-to-NULL rule.
                if (oConfiguration.Inafectos == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_OtrosInafectos", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_OtrosInafectos", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Inafectos);
                }

                if (oConfiguration.Gratificacion == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Gratificacion", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Gratificacion", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Gratificacion);
                }

                if (oConfiguration.Afectos == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_OtrosAfectos", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_OtrosAfectos", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Afectos);
                }

                if (oConfiguration.SNP == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_SNP", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_SNP", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.SNP);
                }

                if (oConfiguration.EsSalud == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_EsSalud", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_EsSalud", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.EsSalud);
                }

                // Judicial feeds @Id_DesJudicial and, below, Categoria5 feeds @Id_Renta5ta. Both
                // use the zero-to-NULL rule.
                if (oConfiguration.Judicial == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_DesJudicial", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_DesJudicial", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Judicial);
                }

                if (oConfiguration.EsSaludVida == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_EsSaludVida", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_EsSaludVida", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.EsSaludVida);
                }

                if (oConfiguration.Categoria5 == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Renta5ta", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Renta5ta", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Categoria5);
                }

                if (oConfiguration.OtrosDescuentos == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_OtrosDescuentos", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_OtrosDescuentos", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.OtrosDescuentos);
                }

                if (oConfiguration.IES == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_IES", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_IES", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.IES);
                }


                // SCTR is bound to a parameter spelled @Id_CSTR. The string must stay as the
                // procedure declares it, whatever the property is called.
                if (oConfiguration.SCTR == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_CSTR", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_CSTR", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.SCTR);
                }

                // HorasLey and HoraMes skip the zero check. A 0 here reaches the procedure as the
                // integer 0, not as NULL.
                AddParamToSQLCmd(cmd, "@Confi_HorasLey", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.HorasLey);
                AddParamToSQLCmd(cmd, "@Confi_HoraMes", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.HoraMes);

                // AFP follows the zero-to-NULL rule. AFPSeguro and AFPComision, further down, are
                // separate parameters with the same treatment.
                if (oConfiguration.AFP == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_AFP", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_AFP", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.AFP);
                }

                // The two bonus months and the school-allowance month are sent raw with no zero
                // check. A 0 is therefore stored as 0 by the procedure, not as NULL.
                AddParamToSQLCmd(cmd, "@Id_MesGratificacion1", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Gratificacion1);
                AddParamToSQLCmd(cmd, "@Id_MesGratificacion2", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Gratificacion2);
                AddParamToSQLCmd(cmd, "@Id_MesEscolatidad", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.MesEscolaridad);

                if (oConfiguration.Escolaridad == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Escolaridad", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Escolaridad", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Escolaridad);
                }


                // Quiebre maps to @Id_QuiebreCaja. From here, the law, bonus and allowance ids
                // continue the zero-to-NULL pattern one property at a time.
                if (oConfiguration.Quiebre == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_QuiebreCaja", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_QuiebreCaja", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Quiebre);
                }

                if (oConfiguration.Ley26504 == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Ley26504", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Ley26504", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Ley26504);
                }

                if (oConfiguration.Ley25981 == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Ley25981", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Ley25981", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Ley25981);
                }

                if (oConfiguration.BonoEspecial == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_BonificacionEspecial", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_BonificacionEspecial", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.BonoEspecial);
                }

                if (oConfiguration.Refrigerio == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Refrigerio", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Refrigerio", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Refrigerio);
                }

                if (oConfiguration.Reintegro == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Reintegro", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Reintegro", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Reintegro);
                }

                // HoraSimple, HoraDoble and HoraTriple fill @Id_HoraExtra1, 2 and 3 in that order.
                // Swapping the properties would silently swap the stored overtime settings.
                if (oConfiguration.HoraSimple == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_HoraExtra1", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_HoraExtra1", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.HoraSimple);
                }

                if (oConfiguration.HoraDoble == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_HoraExtra2", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_HoraExtra2", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.HoraDoble);
                }

                if (oConfiguration.HoraTriple == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_HoraExtra3", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_HoraExtra3", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.HoraTriple);
                }

                if (oConfiguration.BonoNocturno == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_BonoHoraNocturno", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_BonoHoraNocturno", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.BonoNocturno);
                }


                // The three day counts are plain integers sent without the zero check. DiaMEs goes
                // to @Confi_DiaMes and MesLaborable to @Confi_DiaMesLaborable.
                AddParamToSQLCmd(cmd, "@Confi_DiaMes", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.DiaMEs);
                AddParamToSQLCmd(cmd, "@Confi_DiaSemana", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.DiaSemana);
                AddParamToSQLCmd(cmd, "@Confi_DiaMesLaborable", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.MesLaborable);

                // Estable is the property behind @Id_TipoContrato. A zero value sends NULL like
                // the other ids.
                if (oConfiguration.Estable == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_TipoContrato", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_TipoContrato", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Estable);
                }

                if (oConfiguration.BonoRendimiento == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_BonoRendimiento", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_BonoRendimiento", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.BonoRendimiento);
                }

                if (oConfiguration.Subsidio == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Subsidio", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Subsidio", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Subsidio);
                }

                if (oConfiguration.Movilidad == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Movilidad", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Movilidad", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Movilidad);
                }

                // MontoBasico is sent as SqlDbType.Float and skips the zero check, so a basic
                // amount of 0 arrives as 0.
                AddParamToSQLCmd(cmd, "@Confi_MontoBasico", SqlDbType.Float, 0, ParameterDirection.Input, oConfiguration.MontoBasico);


                if (oConfiguration.EPS == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_EPS", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_EPS", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.EPS);
                }

                if (oConfiguration.Utilidad == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Utilidad", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Utilidad", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Utilidad);
                }

                if (oConfiguration.Vacaciones == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Vacaciones", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Vacaciones", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Vacaciones);
                }

                if (oConfiguration.Artistas == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Artistas", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Artistas", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Artistas);
                }

                if (oConfiguration.SeguroAgrario == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_SeguroAgrario", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_SeguroAgrario", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.SeguroAgrario);
                }

                if (oConfiguration.AseguraPension == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_AseguraTuPension", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_AseguraTuPension", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.AseguraPension);
                }

                if (oConfiguration.DsctoNoDeducible == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_DsctoNoDeducibles", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_DsctoNoDeducibles", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.DsctoNoDeducible);
                }

                if (oConfiguration.Tardanza == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Tardanza", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Tardanza", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Tardanza);
                }

                if (oConfiguration.Inasistencia == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Inasistencia", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Inasistencia", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Inasistencia);
                }

                if (oConfiguration.CuotaSindical == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_CuotaSindical", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_CuotaSindical", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.CuotaSindical);
                }

                if (oConfiguration.SIS == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_SIS", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_SIS", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.SIS);
                }

                if (oConfiguration.Ley29351 == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Ley29351", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Ley29351", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Ley29351);
                }

                if (oConfiguration.MovilidadSupeditada == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_MovilidadSupeditada", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_MovilidadSupeditada", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.MovilidadSupeditada);
                }

                if (oConfiguration.Ley26272 == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Ley26272", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Ley26272", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Ley26272);
                }

                // The zero-to-NULL rule is also applied to this Float percentage. A PorcentajeEPS
                // of 0 is sent as NULL, not 0.0, while 9.5 is sent as 9.5.
                if (oConfiguration.PorcentajeEPS == 0)
                {
                    AddParamToSQLCmd(cmd, "@Confi_PorcEPS", SqlDbType.Float, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Confi_PorcEPS", SqlDbType.Float, 0, ParameterDirection.Input, oConfiguration.PorcentajeEPS);
                }

                // The two flags go as SqlDbType.Bit with no null handling, so both are always
                // supplied.
                AddParamToSQLCmd(cmd, "@Confi_AutoGenPersonal", SqlDbType.Bit, 0, ParameterDirection.Input, oConfiguration.AutogeneraPersonal);
                AddParamToSQLCmd(cmd, "@Confi_Calcular5Ta", SqlDbType.Bit, 0, ParameterDirection.Input, oConfiguration.CalcularCategoria5);

                if (oConfiguration.AFPSeguro == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_AfpSeguro", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_AfpSeguro", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.AFPSeguro);
                }

                if (oConfiguration.AFPComision == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_AfpComision", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_AfpComision", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.AFPComision);
                }

                // The national and foreign currency ids are sent as they are, with no zero-to-NULL
                // mapping, unlike most other ids in this method.
                AddParamToSQLCmd(cmd, "@Id_MonedaN", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Moneda_Nacional);
                AddParamToSQLCmd(cmd, "@Id_MonedaE", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Moneda_Extranjera);

                // PorcetajeQuincena is bound to @Confi_MontoQuincena as Float. The property name
                // and the parameter name refer to the same value despite the different wording.
                AddParamToSQLCmd(cmd, "@Confi_MontoQuincena", SqlDbType.Float, 0, ParameterDirection.Input, oConfiguration.PorcetajeQuincena);
                // The company id comes from this data-access instance, not from oConfiguration.
                // The write is therefore scoped to whichever company EmpresaId holds at call time.
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);

                // Subsidio_II feeds @Id_IncapacidadLaboral, and Feriados feeds @Id_FeriDes below.
                // Both follow the zero-to-NULL rule.
                if (oConfiguration.Subsidio_II == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_IncapacidadLaboral", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_IncapacidadLaboral", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Subsidio_II);
                }

                if (oConfiguration.Feriados == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_FeriDes", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_FeriDes", SqlDbType.Int, 0, ParameterDirection.Input, oConfiguration.Feriados);
                }

                // Declared as an Int output of size 4 with a starting value of 0. The procedure is
                // expected to assign it, and its value is read back after execution.
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);

                // Setting the command type and name before ExecuteNonQuery makes the parameters
                // above bind as stored procedure arguments instead of being run as SQL text.
                SetCommandType(cmd, CommandType.StoredProcedure, PRW_Mat_Configuracion);
                ExecuteNonQuery(cmd);

                // ADO.NET fills output parameters only once the command has finished executing.
                // That is why this read must stay after ExecuteNonQuery.
                Filas = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                // The exception is swallowed and only its message is kept, prefixed with the
                // method path, in Error. The stack trace and exception type are lost.
                Error = "Lanmefen.Data.SQLDataAcceslayer.Actualizar_Configuracion:" + ex.Message;

            }

            // Returns the procedure's @ReturnValue on success, or 0 after any exception.
            return Filas;
        }

        /// <summary>
        /// Reads the configuration rows for the current company into a list. Any exception yields
        /// null rather than an empty list, so callers must check for null and read Error.
        /// </summary>
        public override List<Configuracion> Consultar_Configuracion()
        {
            try
            {
                SqlCommand cmd = new SqlCommand();

                // EmpresaId is the only input, so the rows returned depend entirely on which
                // company this instance currently holds.
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, this.EmpresaId);

                // The procedure name is set before execution so @Id_Empresa binds as a stored
                // procedure argument.
                SetCommandType(cmd, CommandType.StoredProcedure, PRW_Consultar_Configuracion);

                // The list is created here and passed by ref. TExecuteReaderCmd fills it, using
                // TGenerate_Consultar_Configuracion_FromReader as the step that builds
                // Configuracion objects from the reader.
                var lConfiguracion = new List<Configuracion>();
                TExecuteReaderCmd<Configuracion>(cmd, TGenerate_Consultar_Configuracion_FromReader<Configuracion>, ref lConfiguracion);
                return lConfiguracion;
            }
            catch (Exception ex)
            {
                // On failure, the message is recorded with the method path in Error, and null is
                // returned in place of the list.
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Configuracion:" + ex.Message;
                return null;
            }
        }
    }
}
