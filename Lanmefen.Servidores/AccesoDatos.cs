using System; 
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Lanmefen.Constantes;

namespace Lanmefen.Servidores
{
    /// <summary>
    /// Clase AccesoDatos,
    /// contiene metodos genericos para acceso en cualquier base de datos.
    /// </summary>
    internal abstract class AccesoDatos
    {
        /// <summary>
        /// Delegado generico para la consulta dinamica de datos cualquier lista en el sistema
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="returnData"></param>
        /// <param name="tempList"></param>
        public delegate void TGenerateListFromReader<T>(SqlDataReader returnData, ref List<T> tempList);

        #region Metodos Servidores
        public abstract List<Lanmefen.Entities.Server.Servidores> Consultar_Servidores();
        public abstract List<Lanmefen.Entities.Server.Servidores> Consultar_Servidores(string RucEmpresa);
        #endregion
        #region Datos para Instancia de la Base de datos
        /// <summary>
        /// Cadena de Conexion Encriptada, se desencripta segun los constantes del sistema.
        /// </summary>
        protected string ConnectionString
        {
            get
            {
                // The connection string is decrypted again on every read of this property, and
                // each Execute method reads it at least twice.
                var valor = Encryption.DecryptStringAES("<encrypted-connection-string>", "<passphrase>");

                // An empty or null result is turned into an exception here, so the later
                // comparisons with string.Empty in the Execute methods never see an empty value.
                if (string.IsNullOrEmpty(valor))
                {
                    throw new NullReferenceException("No se encontró la cadena de conexión de la Base de Datos en el archivo app.config");
                }
                return valor;
            }
        }
        #endregion
        #region Metodos para ejeccion de SQLs

        #region AddParam SQL
        /// <summary>
        /// Afregar Parametros a un requerimiento
        /// </summary>
        /// <param name="sqlCmd">Comando Query a usar</param>
        /// <param name="paramId">Nombre del parametro es el repemplazable dentro del Query</param>
        /// <param name="sqlType">Tipo en el cual se regustrara el campo</param>
        /// <param name="paramSize">Tamaño en el cual se registrara el campo</param>
        /// <param name="paramDirection">Tipo de Resultado del campo, para retornos o selecciones de datos.</param>
        /// <param name="paramvalue">Valor a Asignar</param>
        public void AddParamToSQLCmd(SqlCommand sqlCmd, string paramId, SqlDbType sqlType, int paramSize, ParameterDirection paramDirection, object paramvalue)
        {
            if (sqlCmd == null) { throw new ArgumentNullException("sqlCmd"); }
            // Only the empty string is rejected here; a null paramId passes this check.
            if (paramId == string.Empty) { throw new ArgumentOutOfRangeException("paramId"); }

            SqlParameter tmpPar = new SqlParameter();

            tmpPar.ParameterName = paramId;
            tmpPar.SqlDbType = sqlType;
            tmpPar.Direction = paramDirection;
            // A size of zero or less leaves Size unset so that the provider picks the size.
            if (paramSize > 0)
            {
                tmpPar.Size = paramSize;
            }
            // A null value is sent as DBNull, so the parameter reaches the server as NULL.
            if (paramvalue != null)
            {
                tmpPar.Value = paramvalue;
            }
            else
            {
                tmpPar.Value = DBNull.Value;
            }
            sqlCmd.Parameters.Add(tmpPar);
        }
        #endregion
        #region ExecuteScalar
        /// <summary>
        /// Ejecutar Scalar
        /// </summary>
        /// <param name="sqlCmd">Query a ejecutar</param>
        /// <returns></returns>
        public string ExecuteScalarCmd(SqlCommand sqlCmd)
        {

            string valor = "";
            if (ConnectionString == string.Empty) { throw new ArgumentOutOfRangeException("ConnectionString"); }
            if (sqlCmd == null) { throw new ArgumentNullException("sqlCmd"); }
            using (SqlConnection sqlCon = new SqlConnection(ConnectionString))
            {
                sqlCmd.Connection = sqlCon;
                sqlCon.Open();
                object value = sqlCmd.ExecuteScalar();
                // A result of DBNull is not null, so it becomes its ToString() text rather than
                // keeping the default "".
                if (value != null)
                    valor = value.ToString();
            }
            return valor;
        }
        #endregion
        #region ExecuteNonQuery
        /// <summary>
        /// Ejecutar ExecuteUpdateDelete
        /// Inser, Update, Delete, CreateTable, etc sentencias que devuelven solo el numero de filas afectadas
        /// </summary>
        /// <param name="sqlCmd"></param>
        /// <returns></returns>
        public int ExecuteNonQuery(SqlCommand sqlCmd)
        {
            int returnedRows = 0;
            if (ConnectionString == string.Empty) { throw new ArgumentOutOfRangeException("ConnectionString"); }
            if (sqlCmd == null) { throw new ArgumentNullException("sqlCmd"); }
            using (SqlConnection sqlCon = new SqlConnection(ConnectionString))
            {
                sqlCmd.Connection = sqlCon;
                sqlCon.Open();
                returnedRows = sqlCmd.ExecuteNonQuery();
            }
            return returnedRows;
        }
        /// <summary>
        /// Ejecutar ExecuteQueryRows
        /// Inser, Update, Delete, CreateTable, etc sentencias que devuelven solo un parametro true o false si se ejecuto con exito, no se usa mucho pero se dejo este metodo
        /// </summary>
        /// <param name="sqlCmd"></param>
        /// <returns></returns>
        public bool ExecuteQueryRows(SqlCommand sqlCmd)
        {
            bool returnedValue = false;
            if (ConnectionString == string.Empty) { throw new ArgumentOutOfRangeException("ConnectionString"); }
            if (sqlCmd == null) { throw new ArgumentNullException("sqlCmd"); }
            using (SqlConnection sqlCon = new SqlConnection(ConnectionString))
            {
                sqlCmd.Connection = sqlCon;
                sqlCon.Open();
                // Only reports whether at least one row came back; the reader is disposed only
                // when the connection closes at the end of the using block.
                returnedValue = sqlCmd.ExecuteReader().HasRows;
            }
            return returnedValue;
        }
        #endregion
        #region ExecuteDataTable
        /// <summary>
        /// Permite el la devolucion de los datos como un data table a manera de lectura rapida
        /// </summary>
        /// <param name="sqlCmd"></param>
        /// <returns></returns>
        public DataTable ExecuteDatatable(SqlCommand sqlCmd)
        {
            DataTable returnTable = new DataTable();
            if (ConnectionString == string.Empty) { throw new ArgumentOutOfRangeException("ConnectionString"); }
            if (sqlCmd == null) { throw new ArgumentNullException("sqlCmd"); }
            using (SqlConnection sqlCon = new SqlConnection(ConnectionString))
            {
                sqlCmd.Connection = sqlCon;
                sqlCon.Open();
                // Fill runs on the connection already opened above and leaves it open, and the
                // using block then closes it.
                using (SqlDataAdapter sda = new SqlDataAdapter(sqlCmd))
                {
                    sda.Fill(returnTable);
                }
            }
            return returnTable;
        }
        #endregion
        #region SetCommandType
        /// <summary>
        /// Se usara para especificar el comando a usar en una instancia
        /// </summary>
        /// <param name="sqlCmd"></param>
        /// <param name="cmdType">Tipo de comando a ejecutar</param>
        /// <param name="cmdText">Texto de la Query o en procedimiento.</param>
        public void SetCommandType(SqlCommand sqlCmd, CommandType cmdType, string cmdText)
        {
            sqlCmd.CommandType = cmdType;
            sqlCmd.CommandText = cmdText;
        }
        #endregion
        #region ExecuteReaderCmd
        /// <summary>
        /// Ejecuta un Comando con la lectura por linea de cada registro
        /// </summary>
        /// <param name="sqlCmd">Query o Proc a usar</param>
        /// <param name="gcfr">Metodo generico para Crear listas</param>
        /// <param name="List">Lista donde se guardaran los registros</param>
        public void TExecuteReaderCmd<T>(SqlCommand sqlCmd, TGenerateListFromReader<T> gcfr, ref List<T> List)
        {
            if (ConnectionString == string.Empty) { throw new ArgumentOutOfRangeException("ConnectionString"); }
            if (sqlCmd == null) { throw new ArgumentNullException("sqlCmd"); }
            using (SqlConnection sqlCon = new SqlConnection(ConnectionString))
            {
                sqlCmd.Connection = sqlCon;
                sqlCon.Open();
                // CloseConnection makes the reader close the connection once it is closed itself;
                // the using block still disposes the connection when the delegate returns or
                // throws.
                gcfr(sqlCmd.ExecuteReader(CommandBehavior.CloseConnection), ref List);
            }
        }
        #endregion

        #region Transacciones
        public SqlTransaction CreateTransaction()
        {
            if (ConnectionString == string.Empty) { throw new ArgumentOutOfRangeException("ConnectionString"); }

            // The connection is not disposed here and disposing the transaction does not close it:
            // Commit and Rollback clear sqlTrs.Connection, so the caller keeps that connection
            // before ending the transaction and disposes it afterwards.
            SqlConnection sqlCon = new SqlConnection(ConnectionString);
            sqlCon.Open();
            return sqlCon.BeginTransaction();
        }

        public void ExecuteScalarCmd(SqlCommand sqlCmd, ref SqlTransaction sqlTrs)
        {
            if (ConnectionString == string.Empty) { throw new ArgumentOutOfRangeException("ConnectionString"); }
            if (sqlCmd == null) { throw new ArgumentNullException("sqlCmd"); }
            // If no transaction was passed in, a new connection and transaction are opened and
            // handed back through the ref parameter, and the caller then owns committing them and
            // closing the connection, through sqlCmd.Connection, which Commit leaves set.
            if (sqlTrs == null)
            {
                SqlConnection cn = new SqlConnection(ConnectionString);
                cn.Open();
                sqlTrs = cn.BeginTransaction();
                sqlCmd.Connection = cn;
            }
            else
            {
                sqlCmd.Connection = sqlTrs.Connection;
            }
            if (sqlTrs == null) { throw new ArgumentNullException("sqlTrs"); }
            sqlCmd.Transaction = sqlTrs;
            // The scalar result is discarded, and nothing is committed here, so the work only
            // persists once the caller commits sqlTrs.
            sqlCmd.ExecuteScalar();
        }
        #endregion
        #endregion
    }
}
