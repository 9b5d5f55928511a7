/*
 * Implements the partial SQLDataAccess overrides that read and write Percibo, RegimenPensionario,
 * Sucursal and Concepto records through SQL Server stored procedures. Each public method builds a
 * SqlCommand with AddParamToSQLCmd and names the procedure with SetCommandType. Write methods then
 * call ExecuteNonQuery and return the @ReturnValue output parameter. Query methods pass a private
 * FromReader mapper to TExecuteReaderCmd, which fills a list passed by ref. The methods share
 * class state: EmpresaId, TipoEmpresaId, Ip and Anio supply parameters, and on an exception each
 * public method writes a prefixed message to Error and returns 0 or null.
 */
using System; 
using System.Data.SqlClient;
using System.Data;
using Lanmefen.Entities;
using System.Collections.Generic;
using Lanmefen.Entities.Configuracion;
using Lanmefen.Entities.General;


namespace Lanmefen.Data.DataAccessLayer
{
    partial class SQLDataAccess : DataAccess
    {
        #region "constantes"



        #endregion

        /// <summary>
        /// Maps a result set to Percibo objects and keeps only the first row for each ID. For each
        /// row it searches vClass, including any items the list already held, and creates and adds
        /// an item only when no match exists. For example, rows with IDs 5, 5, 7 produce two items,
        /// and the second row for 5 is ignored even if its other columns differ.
        /// </summary>
        private void TGenerate_Consultar_Percibo_FromReader<T>(System.Data.SqlClient.SqlDataReader returnData, ref System.Collections.Generic.List<Lanmefen.Entities.Configuracion.Percibo> vClass)
        {
            Lanmefen.Entities.Configuracion.Percibo item = null;

            while (returnData.Read())
            {
                // The lookup converts the row's ID with ToNullInt32, the same way item.ID is set
                // below, so the comparison matches items built by this method.
                item = vClass.Find(p => p.ID == ToNullInt32(returnData["ID"]));

                // A matching item means the row is a duplicate. Nothing from a duplicate row is
                // merged into the existing item.
                if (item == null)
                {
                    item = new Lanmefen.Entities.Configuracion.Percibo();

                    item.ID = ToNullInt32(returnData["ID"]);
                    item.Codigo = Convert.ToString(returnData["Per_Cod"]);
                    item.Descripcion = Convert.ToString(returnData["Per_Descrip"]);
                    item.Cuenta = Convert.ToString(returnData["Per_CuentaContable"]);
                    // Monto, Porcentaje and Variable are read as booleans, while the numeric
                    // amount itself comes from Per_MontoPorcentaje as a decimal.
                    item.Monto = ToNullBoolean(returnData["Per_Monto"]);
                    item.Porcentaje = ToNullBoolean(returnData["Per_Porcentaje"]);
                    item.Variable = ToNullBoolean(returnData["Per_Variable"]);
                    item.MontoPorcentaje = ToNullDecimal(returnData["Per_MontoPorcentaje"]);
                    item.Temporal = ToNullBoolean(returnData["Per_Temporal"]);
                    item.Proporcional = ToNullBoolean(returnData["Per_Proporcional"]);
                    item.Afp = ToNullBoolean(returnData["Per_Afp"]);
                    item.Categoria4 = ToNullBoolean(returnData["Per_Cate4"]);
                    item.Categoria5 = ToNullBoolean(returnData["Per_Cate5"]);
                    item.Formula = Convert.ToString(returnData["Per_Formula"]);
                    item.EsSaludSegReg = ToNullBoolean(returnData["Per_EsSaludSegReg"]);
                    item.EsSaludCBSSP = ToNullBoolean(returnData["Per_EsSaludCBSSP"]);
                    item.EsSaludAgrario = ToNullBoolean(returnData["Per_EsSaludAgrario"]);
                    item.EsSaludSCTR = ToNullBoolean(returnData["Per_EsSaludSCTR"]);
                    item.ImpuestoSoli = ToNullBoolean(returnData["Per_ImpuestoSoli"]);
                    item.Senati = ToNullBoolean(returnData["Per_Senati"]);
                    item.SNP = ToNullBoolean(returnData["Per_SNP"]);
                    item.EsSaludSeguro = ToNullBoolean(returnData["Per_EsSaludSeguro"]);
                    item.ContribSoli = ToNullBoolean(returnData["Per_ContribSoli"]);
                    item.EsSaludFondo = ToNullBoolean(returnData["Per_EsSaludFondo"]);
                    // Id_TipoPercibo is read as a string here, although Consultar_Percibo sends
                    // the type filter as an int.
                    item.TipoPercibo = Convert.ToString(returnData["Id_TipoPercibo"]);

                    // Estado is a fresh Item built from two columns of the same row, so each
                    // Percibo owns its own Estado instance.
                    item.Estado = new Lanmefen.Entities.Item
                    {
                        Codigo = ToNullInt32(returnData["Per_Estado_ID"]),
                        Nombre = Convert.ToString(returnData["Per_Estado_Nombre"])
                    };

                    item.FondoComplementarioJubilacion = ToNullBoolean(returnData["Per_FondoJubilacion"]);
                    // Only newly created items reach the list, which keeps IDs unique within
                    // vClass.
                    vClass.Add(item);
                }
            }
        }


        #region "percibo"

        public override int Activar_Percibo(int id)
        {

            int result = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@idpercibo", SqlDbType.Int, 4, ParameterDirection.Input, id);
                // Ip comes from class state and is sent with the id, truncated to the declared
                // size of 20.
                AddParamToSQLCmd(cmd, "@ip", SqlDbType.VarChar, 20, ParameterDirection.Input, Ip);
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0); //Estado de la operacion

                SetCommandType(cmd, CommandType.StoredProcedure, pw_Percibo_Activar);

                ExecuteNonQuery(cmd);
                // Output parameters are filled only after execution, so this read must follow
                // ExecuteNonQuery.
                result = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);


            }
            catch (Exception se)
            {
                // The exception is swallowed here and result keeps its initial 0.
                Error = "Ventas.DPercibo.Activar_Percibo:" + se.Message;
            }

            return result;
        }

        /// <summary>
        /// Mirrors Activar_Percibo with the same parameters, output handling and 0-on-error
        /// behaviour, but runs the inactivation procedure.
        /// </summary>
        public override int Inactivar_Percibo(int id)
        {

            int result = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@idpercibo", SqlDbType.Int, 4, ParameterDirection.Input, id);
                AddParamToSQLCmd(cmd, "@ip", SqlDbType.VarChar, 20, ParameterDirection.Input, Ip);
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0); //Estado de la operacion

                SetCommandType(cmd, CommandType.StoredProcedure, pw_Percibo_Inactivar);

                ExecuteNonQuery(cmd);
                // Read after ExecuteNonQuery, because the output value is only available once the
                // command has run.
                result = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);


            }
            catch (Exception se)
            {
                Error = "Ventas.DPercibo.Inactivar_Percibo:" + se.Message;
            }

            return result;
        }

        /// <summary>
        /// Returns the Percibo list for the current EmpresaId, filtered by Tipo. A query with no
        /// rows gives an empty list, and an exception gives null with Error set.
        /// </summary>
        public override List<Percibo> Consultar_Percibo(int Tipo)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@IdEmpresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                // The int Tipo is sent as a VarChar parameter of size 10.
                AddParamToSQLCmd(cmd, "@Id_TipoPercibo", SqlDbType.VarChar, 10, ParameterDirection.Input, Tipo);
                SetCommandType(cmd, CommandType.StoredProcedure, PR_Consultar_Percibo_ALL);
                List<Lanmefen.Entities.Configuracion.Percibo> lista = new List<Lanmefen.Entities.Configuracion.Percibo>();
                // TExecuteReaderCmd runs the command and hands the reader to the mapper, which
                // appends to lista through the ref argument.
                TExecuteReaderCmd<Lanmefen.Entities.Configuracion.Percibo>(cmd, TGenerate_Consultar_Percibo_FromReader<Lanmefen.Entities.Configuracion.Percibo>, ref lista);
                return lista;
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DPercibo.Consultar_Percibo:" + ex.Message;
                return null;
            }
        }

        public override List<Percibo> Consultar_PerciboComision(int Tipo)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Tipo", SqlDbType.Int, 0, ParameterDirection.Input, Tipo);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_ConceptoComision);
                List<Lanmefen.Entities.Configuracion.Percibo> lista = new List<Lanmefen.Entities.Configuracion.Percibo>();
                TExecuteReaderCmd<Lanmefen.Entities.Configuracion.Percibo>(cmd, TGenerate_Consultar_Percibo_FromReader<Lanmefen.Entities.Configuracion.Percibo>, ref lista);
                return lista;
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DPercibo.Consultar_Percibo:" + ex.Message;
                return null;
            }
        }

        public override List<RegimenPensionario> Consultar_RegimenPensionario()
        {

             try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_EmpresaId", SqlDbType.Int, 0, ParameterDirection.Input, TipoEmpresaId);
                SetCommandType(cmd, CommandType.StoredProcedure, PR_Consultar_RegimenPensionario);
                List<RegimenPensionario> lista = new List<RegimenPensionario>();
                // Uses the RegimenPensionario mapper, which does not remove duplicates, so each
                // returned row becomes one list entry.
                TExecuteReaderCmd<RegimenPensionario>(cmd, TGenerate_Consultar_Regimen_Pensionario_FromReader<RegimenPensionario>, ref lista);
                return lista;
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Consultar_Sede:" + ex.Message;
                return null;
            }

        }
        /// <summary>
        /// Creates one RegimenPensionario per row, with no check for duplicate IDs.
        /// </summary>
        private void TGenerate_Consultar_Regimen_Pensionario_FromReader<T>(SqlDataReader returnData, ref List<RegimenPensionario> vClass)
        {

            Lanmefen.Entities.Configuracion.RegimenPensionario item = null;
            while (returnData.Read())
            {
                item = new Lanmefen.Entities.Configuracion.RegimenPensionario();
                item.ID = DataAccess.ToNullInt32(returnData["ID"]);
                item.Descripcion = System.Convert.ToString(returnData["Reg_Des"]);
                item.DesCorto = System.Convert.ToString(returnData["Reg_DesCorto"]);
                item.Codigo = System.Convert.ToString(returnData["Reg_Cod"]);
                // TipoRegimen is filled through its members and is never assigned here. This
                // relies on a new RegimenPensionario already holding a TipoRegimen instance.
                item.TipoRegimen.Codigo = DataAccess.ToNullInt32(returnData["Id_TipoRegimen"]);
                item.TipoRegimen.Nombre = System.Convert.ToString(returnData["TipAfp_Des"]);
                // Estado is true only when Reg_Estado converts to 1. Any other value, such as 0 or
                // 2, gives false.
                item.Estado = DataAccess.ToNullInt32(returnData["Reg_Estado"]) == 1;
                vClass.Add(item);
            }
            item = null;
            GC.Collect(3);
        }

        public override List<RegimenPensionario> Consultar_RegimenPensionario(RegimenPensionario oRegimenPensionario)
        {

            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@All", SqlDbType.Int, 4, ParameterDirection.Input, oRegimenPensionario.ID);
                AddParamToSQLCmd(cmd, "@Id_EmpresaId", SqlDbType.Int, 0, ParameterDirection.Input, TipoEmpresaId);
                SetCommandType(cmd, CommandType.StoredProcedure, PR_Consultar_RegimenPensionario);
                List<RegimenPensionario> lista = new List<RegimenPensionario>();
                TExecuteReaderCmd<RegimenPensionario>(cmd, TGenerate_Consultar_Regimen_Pensionario_FromReader<RegimenPensionario>, ref lista);
                return lista;
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Consultar_Sede:" + ex.Message;
                return null;
            }

        }



        #endregion


        /// <summary>
        /// Queries sedes by the ID and Nombre of the given Sucursal, scoped to EmpresaId. The
        /// mapper removes rows with repeated IDs.
        /// </summary>
        public override List<Sucursal> Consultar_Sede(Sucursal oSucursal)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                // oSucursal.ID is sent as a VarChar of size 4.
                AddParamToSQLCmd(cmd, "@ID", SqlDbType.VarChar, 4, ParameterDirection.Input, oSucursal.ID);
                AddParamToSQLCmd(cmd, "@Descripcion", SqlDbType.VarChar, 150, ParameterDirection.Input, oSucursal.Nombre);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                SetCommandType(cmd, CommandType.StoredProcedure, Sp_Consultar_Sede);
                List<Sucursal> lista = new List<Sucursal>();
                TExecuteReaderCmd<Sucursal>(cmd, TGenerate_Consultar_Sede_FromReader<Sucursal>, ref lista);
                return lista;
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Consultar_Sede:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Runs the filter procedure with a field name, a value and a type code. Each result row
        /// becomes an Item that carries only a name.
        /// </summary>
        public override List<Item> Consultar_Sede(string Campo, string valor, int tipo)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@campo", SqlDbType.VarChar, 100, ParameterDirection.Input, Campo);
                AddParamToSQLCmd(cmd, "@valor", SqlDbType.VarChar, 100, ParameterDirection.Input, valor);
                AddParamToSQLCmd(cmd, "@tipo", SqlDbType.Int, 4, ParameterDirection.Input, tipo);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 4, ParameterDirection.Input, EmpresaId);
                SetCommandType(cmd, CommandType.StoredProcedure, Sede_Filtrar);
                List<Item> lista = new List<Item>();
                TExecuteReaderCmd<Item>(cmd, TGenerate_Filtrar_FromReader<Item>, ref lista);
                return lista;
            }
            catch (Exception ex)
            {
                Error = "Configuracion.DSucursal.Consultar_Sede:" + ex.Message;
                return null;
            }
        }

        public override int Insertar_Sede(Lanmefen.Entities.General.Sucursal oSucursal)
        {
            int rpta = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Sed_Descripcion", SqlDbType.VarChar, 110, ParameterDirection.Input, oSucursal.Nombre);
                AddParamToSQLCmd(cmd, "@Sed_Direccion", SqlDbType.VarChar, 100, ParameterDirection.Input, oSucursal.Direccion);
                AddParamToSQLCmd(cmd, "@Sed_Estado", SqlDbType.VarChar, 1, ParameterDirection.Input, oSucursal.Estado.Codigo);
                // A null or empty DistritoID is sent as DBNull. For example, a DistritoID of ""
                // stores NULL rather than an empty string.
                if (String.IsNullOrEmpty(oSucursal.Ubigeo.DistritoID))
                {
                    AddParamToSQLCmd(cmd, "@ID_Ubigeo", SqlDbType.VarChar, 10, ParameterDirection.Input, System.DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@ID_Ubigeo", SqlDbType.VarChar, 10, ParameterDirection.Input, oSucursal.Ubigeo.DistritoID);
                }
                
                // EmpresaId is sent as a VarChar of size 3.
                AddParamToSQLCmd(cmd, "@ID_Empresa", SqlDbType.VarChar, 3, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Sed_Codigo", SqlDbType.VarChar, 4, ParameterDirection.Input, oSucursal.Codigo);
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, Insertar_Sedes);
                ExecuteNonQuery(cmd);
                rpta = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (System.Exception ex)
            {
                Error = "Configuracion.DSucursal.Insertar_Sede:" + ex.Message;
            }
            return rpta;
        }

        public override int Actualizar_Sede(Lanmefen.Entities.General.Sucursal oSucursal)
        {
            int rpta = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oSucursal.ID);
                AddParamToSQLCmd(cmd, "@Sed_Descripcion", SqlDbType.VarChar, 110, ParameterDirection.Input, oSucursal.Nombre);
                AddParamToSQLCmd(cmd, "@Sed_Direccion", SqlDbType.VarChar, 100, ParameterDirection.Input, oSucursal.Direccion);
                AddParamToSQLCmd(cmd, "@Sed_Estado", SqlDbType.VarChar, 1, ParameterDirection.Input, oSucursal.Estado.Codigo);
                // Applies the same empty-to-NULL rule for DistritoID as the insert.
                if (String.IsNullOrEmpty(oSucursal.Ubigeo.DistritoID))
                {
                    AddParamToSQLCmd(cmd, "@ID_Ubigeo", SqlDbType.VarChar, 10, ParameterDirection.Input, System.DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@ID_Ubigeo", SqlDbType.VarChar, 10, ParameterDirection.Input, oSucursal.Ubigeo.DistritoID);
                }
                
                AddParamToSQLCmd(cmd, "@ID_Empresa", SqlDbType.VarChar, 3, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Sed_Codigo", SqlDbType.VarChar, 4, ParameterDirection.Input, oSucursal.Codigo);
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, ACtualizar_Sedes);
                ExecuteNonQuery(cmd);
                rpta = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (System.Exception ex)
            {
                Error = "Configuracion.DSucursal.Actualizar_Sede:" + ex.Message;
            }
            return rpta;
        }

        public override int Eliminar_Sede(Lanmefen.Entities.General.Sucursal oSucursal)
        {
            int rpta = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oSucursal.ID);
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, Eliminar_Sedes);

                ExecuteNonQuery(cmd);
                rpta = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.DSucursal.Eliminar_Sede:" + ex.Message;
            }
            return rpta;
        }

        /// <summary>
        /// Maps rows to Sucursal objects, keeping the first row for each ID, the same way the
        /// Percibo mapper does.
        /// </summary>
        private void TGenerate_Consultar_Sede_FromReader<T>(SqlDataReader returnData, ref List<Sucursal> vClass)
        {

            Lanmefen.Entities.General.Sucursal item = null;
            while (returnData.Read())
            {
                // The anonymous delegate reads the current row's ID on every comparison, so the
                // search always matches against the row being processed.
                item = vClass.Find(delegate(Lanmefen.Entities.General.Sucursal p)
                {
                    return DataAccess.ToNullInt32(returnData["ID"]) == p.ID;
                });
                if (item == null)
                {
                    item = new Lanmefen.Entities.General.Sucursal();
                    item.ID = DataAccess.ToNullInt32(returnData["ID"]);
                    item.Nombre = System.Convert.ToString(returnData["Sed_Descripcion"]);
                    item.Direccion = System.Convert.ToString(returnData["Sed_Direccion"]);
                    // Ubigeo and Empresa are filled through their members and are not created
                    // here. This relies on a new Sucursal already holding both objects.
                    item.Ubigeo.DistritoID = System.Convert.ToString(returnData["id_distrito"]);
                    item.Ubigeo.DepartamentoID = System.Convert.ToString(returnData["id_departamento"]);
                    item.Ubigeo.ProvinciaID = System.Convert.ToString(returnData["id_provincia"]);
                    item.Ubigeo.Provincia = System.Convert.ToString(returnData["provincia"]);
                    item.Ubigeo.Departamento = System.Convert.ToString(returnData["departamento"]);
                    item.Ubigeo.Distrito = System.Convert.ToString(returnData["distrito"]);
                    item.Empresa.Codigo = DataAccess.ToNullInt32(returnData["ID_Empresa"]);
                    item.Empresa.Nombre = Convert.ToString(returnData["Emp_cNombreLargo"]);
                    vClass.Add(item);
                }
            }
        }

        /// <summary>
        /// Turns each row into an Item whose Nombre is the text of the first column, whatever that
        /// column is named.
        /// </summary>
        private void TGenerate_Filtrar_FromReader<T>(SqlDataReader returnData, ref List<Item> vClass)
        {


            while (returnData.Read())
            {

                Item item = new Item
                {
                    Nombre = returnData[0].ToString()
                };
                vClass.Add(item);
            }

        }

        #region "concepto"

        /// <summary>
        /// Reads the concepts of one employee for a period. The year is taken from the class-level
        /// Anio, not from a parameter.
        /// </summary>
        public  override List<Concepto> Consultar_Concepto_Periodo(int Id_Empleado, int Id_Periodo)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_empleado", SqlDbType.Int, 0, ParameterDirection.Input, Id_Empleado);
                AddParamToSQLCmd(cmd, "@Anio", SqlDbType.Int, 0, ParameterDirection.Input, Anio);
                AddParamToSQLCmd(cmd, "@Id_Periodo", SqlDbType.Int, 0, ParameterDirection.Input, Id_Periodo);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Precibo);
                List<Concepto> lista = new List<Concepto>();
                TExecuteReaderCmd<Concepto>(cmd, TGenerate_Consultar_Concepto_FromReader<Concepto>, ref lista);
                return lista;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Concepto:" + ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Builds Concepto objects, keeping the first row for each ID. Each one gets separate Item
        /// instances for Percibos, Trabajador and Regimen.
        /// </summary>
        private void TGenerate_Consultar_Concepto_FromReader<T>(SqlDataReader returnData, ref List<Concepto> vClass)
        {

            Concepto item = null;
            while (returnData.Read())
            {
                item = vClass.Find(p => p.ID == DataAccess.ToNullInt32(returnData["ID"]));
                if (item == null)
                {
                    item = new Concepto();
                    item.Percibos = new Item { Codigo = DataAccess.ToNullInt32(returnData["Id_Percibo"]), Descripcion = returnData["Per_Descrip"].ToString() };
                    item.Trabajador = new Item { Codigo = DataAccess.ToNullInt32(returnData["Id_Empleado"]) };
                    // Regimen.Valor comes from Comi_Monto through Convert.ToDecimal, which throws
                    // on DBNull. Comi_Monto and Perci_Monto must therefore be non-null in every
                    // row.
                    item.Regimen = new Item { Codigo = DataAccess.ToNullInt32(returnData["Id_RegPensionario"]), Descripcion = returnData["Reg_Des"].ToString(), Valor = Convert.ToDecimal(returnData["Comi_Monto"]) };
                    item.Monto = Convert.ToDecimal(returnData["Perci_Monto"]);
                    // ID is set after the nested items, but before Add, so later lookups in this
                    // same call can find it.
                    item.ID = DataAccess.ToNullInt32(returnData["ID"]);
                    vClass.Add(item);
                }

            }
        }

        public override int Insertar_Concepto(Concepto oConcepto)
        {
            int rpta = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@ID", SqlDbType.Int, 0, ParameterDirection.Input, oConcepto.ID);
                AddParamToSQLCmd(cmd, "@Id_Empleado", SqlDbType.Int, 0, ParameterDirection.Input, oConcepto.Trabajador.Codigo);
                AddParamToSQLCmd(cmd, "@Id_Percibo", SqlDbType.Int, 0, ParameterDirection.Input, oConcepto.Percibos.Codigo);
                AddParamToSQLCmd(cmd, "@Perci_Monto", SqlDbType.Float, 0, ParameterDirection.Input, oConcepto.Monto);
                // When Temporal is 0, the period and year are sent as NULL. Any other value sends
                // oConcepto.Id_Periodo and the class-level Anio. For example, Temporal 1 with
                // Id_Periodo 3 sends 3 and the current Anio.
                if (oConcepto.Temporal == 0)
                {
                    AddParamToSQLCmd(cmd, "@Id_Periodo", SqlDbType.Float, 0, ParameterDirection.Input, System.DBNull.Value);
                    AddParamToSQLCmd(cmd, "@Anio", SqlDbType.Float, 0, ParameterDirection.Input, System.DBNull.Value);
                }
                else
                {
                    AddParamToSQLCmd(cmd, "@Id_Periodo", SqlDbType.Float, 0, ParameterDirection.Input, oConcepto.Id_Periodo);
                    AddParamToSQLCmd(cmd, "@Anio", SqlDbType.Float, 0, ParameterDirection.Input, Anio);
                }
                // Tipo is sent as a Float, like the period and year parameters above.
                AddParamToSQLCmd(cmd, "@Tipo", SqlDbType.Float, 0, ParameterDirection.Input, oConcepto.Tipo);
                
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_InsertarPerciboTrabajador);
                ExecuteNonQuery(cmd);
                rpta = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (System.Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Insertar_Concepto:" + ex.Message;
            }
            return rpta;
        }
        public override int Eliminar_Concepto(Concepto oConcepto)
        {
            int rpta = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id", SqlDbType.Int, 0, ParameterDirection.Input, oConcepto.ID);
                AddParamToSQLCmd(cmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.Output, 0);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_EliminarPerciboTrabajador);
                ExecuteNonQuery(cmd);
                rpta = ToNullInt32(cmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Eliminar_Concepto:" + ex.Message;
            }
            return rpta;
        }
        /// <summary>
        /// Lists concepts for a sede and a Percibo within EmpresaId. It maps rows with
        /// TGenerate_Consultar_Concepto_Trabajador_FromReader rather than the mapper used by
        /// Consultar_Concepto_Periodo.
        /// </summary>
        public override List<Concepto> Consultar_Concepto(int IdSede, int IdPercibo)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Sede", SqlDbType.Int, 0, ParameterDirection.Input, IdSede);
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Id_Percibo", SqlDbType.Int, 0, ParameterDirection.Input, IdPercibo);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Concepto_Trabajador);
                List<Concepto> lista = new List<Concepto>();
                TExecuteReaderCmd<Concepto>(cmd, TGenerate_Consultar_Concepto_Trabajador_FromReader<Concepto>, ref lista);
                return lista;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Concepto:" + ex.Message;
                return null;
            }
        }
        /// <summary>
        /// Shares its mapper with Consultar_Concepto but filters only by EmpresaId and Percibo,
        /// with no sede parameter.
        /// </summary>
        public override List<Concepto> Consultar_Concepto_Percibo(int IdPercibo)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                AddParamToSQLCmd(cmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                AddParamToSQLCmd(cmd, "@Id_Percibo", SqlDbType.Int, 0, ParameterDirection.Input, IdPercibo);
                SetCommandType(cmd, CommandType.StoredProcedure, PWR_Consultar_Concepto_ALL);
                List<Concepto> lista = new List<Concepto>();
                TExecuteReaderCmd<Concepto>(cmd, TGenerate_Consultar_Concepto_Trabajador_FromReader<Concepto>, ref lista);
                return lista;
            }
            catch (Exception ex)
            {
                Error = "Lanmefen.Data.SQLDataAccesLayer.Consultar_Concepto_Percibo:" + ex.Message;
                return null;
            }
        }
        #endregion
    }
}
