/*
 * Wraps SQL Server stored-procedure calls for several reference tables: lookup lists, pension
 * regimes, exchange rates, percibo types and shifts. Every method builds a fresh SqlCommand and
 * adds parameters through AddParamToSQLCmd, then names the procedure with SetCommandType. It then
 * takes one of two paths. Write methods run ExecuteNonQuery and return the procedure's
 * @ReturnValue output. Read methods pass the command and a row-mapping callback to
 * TExecuteReaderCmd, which fills a list through a ref parameter. EmpresaId, TipoEmpresaId and Ip
 * come from the shared instance rather than the arguments, and on an exception each method writes
 * the message to Error and returns null or 0.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Data.SqlClient;
using Lanmefen.Constantes;

using Lanmefen.Entities;
using Lanmefen.Entities.Configuracion;
using Lanmefen.Entities.General;

namespace Lanmefen.Data.DataAccessLayer
{ 
    partial class SQLDataAccess : DataAccess
    {
        public override List<Item> Consultar_TipoRegimen()
        {
            
            try
            {
                SqlCommand command = new SqlCommand();
               
                AddParamToSQLCmd(command, "@opcion", SqlDbType.Int, 4, ParameterDirection.Input, 25);                
                SetCommandType(command, CommandType.StoredProcedure, sp_ConsultarTablas);

                List<Item> lsItems = new List<Item>();
                // lsItems is allocated before the call because the mapper does not create the
                // list. It appends to the list it receives through the ref parameter.
                TExecuteReaderCmd<Item>(command, TGenerate_Consultar_Item_FromReader<Item>, ref lsItems);

                return lsItems;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.DPais.Consultar_TipoRegimen:" + ex.Message;
                return null;
            }
        }

        // Regimen Pensionario
        public override int Insertar_RegimenPensionario(RegimenPensionario oRegimenPensionario)
        {
            // respuesta starts at 0 and keeps that value if anything throws. A 0 result can
            // therefore mean a procedure return of 0 or a caught failure, and only Error tells the
            // two apart.
            int respuesta = 0;
            try
            {
                SqlCommand command = new SqlCommand();
                // Insert and update share PR_MantRegimenPensionario and the same parameter list.
                // Only @Opcion differs: 1 here and 2 in Actualizar_RegimenPensionario.
                AddParamToSQLCmd(command, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 1);
                AddParamToSQLCmd(command, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oRegimenPensionario.ID);
                AddParamToSQLCmd(command, "@Reg_Cod", SqlDbType.VarChar, 5, ParameterDirection.Input, oRegimenPensionario.Codigo);
                AddParamToSQLCmd(command, "@Reg_Des", SqlDbType.VarChar, 100, ParameterDirection.Input, oRegimenPensionario.Descripcion);
                AddParamToSQLCmd(command, "@Reg_DesCorto", SqlDbType.VarChar, 50, ParameterDirection.Input, oRegimenPensionario.DesCorto);
                // The bool Estado is sent as TinyInt, 1 for true and 0 for false.
                AddParamToSQLCmd(command, "@Reg_Estado", SqlDbType.TinyInt, 0, ParameterDirection.Input, oRegimenPensionario.Estado ? 1 : 0);
                // TipoRegimen must be set. If it is null, reading Codigo throws
                // NullReferenceException before the database is reached. The catch then records
                // Error and the method returns 0.
                AddParamToSQLCmd(command, "@Id_TipoRegimen", SqlDbType.Int, 0, ParameterDirection.Input, oRegimenPensionario.TipoRegimen.Codigo);

                // The company type comes from this instance's TipoEmpresaId, not from the entity.
                // Whatever value the instance holds at call time is what the procedure receives.
                AddParamToSQLCmd(command, "@Id_TipoEmpresa", SqlDbType.Int, 0, ParameterDirection.Input, TipoEmpresaId);
             // @ReturnValue is an output parameter whose value exists only after ExecuteNonQuery
             // runs. That is why it is read from command.Parameters after execution.
             AddParamToSQLCmd(command, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
             SetCommandType(command, CommandType.StoredProcedure, PR_MantRegimenPensionario);

                ExecuteNonQuery(command);
                respuesta = ToNullInt32(command.Parameters["@ReturnValue"].Value);

               
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DComision.Insertar_RegimenPensionario:" + ex.Message;

            }
            return respuesta;
        }

        // Regimen Pensionario
        public override int Actualizar_RegimenPensionario(RegimenPensionario oRegimenPensionario)
        {
            int respuesta = 0;
            try
            {
                SqlCommand command = new SqlCommand();
                // This differs from Insertar_RegimenPensionario only in @Opcion 2. @ID is taken
                // from the entity, as in the insert.
                AddParamToSQLCmd(command, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 2);
                AddParamToSQLCmd(command, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oRegimenPensionario.ID);
                AddParamToSQLCmd(command, "@Reg_Cod", SqlDbType.VarChar, 5, ParameterDirection.Input, oRegimenPensionario.Codigo);
                AddParamToSQLCmd(command, "@Reg_Des", SqlDbType.VarChar, 100, ParameterDirection.Input, oRegimenPensionario.Descripcion);
                AddParamToSQLCmd(command, "@Reg_DesCorto", SqlDbType.VarChar, 50, ParameterDirection.Input, oRegimenPensionario.DesCorto);
                AddParamToSQLCmd(command, "@Reg_Estado", SqlDbType.TinyInt, 0, ParameterDirection.Input, oRegimenPensionario.Estado ? 1 : 0);
                AddParamToSQLCmd(command, "@Id_TipoRegimen", SqlDbType.Int, 0, ParameterDirection.Input, oRegimenPensionario.TipoRegimen.Codigo);

                AddParamToSQLCmd(command, "@Id_TipoEmpresa", SqlDbType.Int, 0, ParameterDirection.Input, TipoEmpresaId);
                AddParamToSQLCmd(command, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(command, CommandType.StoredProcedure, PR_MantRegimenPensionario);

                ExecuteNonQuery(command);
                respuesta = ToNullInt32(command.Parameters["@ReturnValue"].Value);


            }
            catch (Exception ex)
            {
                Error = "Configuracion.DComision.Insertar_RegimenPensionario:" + ex.Message;

            }
            return respuesta;
        }

        public override List<Item> Consultar_Situacion_EPS(int codigo)
        {
            try
            {
                SqlCommand command = new SqlCommand();
               
                AddParamToSQLCmd(command, "@opcion", SqlDbType.Int, 4, ParameterDirection.Input, 13);
                AddParamToSQLCmd(command, "@IdAfiliado", SqlDbType.Int, 4, ParameterDirection.Input, codigo);
                SetCommandType(command, CommandType.StoredProcedure, sp_ConsultarTablas);

                List<Item> lsItems = new List<Item>();
                TExecuteReaderCmd<Item>(command, TGenerate_Consultar_Item_FromReader<Item>, ref lsItems);

                return lsItems;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.DTurno.Consultar_Turno:" + ex.Message;
                return null;
            }
        }



        public override int Eliminar_TipoCambio(int id)
        {
            int respuesta = 0;
            try
            {
                SqlCommand command = new SqlCommand();
                AddParamToSQLCmd(command, "@idtipocambio", SqlDbType.Int, 4, ParameterDirection.Input, id);
                AddParamToSQLCmd(command, "@ip", SqlDbType.VarChar, 20, ParameterDirection.Input, Ip);
                AddParamToSQLCmd(command, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(command, CommandType.StoredProcedure, PR_TIPOCAMBIO_ELIMINAR);
                ExecuteNonQuery(command);
                respuesta = ToNullInt32(command.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Ventas.DTipoCambio.Eliminar_TipoCambio:" + ex.Message;

            }
            return respuesta;
        }
        public override int Modificar_TipoCambio(TipoCambio oTipoCambio)
        {
            int respuesta = 0;
            try
            {
                SqlCommand command = new SqlCommand();
                AddParamToSQLCmd(command, "@idempresa", SqlDbType.Int, 4, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(command, "@codigo", SqlDbType.Int, 4, ParameterDirection.Input, oTipoCambio.ID);
                // Moneda must be non-null here. Otherwise the NullReferenceException is caught,
                // Error is set and the method returns 0.
                AddParamToSQLCmd(command, "@idmoneda", SqlDbType.Int, 4, ParameterDirection.Input, oTipoCambio.Moneda.Codigo);
                // Fecha passes through ReverseFecha and is declared as an Int parameter. When rows
                // are read back, the mapper applies RevokeReverse to tpc_fecha.
                AddParamToSQLCmd(command, "@fecha", SqlDbType.Int, 4, ParameterDirection.Input, ReverseFecha(oTipoCambio.Fecha));
                AddParamToSQLCmd(command, "@compra", SqlDbType.Float, 11, ParameterDirection.Input, oTipoCambio.Compra);
                AddParamToSQLCmd(command, "@venta", SqlDbType.Float, 11, ParameterDirection.Input, oTipoCambio.Venta);
                AddParamToSQLCmd(command, "@ip", SqlDbType.VarChar, 20, ParameterDirection.Input, Ip);
                AddParamToSQLCmd(command, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(command, CommandType.StoredProcedure, PR_TIPOCAMBIO_ACTUALIZAR);
                ExecuteNonQuery(command);
                respuesta = ToNullInt32(command.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Ventas.DTipoCambio.Modificar_TipoCambio:" + ex.Message;

            }
            return respuesta;
        }
        public override int Insertar_TipoCambio(TipoCambio oTipoCambio)
        {
            int respuesta = 0;
            try
            {
                SqlCommand command = new SqlCommand();
                AddParamToSQLCmd(command, "@idempresa", SqlDbType.Int, 4, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(command, "@idmoneda", SqlDbType.Int, 4, ParameterDirection.Input, oTipoCambio.Moneda.Codigo);
                AddParamToSQLCmd(command, "@fecha", SqlDbType.Int, 4, ParameterDirection.Input, ReverseFecha(oTipoCambio.Fecha));
                AddParamToSQLCmd(command, "@compra", SqlDbType.Float, 11, ParameterDirection.Input, oTipoCambio.Compra);
                AddParamToSQLCmd(command, "@venta", SqlDbType.Float, 11, ParameterDirection.Input, oTipoCambio.Venta);
                AddParamToSQLCmd(command, "@ip", SqlDbType.VarChar, 20, ParameterDirection.Input, Ip);
                AddParamToSQLCmd(command, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(command, CommandType.StoredProcedure, PR_TIPOCAMBIO_INSERTAR);
                ExecuteNonQuery(command);
                respuesta = ToNullInt32(command.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Ventas.DTipoCambio.Insertar_TipoCambio:" + ex.Message;

            }
            return respuesta;
        }
        /// <summary>
        /// Sends every field of the sample oTipoCambio as criteria to PR_TIPOCAMBIO_CONSULTAR: ID,
        /// currency code and name, date, buy and sell rates. Each returned row is mapped to a
        /// TipoCambio.
        /// </summary>
        public override List<TipoCambio> Consultar_TipoCambio(TipoCambio oTipoCambio)
        {
            try
            {
                SqlCommand command = new SqlCommand();
                AddParamToSQLCmd(command, "@idempresa", SqlDbType.Int, 4, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(command, "@codigo", SqlDbType.Int, 4, ParameterDirection.Input, oTipoCambio.ID);
                // ToNullInt32 is applied to the currency code here, which the insert and update
                // paths do not do.
                AddParamToSQLCmd(command, "@idmoneda", SqlDbType.Int, 4, ParameterDirection.Input, ToNullInt32(oTipoCambio.Moneda.Codigo));
                // Here @fecha is declared as VarChar(15), so the ReverseFecha result goes to the
                // query procedure as text.
                AddParamToSQLCmd(command, "@fecha", SqlDbType.VarChar, 15, ParameterDirection.Input, ReverseFecha(oTipoCambio.Fecha));
                // Compra and Venta pass through Convert.ToDecimal before being sent as Float
                // parameters.
                AddParamToSQLCmd(command, "@compra", SqlDbType.Float, 11, ParameterDirection.Input, Convert.ToDecimal(oTipoCambio.Compra));
                AddParamToSQLCmd(command, "@venta", SqlDbType.Float, 11, ParameterDirection.Input, Convert.ToDecimal(oTipoCambio.Venta));
                // Moneda.Nombre is also sent, so Moneda must be non-null. Otherwise the method
                // returns null with Error set.
                AddParamToSQLCmd(command, "@nombremoneda", SqlDbType.VarChar, 100, ParameterDirection.Input, oTipoCambio.Moneda.Nombre);
                SetCommandType(command, CommandType.StoredProcedure, PR_TIPOCAMBIO_CONSULTAR);
                List<TipoCambio> lsTipoCambio = new List<TipoCambio>();
                TExecuteReaderCmd<TipoCambio>(command, TGenerate_Consultar_TipoCambio_FromReader<TipoCambio>, ref lsTipoCambio);
                return lsTipoCambio;
            }
            catch (Exception ex)
            {
                Error = "Ventas.DTipoCambio.Consultar_TipoCambio:" + ex.Message;
                return null;
            }
        }
        public override TipoCambio Consultar_TipoCambio(Moneda obj)
        {
            try
            {
                SqlCommand command = new SqlCommand();
                AddParamToSQLCmd(command, "@idempresa", SqlDbType.Int, 4, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(command, "@idmoneda", SqlDbType.Int, 4, ParameterDirection.Input, obj.ID);
                AddParamToSQLCmd(command, "@fecha", SqlDbType.VarChar, 15, ParameterDirection.Input, "");
                SetCommandType(command, CommandType.StoredProcedure, PR_TIPOCAMBIO_CONSULTAR_ITEM);
                List<TipoCambio> lsTipoCambio = new List<TipoCambio>();
                TExecuteReaderCmd<TipoCambio>(command, TGenerate_Consultar_TipoCambio_FromReader<TipoCambio>, ref lsTipoCambio);
                // Only the first row is returned and any further rows are dropped. If no rows come
                // back, lsTipoCambio[0] throws ArgumentOutOfRangeException. The catch then sets
                // Error and returns null.
                return lsTipoCambio[0];
            }
            catch (Exception ex)
            {
                Error = "Ventas.DTipoCambio.Consultar_TipoCambio:" + ex.Message;
                return null;
            }
        }
        public override TipoCambio Consultar_TipoCambio(Moneda obj, string Fecha)
        {
            try
            {
                SqlCommand command = new SqlCommand();
                AddParamToSQLCmd(command, "@idempresa", SqlDbType.Int, 4, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(command, "@idmoneda", SqlDbType.Int, 4, ParameterDirection.Input, obj.ID);
                // The date string is converted with the ConvertTo_YYYYMMDD extension method, not
                // with the ReverseFecha helper the other exchange-rate methods use.
                AddParamToSQLCmd(command, "@fecha", SqlDbType.VarChar, 15, ParameterDirection.Input, Fecha.ConvertTo_YYYYMMDD());
                SetCommandType(command, CommandType.StoredProcedure, PR_TIPOCAMBIO_CONSULTAR_ITEM);
                List<TipoCambio> lsTipoCambio = new List<TipoCambio>();
                TExecuteReaderCmd<TipoCambio>(command, TGenerate_Consultar_TipoCambio_FromReader<TipoCambio>, ref lsTipoCambio);
                // As in the undated overload, the first row wins. An empty result surfaces as null
                // with Error set, through the exception from indexing [0].
                return lsTipoCambio[0];
            }
            catch (Exception ex)
            {
                Error = "Ventas.DTipoCambio.Consultar_TipoCambio:" + ex.Message;
                return null;
            }
        }
        /// <summary>
        /// Passes campo, valor and tipo unchanged to PR_TIPOCAMBIO_FILTRAR along with EmpresaId.
        /// Results are mapped by TGenerate_Filtrar_FromReader into Item objects rather than
        /// TipoCambio.
        /// </summary>
        public override List<Item> Consultar_TipoCambio(string Campo, string valor, int tipo)
        {
            try
            {
                SqlCommand command = new SqlCommand();
                AddParamToSQLCmd(command, "@idempresa", SqlDbType.Int, 4, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(command, "@campo", SqlDbType.VarChar, 100, ParameterDirection.Input, Campo);
                AddParamToSQLCmd(command, "@valor", SqlDbType.VarChar, 100, ParameterDirection.Input, valor);
                AddParamToSQLCmd(command, "@tipo", SqlDbType.Int, 4, ParameterDirection.Input, tipo);
                SetCommandType(command, CommandType.StoredProcedure, PR_TIPOCAMBIO_FILTRAR);
                List<Item> lsItem = new List<Item>();
                TExecuteReaderCmd<Item>(command, TGenerate_Filtrar_FromReader<Item>, ref lsItem);
                return lsItem;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.DTipoCambio.Consultar_TipoCambio:" + ex.Message;
                return null;
            }
        }
        /// <summary>
        /// Reads rows until Read returns false and appends one TipoCambio per row. Currency and
        /// company each become an Item built from an id/name column pair. For example, id_moneda 2
        /// with moneda "X" gives Moneda { Codigo = 2, Nombre = "X" }. A NULL tpc_compra or
        /// tpc_venta makes Convert.ToDecimal throw InvalidCastException, and the row is not added.
        /// </summary>
        private void TGenerate_Consultar_TipoCambio_FromReader<T>(SqlDataReader returnData, ref List<TipoCambio> vClass)
        {
            while (returnData.Read())
            {
                TipoCambio objTC = new TipoCambio()
                {
                    ID = ToNullInt32(returnData["id"]),
                    Compra = Convert.ToDecimal(returnData["tpc_compra"]),
                    Venta = Convert.ToDecimal(returnData["tpc_venta"]),
                    Moneda = new Item() { Codigo = ToNullInt32(returnData["id_moneda"]), Nombre = returnData["moneda"].ToString() },
                    Fecha = RevokeReverse(returnData["tpc_fecha"].ToString()),
                    Empresa = new Item() { Codigo = ToNullInt32(returnData["id_empresa"]), Nombre = returnData["empresa"].ToString() }
                };

                vClass.Add(objTC);
            }
        }


        /// <summary>
        /// Option 14 of sp_ConsultarTablas, mapped through the shared Item mapper.
        /// </summary>
        public override List<Item> Consultar_TipoContrato()
        {
            try
            {
                SqlCommand command = new SqlCommand();
                AddParamToSQLCmd(command, "@opcion", SqlDbType.Int, 4, ParameterDirection.Input, 14);
                SetCommandType(command, CommandType.StoredProcedure, sp_ConsultarTablas);

                List<Item> lsItems = new List<Item>();
                TExecuteReaderCmd<Item>(command, TGenerate_Consultar_Item_FromReader<Item>, ref lsItems);

                return lsItems;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.DTipoContrato.Consultar_TipoContrato:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Option 7 of sp_ConsultarTablas, mapped through the shared Item mapper.
        /// </summary>
        public override List<Item> Consultar_TipoDocumento()
        {
            try
            {
                SqlCommand command = new SqlCommand();
               
                AddParamToSQLCmd(command, "@opcion", SqlDbType.Int, 4, ParameterDirection.Input, 7);                                                
                SetCommandType(command, CommandType.StoredProcedure, sp_ConsultarTablas);

                List<Item> lsItems = new List<Item>();
                TExecuteReaderCmd<Item>(command, TGenerate_Consultar_Item_FromReader<Item>, ref lsItems);

                return lsItems;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.DTipoDocumento.Consultar_TipoDocumento:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Option 43 of sp_ConsultarTablas. The result is the same Item list shape as the other
        /// lookup methods.
        /// </summary>
        public override List<Item> Consultar_TipoPago()
        {
            try
            {
                SqlCommand command = new SqlCommand();
                
                SetCommandType(command, CommandType.StoredProcedure, sp_ConsultarTablas);
                AddParamToSQLCmd(command, "@opcion", SqlDbType.Int, 4, ParameterDirection.Input, 43);                
                SetCommandType(command, CommandType.StoredProcedure, sp_ConsultarTablas);

                List<Item> lsItems = new List<Item>();
                TExecuteReaderCmd<Item>(command, TGenerate_Consultar_Item_FromReader<Item>, ref lsItems);

                return lsItems;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.DMoneda.Consultar_Moneda:" + ex.Message;
                return null;
            }
        }


        public override List<Item> Consultar_PerciboIngreso()
        {           
            try
            {
                SqlCommand command = new SqlCommand();
                
                AddParamToSQLCmd(command, "@Tipo", SqlDbType.Int, 4, ParameterDirection.Input, 1);                                
                SetCommandType(command, CommandType.StoredProcedure, PR_ConsultarTipoPercibo);

                List<Item> lsItems = new List<Item>();
                TExecuteReaderCmd<Item>(command, TGenerate_Consultar_Tipo_Percibo_FromReader<Item>, ref lsItems);
                return lsItems;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.DTipoPercibo.Consultar_TipoPercibo:" + ex.Message;
                return null;
            }
        }

        public override List<Item> Consultar_PerciboDescuento()
        {         
            try
            {
                SqlCommand command = new SqlCommand();
                
                AddParamToSQLCmd(command, "@Tipo", SqlDbType.Int, 4, ParameterDirection.Input, 2);                
                SetCommandType(command, CommandType.StoredProcedure, PR_ConsultarTipoPercibo);

                List<Item> lsItems = new List<Item>();
                TExecuteReaderCmd<Item>(command, TGenerate_Consultar_Tipo_Percibo_FromReader<Item>, ref lsItems);
                return lsItems;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.DTipoPercibo.Consultar_TipoPercibo:" + ex.Message;
                return null;
            }
        }

        public override List<Item> Consultar_PerciboTributo()
        {         
            try
            {
                SqlCommand command = new SqlCommand();
               
                AddParamToSQLCmd(command, "@Tipo", SqlDbType.Int, 4, ParameterDirection.Input, 3);                
                SetCommandType(command, CommandType.StoredProcedure, PR_ConsultarTipoPercibo);

                List<Item> lsItems = new List<Item>();
                TExecuteReaderCmd<Item>(command, TGenerate_Consultar_Tipo_Percibo_FromReader<Item>, ref lsItems);
                return lsItems;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.DTipoPercibo.Consultar_TipoPercibo:" + ex.Message;
                return null;
            }
        }


        public override List<Item> Consultar_PerciboAll()
        {         
            try
            {
                SqlCommand command = new SqlCommand();
               
                AddParamToSQLCmd(command, "@Tipo", SqlDbType.Int, 4, ParameterDirection.Input, 0);                
                SetCommandType(command, CommandType.StoredProcedure, PR_ConsultarTipoPercibo);

                List<Item> lsItems = new List<Item>();
                TExecuteReaderCmd<Item>(command, TGenerate_Consultar_Tipo_Percibo_FromReader<Item>, ref lsItems);
                return lsItems;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.DTipoPercibo.Consultar_PerciboAll:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Builds one Item per row and fills two properties from the ID column. Codigo gets it as
        /// an integer through ToNullInt32 and Tipo gets its string form, so ID 7 gives Codigo 7 and
        /// Tipo "7". Nombre comes from TipPer_Des.
        /// </summary>
        public void TGenerate_Consultar_Tipo_Percibo_FromReader<T>(SqlDataReader returnData, ref List<Item> vClass)
        {
            while (returnData.Read())
            {
                Item oItem = new Item()
                {
                    Codigo = ToNullInt32(returnData["ID"]),                    
                    Nombre = returnData["TipPer_Des"].ToString(),
                    Tipo = returnData["ID"].ToString()

                };

                vClass.Add(oItem);
            }
        }


        

        public override List<Item> Consultar_TipoTrabajador()
        {
            try
            {
                SqlCommand command = new SqlCommand();
              
                AddParamToSQLCmd(command, "@opcion", SqlDbType.Int, 4, ParameterDirection.Input, 8);   // Obtener el Listado de Tipo de Trabajador
                AddParamToSQLCmd(command, "@IdAfiliado", SqlDbType.Int, 4, ParameterDirection.Input, TipoEmpresaId);
                SetCommandType(command, CommandType.StoredProcedure, sp_ConsultarTablas);

                List<Item> lsItems = new List<Item>();
                TExecuteReaderCmd<Item>(command, TGenerate_Consultar_Item_FromReader<Item>, ref lsItems);

                return lsItems;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_TipoDocumento:" + ex.Message;
                return null;
            }
        }

        #region TURNO Sacados de ADMIN

        /// <summary>
        /// Option 12 of sp_ConsultarTablas, mapped through the shared Item mapper.
        /// </summary>
        public override List<Item> Consultar_Turno()
        {
            try
            {
                SqlCommand command = new SqlCommand();
              
                AddParamToSQLCmd(command, "@opcion", SqlDbType.Int, 4, ParameterDirection.Input, 12);
                SetCommandType(command, CommandType.StoredProcedure, sp_ConsultarTablas);

                List<Item> lsItems = new List<Item>();
                TExecuteReaderCmd<Item>(command, TGenerate_Consultar_Item_FromReader<Item>, ref lsItems);

                return lsItems;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.DTurno.Consultar_Turno:" + ex.Message;
                return null;
            }
        }


        public override int Mantenimiento_Turno(Item oTurno, int iOpcion)
        {
            int respuesta = 0;
            try
            {
                SqlCommand command = new SqlCommand();
                AddParamToSQLCmd(command, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, iOpcion);
                // A shift travels as a generic Item: Codigo fills @ID, and the fields below map
                // Nombre and Descripcion.
                AddParamToSQLCmd(command, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oTurno.Codigo);
                AddParamToSQLCmd(command, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);

                // Item.Nombre is sent as the shift code @Tur_Cod, and Descripcion as @Tur_Descrip.
                // Both are declared VarChar(20).
                AddParamToSQLCmd(command, "@Tur_Cod", SqlDbType.VarChar, 20, ParameterDirection.Input, oTurno.Nombre);
                AddParamToSQLCmd(command, "@Tur_Descrip", SqlDbType.VarChar, 20, ParameterDirection.Input, oTurno.Descripcion);

                AddParamToSQLCmd(command, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);                
                SetCommandType(command, CommandType.StoredProcedure, PWR_Mant_Turno);
                ExecuteNonQuery(command);
                respuesta = ToNullInt32(command.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Insertar_Empleado:" + ex.Message;
            }
            return respuesta;
        }



        #endregion


    }
}
