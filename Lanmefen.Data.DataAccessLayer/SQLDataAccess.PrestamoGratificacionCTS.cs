/*
 * Stores and reads payroll loans, their installment schedules, bonus (gratificación) calculations
 * and CTS periods through stored procedures, as one part of the SQLDataAccess data layer. Each
 * public method follows the same pattern. It builds a SqlCommand, adds typed parameters with
 * AddParamToSQLCmd, binds a procedure with SetCommandType, and runs it through ExecuteNonQuery,
 * ExecuteDatatable or TExecuteReaderCmd. TExecuteReaderCmd passes the open reader to one of the
 * private FromReader methods, which fills a list the caller created. Date strings go to the
 * database as Int parameters through ReverseFecha and come back through RevokeReverse, and many
 * queries are scoped by the shared EmpresaId value. No public method lets an exception out of its
 * try block: each writes a prefixed message into Error and returns 0, null or an empty table.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Lanmefen.Entities;
using System.Data;
using Lanmefen.Entities.General;
using Lanmefen.Entities.Planilla;

namespace Lanmefen.Data.DataAccessLayer
{
    internal partial class SQLDataAccess
    {

        #region Prestamos...
        // ID, Pres_Importe, Pres_NCuota, Pres_SaldoImporte, Pres_SaldoCuota, Pres_ImporteCuota, Pres_Obs, Pres_FecIngreso, 
        // Pres_FecInicioCobranza, Pres_Estado, Pres_ActivarDscto, Pres_FecEntrega, Pres_AfectaGrati

        public override int Insertar_Prestamo(Prestamo oPrestamo)
        {
            // Stays 0 when anything in the try block throws, so a 0 result alone cannot tell a
            // failed call from a procedure that reported 0; callers must also check Error.
            int iReturnValue = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                // Opcion 1 selects the insert branch of PWR_Prestamo_Mant; Actualizar_Prestamo and
                // Eliminar_Prestamo send 2 and 3 to the same procedure, so all three share one
                // parameter contract.
                this.AddParamToSQLCmd(cmd, "@Opcion",System.Data.SqlDbType.Int,0,System.Data.ParameterDirection.Input,1);
                this.AddParamToSQLCmd(cmd, "@ID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oPrestamo.ID);
                this.AddParamToSQLCmd(cmd, "@Pres_Importe", System.Data.SqlDbType.Float, 0, System.Data.ParameterDirection.Input, oPrestamo.Importe);
                this.AddParamToSQLCmd(cmd, "@Pres_NCuota", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oPrestamo.Nro_Cuotas);
                this.AddParamToSQLCmd(cmd, "@Pres_SaldoImporte", System.Data.SqlDbType.Float, 0, System.Data.ParameterDirection.Input, oPrestamo.Saldo_Importe);
                // On insert, the remaining-installment parameter gets the full installment count,
                // so a new 12-installment loan is sent with @Pres_NCuota 12 and @Pres_SaldoCuota
                // 12; the update path sends Nro_Cuotas_Fatantes here instead.
                this.AddParamToSQLCmd(cmd, "@Pres_SaldoCuota", System.Data.SqlDbType.Float, 0, System.Data.ParameterDirection.Input, oPrestamo.Nro_Cuotas);
                this.AddParamToSQLCmd(cmd, "@Pres_ImporteCuota", System.Data.SqlDbType.Float, 0, System.Data.ParameterDirection.Input, oPrestamo.Importe_Cuota);
                this.AddParamToSQLCmd(cmd, "@Pres_Obs", System.Data.SqlDbType.VarChar, 500, System.Data.ParameterDirection.Input, oPrestamo.Observaciones);
                // Prestamo holds dates as strings that ReverseFecha turns into the Int parameter
                // value; Consultar_Prestamo reverses this with RevokeReverse, so the two
                // conversions must stay paired.
                this.AddParamToSQLCmd(cmd, "@Pres_FecIngreso", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, ReverseFecha(oPrestamo.Fecha_Registro));
                this.AddParamToSQLCmd(cmd, "@Pres_FecInicioCobranza", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, ReverseFecha(oPrestamo.Fecha_Cobranza));
                // A new loan is always sent with state 1 and the discount flag on, whatever the
                // caller set on the Prestamo.
                this.AddParamToSQLCmd(cmd, "@Pres_Estado", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 1);
                this.AddParamToSQLCmd(cmd, "@Pres_ActivarDscto", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, 1);
                this.AddParamToSQLCmd(cmd, "@Pres_FecEntrega", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, ReverseFecha(oPrestamo.Fecha_Entrega));
                this.AddParamToSQLCmd(cmd, "@Pres_AfectaGrati", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, oPrestamo.Afecta_Grati);
                // Trabajador, Moneda and Forma_Entrega are dereferenced directly; if any of them
                // is null, the NullReferenceException is caught below and the method returns 0
                // with Error set.
                this.AddParamToSQLCmd(cmd, "@Id_Empleado", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oPrestamo.Trabajador.ID);
                this.AddParamToSQLCmd(cmd, "@Id_Moneda", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oPrestamo.Moneda.ID);
                this.AddParamToSQLCmd(cmd, "@Id_TipoPago", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oPrestamo.Forma_Entrega.Codigo);
                this.AddParamToSQLCmd(cmd, "@Anio", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oPrestamo.Anio);
                // The procedure's answer comes back only through this output parameter, which
                // holds a value only after ExecuteNonQuery has run.
                this.AddParamToSQLCmd(cmd, "@ReturnValue", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Output, 0);
                this.SetCommandType(cmd, System.Data.CommandType.StoredProcedure, PWR_Prestamo_Mant);
                this.ExecuteNonQuery(cmd);
                // ToNullInt32 turns the output value into the int result that the caller receives.
                iReturnValue = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);                   
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Actualizar_Contratos:" + ex.Message;
            }
            return iReturnValue;
        }

        /// <summary>
        /// Updates the loan with the caller's values; its state and discount flag stay as stored.
        /// </summary>
        public override int Actualizar_Prestamo(Prestamo oPrestamo)
        {
            int iReturnValue = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                // Opcion 2 selects the update branch of the same procedure used for inserting.
                this.AddParamToSQLCmd(cmd, "@Opcion", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 2);
                this.AddParamToSQLCmd(cmd, "@ID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oPrestamo.ID);
                this.AddParamToSQLCmd(cmd, "@Pres_Importe", System.Data.SqlDbType.Float, 0, System.Data.ParameterDirection.Input, oPrestamo.Importe);
                this.AddParamToSQLCmd(cmd, "@Pres_NCuota", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oPrestamo.Nro_Cuotas);
                this.AddParamToSQLCmd(cmd, "@Pres_SaldoImporte", System.Data.SqlDbType.Float, 0, System.Data.ParameterDirection.Input, oPrestamo.Saldo_Importe);
                // Nro_Cuotas_Fatantes is the value Consultar_Prestamo reads from Pres_SaldoCuota,
                // so a loan that is read, edited and written back keeps its count of remaining
                // installments.
                this.AddParamToSQLCmd(cmd, "@Pres_SaldoCuota", System.Data.SqlDbType.Float, 0, System.Data.ParameterDirection.Input, oPrestamo.Nro_Cuotas_Fatantes);
                this.AddParamToSQLCmd(cmd, "@Pres_ImporteCuota", System.Data.SqlDbType.Float, 0, System.Data.ParameterDirection.Input, oPrestamo.Importe_Cuota);
                this.AddParamToSQLCmd(cmd, "@Pres_Obs", System.Data.SqlDbType.VarChar, 500, System.Data.ParameterDirection.Input, oPrestamo.Observaciones);
                this.AddParamToSQLCmd(cmd, "@Pres_FecIngreso", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, ReverseFecha(oPrestamo.Fecha_Registro));
                this.AddParamToSQLCmd(cmd, "@Pres_FecInicioCobranza", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, ReverseFecha(oPrestamo.Fecha_Cobranza));
                this.AddParamToSQLCmd(cmd, "@Pres_FecEntrega", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, ReverseFecha(oPrestamo.Fecha_Entrega));
                this.AddParamToSQLCmd(cmd, "@Pres_AfectaGrati", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, oPrestamo.Afecta_Grati);
                this.AddParamToSQLCmd(cmd, "@Id_Empleado", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oPrestamo.Trabajador.ID);
                this.AddParamToSQLCmd(cmd, "@Id_Moneda", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oPrestamo.Moneda.ID);
                this.AddParamToSQLCmd(cmd, "@Id_TipoPago", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oPrestamo.Forma_Entrega.Codigo);
                this.AddParamToSQLCmd(cmd, "@Anio", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oPrestamo.Anio);
                this.AddParamToSQLCmd(cmd, "@ReturnValue", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Output, 0);
                this.SetCommandType(cmd, System.Data.CommandType.StoredProcedure, PWR_Prestamo_Mant);
                this.ExecuteNonQuery(cmd);
                // As with the insert, a 0 here can be either the procedure's answer or the
                // untouched initial value after a caught exception.
                iReturnValue = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Actualizar_Prestamo:" + ex.Message;
            }
            return iReturnValue;
        }

        /// <summary>
        /// Deletes through Opcion 3, sending only the ID; no other Prestamo member is read, so a
        /// Prestamo with just its ID set is enough.
        /// </summary>
        public override int Eliminar_Prestamo(Prestamo oPrestamo)
        {
            int iReturnValue = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                
                this.AddParamToSQLCmd(cmd, "@Opcion", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 3);
                this.AddParamToSQLCmd(cmd, "@ID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oPrestamo.ID);
                this.AddParamToSQLCmd(cmd, "@ReturnValue", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Output, 0);

                this.SetCommandType(cmd, System.Data.CommandType.StoredProcedure, PWR_Prestamo_Mant);
                this.ExecuteNonQuery(cmd);
                // The output value is read the same way as in the insert and update, and it stays
                // 0 if the try block fails.
                iReturnValue = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Eliminar_Prestamo:" + ex.Message;
            }
            return iReturnValue;
        }

        /// <summary>
        /// Obtiene los préstamos registrados de la empresa ...
        /// </summary>
        public override List<Prestamo> Consultar_Prestamo()
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                // The list is filtered by the shared EmpresaId value, not by any argument, so it
                // depends on EmpresaId being set before the call.
                this.AddParamToSQLCmd(cmd, "@Id_Empresa", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                this.SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Prestamo);

                var result = new List<Prestamo>();
                // TExecuteReaderCmd hands the reader to TGenerate_Consultar_Prestamo_FromReader,
                // which appends one Prestamo per row to result; because the list exists
                // beforehand, zero rows yield an empty list rather than null.
                TExecuteReaderCmd(cmd, TGenerate_Consultar_Prestamo_FromReader<Prestamo>, ref result);
                return result;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Prestamo:" + ex.Message;
                // Null, unlike the empty list for zero rows, marks a failure whose text is in
                // Error.
                return null;
            }
        }

        /// <summary>
        /// Procesamiento de los datos encontrados al consultar
        /// </summary>
        private void TGenerate_Consultar_Prestamo_FromReader<T>(SqlDataReader returnData, ref List<Prestamo> vClass)
        {
            Prestamo oPrestamo = null;
            while (returnData.Read())
            {
                // A new Prestamo per row is needed; reusing one instance would make every list
                // entry the same object holding the last row's values.
                oPrestamo = new Prestamo();

                oPrestamo.ID = ToNullInt32(returnData["ID"]);
                // Trabajador, Moneda and Forma_Entrega are written through directly, so a freshly
                // constructed Prestamo must already hold these nested objects.
                oPrestamo.Trabajador.Codigo = Convert.ToString(returnData["Emple_Cod"]);
                oPrestamo.Trabajador.ID = ToNullInt32(returnData["Id_Empleado"]);
                oPrestamo.Trabajador.Nombre = Convert.ToString(returnData["Nombre"]);
                // Convert.ToDecimal throws on DBNull, so Pres_Importe, Pres_ImporteCuota and
                // Pres_SaldoImporte must never be null in the result set.
                oPrestamo.Importe = Convert.ToDecimal(returnData["Pres_Importe"]);
                oPrestamo.Importe_Cuota = Convert.ToDecimal(returnData["Pres_ImporteCuota"]);
                oPrestamo.Saldo_Importe = Convert.ToDecimal(returnData["Pres_SaldoImporte"]);
                oPrestamo.Moneda.ID = ToNullInt32(returnData["Id_Moneda"]);
                oPrestamo.Forma_Entrega.Codigo = ToNullInt32(returnData["Id_TipoPago"]);
                // Convert.ToString turns a DBNull date into an empty string, and RevokeReverse
                // receives it as is; the schedule reader below tests for that empty string first.
                oPrestamo.Fecha_Entrega = RevokeReverse(Convert.ToString(returnData["Pres_FecEntrega"]));
                oPrestamo.Fecha_Registro = RevokeReverse(Convert.ToString(returnData["Pres_FecIngreso"]));
                oPrestamo.Fecha_Cobranza = RevokeReverse(Convert.ToString(returnData["Pres_FecInicioCobranza"]));
                oPrestamo.Nro_Cuotas  = ToNullInt32(returnData["Pres_NCuota"]);
                oPrestamo.Observaciones = Convert.ToString(returnData["Pres_Obs"]);
                // Pres_SaldoCuota fills the remaining-installment count that Actualizar_Prestamo
                // later sends back as @Pres_SaldoCuota.
                oPrestamo.Nro_Cuotas_Fatantes = ToNullInt32(returnData["Pres_SaldoCuota"]);

                vClass.Add(oPrestamo);
            }           
        }

        #region Detalle Prestamo ...

        /// <summary>
        /// Reads the installment schedule of one loan from PWR_Consultar_Cronograma_Pago into one
        /// DetallePrestamo per row; unlike Consultar_Prestamo, it is keyed only by the loan ID, not
        /// by EmpresaId.
        /// </summary>
        public override List<DetallePrestamo> Consultar_Detalle_Prestamo(int id_Prestamo)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                this.AddParamToSQLCmd(cmd, "@Id_Prestamo", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, id_Prestamo);

                this.SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Cronograma_Pago);

                var result = new List<DetallePrestamo>();
                // TExecuteReaderCmd passes the reader to the schedule mapper below; an empty
                // schedule returns an empty list, and a failure returns null.
                TExecuteReaderCmd(cmd, TGenerate_Consultar_Detalle_Prestamo_FromReader<DetallePrestamo>, ref result);
                return result;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Prestamo:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// FUNCION: Procesamiento de los datos encontrados al consultar
        /// </summary>
        private void TGenerate_Consultar_Detalle_Prestamo_FromReader<T>(SqlDataReader returnData, ref List<DetallePrestamo> vClass)
        {
            DetallePrestamo oDetallePrestamo = null;
            while (returnData.Read())
            {
                oDetallePrestamo = new DetallePrestamo();

                oDetallePrestamo.ID = ToNullInt32(returnData["ID"]);
                // The year column is kept as text, with no numeric conversion.
                oDetallePrestamo.Anio = Convert.ToString(returnData["Det_Año"]);

                // Convert.ToString maps a DBNull Det_FecImporte to an empty string; in that case
                // RevokeReverse is skipped, and Fecha_Importe keeps whatever value a new
                // DetallePrestamo starts with.
                if (Convert.ToString(returnData["Det_FecImporte"]) != "")
                {
                    oDetallePrestamo.Fecha_Importe = RevokeReverse(Convert.ToString(returnData["Det_FecImporte"]));
                }
                
                // Det_MontoCuota goes through Convert.ToDecimal, which throws on DBNull, unlike
                // the guarded date above.
                oDetallePrestamo.Monto = Convert.ToDecimal(returnData["Det_MontoCuota"]);
                oDetallePrestamo.Estado = Convert.ToString(returnData["Det_Estado"]);
                oDetallePrestamo.namePeriodo = Convert.ToString(returnData["Perio_Descrip"]);

                vClass.Add(oDetallePrestamo);
            }
        }
        #endregion

        /// <summary>
        /// Returns the loan report as a raw DataTable from PWR_Consultar_Reporte_Prestamo, with
        /// whatever columns that procedure yields; it returns null, with Error set, on failure.
        /// </summary>
        public override System.Data.DataTable Reporte_Prestamo(int Id_Prestamo)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                this.AddParamToSQLCmd(cmd, "@Id_Prestamo", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, Id_Prestamo);

                this.SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Reporte_Prestamo);

                return this.ExecuteDatatable(cmd);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Reporte_Prestamo:" + ex.Message;
                return null;
            }
        }

        #endregion

        #region Grativicaciones...

        public override List<CalcularGratificacion> Calcular_Gratificacion(int i_sede, string s_FechaProceso, int i_periodo, string s_anio, int i_semana, string s_fechapago, string f_Inicio, string f_Fin, int i_TipoCalculo, int Id_Empleado, int Id_TipoTrabajador)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                // Scoped by the shared EmpresaId value; the sede, period, week, worker and
                // worker-type filters come from the arguments.
                this.AddParamToSQLCmd(cmd, "@Id_Empresa", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                this.AddParamToSQLCmd(cmd, "@Id_Sede", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, i_sede);
                // The three date strings are sent as Int parameters through ReverseFecha, the same
                // conversion the loan methods use.
                this.AddParamToSQLCmd(cmd, "@FechaProceso", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(s_FechaProceso));      
                this.AddParamToSQLCmd(cmd, "@Mes", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, i_periodo);
                // The year goes as a VarChar of up to 4 characters, so s_anio is sent as text and
                // is not parsed here.
                this.AddParamToSQLCmd(cmd, "@Anio", System.Data.SqlDbType.VarChar, 4, ParameterDirection.Input, s_anio);
                this.AddParamToSQLCmd(cmd, "@Semana", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, i_semana);
                this.AddParamToSQLCmd(cmd, "@Fechapago", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(s_fechapago));
                this.AddParamToSQLCmd(cmd, "@FDel", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(f_Inicio));
                this.AddParamToSQLCmd(cmd, "@FAl", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(f_Fin));
                this.AddParamToSQLCmd(cmd, "@TipoCalculo", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, i_TipoCalculo);
                this.AddParamToSQLCmd(cmd, "@Id_Empleado", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, Id_Empleado);
                this.AddParamToSQLCmd(cmd, "@Id_TipoTrabajador", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, Id_TipoTrabajador);
                this.SetCommandType(cmd, CommandType.StoredProcedure, PWR_Calcular_Gratificaciones);

                var result = new List<CalcularGratificacion>();
                // The mapper below appends one entry per reader row, including rows whose mapping
                // fails part way.
                this.TExecuteReaderCmd(cmd, TGenerate_Consultar_Promedio_Gratificacion_FromReader<CalcularGratificacion>, ref result);
                return result;
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Insertar_Sede:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Unlike the other mappers, this one wraps each row in its own try block, so a bad value
        /// in one row does not stop the loop.
        /// </summary>
        private void TGenerate_Consultar_Promedio_Gratificacion_FromReader<T>(SqlDataReader returnData, ref List<CalcularGratificacion> vClass)
        {
            CalcularGratificacion oCalcPagoGratificacion = null;
            while (returnData.Read())
            {
                try
                {
                    oCalcPagoGratificacion = new CalcularGratificacion();

                    oCalcPagoGratificacion.Trabajador.Codigo = Convert.ToString(returnData["Emple_Cod"]);
                    // Here the worker ID comes from the ID column, while the loan mapper takes it
                    // from Id_Empleado.
                    oCalcPagoGratificacion.Trabajador.ID = ToNullInt32(returnData["ID"]);
                    oCalcPagoGratificacion.Trabajador.Nombre = Convert.ToString(returnData["Nombre"]);
                    // Amounts use ToNullDecimal rather than the Convert.ToDecimal that the other
                    // mappers use.
                    oCalcPagoGratificacion.Basico = ToNullDecimal(returnData["Basico"]);
                    oCalcPagoGratificacion.Promedio = ToNullDecimal(returnData["Promedio"]);
                    oCalcPagoGratificacion.Total = ToNullDecimal(returnData["Total"]);
                    // Columns map in reverse: Numero_6 fills M1, Numero_5 fills M2, and so on down
                    // to Numero_1 filling M6; any change on either side must keep this inverted
                    // order.
                    oCalcPagoGratificacion.M1 = ToNullDecimal(returnData["Numero_6"]);
                    oCalcPagoGratificacion.M2 = ToNullDecimal(returnData["Numero_5"]);
                    oCalcPagoGratificacion.M3 = ToNullDecimal(returnData["Numero_4"]);
                    oCalcPagoGratificacion.M4 = ToNullDecimal(returnData["Numero_3"]);
                    oCalcPagoGratificacion.M5 = ToNullDecimal(returnData["Numero_2"]);
                    oCalcPagoGratificacion.M6 = ToNullDecimal(returnData["Numero_1"]);
                    vClass.Add(oCalcPagoGratificacion);
                }
                catch
                {
                    // A row that fails mid-mapping is still added, with the fields set before the
                    // failure and defaults after it. If the constructor itself throws, the
                    // previous row's object, or null on the first row, is added again.
                    vClass.Add(oCalcPagoGratificacion);
                } 
            }
        }

        public override int Insertar_Gratificacion(int i_sede, string s_FechaProceso, int i_periodo, string s_anio, 
            int i_semana, string s_fechapago, int i_TipoCalculo, int Id_Empleado, int Id_TipoTrabajador, decimal d_Basico)
        {
            int intOutput = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                this.AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                this.AddParamToSQLCmd(cmd, "@Id_Sede", SqlDbType.Int, 0, ParameterDirection.Input, i_sede);
                this.AddParamToSQLCmd(cmd, "@FechaProceso", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(s_FechaProceso));
                this.AddParamToSQLCmd(cmd, "@Mes", SqlDbType.Int, 0, ParameterDirection.Input, i_periodo);
                this.AddParamToSQLCmd(cmd, "@Anio", SqlDbType.VarChar, 4, ParameterDirection.Input, s_anio);
                this.AddParamToSQLCmd(cmd, "@Semana", SqlDbType.Int, 0, ParameterDirection.Input, i_semana);
                this.AddParamToSQLCmd(cmd, "@Fechapago", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(s_fechapago));
                this.AddParamToSQLCmd(cmd, "@TipoCalculo", SqlDbType.Int, 0, ParameterDirection.Input, i_TipoCalculo);
                this.AddParamToSQLCmd(cmd, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, Id_Empleado);
                this.AddParamToSQLCmd(cmd, "@Id_TipoTrabajador", SqlDbType.Int, 0, ParameterDirection.Input, Id_TipoTrabajador);
                // @Maquina carries the local Environment.MachineName, the same parameter that
                // Consultar_Proceso_Gratificacion sends when it reads payroll rows back.
                this.AddParamToSQLCmd(cmd, "@Maquina", SqlDbType.VarChar, 150, ParameterDirection.Input, System.Environment.MachineName);
                // @Basico is the one amount the caller supplies to this procedure; it is sent as a
                // Float.
                this.AddParamToSQLCmd(cmd, "@Basico", SqlDbType.Float, 0, ParameterDirection.Input, d_Basico);
                this.AddParamToSQLCmd(cmd, "@ReturnValue", System.Data.SqlDbType.Int, 4, ParameterDirection.Output, 0);
                this.SetCommandType(cmd, CommandType.StoredProcedure, PWR_Generar_Planilla_Gratificaciones);
                this.ExecuteNonQuery(cmd);
                // The result is read from the output parameter after execution, as in the loan
                // methods, and stays 0 if anything above threw.
                intOutput = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Insertar_Gratificacion:" + ex.Message;
            }
            return intOutput;
        }

        #region Proceso Planilla...

        public override List<RegistroPlanilla> Consultar_Proceso_Gratificacion(string s_maquina, string s_anio, int i_mes)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                this.AddParamToSQLCmd(cmd, "@Maquina", SqlDbType.VarChar, 120, ParameterDirection.Input, s_maquina);
                this.SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Proceso_Planilla);

                var result = new List<RegistroPlanilla>();
                // Each reader row becomes one RegistroPlanilla through the mapper below; zero rows
                // give an empty list, and a failure gives null.
                TExecuteReaderCmd(cmd, TGenerate_Consultar_Proceso_Gratificacion_FromReader<RegistroPlanilla>, ref result);
                return result;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Conaultar_Quincenas:" + ex.Message;
                return null;
            }
        }

        private void TGenerate_Consultar_Proceso_Gratificacion_FromReader<T>(SqlDataReader returnData, ref List<RegistroPlanilla> vClass)
        {
            RegistroPlanilla oPlanilla = null;
            while (returnData.Read())
            {
                oPlanilla = new RegistroPlanilla();

                // Identity and descriptive columns are read as text with Convert.ToString, which
                // yields an empty string for DBNull rather than throwing.
                oPlanilla.ID = ToNullInt32(returnData["ID"]);
                oPlanilla.CodigoEmpleado = Convert.ToString(returnData["Plani_CodEmple"]);
                oPlanilla.NombresApellidos = Convert.ToString(returnData["Plani_NombresApellidos"]);
                oPlanilla.Cargo = Convert.ToString(returnData["Plani_Cargo"]);
                oPlanilla.Categoria = Convert.ToString(returnData["Plani_Categoria"]);
                oPlanilla.Sede = Convert.ToString(returnData["Plani_sede"]);
                // Every amount column goes through Convert.ToDecimal, which throws on DBNull, so
                // the procedure must return a value in each of them for every row.
                oPlanilla.EmpBasico = Convert.ToDecimal(returnData["Plani_EmpBasico"]);
                oPlanilla.Basico = Convert.ToDecimal(returnData["Plani_Basico"]);
                oPlanilla.Dias = Convert.ToDecimal(returnData["Plani_Dias"]);
                oPlanilla.AsignacionFamiliar = Convert.ToDecimal(returnData["Plani_IngFamiliar"]);
                oPlanilla.Refrigerio = Convert.ToDecimal(returnData["Plani_Refrigerio"]);
                oPlanilla.TotalNetoIngresos = Convert.ToDecimal(returnData["Plani_TotalNetoIngreso"]);
                oPlanilla.AdelantoQuincena = Convert.ToDecimal(returnData["Plani_EgreAdelantosQuincenas"]);
                oPlanilla.QuintaCategoria = Convert.ToDecimal(returnData["Plani_EgreQuinta"]);
                oPlanilla.SNP = Convert.ToDecimal(returnData["Plani_EgreSnp"]);
                oPlanilla.Comision = Convert.ToDecimal(returnData["Plani_EgreComisionAfpMonto"]);
                oPlanilla.Seguro = Convert.ToDecimal(returnData["Plani_EgreSeguroAfpMonto"]);
                oPlanilla.Aporte = Convert.ToDecimal(returnData["Plani_EgreAporteAfpMonto"]);
                oPlanilla.TotalAfp = Convert.ToDecimal(returnData["Plani_EgreAfpTotal"]);
                // Regimen is text and sits between the pension deductions and the EsSalud
                // contribution, so keep it a string if the columns are reordered.
                oPlanilla.Regimen = Convert.ToString(returnData["Plani_Regimen"]);
                oPlanilla.AporteEsSalud = Convert.ToDecimal(returnData["Plani_AporteEsSalud"]);

                vClass.Add(oPlanilla);
            }           
        }
        #endregion

        #endregion

        #region CTS...

        /// <summary>
        /// FUNCION: Devuelve un datatable con la informacioón del periodo para realizar los cálculos de CTS
        /// </summary>
        /// <param name="s_Periodo">Código del periodo</param>
        /// <param name="s_Fecha">Fecha de Proceso</param>
        /// <param name="i_Tipo_Trabajador">Tipo de Trabajador</param>
        /// <param name="Tipo">Tipo de calculo</param>
        public override DataTable Consultar_Periodo_CTS(string s_Periodo, string s_Fecha, int i_Tipo_Trabajador, int Tipo)
        {
            // Created before the try block, so a failure returns an empty table rather than null;
            // callers must check Error to tell that apart from a period with no rows.
            DataTable dtInfoPeriodo = new DataTable();
            try
            {
                SqlCommand cmd = new SqlCommand();
                this.AddParamToSQLCmd(cmd, "@Id_Empresa", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                this.AddParamToSQLCmd(cmd, "@Periodo", System.Data.SqlDbType.VarChar, 80, ParameterDirection.Input, s_Periodo);
                this.AddParamToSQLCmd(cmd, "@Fecha", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(s_Fecha));
                this.AddParamToSQLCmd(cmd, "@Id_Tipo_Trabajador", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, i_Tipo_Trabajador);
                // PWR_Consultar_Histo_CTS also feeds the list overload below; this overload
                // returns its rows without mapping.
                this.SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Histo_CTS);

                dtInfoPeriodo = this.ExecuteDatatable(cmd);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Periodo_CTS:" + ex.Message;
            }
            return dtInfoPeriodo;
        }

        /// <summary>
        /// Takes the same parameters and procedure as the DataTable overload, but maps rows through
        /// TGenerate_CTS_FromReader into CTS objects; returns null on failure.
        /// </summary>
        public override List<CTS> Consultar_Periodo_CTS(string s_Periodo, string s_Fecha, int i_Tipo_Trabajador)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();

                this.AddParamToSQLCmd(cmd, "@Id_Empresa", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                this.AddParamToSQLCmd(cmd, "@Periodo", System.Data.SqlDbType.VarChar, 80, ParameterDirection.Input, s_Periodo);
                this.AddParamToSQLCmd(cmd, "@Fecha", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(s_Fecha));
                this.AddParamToSQLCmd(cmd, "@Id_Tipo_Trabajador", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, i_Tipo_Trabajador);
                this.SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Histo_CTS);

                var result = new List<CTS>();
                TExecuteReaderCmd(cmd, TGenerate_CTS_FromReader<CTS>, ref result);
                return result;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Proceso_CTS:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Lists CTS periods for one worker type and the shared EmpresaId from
        /// PWR_Consultar_Periodo_CTS; no period code or date is sent.
        /// </summary>
        public override List<CTS> Consultar_Periodo_CTS(int i_Tipo_Trabajador)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                this.AddParamToSQLCmd(cmd, "@Id_Tipo_Trabajdor", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, i_Tipo_Trabajador);
                this.AddParamToSQLCmd(cmd, "@Id_Empresa", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                this.SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Periodo_CTS);

                var result = new List<CTS>();
                // The narrower TGenerate_Periodo_CTS_FromReader is used here; it reads only the
                // four period columns.
                TExecuteReaderCmd(cmd, TGenerate_Periodo_CTS_FromReader<CTS>, ref result);
                return result;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Periodo_CTS:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Each row yields a CTS with only its date, period code and start and end dates set; every
        /// other CTS member keeps its initial value.
        /// </summary>
        private void TGenerate_Periodo_CTS_FromReader<T>(SqlDataReader returnData, ref List<CTS> vClass)
        {
            CTS oCts = null;
            while (returnData.Read())
            {
                oCts = new CTS();
                // Dates come back as text through Convert.ToString and are passed to
                // RevokeReverse, reversing the ReverseFecha conversion used when dates are sent.
                oCts.Fecha = RevokeReverse(Convert.ToString(returnData["CTS_Fecha"]));
                oCts.Periodo = Convert.ToString(returnData["CTS_Periodo"]);
                oCts.Fecha_Inicio = RevokeReverse(Convert.ToString(returnData["CTS_FIni"]));
                oCts.Fecha_Fin = RevokeReverse(Convert.ToString(returnData["CTS_FFin"]));
                vClass.Add(oCts);
            }
        }

        /// <summary>
        /// Runs PWR_Calcular_CTS for a period, week, process date and date range and maps the rows
        /// with the same TGenerate_CTS_FromReader as the history query, so both procedures must
        /// return the columns that mapper reads.
        /// </summary>
        public override List<CTS> Consultar_Proceso_CTS(string s_Periodo, int i_Semana, string s_Fecha, string s_FIni, string s_FFin, int i_TipoTrabajador, decimal d_Cambio)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                this.AddParamToSQLCmd(cmd, "@Id_Empresa", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                this.AddParamToSQLCmd(cmd, "@Periodo", System.Data.SqlDbType.VarChar, 80, ParameterDirection.Input, s_Periodo);
                this.AddParamToSQLCmd(cmd, "@Semana", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, i_Semana);
                this.AddParamToSQLCmd(cmd, "@Fecha", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(s_Fecha));
                // The range bounds use the same ReverseFecha conversion as the process date, and
                // all three go as Int parameters.
                this.AddParamToSQLCmd(cmd, "@FechaIni", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(s_FIni));
                this.AddParamToSQLCmd(cmd, "@FechaFin", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(s_FFin));
                this.AddParamToSQLCmd(cmd, "@Id_TipoTrabajador", System.Data.SqlDbType.Int, 0, ParameterDirection.Input, i_TipoTrabajador);
                this.AddParamToSQLCmd(cmd, "@Cambio", System.Data.SqlDbType.Float, 0, ParameterDirection.Input, d_Cambio);
                this.SetCommandType(cmd, CommandType.StoredProcedure, PWR_Calcular_CTS);

                var result = new List<CTS>();
                TExecuteReaderCmd(cmd, TGenerate_CTS_FromReader<CTS>, ref result);
                return result;
            }
            catch (Exception ex)
            {
                // This prefix is the same as the three-argument Consultar_Periodo_CTS overload, so
                // Error text alone does not show which of the two methods failed.
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Proceso_CTS:" + ex.Message;
                return null;
            }
        }

        #endregion
    }
}
