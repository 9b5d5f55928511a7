/*
 * Wraps ADO.NET calls to SQL Server for the data layer. It builds SqlCommand parameters, runs
 * commands on a new connection made from ConnectionString, and turns reader columns into typed
 * values; the role methods are the callers shown here. A caller creates a SqlCommand, adds
 * parameters with AddParamToSQLCmd, names the stored procedure with SetCommandType, then passes
 * the command to one of the Execute methods, which attach a connection, open it and dispose it
 * when done. The role methods catch every exception, write a message to Error and return a default
 * of 0, false or null, so callers learn of a failure only through that property. Most other
 * members are constants holding schema-qualified stored procedure names.
 */
using Lanmefen.Constantes;
using Lanmefen.Entities;
using Lanmefen.Entities.Asistencia;
using Lanmefen.Entities.Sistema;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace Lanmefen.Data.DataAccessLayer
{
    partial class SQLDataAccess : DataAccess
    {

       
        #region Parameters
        public void AddParamToSQLCmd(SqlCommand sqlCmd, string paramId, System.Data.SqlDbType sqlType, int paramSize, System.Data.ParameterDirection paramDirection, object paramvalue)
        {
            if (sqlCmd == null)
                throw new System.ArgumentNullException("sqlCmd");
            // The check compares against string.Empty, so it rejects only the empty string.
            if (paramId == string.Empty)
                throw new System.ArgumentOutOfRangeException("paramId");

            SqlParameter param = new SqlParameter();

            param.ParameterName = paramId;
            param.SqlDbType = sqlType;
            param.Direction = paramDirection;

            // Callers pass 0 when they want no fixed size, as Consultar_Rol does for @Id_Empresa.
            if (paramSize > 0)
                param.Size = paramSize;

            if (paramvalue != null)
                param.Value = paramvalue;

            // The parameter is added to the caller's command and stays there. Reusing the same
            // SqlCommand with the same name would add a duplicate parameter.
            sqlCmd.Parameters.Add(param);
        }
        #endregion

        #region ExecuteScalar
        /// <summary>
        /// Runs the command and returns the first column of the first row as text, or "" when there
        /// is no row. For example, a scalar result of 42 comes back as "42". A database NULL
        /// arrives as DBNull.Value, which is not null, and its ToString also gives "".
        /// </summary>
        public string ExecuteScalarCmd(SqlCommand sqlCmd)
        {
            string retval = "";

            // Every Execute method checks ConnectionString before the command, so a missing
            // connection string fails before any connection is attempted.
            if (ConnectionString == string.Empty)
                throw new System.ArgumentOutOfRangeException("ConnectionString");
            if (sqlCmd == null)
                throw new System.ArgumentNullException("sqlCmd");

            // Each call opens its own connection and disposes it at the end of the using block.
            // After return, the command still refers to that closed connection, so reusing the
            // command means passing it through another Execute method, which reassigns the
            // connection.
            using (SqlConnection sqlCon = new SqlConnection(ConnectionString))
            {
                sqlCmd.Connection = sqlCon;

                sqlCon.Open();

                object obj = sqlCmd.ExecuteScalar();
                if (obj != null)
                {
                    retval = obj.ToString();
                }
            }
            return retval;
        }
        #endregion

        #region ExecuteNONQuery
        /// <summary>
        /// Returns the count that SqlCommand.ExecuteNonQuery reports. For stored procedures that
        /// turn off row counts, ADO.NET reports -1, so callers that test for a count above zero see
        /// that as failure.
        /// </summary>
        public int ExecuteNonQuery(SqlCommand sqlCmd)
        {
            int recordsAffected = 0;

            if (ConnectionString == string.Empty)
                throw new System.ArgumentOutOfRangeException("ConnectionString");
            if (sqlCmd == null)
                throw new System.ArgumentNullException("sqlCmd");

            using (SqlConnection sqlCon = new SqlConnection(ConnectionString))
            {
                sqlCmd.Connection = sqlCon;

                sqlCon.Open();

                recordsAffected = sqlCmd.ExecuteNonQuery();
            }

            return recordsAffected;
        }
        #endregion

        #region ExecuteQueryRows
        /// <summary>
        /// Returns true when the command yields at least one row in its first result set. The rows
        /// themselves are not read; only HasRows is taken from the reader before the connection is
        /// disposed.
        /// </summary>
        public bool ExecuteQueryRows(SqlCommand sqlCmd)
        {
            bool recordsAffected = false;

            if (ConnectionString == string.Empty)
                throw new System.ArgumentOutOfRangeException("ConnectionString");
            if (sqlCmd == null)
                throw new System.ArgumentNullException("sqlCmd");

            using (SqlConnection sqlCon = new SqlConnection(ConnectionString))
            {
                sqlCmd.Connection = sqlCon;

                sqlCon.Open();

                recordsAffected = sqlCmd.ExecuteReader().HasRows;
            }

            return recordsAffected;
        }
        #endregion

        #region ExecuteDatatable
        /// <summary>
        /// Loads the whole first result set into a new DataTable. A query with no rows gives a
        /// table that has its columns but no rows.
        /// </summary>
        public DataTable ExecuteDatatable(SqlCommand sqlCmd)
        {
            DataTable table = new DataTable();

            if (ConnectionString == string.Empty)
                throw new System.ArgumentOutOfRangeException("ConnectionString");
            if (sqlCmd == null)
                throw new System.ArgumentNullException("sqlCmd");

            using (SqlConnection sqlCon = new SqlConnection(ConnectionString))
            {
                sqlCmd.Connection = sqlCon;

                // The connection is opened here, so Fill leaves it open; the enclosing using block
                // closes it.
                sqlCon.Open();

                using (SqlDataAdapter sqlDa = new SqlDataAdapter(sqlCmd))
                {
                    sqlDa.Fill(table);
                }
            }
            return table;
        }
        #endregion

        #region SetCommandType
        /// <summary>
        /// Sets both the command type and its text in one step. There is no null check, so a null
        /// command throws NullReferenceException.
        /// </summary>
        public void SetCommandType(SqlCommand sqlCmd, System.Data.CommandType cmdType, string cmdText)
        {
            sqlCmd.CommandType = cmdType;
            sqlCmd.CommandText = cmdText;
        }
        #endregion

        #region TExecuteReaderCmd
        /// <summary>
        /// Streams the command's rows to a caller-supplied builder that appends to List through the
        /// ref parameter. For example, Consultar_Rol passes TGenerate_Consultar_Rol_FromReader with
        /// an empty list and reads the filled list afterwards. The builder must consume every row
        /// before it returns, because the connection is disposed as soon as the call ends.
        /// </summary>
        public void TExecuteReaderCmd<T>(SqlCommand sqlCmd, TGenerateListFromReader<T> gcfr, ref List<T> List)
        {
            if (ConnectionString == string.Empty)
                throw new System.ArgumentOutOfRangeException("ConnectionString");
            if (sqlCmd == null)
                throw new System.ArgumentNullException("sqlCmd");

            using (SqlConnection sqlCon = new SqlConnection(ConnectionString))
            {
                sqlCmd.Connection = sqlCon;

                sqlCon.Open();

                // CommandBehavior.CloseConnection ties the connection to the reader, so closing
                // the reader also closes the connection. The using block then disposes it in any
                // case.
                gcfr(sqlCmd.ExecuteReader(CommandBehavior.CloseConnection), ref List);
            }
        }

        #endregion

        #region Create Transaction
        /// <summary>
        /// Opens a new connection and starts a transaction on it, then hands both to the caller
        /// through the returned SqlTransaction. The caller owns them: it must commit or roll back
        /// and close sqlTrs.Connection, because this method keeps no reference to either.
        /// </summary>
        public SqlTransaction CreateTransaction()
        {
            if (ConnectionString == string.Empty)
                throw new System.ArgumentOutOfRangeException("ConnectionString");

            SqlConnection sqlCon = new SqlConnection(ConnectionString);
            sqlCon.Open();
            return sqlCon.BeginTransaction();
        }
        #endregion

        #region ExecuteScalarCmd
        /// <summary>
        /// Runs a command inside a transaction that can be shared across several calls. On the
        /// first call sqlTrs is null, so a connection is opened, a transaction is begun and stored
        /// back into the caller's variable. Later calls with that same variable reuse its
        /// connection, so every command joins one unit of work. The scalar result is discarded.
        /// Commit, rollback and closing the connection are left to the caller.
        /// </summary>
        public void ExecuteScalarCmd(SqlCommand sqlCmd, ref SqlTransaction sqlTrs)
        {
            if (ConnectionString == string.Empty)
                throw new System.ArgumentOutOfRangeException("ConnectionString");
            if (sqlCmd == null)
                throw new System.ArgumentNullException("sqlCmd");

            if (sqlTrs == null)
            {
                SqlConnection sqlCon = new SqlConnection(ConnectionString);

                sqlCon.Open();

                sqlTrs = sqlCon.BeginTransaction();

                sqlCmd.Connection = sqlCon;
            }
            else
            {
                // A command inside a transaction must use the transaction's own connection; any
                // other connection makes SqlCommand throw when it executes.
                sqlCmd.Connection = sqlTrs.Connection;
            }

            if (sqlTrs == null)
                throw new System.ArgumentNullException("sqlTrs");
            // Setting Transaction is required as well as Connection. SqlClient refuses to run a
            // command on a connection with a pending local transaction unless the command is
            // enlisted in it.
            sqlCmd.Transaction = sqlTrs;

            sqlCmd.ExecuteScalar();
        }
        #endregion


        #region Get Data Reader Value
        /// <summary>
        /// Each of these readers looks the column up by name and returns a type default for NULL.
        /// GetOrdinal throws IndexOutOfRangeException when the column is missing. The unboxing cast
        /// needs the exact CLR type: a SQL float column gives double and works here, but a SQL real
        /// column gives float and fails with InvalidCastException.
        /// </summary>
        public static double returnDouble(IDataReader reader, string columnName)
        {
            if (!reader.IsDBNull(reader.GetOrdinal(columnName)))
            {
                return (double)reader[columnName];
            }
            return 0.0;
        }

        /// <summary>
        /// Needs a SQL real column, which arrives as a boxed float. A SQL float column arrives as
        /// double, and this cast would throw.
        /// </summary>
        public static float returnSingle(IDataReader reader, string columnName)
        {
            if (!reader.IsDBNull(reader.GetOrdinal(columnName)))
            {
                return (float)reader[columnName];
            }
            return 0.0F;
        }
        /// <summary>
        /// Needs a decimal or numeric column; NULL becomes 0.
        /// </summary>
        public static decimal returnDecimal(IDataReader reader, string columnName)
        {
            if (!reader.IsDBNull(reader.GetOrdinal(columnName)))
            {
                return (decimal)reader[columnName];
            }
            return 0;
        }

        /// <summary>
        /// Needs a bigint column. An int column arrives as a boxed int, which cannot be unboxed to
        /// long.
        /// </summary>
        public static long returnInt64(IDataReader reader, string columnName)
        {
            if (!reader.IsDBNull(reader.GetOrdinal(columnName)))
            {
                return (long)reader[columnName];
            }
            return 0;
        }
        /// <summary>
        /// Needs an int column; smallint or bigint values would fail the cast.
        /// </summary>
        public static int returnInt32(IDataReader reader, string columnName)
        {
            if (!reader.IsDBNull(reader.GetOrdinal(columnName)))
            {
                return (int)reader[columnName];
            }
            return 0;
        }

        /// <summary>
        /// Unlike its siblings, this one converts instead of unboxing, so a tinyint, smallint or
        /// int within range all work. For example, an int of 300 gives 300, while 40000 throws
        /// OverflowException.
        /// </summary>
        public static short returnInt16(IDataReader reader, string columnName)
        {
            if (!reader.IsDBNull(reader.GetOrdinal(columnName)))
            {
                return Convert.ToInt16(reader[columnName]);
            }
            return 0;
        }
        /// <summary>
        /// Needs a tinyint column, which SqlClient returns as byte.
        /// </summary>
        public static byte returnByte(IDataReader reader, string columnName)
        {
            if (!reader.IsDBNull(reader.GetOrdinal(columnName)))
            {
                return (byte)reader[columnName];
            }
            return 0;
        }

        /// <summary>
        /// Needs a bit column; NULL reads as false, which is indistinguishable from a stored false.
        /// </summary>
        public static bool returnBoolean(IDataReader reader, string columnName)
        {
            if (!reader.IsDBNull(reader.GetOrdinal(columnName)))
            {
                return (bool)reader[columnName];
            }
            return false;
        }

        /// <summary>
        /// NULL dates come back as 1 January 1900, parsed from the string with the current
        /// culture's rules. Callers can compare against that value to detect a missing date.
        /// </summary>
        public static DateTime returnDateTime(IDataReader reader, string columnName)
        {
            if (!reader.IsDBNull(reader.GetOrdinal(columnName)))
            {
                return (DateTime)reader[columnName];
            }
            return Convert.ToDateTime("1900/01/01");
        }

        /// <summary>
        /// Works for any column type, because it uses ToString instead of a cast. For example, an
        /// int of 5 gives "5". NULL gives "".
        /// </summary>
        public static string returnstring(IDataReader reader, string columnName)
        {
            if (!reader.IsDBNull(reader.GetOrdinal(columnName)))
            {
                return reader[columnName].ToString();
            }
            return "";
        }
        #endregion


        #region Almacen
        /// <summary>
        /// Procedure names for the role operations; the brackets quote each part of the
        /// schema-qualified name.
        /// </summary>
        private const string PW_SISTEMA_ROL_AGREGAR = "[SISTEMAS].[PW_SISTEMA_ROL_AGREGAR]";
        private const string PW_SISTEMA_ROL_MODIFICAR = "[SISTEMAS].[PW_SISTEMA_ROL_MODIFICAR]";
        private const string PW_SISTEMA_ROL_ELIMINAR = "[SISTEMAS].[PW_SISTEMA_ROL_ELIMINAR]";
        /// <summary>
        /// Runs the role query procedure. Consultar_Rol() uses it.
        /// </summary>
        private const string PW_SISTEMA_ROL_CONSULTAR = "[SISTEMAS].[PW_SISTEMA_ROL_CONSULTAR]";
        /// <summary>
        /// Used by Consultar_Rol(string) to fetch roles filtered by id, and read with the same row
        /// mapper as the full listing.
        /// </summary>
        private const string PR_SISTEMA_ROL_ID = "[SISTEMAS].[PR_SISTEMA_ROL_ID]";


        public override int Insertar_Rol(Rol obj)
        {
            int result = 0;

            try
            {
                SqlCommand sqlCmd = new SqlCommand();
                AddParamToSQLCmd(sqlCmd, "@ReturnValue", SqlDbType.Int, 4, ParameterDirection.InputOutput, 0);
                AddParamToSQLCmd(sqlCmd, "@ds_rol", SqlDbType.VarChar, 100, ParameterDirection.Input, obj.Nombre);
                SetCommandType(sqlCmd, System.Data.CommandType.StoredProcedure, PW_SISTEMA_ROL_AGREGAR);
                ExecuteNonQuery(sqlCmd);
                // The command's parameter collection still holds the output value after its
                // connection is disposed, so it can be read here.
                result = ToNullInt32(sqlCmd.Parameters["@ReturnValue"].Value);
            }
            catch (Exception ex)
            {
                // Swallows the exception. A result of 0 together with a new Error text is the only
                // sign of failure.
                Error = "Almacen.DAlmacen.Insertar_Rol:" + ex.Message;
            }

            return result;
        }
        /// <summary>
        /// Updates the name and status code of the role with obj.ID. It returns true only when at
        /// least one row is reported changed. obj.Activo must be set, since its Codigo is read; a
        /// null Activo throws inside the try and ends as false with Error set.
        /// </summary>
        public override bool Modificar_Rol(Rol obj)
        {
            bool result = false;
            try
            {
                SqlCommand sqlCmd = new SqlCommand();
                AddParamToSQLCmd(sqlCmd, "@ID", SqlDbType.Int, 4, ParameterDirection.Input, obj.ID);
                AddParamToSQLCmd(sqlCmd, "@ds_rol", SqlDbType.VarChar, 100, ParameterDirection.Input, obj.Nombre);
                AddParamToSQLCmd(sqlCmd, "@estado_rol", SqlDbType.Int, 4, ParameterDirection.Input, obj.Activo.Codigo);
                SetCommandType(sqlCmd, System.Data.CommandType.StoredProcedure, PW_SISTEMA_ROL_MODIFICAR);
                if (ExecuteNonQuery(sqlCmd) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                Error = "Almacen.DAlmacen.Modificar_Rol:" + ex.Message;
            }

            return result;
        }
        /// <summary>
        /// Deletes the role whose id is given as a string. The value goes into an Int parameter, so
        /// it is converted when the command executes: "7" works, but a non-numeric string throws,
        /// is caught, and gives false with Error set.
        /// </summary>
        public override bool Eliminar_Rol(string Id)
        {
            try
            {

                SqlCommand sqlCmd = new SqlCommand();
                AddParamToSQLCmd(sqlCmd, "@Id", SqlDbType.Int, 4, ParameterDirection.Input, Id);
                SetCommandType(sqlCmd, CommandType.StoredProcedure, PW_SISTEMA_ROL_ELIMINAR);
                if (ExecuteNonQuery(sqlCmd) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                Error = "Almacen.DAlmacen.Eliminar_Rol:" + ex.Message;
                return false;
            }


        }
        /// <summary>
        /// Lists roles for the company given by EmpresaId. It returns an empty list when no rows
        /// match, and null only when an exception occurs, so callers must check for null separately
        /// from empty.
        /// </summary>
        public override List<Rol> Consultar_Rol()
        {

            try
            {
                SqlCommand sqlCmd = new SqlCommand();
                AddParamToSQLCmd(sqlCmd, "@Id_Empresa", SqlDbType.Int, 0, ParameterDirection.Input, EmpresaId);
                SetCommandType(sqlCmd, CommandType.StoredProcedure, PW_SISTEMA_ROL_CONSULTAR);
                List<Rol> tList = new List<Rol>();
                // The list is filled in place through the ref argument by the row mapper while the
                // reader is open.
                TExecuteReaderCmd(sqlCmd, TGenerate_Consultar_Rol_FromReader<Rol>, ref tList);
                return tList;
            }
            catch (Exception ex)
            {
                Error = "Empresas.DALMACEN.Listar_ALMACEN:" + ex.Message;
                return null;
            }
        }
       
        /// <summary>
        /// Returns the roles matching one id as a list, normally of zero or one item, with the same
        /// null-on-failure rule as the full listing. ID is converted to int only at execution time,
        /// so a non-numeric value takes the catch path.
        /// </summary>
        public override List<Rol> Consultar_Rol(string ID)
        {
            {
                try
                {
                    SqlCommand sqlCmd = new SqlCommand();
                    AddParamToSQLCmd(sqlCmd, "@Id", SqlDbType.Int, 4, ParameterDirection.Input, ID);
                    SetCommandType(sqlCmd, CommandType.StoredProcedure, PR_SISTEMA_ROL_ID);
                    List<Rol> tList = new List<Rol>();
                    TExecuteReaderCmd(sqlCmd, TGenerate_Consultar_Rol_FromReader<Rol>, ref tList);
                    return tList;
                }
                catch (Exception ex)
                {
                    Error = "Empresas.DALMACEN.Listar_ALMACEN:" + ex.Message;
                    return null;
                }
            }
        }
       
        /// <summary>
        /// Maps each reader row to a Rol and appends it to vClass. It relies on the procedures
        /// returning columns id, rol_descripcion, rol_estado_id and rol_estado_des; a missing
        /// column throws IndexOutOfRangeException, which the calling Consultar_Rol catches.
        /// rol_estado_id is read twice: once as the Activo code and once to set Nro_Activo, which
        /// is true only when the code equals 1. For example, a row with status 2 gives
        /// Activo.Codigo 2 and Nro_Activo false.
        /// </summary>
        private void TGenerate_Consultar_Rol_FromReader<T>(SqlDataReader returnData, ref List<Rol> vClass)
        {

            while (returnData.Read())
            {
                Rol myEnt = new Rol
                {
                    ID = DataAccess.ToNullInt32(returnData["id"]),
                    Nombre = returnData["rol_descripcion"].ToString(),
                    Activo = new Item
                    {
                        Codigo = DataAccess.ToNullInt32(returnData["rol_estado_id"]),
                        Nombre = returnData["rol_estado_des"].ToString()
                    },
                    Nro_Activo = DataAccess.ToNullInt32(returnData["rol_estado_id"]) == 1
                };

                vClass.Add(myEnt);
            }
        }
        #endregion

        #region Seguridad
        /// <summary>
        /// Procedure names for permission, user and profile operations in the Sistemas schema; some
        /// are quoted with brackets and some are not, which SQL Server resolves the same way for
        /// these plain names.
        /// </summary>
        private const string PWR_Copiar_Permisos = "Sistemas.PWR_Copiar_Permisos";
        private const string PWR_Insertar_Permiso_Usuario = "Sistemas.PWR_Insertar_Permiso_Usuario";
        private const string PWR_Consultar_Permiso_Usuario = "Sistemas.PWR_Consultar_Permiso_Usuario";
        private const string PWR_Sistema_Permisos_Insertar = "Sistemas.PWR_Sistema_Permisos_Insertar";
        private const string PWR_Sistema_Permisos_Usuario_Eliminar = "Sistemas.PWR_Sistema_Permisos_Usuario_Eliminar";
        private const string PWR_Sistema_Permisos_Eliminar = "Sistemas.PWR_Sistema_Permisos_Eliminar";
        private const string PWR_Consultar_Permisos = "Sistemas.PWR_Consultar_Permisos";
        private const string PWR_Insertar_Usuario = "Sistemas.PWR_Insertar_Usuario";
        private const string PWR_Actualizar_Usuario = "Sistemas.PWR_Actualizar_Usuario";
        private const string PWR_Eliminar_Usuario = "Sistemas.PWR_Eliminar_Usuario";
        private const string PWR_Consultar_Usuario = "Sistemas.PWR_Consultar_Usuario";
        private const string PWR_Consultar_Perfil = "[Sistemas].[PWR_Consultar_Perfil]";
        private const string sp_usuario = "Sistemas.PR_SISTEMAS_USUARIO";
        private const string sp_usuario_consultar = "Sistemas.PR_SISTEMAS_USUARIO_CONSULTAR";
        private const string PWR_Consultar_Seguridad = "[Sistemas].[PWR_Consultar_Permisos_Empresa_By_User]";
        private const string sp_usuario_sucursal = "Sistemas.PR_SISTEMAS_USUARIO_EMPRESAS";

        /// <summary>
        /// Runs the permission-copy procedure from one user id to another and returns the
        /// affected-row count. Any exception gives 0 and sets Error, so 0 can mean either nothing
        /// copied or a failure; Error tells them apart.
        /// </summary>
        public override int Copiar_Permisos(int Id_UsuarioCopy, int Id_UsuarioPaste)
        {
            int result = 0;

            try
            {
                SqlCommand sqlCmd = new SqlCommand();
                AddParamToSQLCmd(sqlCmd, "@Id_Usuario_Copy", SqlDbType.Int, 0, ParameterDirection.Input, Id_UsuarioCopy);
                AddParamToSQLCmd(sqlCmd, "@Id_Usuario_Paste", SqlDbType.Int, 0, ParameterDirection.Input, Id_UsuarioPaste);
                SetCommandType(sqlCmd, CommandType.StoredProcedure, PWR_Copiar_Permisos);
                result = ExecuteNonQuery(sqlCmd);
            }
            catch (Exception ex)
            {
                Error = "SGC.Data.SQLdataAccesLayer.Insertar_Permiso_Usuario:" + ex.Message;
            }

            return result;
        }
        #endregion

        #region Empresa
        /// <summary>
        /// Procedure names for company-level lookups and maintenance, such as tables, years, cost
        /// centers, currency and attachments; the schema prefix chosen for each name decides which
        /// schema the procedure is looked up in.
        /// </summary>
        private const string sp_ConsultarTablas = "Empresa.sp_ConsultarTablas";
        private const string PWR_Consultar_Anios = "Empresa.PWR_Consultar_Anios";
        private const string PWR_Consultar_CentroCosto = "Planilla.PWR_Consultar_CentroCosto";
        private const string PWR_CentroCostoMat = "Planilla.PWR_CentroCostoMat";        
        private const string PRW_Mat_Configuracion = "Empresa.PRW_Mat_Configuracion";
        private const string PRW_Consultar_Configuracion = "Planilla.PRW_Consultar_Configuracion";
        private const string Consultar_Semanas = "Empresa.Consultar_Semanas";
        private const string PR_DIASEMANA_CREAR = "Planilla.PL_Semanas";
        private const string PWR_Consultar_Moneda = "Empresa.PWR_Consultar_Moneda";
        private const string PWR_Consultar_Attachment = "Almacen.PWR_Consultar_Attachment";
        private const string PWR_Consultar_AttachmentTypes = "Almacen.PWR_Consultar_AttachmentTypes";
        private const string PWR_Manteniminto_Attachment = "Almacen.PWR_Manteniminto_Attachment";
        private const string PR_MantRegimenPensionario = "Planilla.PR_MantRegimenPensionario";
        private const string PR_TIPOCAMBIO_ELIMINAR = "Empresa.pw_tipocambio_eliminar";
        #endregion

        #region Numerador
        /// <summary>
        /// Procedure names for exchange-rate insert, update, query and filter operations.
        /// </summary>
        private const string PR_TIPOCAMBIO_ACTUALIZAR = "Empresa.pw_tipocambio_actualizar";
        private const string PR_TIPOCAMBIO_INSERTAR = "Empresa.pw_tipocambio_insertar";
        private const string PR_TIPOCAMBIO_CONSULTAR = "Empresa.pr_tipocambio_consultar";
        private const string PR_TIPOCAMBIO_CONSULTAR_ITEM = "Empresa.pr_tipocambio_consultar_item";
        private const string PR_TIPOCAMBIO_FILTRAR = "Empresa.pr_tipocambio_filtrar";
        #endregion

        #region PERCIBO
        private const string PR_ConsultarTipoPercibo = "Planilla.PR_ConsultarTipoPercibo";
        #endregion

        #region MANT_TURNO
        private const string PWR_Mant_Turno = "[Planilla].[PWR_Mant_Turno]";
        #endregion

        #region UBIGEO
        /// <summary>
        /// Procedure names for location-code lookups; two are listing variants and one is a query.
        /// </summary>
        private const string PWR_Consultar_Ubigeo = "Empresa.PWR_Consultar_Ubigeo";
        private const string PR_UBIGEO_CONSULTAR = "Empresa.pr_ubigeo_consultar";
        private const string PR_UBIGEO_LISTAR = "Empresa.pr_ubigeo_listar";
        #endregion

        #region Banco
        private const string pwr_Consultar_Banco = "Empresa.pwr_Consultar_Banco";
        
        #endregion
        #region CARGO
        private const string PR_Consultar_Cargo = "Planilla.PR_Consultar_Cargo";
        private const string Cargo_Filtrar = "Planilla.Cargo_Filtrar";
        private const string PR_MantCargo = "Planilla.PR_MantCargo";
        #endregion
        #region COMISIÓN.
        private const string PR_Consultar_Comision = "Planilla.PR_Consultar_Comision";      
        private const string PR_MatComision = "Planilla.PR_MatComision";
        #endregion
        #region DEPARTAMENTO.
        private const string PR_Consultar_Departamentos = "Planilla.PR_Consultar_Departamentos";
        private const string Departamento_Filtrar = "Planilla.Departamento_Filtrar";
        private const string PR_MantDepartamento = "Planilla.PR_MantDepartamento";
        #endregion
        #region EMPLEADO.
        /// <summary>
        /// Procedure names for employee data, including contracts, salaries and the records of
        /// employees who have left.
        /// </summary>
        private const string PWR_Consultar_Empleado_DNI = "Planilla.PWR_Consultar_Empleado_DNI";
        private const string PWR_Empleado_Mat = "Planilla.PWR_Empleado_Mat";
        private const string PRW_ValidarEmpleado = "Planilla.PRW_ValidarEmpleado";
        private const string PRW_Consultar_Empleado_Cesado = "Planilla.PRW_Consultar_Empleado_Cesado";
        private const string PRW_Consultar_Empleado = "Planilla.PRW_Consultar_Empleado";
        private const string PWR_SueldoEmpleado_Mat = "Planilla.PWR_SueldoEmpleado_Mat";
        private const string PWR_ContratoPersonal_Mat = "Planilla.PWR_ContratoPersonal_Mat";
        private const string PRW_Consultar_EmpleadoId = "Planilla.PRW_Consultar_EmpleadoId";
        private const string PRW_MatCesados = "Planilla.PRW_MatCesados";
        private const string PWR_Consultar_ContratoPersonal = "Planilla.PWR_Consultar_ContratoPersonal";
        private const string PWR_Consultar_Cesados = "Planilla.PWR_Consultar_Cesados";
        private const string PWR_Eliminar_Cesado = "Planilla.PWR_Eliminar_Cesado";
        private const string PWR_Consultar_Sueldo_Empleado = "Planilla.PWR_Consultar_Sueldo_Empleado";
        private const string PWR_Actualizar_HaberBasico = "Planilla.PWR_Actualizar_HaberBasico";

        #endregion
        #region EMPRESA
        private const string PWR_Consultar_EmpresaId = "Empresa.PWR_Consultar_EmpresaId";
       
        #endregion
        #region EMPRESA.
        /// <summary>
        /// The brackets make this the same two-part name as an unbracketed one, so quoting style
        /// has no effect on which procedure runs.
        /// </summary>
        private const string PWR_Modificar_Empresa = "[Planilla].[PWR_Modificar_Empresa]";
        private const string PWR_Crear_Tablas = "Empresa.PWR_Crear_Tablas";
        private const string PWR_Eliminar_Tablas = "Empresa.PWR_Eliminar_Tablas";
        #endregion
        #region PERCIBO.
        private const string PR_Consultar_Percibo = "Planilla.PR_Consultar_Percibo";
        private const string PR_Consultar_PerciboById = "Planilla.PR_Consultar_PerciboById";
        private const string PR_MantPercibo = "Planilla.PR_MantPercibo";
        private const string pw_Percibo_Inactivar = "Planilla.pw_Percibo_Inactivar";
        private const string pw_Percibo_Activar = "Planilla.pw_Percibo_Activar";
        private const string PR_Consultar_Percibo_ALL = "Planilla.PR_Consultar_Percibo_ALL";
        #endregion
        #region PERCIBO.
        private const string PWR_Consultar_ConceptoComision = "Planilla.PWR_Consultar_ConceptoComision";
        private const string PR_Consultar_RegimenPensionario = "Planilla.PR_Consultar_RegimenPensionario";
        #endregion
        #region SEDE.
        private const string Sp_Consultar_Sede = "Planilla.Sp_Consultar_Sede";
        private const string Sede_Filtrar = "Planilla.Sede_Filtrar";
        private const string Insertar_Sedes = "Planilla.Insertar_Sede";
        private const string ACtualizar_Sedes = "Planilla.ACtualizar_Sede";
        private const string Eliminar_Sedes = "Planilla.Eliminar_Sede";
        #endregion
        #region TRABAJADOR. 
        #region PERCIBO TRABAJADOR.
        /// <summary>
        /// Names are resolved exactly as written. The schema here is spelled in lowercase while
        /// others use Planilla, so whether both reach the same schema depends on the database's
        /// collation.
        /// </summary>
        private const string PWR_Consultar_Precibo = "planilla.PWR_Consultar_Precibo";
        private const string PWR_InsertarPerciboTrabajador = "Planilla.PWR_InsertarPerciboTrabajador";
        private const string PWR_EliminarPerciboTrabajador = "Planilla.PWR_EliminarPerciboTrabajador";
        private const string PWR_Consultar_Concepto_Trabajador = "Planilla.PWR_Consultar_Concepto_Trabajador";
        private const string PWR_Consultar_Concepto_ALL = "Planilla.PWR_Consultar_Concepto_ALL";
        #endregion
        #region DERECHO HABIENTE TRABAJADOR.
        private const string PWR_Derechohabiente_Mat = "Planilla.PWR_Derechohabiente_Mat";
        #endregion
        #region DIRECCIÓN TRABAJADOR.
        private const string PWR_Direccion_Mant = "Planilla.PWR_Direccion_Mant";
        private const string PWR_Consultar_Derechohabiente = "Planilla.PWR_Consultar_Derechohabiente";
        private const string PWR_ConsultarDerechoHabiente = "Planilla.PWR_ConsultarDerechoHabiente";
        private const string PWR_Consultar_Direcciones = "planilla.PWR_Consultar_Direcciones";
        #endregion
        #region DIRECCTRABAJADOR.
        #region CONTROLASISTENCIA DIRECCIÓN TRABAJADOR.
        private const string PWR_ConstrolAsistencia = "Planilla.PWR_ConstrolAsistencia";
        #endregion
        #region INFORMEPLANILLA DIRECCIÓN TRABAJADOR.
        private const string PWR_InformePlanilla_Mant = "Planilla.PWR_InformePlanilla_Mant";
        #endregion
        #endregion
        #endregion
        #region ADELANTOQUINCENA.
        #region CONTROLADELANTOS. 
        private const string PWR_ConstrolAdelantos = "Planilla.PWR_ConstrolAdelantos";
        #endregion
        #region ADELANTOQUINCENA.
        private const string PWR_AdelantoQuincena_Mat = "Planilla.PWR_AdelantoQuincena_Mat";
        #endregion

        #endregion
        #region PLANILLA.
        #region CONTRATO.
        private const string PWR_Eliminar_Contrato = "Planilla.PWR_Eliminar_Contrato";
        private const string PWR_Eliminar_Sueldo = "Planilla.PWR_Eliminar_Sueldo";
        #endregion
        #region CONTRATO.
        /// <summary>
        /// Declared public, unlike most of the names here, so code outside this class can read it.
        /// </summary>
        public const string PWR_Calcular_Planilla_Obrero = "[Planilla].[PWR_Calcular_Planilla_Obrero]";
        private const string PWR_Calcular_Planilla = "Planilla.PWR_Calcular_Planilla";
        private const string PWR_Consultar_Proceso_Planilla = "Planilla.PWR_Consultar_Proceso_Planilla";
        private const string PWR_Envia_Historico_Planilla = "Planilla.PWR_Envia_Historico_Planilla";
        private const string PWR_Recalcula_Planilla = "Planilla.PWR_Recalcula_Planilla";
        private const string PWR_Consultar_Reporte_Planilla = "Planilla.PWR_Consultar_Reporte_Planilla";        
        private const string PWR_Generar_Boleta_Trabajador_II = "[Planilla].[PWR_Generar_Boleta_Trabajador_II]";
        private const string PWR_Generar_Boleta_Trabajador = "Planilla.PWR_Generar_Boleta_Trabajador";
        private const string PWR_Consultar_Contratos_Vencidos = "Planilla.PWR_Consultar_Contratos_Vencidos";
        #endregion
        #endregion
        #region PRUEBA PLANILLA
        private const string PWR_Calcular_Quinta_Categoria = "Planilla.PWR_Calcular_Quinta_Categoria";
        private const string PWR_Verificar_Tabla = "Planilla.PWR_Verificar_Tabla";
        private const string PWR_Consultar_Retenciones = "Planilla.PWR_Consultar_Retenciones";
        public const string PWR_Actualizar_Retenciones = "Planilla.PWR_Actualizar_Retenciones";
        private const string PWR_Actualizar_Estado_Contrato = "Planilla.PWR_Actualizar_Estado_Contrato";
        #endregion

        #region PRESTAMOS
        private const string PWR_Prestamo_Mant = "Planilla.PWR_Prestamo_Mant";
        private const string PWR_Consultar_Prestamo = "Planilla.PWR_Consultar_Prestamo";
        private const string PWR_Consultar_Cronograma_Pago = "Planilla.PWR_Consultar_Cronograma_Pago";
        private const string PWR_Consultar_Reporte_Prestamo = "Planilla.PWR_Consultar_Reporte_Prestamo";
        #endregion

        #region GRATIFICACIONES
        /// <summary>
        /// Procedure names for computing bonuses and generating their payroll run.
        /// </summary>
        private const string PWR_Calcular_Gratificaciones = "Planilla.PWR_Calcular_Gratificaciones";
        private const string PWR_Generar_Planilla_Gratificaciones = "Planilla.PWR_Generar_Planilla_Gratificaciones";
        #endregion
        
        #region CTS
        /// <summary>
        /// Procedure names for the CTS workflow: history, period, calculation, verification,
        /// insertion and cancellation.
        /// </summary>
        private const string PWR_Consultar_Histo_CTS = "Planilla.PWR_Consultar_Histo_CTS";
        private const string PWR_Consultar_Periodo_CTS = "Planilla.PWR_Consultar_Periodo_CTS";
        private const string PWR_Calcular_CTS = "Planilla.PWR_Calcular_CTS";
        private const string PWR_Verificar_CTS = "Planilla.PWR_Verificar_CTS";
        private const string PWR_Insertar_CTS = "Planilla.PWR_Insertar_CTS";
        private const string PWR_Anular_CTS = "Planilla.PWR_Anular_CTS";
        #endregion

        #region LIQUIDACION

        private const string PWR_Verifica_Fecha_Liquidacion = "Planilla.PWR_Verifica_Fecha_Liquidacion";
        private const string PWR_Calcular_Liquidacion = "Planilla.PWR_Calcular_Liquidacion";
        #endregion

        #region AFP y ESSALUD

        private const string PWR_Consultar_AFP_Mensual = "Planilla.PWR_Consultar_AFP_Mensual";
        private const string PWR_Consultar_AFP_Mensual_Resumen = "Planilla.PWR_Consultar_AFP_Mensual_Resumen";
        private const string PWR_Consultar_AFP_Anual = "Planilla.PWR_Consultar_AFP_Anual";
        private const string PWR_Consultar_EsSalud_Anual = "Planilla.PWR_Consultar_EsSalud_Anual";
        #endregion

        #region REPORTE TARDANZA

        /// <summary>
        /// Lives in the Asistencia schema, while most payroll names here use Planilla.
        /// </summary>
        private const string PWR_Reporte_Tardanza = "Asistencia.PWR_Reporte_Tardanza";
        #endregion
        #region VACACIONES

        private const string PWR_Vacaciones_Mant = "Planilla.PWR_Vacaciones_Mant";
        private const string PWR_Muestra_Vacaciones = "Planilla.PWR_Muestra_Vacaciones";
        private const string PWR_Consultar_Vacaciones = "Planilla.PWR_Consultar_Vacaciones";
        #endregion

        #region EXPORTAR TRABAJADOR EXCEL

        /// <summary>
        /// Procedure names used by the export feature for workers, employees, periods,
        /// establishments, working hours and dependants.
        /// </summary>
        private const string PWR_Exportar_Trabajador = "[Planilla].[PWR_Exportar_Trabajador]";
        private const string PWR_Exportar_Empleado = "Planilla.PWR_Exportar_Empleado";
        private const string PWR_Exportar_Periodos = "Planilla.PWR_Exportar_Periodos";
        private const string PWR_Exportar_Establecimientos = "Planilla.PWR_Exportar_Establecimientos";
        private const string PWR_Exportar_JornadaLaboral = "Planilla.PWR_Exportar_JornadaLaboral";
        private const string PWR_Exportar_DatosDha = "[Planilla].[PWR_Exportar_DatosDha]";
        #endregion

        #region ASISTENCIA

        /// <summary>
        /// Attendance procedures are split between the Asistencia and Planilla schemas; the prefix
        /// on each name decides which one is called.
        /// </summary>
        private const string PWR_Eliminar_Archivo_Temporal = "Asistencia.PWR_Eliminar_Archivo_Temporal";
       
        #region RELOJ FISICO
        private const string PWR_Mant_Relojes = "Asistencia.PWR_Mant_Relojes";
        private const string PWR_Consultar_Relojes = "Asistencia.PWR_Consultar_Relojes";
        #endregion

        #region TIPO HORARIO
        private const string PWR_Mant_TipoHorario = "Asistencia.PWR_Mant_TipoHorario";
        private const string PWR_Consultar_TipoHorario = "Asistencia.PWR_Consultar_TipoHorario";
        
        #endregion
        #region HORARIO
        private const string PWR_Consultar_Horarios = "Asistencia.PWR_Consultar_Horarios";
        private const string PWR_Insertar_Horarios = "Asistencia.PWR_Insertar_Horarios";
        #endregion
        #region DIAS NO LABORABLES
        private const string PWR_Mant_Dias_No_Laborables = "Asistencia.PWR_Mant_Dias_No_Laborables";
        private const string PWR_Consultar_Dias_No_Laborables = "Asistencia.PWR_Consultar_Dias_No_Laborables";
        #endregion
        #region ARCHIVOS DE LOS RELOJES FISICOS
        private const string PWR_Mant_Archivos_Reloj = "Asistencia.PWR_Mant_Archivos_Reloj";
        private const string PWR_Consultar_Archivos_Reloj = "Asistencia.PWR_Consultar_Archivos_Reloj";
        #endregion
        #region TEMPORAL RELOJES FISICOS
        private const string PWR_Mant_Temporal_Reloj = "Asistencia.PWR_Mant_Temporal_Reloj";
        /// <summary>
        /// These two names sit with the temporary clock-data names but point into the Planilla
        /// schema rather than Asistencia.
        /// </summary>
        private const string PWR_Ingreso_Hora_Trabajador = "Planilla.PWR_Ingreso_Hora_Trabajador";
        private const string PWR_Salida_Hora_Trabajador = "Planilla.PWR_Salida_Hora_Trabajador";
        #endregion

        #endregion
        #region AFP
        private const string PWR_Genear_AFP_Net = "Planilla.PWR_Genear_AFP_Net"; 
        #endregion

        #region FECHA HORA SISTEMA
        /// <summary>
        /// Procedure name for reading the system date and time from the database side.
        /// </summary>
        private const string PWR_Fecha_Hora_Sistema = "Planilla.PWR_Fecha_Hora_Sistema";
        #endregion

        #region BONIFICACIONES

        /// <summary>
        /// Procedure names for bonus maintenance, bonus details, bonus queries and importing clock
        /// records.
        /// </summary>
        private const string PWR_Mant_Bonificacion = "[Planilla].[PWR_Mant_Bonificacion]";
        private const string PWR_Mant_Bonificacion_Detalle = "[Planilla].[PWR_Mant_Bonificacion_Detalle]";
        private const string PWR_Consultar_Bonificaciones = "Planilla.PWR_Consultar_Bonificaciones";
        private const string PWR_USP_Importar_Marcaciones = "Planilla.PWR_USP_Importar_Marcaciones";
        #endregion
    }
}
