using System.Data.SqlClient;
using System.IO;
using Lanmefen.Constantes;
using Lanmefen.Utils;
using Xunit;

namespace Lanmefen.Tests
{
    [Collection("BaseDatos")]
    public class UpgrateTest
    {
        [Fact]
        public void Consultar_ListaLosScriptsAplicados()
        {
            Assert.Contains(Lanmefen.Business.Upgrate.Consultar(), u => u.ScriptName == "001_Sistemas.sql" && u.Id > 0);
        }

        private static void Ejecutar(string sql)
        {
            using (SqlConnection conexion = new SqlConnection(SqlHelper.Get_ConnectionString()))
            using (SqlCommand comando = new SqlCommand(sql, conexion))
            {
                comando.Parameters.AddWithValue("@nombre", "001_Sistemas.sql");
                conexion.Open();
                comando.ExecuteNonQuery();
            }
        }

        [Fact]
        public void CreateScritps_EscribeSoloLosPendientesEnUnaCarpetaLimpia()
        {
            string carpeta = Path.Combine(Path.GetTempPath(), "lanmefen-scripts");
            Directory.CreateDirectory(carpeta);
            File.WriteAllText(Path.Combine(carpeta, "anterior.sql"), "--");
            Globales.DIR_SCRIPTS_UPGRADE = carpeta;
            Ejecutar("DELETE FROM Sistemas.Upgrade WHERE ScriptName = @nombre");
            try
            {
                Helper.CreateScritps();
            }
            finally
            {
                Ejecutar("INSERT INTO Sistemas.Upgrade (ScriptName) VALUES (@nombre)");
            }

            string escrito = Assert.Single(Directory.GetFiles(carpeta));
            Assert.Equal("001_Sistemas.sql", Path.GetFileName(escrito));
            Assert.Contains("PW_SISTEMA_ROL_AGREGAR", File.ReadAllText(escrito));
        }
    }
}
