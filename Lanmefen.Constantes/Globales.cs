using System;
using System.Configuration;
using System.IO;

namespace Lanmefen.Constantes
{
    /// <summary>
    /// Process-wide session values and settings. The front end sets the session values after the
    /// login; the data layer reads them on every access.
    /// </summary>
    public static class Globales
    {
        #region [Sesion]

        public static bool IsWebPage = false;
        public static string gUsuario = string.Empty;
        public static int gEmpresaId;
        public static int gSistemaId;
        public static int gTipoEmpresa;
        public static int gSucursal;
        public static string gAnio = string.Empty;
        public static int gMes;
        public static string gNombreEmpresa = string.Empty;

        public static string User_ENCRYPTION = string.Empty;
        public static string Clave_ENCRYPTION = string.Empty;
        public static int Id_Usuario;

        #endregion

        #region [Configuracion]

        /// <summary>
        /// Days of a payroll month and hours of a legal working day.
        /// </summary>
        public static decimal g_Dia_Mes = 30;
        public static decimal g_Horas_Ley = 8;

        /// <summary>
        /// Folder where Helper.CreateScritps writes the pending upgrade scripts.
        /// </summary>
        public static string DIR_SCRIPTS_UPGRADE = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Scripts");

        /// <summary>
        /// Passphrase of the users' credentials, from the appSettings of the program's .config file.
        /// </summary>
        public static string PASSWORD_ENCRYPTION = ConfigurationManager.AppSettings["PASSWORD_ENCRYPTION"];

        #endregion
    }
}
