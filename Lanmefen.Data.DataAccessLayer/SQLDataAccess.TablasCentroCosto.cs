/*
 * Reads lookup lists and cost-center records from SQL Server stored procedures, and writes cost
 * centers back. Each public method builds a SqlCommand, adds parameters and names the procedure.
 * It then either hands the command, a row-mapping method and a list to TExecuteReaderCmd, or runs
 * ExecuteNonQuery and reads the @ReturnValue output. Most lookups share sp_ConsultarTablas and
 * differ only by the @opcion number, while insert, update and delete share PWR_CentroCostoMat with
 * @Opcion 1, 2 and 3. The instance values EmpresaId and TipoEmpresaId feed some parameters, and
 * caught failures are recorded in Error.
 */
using Lanmefen.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Lanmefen.Data.DataAccessLayer
{
    partial class SQLDataAccess : DataAccess
    {
        #region Metodos
        /// <summary>
        /// Turns each reader row into a Seguridad menu entry and appends it to listModulos, so the
        /// caller's list is extended rather than replaced. Seg_Open is stored as text: "false" when
        /// its converted value is 0 and "true" for anything else, so 0 gives "false" while 1 or 2
        /// both give "true". Asignar goes through Convert.ToBoolean and Seg_Nivel through
        /// Convert.ToInt32, so a database null in either column throws InvalidCastException instead
        /// of defaulting.
        /// </summary>
        private void TGenerate_Consultar_Usuario_Paginas_Web_FromReader<T>(SqlDataReader returnData, ref List<Entities.Sistema.Seguridad> listModulos)
        {
            while (returnData.Read())
            {
                Entities.Sistema.Seguridad menus = new Entities.Sistema.Seguridad
                {
                    ID = ToNullInt32(returnData["ID"]),
                    Id_Parent = ToNullInt32(returnData["Id_Parent"]),
                    s_Name = Convert.ToString(returnData["Seg_Name"]),
                    s_File = Convert.ToString(returnData["Seg_File"]),
                    s_Open = (ToNullInt32(returnData["Seg_Open"]) == 0) ? "false" : "true",
                    s_Imagen = Convert.ToString(returnData["Seg_Imagen"]),
                    s_Valor = Convert.ToString(returnData["Seg_Valor"]),
                    s_Activo = Convert.ToBoolean(returnData["Asignar"]),
                    s_Nivel = Convert.ToInt32(returnData["Seg_Nivel"])
                };
                listModulos.Add(menus);
            }
        }    

        /// <summary>
        /// Lists the branches for a user within a company, passing both values as 15-character
        /// VarChar parameters. It has no try block, so unlike the other queries here any exception
        /// reaches the caller instead of being stored in Error.
        /// </summary>
        public override List<Item> Consultar_Usuario_Sucursal(string EmpresaId, string Usuario) 
        {
            List<Item> lItem = new List<Item>();

            var cmd = new SqlCommand();

            SetCommandType(cmd, CommandType.StoredProcedure, sp_usuario_sucursal);
            AddParamToSQLCmd(cmd, "@user", SqlDbType.VarChar, 15, ParameterDirection.Input, Usuario);
            AddParamToSQLCmd(cmd, "@empresa", SqlDbType.VarChar, 15, ParameterDirection.Input, EmpresaId);
            // TExecuteReaderCmd receives the row mapper and the list by reference; rows land in
            // lItem, which is returned as the result.
            TExecuteReaderCmd(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref lItem);
            return lItem;
        }

        /// <summary>
        /// Shared row mapper for every Item lookup in this file, so each row must carry Codigo,
        /// Nombre and ID columns; a missing column makes the reader indexer throw
        /// IndexOutOfRangeException. The ID column goes into Tipo as text, not into Codigo: a row
        /// with Codigo=5, Nombre=X and ID=7 becomes Codigo 5, Nombre "X", Tipo "7".
        /// </summary>
        public void TGenerate_Consultar_Item_FromReader<T>(SqlDataReader returnData, ref List<Item> vClass)
        {
            while (returnData.Read())
            {
                Item obj = new Item
                {
                    Codigo = ToNullInt32(returnData["Codigo"]),
                    Nombre = returnData["Nombre"].ToString(),
                    Tipo = returnData["ID"].ToString(),                    
                };
                vClass.Add(obj);
            }
        }

        /// <summary>
        /// Option 11 of the shared table-lookup procedure. On any exception the message goes to
        /// Error and null is returned, so callers can tell a failure (null) from a query with no
        /// rows (empty list).
        /// </summary>
        public override List<Item> Consultar_Afiliado_EPS()
        {
            try
            {
                var cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@opcion", SqlDbType.Int, 4, ParameterDirection.Input, 11);
                SetCommandType(cmd, CommandType.StoredProcedure, sp_ConsultarTablas);
                List<Item> lItem = new List<Item>();
                TExecuteReaderCmd(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref lItem);
                return lItem;
            }
            catch (Exception ex)
            {
                Error = "General.DTurno.Consultar_Turno:" + ex.Message;
                return null;
            }
        }

        public override List<Item> Consultar_RegimenLaboral(int iTipoEmpresa)
        {
            try
            {
                var cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@opcion", SqlDbType.Int, 0, ParameterDirection.Input, 20);
                AddParamToSQLCmd(cmd, "@IdAfiliado", SqlDbType.Int, 0, ParameterDirection.Input, iTipoEmpresa);
                SetCommandType(cmd, CommandType.StoredProcedure, sp_ConsultarTablas);
                List<Item> vList = new List<Item>();
                TExecuteReaderCmd(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref vList);
                return vList;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.DCategoria.Consultar_PaisEmisorDocumento:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Option 9, filtered by the instance's TipoEmpresaId rather than by an argument, so the
        /// result depends on whatever that value holds at call time.
        /// </summary>
        public override List<Item> Consultar_CategoriaOcupacional()
        {
            try
            {
                var cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@opcion", SqlDbType.Int, 4, ParameterDirection.Input, 9);
                AddParamToSQLCmd(cmd, "@IdAfiliado", SqlDbType.Int, 0, ParameterDirection.Input, TipoEmpresaId);
                SetCommandType(cmd, CommandType.StoredProcedure, sp_ConsultarTablas);
                List<Item> vList = new List<Item>();
                TExecuteReaderCmd(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref vList);
                return vList;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.DCategoria.Consultar_CategoriaOcupacional:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Runs a separate parameterless years procedure but maps rows through the shared Item
        /// mapper, so that procedure must also return Codigo, Nombre and ID columns.
        /// </summary>
        public override List<Item> Consultar_Anios()
        {
            try
            {
                var cmd = new SqlCommand();
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Anios);
                List<Item> vList = new List<Item>();
                TExecuteReaderCmd(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref vList);
                return vList;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.DCategoria.Consultar_CategoriaOcupacional:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Option 23 aside, this is the only other lookup here that sends option number 21 with no
        /// filter parameter.
        /// </summary>
        public override List<Item> Consultar_ViculoFamiliar()
        {
            try
            {
                var cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@opcion", SqlDbType.Int, 4, ParameterDirection.Input, 21);
                SetCommandType(cmd, CommandType.StoredProcedure, sp_ConsultarTablas);
                List<Item> vList = new List<Item>();
                TExecuteReaderCmd(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref vList);
                return vList;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.DCategoria.Consultar_ViculoFamiliar:" + ex.Message;
                return null;
            }
        }

        public override List<Item> Consultar_AcreditaViculoFamiliar(int IdVinculoFamiliar)
        {
            try
            {
                var cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@opcion", SqlDbType.Int, 4, ParameterDirection.Input, 22);
                AddParamToSQLCmd(cmd, "@IdAfiliado", SqlDbType.Int, 0, ParameterDirection.Input, IdVinculoFamiliar);
                SetCommandType(cmd, CommandType.StoredProcedure, sp_ConsultarTablas);
                List<Item> vList = new List<Item>();
                TExecuteReaderCmd(cmd, TGenerate_Consultar_Item_FromReader<Item>, ref vList);
                return vList;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.DCategoria.Consultar_AcreditaViculoFamiliar:" + ex.Message;
                return null;
            }
        }
        #region CentroCosto             

        /// <summary>
        /// Searches the cost centers of the current EmpresaId using the filter object's
        /// Descripcion, Codigo and ID. A null oCentroCosto throws inside the try, so it yields null
        /// with the message in Error rather than an exception.
        /// </summary>
        public override List<Entities.General.CentroCosto> Consultar_CentroCosto(Entities.General.CentroCosto oCentroCosto)
        {
            try
            {
                var cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 4, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Descripcion", SqlDbType.VarChar, 100, ParameterDirection.Input, oCentroCosto.Descripcion);
                AddParamToSQLCmd(cmd, "@Cent_Codigo", SqlDbType.VarChar, 5, ParameterDirection.Input, oCentroCosto.Codigo);
                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oCentroCosto.ID);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_CentroCosto);
                List<Entities.General.CentroCosto> oListCent = new List<Entities.General.CentroCosto>();
                TExecuteReaderCmd(cmd, TGenerate_Consultar_CentroCosto_FromReader<Entities.General.CentroCosto>, ref oListCent);
                return oListCent;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Centro_Costo:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Maps the columns id, Cent_Descripcion and Cent_Codigo onto a CentroCosto; any other
        /// properties of the entity keep their defaults.
        /// </summary>
        private void TGenerate_Consultar_CentroCosto_FromReader<T>(SqlDataReader returnData, ref List<Entities.General.CentroCosto> vClass)
        {
            while (returnData.Read())
            {
                Entities.General.CentroCosto oCCosto = new Entities.General.CentroCosto
                {

                    ID = ToNullInt32(returnData["id"]),
                    Descripcion = returnData["Cent_Descripcion"].ToString(),
                    Codigo = returnData["Cent_Codigo"].ToString(),
                };
                vClass.Add(oCCosto);
            }
        }

        public override int Insertar_CentroCosto(Entities.General.CentroCosto oCentroCosto)
        {
            // Stays 0 when anything throws, so 0 is what a caller sees on failure, with the
            // message in Error.
            int ID = 0;

            try
            {
                var cmd = new SqlCommand();

                AddParamToSQLCmd(cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 1);
                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oCentroCosto.ID);
                AddParamToSQLCmd(cmd, "@Cent_Codigo", SqlDbType.VarChar, 5, ParameterDirection.Input, oCentroCosto.Codigo);
                AddParamToSQLCmd(cmd, "@Cent_Descripcion", SqlDbType.VarChar, 100, ParameterDirection.Input, oCentroCosto.Descripcion);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.VarChar, 3, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_CentroCostoMat);
                ExecuteNonQuery(cmd);
                // Output parameter values are only filled once ExecuteNonQuery completes, so this
                // read must stay after the call; the converted value becomes the method's result.
                ID = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Insertar_Cargo:" + ex.Message;
            }
            return ID;            
        }

        public override int Actualizar_CentroCosto(Entities.General.CentroCosto oCentroCosto)
        {
            int ID = 0;

            try
            {
                var cmd = new SqlCommand();

                AddParamToSQLCmd(cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 2);
                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oCentroCosto.ID);
                AddParamToSQLCmd(cmd, "@Cent_Codigo", SqlDbType.VarChar, 5, ParameterDirection.Input, oCentroCosto.Codigo);
                AddParamToSQLCmd(cmd, "@Cent_Descripcion", SqlDbType.VarChar, 100, ParameterDirection.Input, oCentroCosto.Descripcion);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.VarChar, 3, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);

                SetCommandType(cmd, CommandType.StoredProcedure, PWR_CentroCostoMat);
                ExecuteNonQuery(cmd);
                ID = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Actualizar_CentroCosto:" + ex.Message;
            }
            return ID; 
        }

        public override int Eliminar_CentroCosto(Entities.General.CentroCosto oCentroCosto)
        {
            int ID = 0;

            try
            {
                var cmd = new SqlCommand();

                AddParamToSQLCmd(cmd, "@Opcion", SqlDbType.Int, 0, ParameterDirection.Input, 3);
                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oCentroCosto.ID);
                AddParamToSQLCmd(cmd, "@Cent_Codigo", SqlDbType.VarChar, 5, ParameterDirection.Input, oCentroCosto.Codigo);
                AddParamToSQLCmd(cmd, "@Cent_Descripcion", SqlDbType.VarChar, 100, ParameterDirection.Input, oCentroCosto.Descripcion);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.VarChar, 3, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);

                SetCommandType(cmd, CommandType.StoredProcedure, PWR_CentroCostoMat);
                ExecuteNonQuery(cmd);
                ID = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Eliminar_CentroCosto:" + ex.Message;
            }
            return ID; 
        }
        #endregion

        #region Largadistancia
        /// <summary>
        /// Option 23 of the lookup procedure. It uses its own reader method because these rows
        /// carry Lar_ column names, and it returns null on failure like the other queries.
        /// </summary>
        public override List<Entities.General.LargaDistancia> Consultar_LargaDistancia()
        {
            try
            {
                var cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@opcion", SqlDbType.Int, 4, ParameterDirection.Input, 23);                
                SetCommandType(cmd, CommandType.StoredProcedure, sp_ConsultarTablas);
                List<Entities.General.LargaDistancia> vList = new List<Entities.General.LargaDistancia>();
                TExecuteReaderCmd(cmd, TGenerate_Consultar_LargaDistancia_FromReader<Entities.General.LargaDistancia>, ref vList);
                return vList;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_LargaDistancia:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Unlike the Item mapper, ID is converted with int.Parse on its text rather than through
        /// ToNullInt32, so a value that does not parse as an integer throws FormatException.
        /// </summary>
        public void TGenerate_Consultar_LargaDistancia_FromReader<T>(SqlDataReader returnData, ref List<Entities.General.LargaDistancia> vClass)
        {
            while (returnData.Read())
            {
                Entities.General.LargaDistancia obj = new Entities.General.LargaDistancia
                {
                    Codigo = returnData["Lar_Codigo"].ToString(),
                    ID = int.Parse(returnData["ID"].ToString()),
                    Descripcion = returnData["Lar_Descrip"].ToString(),
                };
                vClass.Add(obj);
            }
        }
        #endregion

        #endregion
    }
}
