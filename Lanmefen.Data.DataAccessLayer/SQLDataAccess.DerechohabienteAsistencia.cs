/*
 * Moves Derechohabiente records, their addresses, worker Concepto rows and attendance queries
 * between entity objects and SQL Server stored procedures. Each write method builds a SqlCommand
 * with AddParamToSQLCmd, names the procedure through SetCommandType, runs ExecuteNonQuery and
 * returns the @ReturnValue output parameter. Each query method passes its command and a private
 * FromReader callback to TExecuteReaderCmd, which fills a list that the method created. Insert,
 * update, state change and delete of a Derechohabiente share PWR_Derechohabiente_Mat and differ
 * only in the @Opcion number (1, 2, 3, 4). Exceptions are caught, their message is stored in the
 * shared Error field with the method name, and the method returns 0 or null instead of throwing.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using Lanmefen.Entities;
using Lanmefen.Entities.Configuracion;
using Lanmefen.Entities.Planilla;
using Lanmefen.Entities.InformePlanilla;

namespace Lanmefen.Data.DataAccessLayer
{
    internal partial class SQLDataAccess : DataAccess
    {
        #region Concepto Trabajador Configuracion
        /// <summary>
        /// Callback for TExecuteReaderCmd: reads every remaining row into a new Concepto and
        /// appends it to the list passed in by ref, so the caller's own list receives the rows. The
        /// employee id, names and employee code are nested in one Item set as Trabajador.
        /// </summary>
        private void TGenerate_Consultar_Concepto_Trabajador_FromReader<T>(SqlDataReader returnData, ref List<Concepto> vClass)
        {
            Concepto obj = null;
            while (returnData.Read())
            {
                obj = new Concepto();
                obj.Trabajador = new Item
                {
                    Codigo = ToNullInt32(returnData["Id_Empleado"]),
                    Nombre = returnData["Nombres"].ToString(),
                    Descripcion = returnData["Emple_Cod"].ToString(),
                };
                // Convert.ToDecimal throws InvalidCastException on DBNull, so a NULL Perci_Monto
                // stops the loop; the id columns go through ToNullInt32 instead.
                obj.Monto = Convert.ToDecimal(returnData["Perci_Monto"]);
                obj.ID = ToNullInt32(returnData["ID"]);
                vClass.Add(obj);
            }
        }
        #endregion
        #region Derechohabiente

        public override int Insertar_Derechohabiente(Derechohabiente oDerechohabiente)
        {
            int resultado = 0;
            try
            {
                SqlCommand unComando = new SqlCommand();
                AddParamToSQLCmd(unComando, "@Opcion", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 1);
                AddParamToSQLCmd(unComando, "@ID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oDerechohabiente.ID);
                AddParamToSQLCmd(unComando, "@Dh_NroDocumento", System.Data.SqlDbType.VarChar, 15, System.Data.ParameterDirection.Input, oDerechohabiente.NumeroDocuemento);
                AddParamToSQLCmd(unComando, "@Dh_Apellido_Paterno", System.Data.SqlDbType.VarChar, 25, System.Data.ParameterDirection.Input, oDerechohabiente.Apellido_Paterno);
                AddParamToSQLCmd(unComando, "@Dh_Apellido_Materno", System.Data.SqlDbType.VarChar, 25, System.Data.ParameterDirection.Input, oDerechohabiente.Apellido_Materno);
                AddParamToSQLCmd(unComando, "@Dh_Nombres", System.Data.SqlDbType.VarChar, 30, System.Data.ParameterDirection.Input, oDerechohabiente.Nombres);
                // The birth date is converted by ReverseFecha and sent as an Int; the readers turn
                // the stored value back with RevokeReverse, so both helpers must stay inverse to
                // each other.
                AddParamToSQLCmd(unComando, "@Dh_FechaNacimiento", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, ReverseFecha(oDerechohabiente.FechaNacimiento));
                // A TipoDocumento code of 0 is sent as SQL NULL rather than as the number 0; any
                // other code, e.g. 1, is sent as is.
                if (oDerechohabiente.TipoDocumento.Codigo == 0) AddParamToSQLCmd(unComando, "@Id_TipoDocumento", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, DBNull.Value);
                else AddParamToSQLCmd(unComando, "@Id_TipoDocumento", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oDerechohabiente.TipoDocumento.Codigo);
                // Unlike the document type, the AcreditaVinculo, PaisEmisor and Sexo codes are
                // sent unchanged, so a 0 reaches the procedure as 0, not NULL.
                AddParamToSQLCmd(unComando, "@Id_AcreditaVinculo", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oDerechohabiente.AcreditaVinculo.Codigo);
                AddParamToSQLCmd(unComando, "@Id_Empleado", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oDerechohabiente.Id_Empleado);
                AddParamToSQLCmd(unComando, "@Id_Emisor", System.Data.SqlDbType.VarChar, 15, System.Data.ParameterDirection.Input, oDerechohabiente.PaisEmisor.Codigo);
                AddParamToSQLCmd(unComando, "@Id_Sexo", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oDerechohabiente.Sexo.Codigo);
                AddParamToSQLCmd(unComando, "@Dh_DocVinculo", System.Data.SqlDbType.VarChar, 15, System.Data.ParameterDirection.Input, oDerechohabiente.DocumentoVinculo);
                AddParamToSQLCmd(unComando, "@Dh_NroTelefono", System.Data.SqlDbType.VarChar, 15, System.Data.ParameterDirection.Input, oDerechohabiente.NroTelefono);
                // Same zero-to-NULL rule as the document type: Codigos.ID of 0 leaves
                // @Id_LargaDistancia NULL.
                if (oDerechohabiente.Codigos.ID == 0) AddParamToSQLCmd(unComando, "@Id_LargaDistancia", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, DBNull.Value);
                else AddParamToSQLCmd(unComando, "@Id_LargaDistancia", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oDerechohabiente.Codigos.ID);
                AddParamToSQLCmd(unComando, "@Dh_Email", System.Data.SqlDbType.VarChar, 50, System.Data.ParameterDirection.Input, oDerechohabiente.Email);
                AddParamToSQLCmd(unComando, "@Dh_Estado", System.Data.SqlDbType.VarChar, 2, System.Data.ParameterDirection.Input, oDerechohabiente.Estado.Codigo);
                // The company never comes from the entity; it is always the EmpresaId of this data
                // access object.
                AddParamToSQLCmd(unComando, "@Id_Empresa", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, EmpresaId);
                // Output placeholder; its value is only meaningful after ExecuteNonQuery has run,
                // which is why it is read on the last step.
                AddParamToSQLCmd(unComando, "@ReturnValue", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Output, 0);
                SetCommandType(unComando, System.Data.CommandType.StoredProcedure, PWR_Derechohabiente_Mat);
                ExecuteNonQuery(unComando);
                // If ExecuteNonQuery throws, this line is skipped and resultado keeps its initial
                // 0.
                resultado = ToNullInt32(unComando.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Insertar_Derechohabiente:" + ex.Message;
            }
            return resultado;
        }

        public override int Actualizar_Derechohabiente(Derechohabiente oDerechohabiente)
        {
            int resultado = 0;
            try
            {
                SqlCommand unComando = new SqlCommand();
                AddParamToSQLCmd(unComando, "@Opcion", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 2);
                AddParamToSQLCmd(unComando, "@ID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oDerechohabiente.ID);
                AddParamToSQLCmd(unComando, "@Dh_NroDocumento", System.Data.SqlDbType.VarChar, 15, System.Data.ParameterDirection.Input, oDerechohabiente.NumeroDocuemento);
                AddParamToSQLCmd(unComando, "@Dh_Apellido_Paterno", System.Data.SqlDbType.VarChar, 25, System.Data.ParameterDirection.Input, oDerechohabiente.Apellido_Paterno);
                AddParamToSQLCmd(unComando, "@Dh_Apellido_Materno", System.Data.SqlDbType.VarChar, 25, System.Data.ParameterDirection.Input, oDerechohabiente.Apellido_Materno);
                AddParamToSQLCmd(unComando, "@Dh_Nombres", System.Data.SqlDbType.VarChar, 30, System.Data.ParameterDirection.Input, oDerechohabiente.Nombres);
                AddParamToSQLCmd(unComando, "@Dh_FechaNacimiento", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, ReverseFecha(oDerechohabiente.FechaNacimiento));
                // As in insert, a document type code of 0 is sent as SQL NULL.
                if (oDerechohabiente.TipoDocumento.Codigo == 0) AddParamToSQLCmd(unComando, "@Id_TipoDocumento", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, DBNull.Value);
                else AddParamToSQLCmd(unComando, "@Id_TipoDocumento", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oDerechohabiente.TipoDocumento.Codigo);
                AddParamToSQLCmd(unComando, "@Id_AcreditaVinculo", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oDerechohabiente.AcreditaVinculo.Codigo);
                AddParamToSQLCmd(unComando, "@Id_Empleado", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oDerechohabiente.Id_Empleado);
                AddParamToSQLCmd(unComando, "@Id_Emisor", System.Data.SqlDbType.VarChar, 15, System.Data.ParameterDirection.Input, oDerechohabiente.PaisEmisor.Codigo);
                AddParamToSQLCmd(unComando, "@Id_Sexo", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oDerechohabiente.Sexo.Codigo);
                AddParamToSQLCmd(unComando, "@Dh_DocVinculo", System.Data.SqlDbType.VarChar, 15, System.Data.ParameterDirection.Input, oDerechohabiente.DocumentoVinculo);
                AddParamToSQLCmd(unComando, "@Dh_NroTelefono", System.Data.SqlDbType.VarChar, 15, System.Data.ParameterDirection.Input, oDerechohabiente.NroTelefono);
                // Zero Codigos.ID becomes NULL here too, matching the insert.
                if (oDerechohabiente.Codigos.ID == 0) AddParamToSQLCmd(unComando, "@Id_LargaDistancia", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, DBNull.Value);
                else AddParamToSQLCmd(unComando, "@Id_LargaDistancia", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oDerechohabiente.Codigos.ID);
                AddParamToSQLCmd(unComando, "@Dh_Email", System.Data.SqlDbType.VarChar, 50, System.Data.ParameterDirection.Input, oDerechohabiente.Email);
                AddParamToSQLCmd(unComando, "@Dh_Estado", System.Data.SqlDbType.VarChar, 2, System.Data.ParameterDirection.Input, oDerechohabiente.Estado.Codigo);
                AddParamToSQLCmd(unComando, "@Id_Empresa", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(unComando, "@ReturnValue", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Output, 0);
                SetCommandType(unComando, System.Data.CommandType.StoredProcedure, PWR_Derechohabiente_Mat);
                ExecuteNonQuery(unComando);
                // Returns 0 with Error set when the call failed, as in the insert.
                resultado = ToNullInt32(unComando.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Actualizar_Derechohabiente:" + ex.Message;
            }
            return resultado;
        }

        public override int Insertar_DireccionDerechohabiente(DireccionDerechohabiente oDireccionDerechohabiente)
        {
            int resultado = 0;
            try
            {
                SqlCommand unComando = new SqlCommand();
                AddParamToSQLCmd(unComando, "@Opcion", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 1);
                AddParamToSQLCmd(unComando, "@Id", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oDireccionDerechohabiente.ID);
                AddParamToSQLCmd(unComando, "@Id_Derechohabiente", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oDireccionDerechohabiente.IdDerechohabiente);
                AddParamToSQLCmd(unComando, "@Id_Via", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oDireccionDerechohabiente.Via.Codigo);
                AddParamToSQLCmd(unComando, "@Dir_NombreVia", System.Data.SqlDbType.VarChar, 80, System.Data.ParameterDirection.Input, oDireccionDerechohabiente.NombreVia);
                // The short address parts (department, interior, block, lot, kilometre and
                // similar) all share a VarChar size of 5, while street name and zone name use 80
                // and the reference 150.
                AddParamToSQLCmd(unComando, "@Dir_Depart", System.Data.SqlDbType.VarChar, 5, System.Data.ParameterDirection.Input, oDireccionDerechohabiente.Departamento);
                AddParamToSQLCmd(unComando, "@Dir_Int", System.Data.SqlDbType.VarChar, 5, System.Data.ParameterDirection.Input, oDireccionDerechohabiente.Interior);
                AddParamToSQLCmd(unComando, "@Dir_Mz", System.Data.SqlDbType.VarChar, 5, System.Data.ParameterDirection.Input, oDireccionDerechohabiente.Manzana);
                AddParamToSQLCmd(unComando, "@Dir_Lte", System.Data.SqlDbType.VarChar, 5, System.Data.ParameterDirection.Input, oDireccionDerechohabiente.Lote);
                AddParamToSQLCmd(unComando, "@Dir_Km", System.Data.SqlDbType.VarChar, 5, System.Data.ParameterDirection.Input, oDireccionDerechohabiente.Kilometro);
                AddParamToSQLCmd(unComando, "@Dir_Block", System.Data.SqlDbType.VarChar, 5, System.Data.ParameterDirection.Input, oDireccionDerechohabiente.Block);
                AddParamToSQLCmd(unComando, "@Dir_Etpa", System.Data.SqlDbType.VarChar, 5, System.Data.ParameterDirection.Input, oDireccionDerechohabiente.Etapa);
                AddParamToSQLCmd(unComando, "@Id_Zona", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oDireccionDerechohabiente.Zona.Codigo);
                AddParamToSQLCmd(unComando, "@Dir_NombreZona", System.Data.SqlDbType.VarChar, 80, System.Data.ParameterDirection.Input, oDireccionDerechohabiente.NombreZona);
                AddParamToSQLCmd(unComando, "@Dir_Ref", System.Data.SqlDbType.VarChar, 150, System.Data.ParameterDirection.Input, oDireccionDerechohabiente.Referencia);
                // DistritoID is a string (the address reader fills it with ToString), yet it is
                // sent as an Int parameter, so it must hold digits; a non-numeric value fails at
                // execution and ends in the catch block.
                AddParamToSQLCmd(unComando, "@Id_Ubigeo", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oDireccionDerechohabiente.Ubigeo.DistritoID);
                // The active flag is a code of up to 2 characters, sent like the Derechohabiente
                // state.
                AddParamToSQLCmd(unComando, "@Dir_Activo", System.Data.SqlDbType.VarChar, 2, System.Data.ParameterDirection.Input, oDireccionDerechohabiente.Activo.Codigo);
                AddParamToSQLCmd(unComando, "@ReturnValue", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Output, 0);
                SetCommandType(unComando, System.Data.CommandType.StoredProcedure, PWR_Direccion_Mant);
                ExecuteNonQuery(unComando);
                resultado = ToNullInt32(unComando.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Insertar_DireccionDerechohabiente:" + ex.Message;
            }
            return resultado;
        }

        /// <summary>
        /// Lists the Derechohabientes of one employee with the short display columns filled by
        /// TGenerate_Consultar_DerechoHabiente_FromReader. It returns null only when an exception
        /// reached the catch block, so callers must test for null as well as for a list without
        /// elements.
        /// </summary>
        public override List<Derechohabiente> Consultar_Derechohabiente(int Id_Empleado)
        {
            try
            {
                SqlCommand unComando = new SqlCommand();
                AddParamToSQLCmd(unComando, "@Id_Empleado", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, Id_Empleado);
                SetCommandType(unComando, System.Data.CommandType.StoredProcedure, PWR_Consultar_Derechohabiente);
                List<Derechohabiente> lista = new List<Derechohabiente>();
                // lista is passed by ref so TExecuteReaderCmd and the callback fill this same
                // instance, which is then returned.
                TExecuteReaderCmd<Derechohabiente>(unComando, TGenerate_Consultar_DerechoHabiente_FromReader<Derechohabiente>, ref lista);
                return lista;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Derechohabiente:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Builds display objects: it fills names, the document name, the vinculo description and
        /// the state description, but leaves codes such as TipoDocumento.Codigo and Sexo.Codigo
        /// untouched. Objects from here are not complete enough to pass to
        /// Actualizar_Derechohabiente; ConsultarDerechohabiente loads the codes.
        /// </summary>
        private void TGenerate_Consultar_DerechoHabiente_FromReader<T>(SqlDataReader returnData, ref List<Derechohabiente> vClass)
        {
            Derechohabiente obj = null;
            while (returnData.Read())
            {
                obj = new Derechohabiente();
                obj.ID = ToNullInt32(returnData["ID"]);
                // TipoDocumento, Vinculo and Estado are written to without being created here, so
                // new Derechohabiente() must already hold those objects or this throws
                // NullReferenceException.
                obj.TipoDocumento.Nombre = returnData["Documento"].ToString();
                obj.Apellido_Paterno = returnData["Dh_Apellido_Paterno"].ToString();
                obj.Apellido_Materno = returnData["Dh_Apellido_Materno"].ToString();
                obj.Nombres = returnData["Dh_Nombres"].ToString();
                // The stored birth date is read as text and turned back by RevokeReverse, the
                // counterpart of ReverseFecha used on writes.
                obj.FechaNacimiento = RevokeReverse(returnData["Dh_FechaNacimiento"].ToString());
                obj.Vinculo.Descripcion = returnData["Vinc_DesAbr"].ToString();
                obj.Estado.Descripcion = returnData["Estado"].ToString();
                vClass.Add(obj);
            }
        }
        public override int Eliminar_Derechohabiente(Derechohabiente oDerechohabiente)
        {
            int resultado = 0;
            try
            {
                SqlCommand unComando = new SqlCommand();
                AddParamToSQLCmd(unComando, "@Opcion", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 4);
                AddParamToSQLCmd(unComando, "@Id", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oDerechohabiente.ID);
                AddParamToSQLCmd(unComando, "@Id_Empresa", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(unComando, "@ReturnValue", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Output, 0);
                SetCommandType(unComando, System.Data.CommandType.StoredProcedure, PWR_Derechohabiente_Mat);
                ExecuteNonQuery(unComando);
                resultado = ToNullInt32(unComando.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Eliminar_Derechohabiente:" + ex.Message;
            }
            return resultado;
        }

        public override int Estado_Derechohabiente(Derechohabiente oDerechohabiente)
        {
            int resultado = 0;
            try
            {
                SqlCommand unComando = new SqlCommand();
                AddParamToSQLCmd(unComando, "@Opcion", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 3);
                AddParamToSQLCmd(unComando, "@ID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oDerechohabiente.ID);
                AddParamToSQLCmd(unComando, "@Dh_Estado", System.Data.SqlDbType.VarChar, 2, System.Data.ParameterDirection.Input, oDerechohabiente.Estado.Codigo);
                // A MotivoBaja code of 0 becomes SQL NULL; any other numeric code is sent in a
                // VarChar(5) parameter, e.g. code 12 reaches the procedure as the text 12.
                if (oDerechohabiente.MotivoBaja.Codigo == 0) AddParamToSQLCmd(unComando, "@Id_MotivoBaja", System.Data.SqlDbType.VarChar, 5, System.Data.ParameterDirection.Input, DBNull.Value);
                else AddParamToSQLCmd(unComando, "@Id_MotivoBaja", System.Data.SqlDbType.VarChar, 5, System.Data.ParameterDirection.Input, oDerechohabiente.MotivoBaja.Codigo);
                AddParamToSQLCmd(unComando, "@Id_Empresa", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(unComando, "@ReturnValue", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Output, 0);
                SetCommandType(unComando, System.Data.CommandType.StoredProcedure, PWR_Derechohabiente_Mat);
                ExecuteNonQuery(unComando);
                resultado = ToNullInt32(unComando.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Data.SQLDataAccesLayer.Estado_Derechohabiente:" + ex.Message;
            }
            return resultado;
        }
        /// <summary>
        /// Fetches one Derechohabiente by id through the complete reader, which loads the codes the
        /// write methods send. The result is still a list: callers take its first element and get a
        /// list without elements if the procedure returns no row, or null on exception.
        /// </summary>
        public override List<Derechohabiente> ConsultarDerechohabiente(int Id_DerechoHabiente)
        {
            try
            {
                SqlCommand unComando = new SqlCommand();
                AddParamToSQLCmd(unComando, "@Id", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, Id_DerechoHabiente);
                SetCommandType(unComando, System.Data.CommandType.StoredProcedure, PWR_ConsultarDerechoHabiente);
                List<Derechohabiente> lista = new List<Derechohabiente>();
                // Uses the complete reader, not the display reader used by
                // Consultar_Derechohabiente, because this result must carry the codes.
                TExecuteReaderCmd<Derechohabiente>(unComando, TGenerate_Derechohabiente_Completo_FromReader<Derechohabiente>, ref lista);
                return lista;
            }
            catch (Exception ex)
            {
                Error = "Data.SQLDataAccesLayer.Consultar_Derechohabiente:" + ex.Message;
                return null;
            }
        }
        /// <summary>
        /// Loads the columns that Insertar_Derechohabiente and Actualizar_Derechohabiente send, as
        /// codes and ids, so the object can be changed and saved again. Like the display reader, it
        /// writes into nested objects (TipoDocumento, AcreditaVinculo, PaisEmisor, Sexo, Codigos,
        /// Estado, Vinculo) that new Derechohabiente() must already create.
        /// </summary>
        private void TGenerate_Derechohabiente_Completo_FromReader<T>(SqlDataReader returnData, ref List<Derechohabiente> vClass)
        {
            Derechohabiente obj = null;
            while (returnData.Read())
            {
                obj = new Derechohabiente();
                obj.ID = ToNullInt32(returnData["ID"]);
                obj.NumeroDocuemento = returnData["Dh_NroDocumento"].ToString();
                obj.Apellido_Paterno = returnData["Dh_Apellido_Paterno"].ToString();
                obj.Apellido_Materno = returnData["Dh_Apellido_Materno"].ToString();
                obj.Nombres = returnData["Dh_Nombres"].ToString();
                // Same RevokeReverse conversion as the display reader, so a date saved through
                // ReverseFecha round-trips.
                obj.FechaNacimiento = RevokeReverse(returnData["Dh_FechaNacimiento"].ToString());
                // The optional codes go through ToNullInt32, the same helper used for every code
                // column in this reader.
                obj.TipoDocumento.Codigo = ToNullInt32(returnData["Id_TipoDocumento"]);
                obj.AcreditaVinculo.Codigo = ToNullInt32(returnData["Id_AcreditaVinculo"]);
                // Unlike the other ids, Id_Empleado uses int.Parse on the text, which throws
                // FormatException when the column is NULL, because DBNull.ToString() yields an
                // empty string.
                obj.Id_Empleado = int.Parse(returnData["Id_Empleado"].ToString());
                obj.PaisEmisor.Codigo = ToNullInt32(returnData["Id_Emisor"]);
                obj.Sexo.Codigo = ToNullInt32(returnData["Id_Sexo"]);
                obj.DocumentoVinculo = returnData["Dh_DocVinculo"].ToString();
                obj.NroTelefono = returnData["Dh_NroTelefono"].ToString();
                obj.Codigos.ID = ToNullInt32(returnData["Id_LargaDistancia"]);
                obj.Email = returnData["Dh_Email"].ToString();
                obj.Estado.Codigo = ToNullInt32(returnData["Dh_Estado"]);
                obj.Vinculo.Codigo = ToNullInt32(returnData["Id_VinculoFamiliar"]);
                vClass.Add(obj);
            }
        }
        #endregion

        #region Direccion Derechohabiente

        /// <summary>
        /// Lists the addresses stored for one Derechohabiente; returns null, with Error set, when
        /// an exception is caught.
        /// </summary>
        public override List<DireccionDerechohabiente> Consultar_DireccionDerechohabiente(int IdDerechohabiente)
        {
            try
            {
                SqlCommand unComando = new SqlCommand();
                AddParamToSQLCmd(unComando, "@Id_Derechohaniente", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, IdDerechohabiente);
                SetCommandType(unComando, System.Data.CommandType.StoredProcedure, PWR_Consultar_Direcciones);
                List<DireccionDerechohabiente> lista = new List<DireccionDerechohabiente>();
                // The list is filled in place by TExecuteReaderCmd through the ref argument, as in
                // the other queries.
                TExecuteReaderCmd<DireccionDerechohabiente>(unComando, TGenerate_ConsultarDirecciones_FromReader<DireccionDerechohabiente>, ref lista);
                return lista;
            }
            catch (Exception ex)
            {
                Error = "Data.SQLDataAccesLayer.Consultar_DireccionDerechohabiente:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Callback that reads each address row into a new DireccionDerechohabiente, copying the
        /// same fields that Insertar_DireccionDerechohabiente sends, plus the department and
        /// province ids of the Ubigeo.
        /// </summary>
        private void TGenerate_ConsultarDirecciones_FromReader<T>(SqlDataReader returnData, ref List<DireccionDerechohabiente> vClass)
        {
            DireccionDerechohabiente obj = null;
            while (returnData.Read())
            {
                obj = new DireccionDerechohabiente();
                // ID and Id_Derechohabiente use int.Parse on the text, so a NULL in either column
                // throws FormatException, while the Via and Zona codes go through ToNullInt32.
                obj.ID = int.Parse(returnData["ID"].ToString());
                obj.IdDerechohabiente = int.Parse(returnData["Id_Derechohabiente"].ToString());
                obj.Via.Codigo = ToNullInt32(returnData["Id_Via"]);
                obj.NombreVia = returnData["Dir_NombreVia"].ToString();
                obj.Departamento = returnData["Dir_Depart"].ToString();
                obj.Interior = returnData["Dir_Int"].ToString();
                obj.Manzana = returnData["Dir_Mz"].ToString();
                obj.Lote = returnData["Dir_Lte"].ToString();
                obj.Kilometro = returnData["Dir_Km"].ToString();
                obj.Block = returnData["Dir_Block"].ToString();
                obj.Etapa = returnData["Dir_Etpa"].ToString();
                obj.Zona.Codigo = ToNullInt32(returnData["Id_Zona"]);
                obj.NombreZona = returnData["Dir_NombreZona"].ToString();
                obj.Referencia = returnData["Dir_Ref"].ToString();

                // A new Ubigeo replaces whatever obj.Ubigeo held, carrying the district,
                // department and province ids as strings; only DistritoID is sent back when an
                // address is written.
                obj.Ubigeo = new Lanmefen.Entities.General.Ubigeo
                {
                    DistritoID = returnData["Id_Ubigeo"].ToString(),
                    DepartamentoID = returnData["id_departamento"].ToString(),
                    ProvinciaID = returnData["id_provincia"].ToString(),
                };
                vClass.Add(obj);
            }
        }
        #endregion

        #region Control Asistencia
        /// <summary>
        /// Lists attendance for the period, year, periodicity, dates and week of the argument, in the
        /// current company.
        /// </summary>
        public override List<ControlAsistencia> Consultar_Asistencia(ControlAsistencia oControlAsistencia)
        {
            // Any exception, including one from the reader callback reaching this frame, sets
            // Error and returns null instead of a list.
            try
            {
                SqlCommand unComando = new SqlCommand();
                // The company comes from EmpresaId; this overload sends no @Id_Categoria, unlike
                // the overload that takes separate arguments.
                AddParamToSQLCmd(unComando, "@Id_Empresa", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(unComando, "@Id_Periodo", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oControlAsistencia.Periodo.Codigo);
                AddParamToSQLCmd(unComando, "@Anio", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oControlAsistencia.Anio);
                AddParamToSQLCmd(unComando, "@Id_Periodicidad", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oControlAsistencia.Periodicidad.Codigo);
                // Both range dates pass through ReverseFecha into VarChar(8) parameters, while the
                // Derechohabiente birth date goes through the same helper into an Int.
                AddParamToSQLCmd(unComando, "@FechaInicio", System.Data.SqlDbType.VarChar, 8, System.Data.ParameterDirection.Input, ReverseFecha(oControlAsistencia.Fecha_Inicio));
                AddParamToSQLCmd(unComando, "@FechaFin", System.Data.SqlDbType.VarChar, 8, System.Data.ParameterDirection.Input, ReverseFecha(oControlAsistencia.Fecha_Fin));
                AddParamToSQLCmd(unComando, "@NroSemana", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, oControlAsistencia.Nro_Semana);
                SetCommandType(unComando, System.Data.CommandType.StoredProcedure, PWR_ConstrolAsistencia);
                List<ControlAsistencia> lista = new List<ControlAsistencia>();
                // Both overloads share this reader and the PWR_ConstrolAsistencia procedure, so a
                // column change in the procedure's result affects both.
                TExecuteReaderCmd<ControlAsistencia>(unComando, TGenerate_Consultar_Asistencia_FromReader<ControlAsistencia>, ref lista);
                return lista;
            }
            catch (Exception ex)
            {
                Error = "Data.SQLDataAccesLayer.Consultar_Asistencia:" + ex.Message;
                return null;
            }
        }

        public override List<ControlAsistencia> Consultar_Asistencia(int Id_Periodo, int Anio, int Id_Categoria, int IdPeriodicidad, string FechaInicio, string FechaFin, int iNroSemana)
        {
            try
            {
                SqlCommand unComando = new SqlCommand();
                AddParamToSQLCmd(unComando, "@Id_Empresa", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(unComando, "@Id_Periodo", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, Id_Periodo);
                AddParamToSQLCmd(unComando, "@Anio", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, Anio);
                AddParamToSQLCmd(unComando, "@Id_Categoria", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, Id_Categoria);
                AddParamToSQLCmd(unComando, "@Id_Periodicidad", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, IdPeriodicidad);
                // The dates arrive as strings and still pass through ReverseFecha before they
                // reach the VarChar(8) parameters.
                AddParamToSQLCmd(unComando, "@FechaInicio", System.Data.SqlDbType.VarChar, 8, System.Data.ParameterDirection.Input, ReverseFecha(FechaInicio));
                AddParamToSQLCmd(unComando, "@FechaFin", System.Data.SqlDbType.VarChar, 8, System.Data.ParameterDirection.Input, ReverseFecha(FechaFin));
                AddParamToSQLCmd(unComando, "@NroSemana", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, iNroSemana);
                SetCommandType(unComando, System.Data.CommandType.StoredProcedure, PWR_ConstrolAsistencia);
                List<ControlAsistencia> lista = new List<ControlAsistencia>();
                TExecuteReaderCmd<ControlAsistencia>(unComando, TGenerate_Consultar_Asistencia_FromReader<ControlAsistencia>, ref lista);
                return lista;
            }
            catch (Exception ex)
            {
                // The Error text is the same in both overloads, so it does not tell which overload
                // failed.
                Error = "Data.SQLDataAccesLayer.Consultar_Asistencia:" + ex.Message;
                return null;
            }
        }
        #endregion
    }
}
