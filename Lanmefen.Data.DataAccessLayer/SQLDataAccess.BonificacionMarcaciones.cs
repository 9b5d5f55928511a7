/*
 * Sends bonus ("Bonificacion") headers and their detail lines to stored procedures, and reads
 * benefit types, bonus details and attendance marks ("Marcaciones") into entity lists. Each public
 * method builds a fresh SqlCommand, adds its parameters with AddParamToSQLCmd, sets the command
 * type and text with SetCommandType, and then runs ExecuteNonQuery or TExecuteReaderCmd. Queries
 * hand TExecuteReaderCmd one of the private row-mapping methods below, which fills the list the
 * caller created. On an exception, every method writes a message to the shared Error property: the
 * write methods then return 0 and the queries return null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Lanmefen.Entities;
using Lanmefen.Entities.General;
using Lanmefen.Entities.Planilla;

namespace Lanmefen.Data.DataAccessLayer
{
    internal partial class SQLDataAccess : DataAccess
    {
        /// <summary>
        /// Each row-mapping method below fits this shape once its type argument is the list's
        /// element type, so it can be passed to TExecuteReaderCmd together with a ref list that it
        /// appends to.
        /// </summary>
        public delegate void TGenerateListFromReader<T>(SqlDataReader returnData, ref List<T> tempList);

        public override int Mantenimiento_Bonificacion(Bonificacion oBonificacion, int iOpcion)
        {
            int iSalida = 0;
            try
            {
                SqlCommand oCommand = new SqlCommand();
                AddParamToSQLCmd(oCommand, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, iOpcion);
                AddParamToSQLCmd(oCommand, "@Boni_Periodo", SqlDbType.Int, 0, ParameterDirection.Input, oBonificacion.Boni_Periodo);
                AddParamToSQLCmd(oCommand, "@Boni_Anio", SqlDbType.Int, 4, ParameterDirection.Input, oBonificacion.Boni_Anio);
                AddParamToSQLCmd(oCommand, "@Boni_NroSemana", SqlDbType.Int, 0, ParameterDirection.Input, oBonificacion.Boni_NroSemana);
                // Both period dates are sent as integers after passing through ReverseFecha. The
                // detail reader turns such columns back with RevokeReverse on their string form.
                AddParamToSQLCmd(oCommand, "@Boni_FechaIncio", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oBonificacion.Boni_FechaIncio));
                AddParamToSQLCmd(oCommand, "@Boni_FechaFin", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oBonificacion.Boni_FechaFin));
                AddParamToSQLCmd(oCommand, "@Boni_Observacines", SqlDbType.VarChar, 350, ParameterDirection.Input, oBonificacion.Boni_Observacines);
                AddParamToSQLCmd(oCommand, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oBonificacion.ID);
                AddParamToSQLCmd(oCommand, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, oBonificacion.Id_Empleado);
                AddParamToSQLCmd(oCommand, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, oBonificacion.Id_Empresa);
                AddParamToSQLCmd(oCommand, "@Id_Beneficio", SqlDbType.Int, 0, ParameterDirection.Input, oBonificacion.Id_Beneficio);
                // This output parameter is read only after ExecuteNonQuery has run, because
                // ADO.NET fills output parameter values only once the command has executed.
                AddParamToSQLCmd(oCommand, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(oCommand, CommandType.StoredProcedure, PWR_Mant_Bonificacion);
                ExecuteNonQuery(oCommand);
                iSalida = ToNullInt32(oCommand.Parameters["@ReturnValue"].Value);
            }
            catch (Exception e)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Insertar_ContratoEmpleado:" + e.Message;
            }
            return iSalida;
        }

        public override int Mantenimiento_Bonificacion_Detalle(Bonificacion_Detalle oBonificacion_Detalle)
        {
            int iSalida = 0;
            try
            {
                SqlCommand oCommand = new SqlCommand();
                AddParamToSQLCmd(oCommand, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oBonificacion_Detalle.ID);
                // The amount is sent as a SQL Float, while the detail reader reads Boni_Monto back
                // through ToNullDecimal.
                AddParamToSQLCmd(oCommand, "@Boni_Monto", SqlDbType.Float, 0, ParameterDirection.Input, oBonificacion_Detalle.Boni_Monto);
                AddParamToSQLCmd(oCommand, "@Boni_Periodo", SqlDbType.Char, 4, ParameterDirection.Input, oBonificacion_Detalle.Boni_Periodo);
                AddParamToSQLCmd(oCommand, "@Boni_Anio", SqlDbType.Int, 0, ParameterDirection.Input, oBonificacion_Detalle.Boni_Anio);
                AddParamToSQLCmd(oCommand, "@Boni_NroSemana", SqlDbType.Int, 0, ParameterDirection.Input, oBonificacion_Detalle.Boni_NroSemana);
                AddParamToSQLCmd(oCommand, "@Boni_Fecha", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oBonificacion_Detalle.Boni_Fecha));
                AddParamToSQLCmd(oCommand, "@Boni_MontoLetras", SqlDbType.VarChar, 350, ParameterDirection.Input, oBonificacion_Detalle.Boni_MontoLetras);
                AddParamToSQLCmd(oCommand, "@Boni_Obervaciones", SqlDbType.VarChar, 350, ParameterDirection.Input, oBonificacion_Detalle.Boni_Obervaciones);
                AddParamToSQLCmd(oCommand, "@Boni_FechaIni_Periodo", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oBonificacion_Detalle.Boni_FechaIni_Periodo));
                AddParamToSQLCmd(oCommand, "@Boni_FechaFin_Periodo", SqlDbType.Int, 0, ParameterDirection.Input, ReverseFecha(oBonificacion_Detalle.Boni_FechaFin_Periodo));
                AddParamToSQLCmd(oCommand, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, oBonificacion_Detalle.Id_Empleado);
                // An Id_Bonificacion of 0 is sent as SQL NULL, so a detail line can be stored
                // without a header. For example, 0 becomes NULL and 7 stays 7.
                if (oBonificacion_Detalle.Id_Bonificacion == 0)
                {
                    AddParamToSQLCmd(oCommand, "@Id_Bonificacion", SqlDbType.Int, 0, ParameterDirection.Input, DBNull.Value);
                }
                else
                    AddParamToSQLCmd(oCommand, "@Id_Bonificacion", SqlDbType.Int, 0, ParameterDirection.Input, oBonificacion_Detalle.Id_Bonificacion);

                AddParamToSQLCmd(oCommand, "@Id_Beneficios", SqlDbType.Int, 0, ParameterDirection.Input, oBonificacion_Detalle.Id_Beneficios);
                AddParamToSQLCmd(oCommand, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, oBonificacion_Detalle.Id_Empresa);
                AddParamToSQLCmd(oCommand, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(oCommand, CommandType.StoredProcedure, PWR_Mant_Bonificacion_Detalle);
                ExecuteNonQuery(oCommand);
                iSalida = ToNullInt32(oCommand.Parameters["@ReturnValue"].Value);
            }
            catch (Exception e)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Insertar_ContratoEmpleado:" + e.Message;
            }
            return iSalida;
        }

        /// <summary>
        /// Lists benefit types with inline SQL that has no parameters, keeping only rows whose
        /// Aud_Anulado is 0. If nothing matches, it returns an empty list, which differs from the
        /// null it returns on error.
        /// </summary>
        public override List<Beneficios> Consultar_Beneficios()
        {
            try
            {
                SqlCommand oCommand = new SqlCommand();

                SetCommandType(oCommand, CommandType.Text, "Select ID, Bene_Codigo, Bene_Descripcion, Bene_Calculo " +
                                                            "from Planilla.Beneficios where Aud_Anulado = 0");
                var vOut = new List<Beneficios>();
                TExecuteReaderCmd(oCommand, TGenerate_Consultar_Beneficios_FromReader<Beneficios>, ref vOut);
                return vOut;
            }
            catch (Exception e)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Dias_No_Labirables:" + e.Message;
                return null;
            }
        }

        /// <summary>
        /// Adds one Beneficios for each row, in reader order. T is not used: it only lets the
        /// method match the generic delegate.
        /// </summary>
        private void TGenerate_Consultar_Beneficios_FromReader<T>(SqlDataReader returnData, ref List<Beneficios> vClass)
        {
            Beneficios oItem = null;
            while (returnData.Read())
            {
                oItem = new Beneficios();
                oItem.ID = ToNullInt32(returnData["ID"]);
                // Convert.ToString turns a database NULL into an empty string, so these two text
                // fields are never null.
                oItem.Bene_Codigo = Convert.ToString(returnData["Bene_Codigo"]);
                oItem.Bene_Descripcion = Convert.ToString(returnData["Bene_Descripcion"]);
                // Convert.ToInt16 throws on a database NULL and on values outside the Int16 range,
                // so Bene_Calculo must hold a small, non-null number.
                oItem.Bene_Calculo = Convert.ToInt16(returnData["Bene_Calculo"]);
            
                vClass.Add(oItem);
            }
        }

        /// <summary>
        /// Reads the detail lines that match a company, employee, year, period and week, using only
        /// those five fields of the argument. The call goes through PWR_Consultar_Bonificaciones.
        /// </summary>
        public override List<Bonificacion_Detalle> Consultar_Detalle_Bonificacion(Bonificacion_Detalle oBonificacion_Detalle)
        {
            try
            {
                SqlCommand oCommand = new SqlCommand();

                
                AddParamToSQLCmd(oCommand, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, oBonificacion_Detalle.Id_Empresa);
                AddParamToSQLCmd(oCommand, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, oBonificacion_Detalle.Id_Empleado);
                AddParamToSQLCmd(oCommand, "@Boni_Anio", SqlDbType.Int, 0, ParameterDirection.Input, oBonificacion_Detalle.Boni_Anio);
                // Here Boni_Periodo goes as Char with size 2, whereas
                // Mantenimiento_Bonificacion_Detalle declares it as Char with size 4.
                AddParamToSQLCmd(oCommand, "@Boni_Periodo", SqlDbType.Char, 2, ParameterDirection.Input, oBonificacion_Detalle.Boni_Periodo);
                AddParamToSQLCmd(oCommand, "@Boni_NroSemana", SqlDbType.Int, 0, ParameterDirection.Input, oBonificacion_Detalle.Boni_NroSemana);
                
                
                SetCommandType(oCommand, CommandType.StoredProcedure, PWR_Consultar_Bonificaciones);

                var vOut = new List<Bonificacion_Detalle>();
                TExecuteReaderCmd(oCommand, TGenerate_Consultar_Detalle_Bonificacion_FromReader<Bonificacion_Detalle>, ref vOut);
                return vOut;
            }
            catch (Exception e)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Dias_No_Labirables:" + e.Message;
                return null;
            }
        }

        /// <summary>
        /// Adds one Bonificacion_Detalle for each row. Each row carries both the detail's own dates
        /// and the header's start and end dates, and all of them are converted from their string
        /// form by RevokeReverse.
        /// </summary>
        private void TGenerate_Consultar_Detalle_Bonificacion_FromReader<T>(SqlDataReader returnData, ref List<Bonificacion_Detalle> vClass)
        {
            Bonificacion_Detalle oItem = null;
            while (returnData.Read())
            {
                oItem = new Bonificacion_Detalle();
                oItem.ID = ToNullInt32(returnData["ID"]);
                oItem.Boni_Monto = ToNullDecimal(returnData["Boni_Monto"]);
                oItem.Boni_Fecha = RevokeReverse(Convert.ToString(returnData["Boni_Fecha"]));
                oItem.Boni_Obervaciones = Convert.ToString(returnData["Boni_Obervaciones"]);
                oItem.Boni_FechaIni_Periodo = RevokeReverse(Convert.ToString(returnData["Boni_FechaIni_Periodo"]));
                oItem.Boni_FechaFin_Periodo = RevokeReverse(Convert.ToString(returnData["Boni_FechaFin_Periodo"]));
                oItem.Bene_Descripcion = Convert.ToString(returnData["Bene_Descripcion"]);
                // Id_Beneficios goes through Convert.ToInt32, which throws on NULL.
                // Id_Bonificacion, which Mantenimiento_Bonificacion_Detalle may store as NULL, is
                // read through ToNullInt32 instead.
                oItem.Id_Beneficios = Convert.ToInt32(returnData["Id_Beneficios"]);
                oItem.Id_Bonificacion = ToNullInt32(returnData["Id_Bonificacion"]);
                // This reads the header's start date into Boni_FechaIncio, so a screen that shows
                // details can also show the period they belong to without a second query.
                oItem.Boni_FechaIncio = RevokeReverse(Convert.ToString(returnData["Boni_FechaIncio"]));
                oItem.Boni_FechaFin = RevokeReverse(Convert.ToString(returnData["Boni_FechaFin"]));
                
                vClass.Add(oItem);
            }
        }

        /// <summary>
        /// Runs PWR_USP_Importar_Marcaciones for the given year and month and returns one
        /// Marcaciones for each row it yields. It returns an empty list when no row comes back, and
        /// null after an exception.
        /// </summary>
        public override List<Marcaciones> Consultar_Marcaciones(int iAnio, int iMes)
        {
            try
            {
                SqlCommand oCommand = new SqlCommand();
               
                AddParamToSQLCmd(oCommand, "@asis_iAnio", SqlDbType.Int, 0, ParameterDirection.Input, iAnio);
                AddParamToSQLCmd(oCommand, "@asis_iMes", SqlDbType.Int, 0, ParameterDirection.Input, iMes);
                
                SetCommandType(oCommand, CommandType.StoredProcedure, PWR_USP_Importar_Marcaciones);

                var vOut = new List<Marcaciones>();
                TExecuteReaderCmd(oCommand, TGenerate_Consultar_Marcaciones_FromReader<Marcaciones>, ref vOut);
                return vOut;
            }
            catch (Exception e)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Dias_No_Labirables:" + e.Message;
                return null;
            }
        }

        /// <summary>
        /// Every column goes through Convert.ToInt32, so a NULL or a non-numeric value in any of
        /// them throws. This includes empl_vDocumento, which is therefore stored as a number rather
        /// than as text.
        /// </summary>
        private void TGenerate_Consultar_Marcaciones_FromReader<T>(SqlDataReader returnData, ref List<Marcaciones> vClass)
        {
            Marcaciones oItem = null;
            while (returnData.Read())
            {
                oItem = new Marcaciones();
                oItem.empl_vDocumento = Convert.ToInt32(returnData["empl_vDocumento"]);
                
                oItem.asis_iAnio = Convert.ToInt32(returnData["asis_iAnio"]);
                oItem.asis_iMes = Convert.ToInt32(returnData["asis_iMes"]);
                // asis_iDias is copied for each row as it is. The mapper neither sums nor groups
                // rows, so duplicate rows for one person and month stay separate entries in the
                // list.
                oItem.asis_iDias = Convert.ToInt32(returnData["asis_iDias"]);
                   

                vClass.Add(oItem);
            }
        }



    }
    
}
