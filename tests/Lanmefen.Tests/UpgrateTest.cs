/*
 * Tests the upgrade-script records in Sistemas.Upgrade: listing the scripts already applied, and
 * writing only the pending scripts into the folder named by Globales.DIR_SCRIPTS_UPGRADE.
 */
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

        [Fact]
        public void CreateScritps_EscribeSoloLosPendientesEnUnaCarpetaLimpia()
        {
            string carpeta = Path.Combine(Path.GetTempPath(), "lanmefen-scripts");
            Directory.CreateDirectory(carpeta);
            // This leftover file lets the single-file check below show that the folder is emptied
            // before writing.
            File.WriteAllText(Path.Combine(carpeta, "anterior.sql"), "--");
            Globales.DIR_SCRIPTS_UPGRADE = carpeta;
            // Removing the record makes 001_Sistemas.sql pending; the finally block puts it back,
            // even if CreateScritps throws, so other tests still see it applied.
            ServidorSql.Ejecutar("DELETE FROM Sistemas.Upgrade WHERE ScriptName = @p0", "001_Sistemas.sql");
            try
            {
                Helper.CreateScritps();
            }
            finally
            {
                ServidorSql.Ejecutar("INSERT INTO Sistemas.Upgrade (ScriptName) VALUES (@p0)", "001_Sistemas.sql");
            }

            string escrito = Assert.Single(Directory.GetFiles(carpeta));
            Assert.Equal("001_Sistemas.sql", Path.GetFileName(escrito));
            Assert.Contains("PW_SISTEMA_ROL_AGREGAR", File.ReadAllText(escrito));
        }
    }
}
