using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using Lanmefen.Constantes;
using Xunit;

namespace Lanmefen.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in (stubs/SqlServer) once for the whole run, on the port of the
    /// "CORPORATE" connection string in App.config, with the product's scripts.
    /// </summary>
    public class ServidorSql : IDisposable
    {
        private readonly Process proceso;

        public ServidorSql()
        {
            DirectoryInfo salida = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            string configuracion = salida.Parent.Name;
            DirectoryInfo raiz = salida;
            while (!File.Exists(Path.Combine(raiz.FullName, "Lanmefen.sln"))) raiz = raiz.Parent;

            string puerto = new SqlConnectionStringBuilder(SqlHelper.Get_ConnectionString()).DataSource.Split(',')[1];
            proceso = Process.Start(new ProcessStartInfo
            {
                FileName = "dotnet",
                Arguments = string.Format("\"{0}\" {1} \"{2}\"",
                    Path.Combine(raiz.FullName, "stubs", "SqlServer", "bin", configuracion, "net8.0", "SqlServer.dll"),
                    puerto,
                    Path.Combine(raiz.FullName, "Lanmefen.Query.DBSQL", "Script")),
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            string linea = proceso.StandardOutput.ReadLine();
            if (linea == null || !linea.StartsWith("LISTO")) throw new InvalidOperationException("El servidor SQL no arrancó.");
        }

        /// <summary>
        /// Runs SQL on the stand-in with the values bound as @p0, @p1...; returns the first column of
        /// the first row, or null.
        /// </summary>
        public static object Ejecutar(string sql, params object[] valores)
        {
            using (SqlConnection conexion = new SqlConnection(SqlHelper.Get_ConnectionString()))
            using (SqlCommand comando = new SqlCommand(sql, conexion))
            {
                for (int i = 0; i < valores.Length; i++) comando.Parameters.AddWithValue("@p" + i, valores[i]);
                conexion.Open();
                return comando.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            proceso.Kill();
            proceso.Dispose();
        }
    }

    [CollectionDefinition("BaseDatos")]
    public class BaseDatos : ICollectionFixture<ServidorSql>
    {
    }
}
