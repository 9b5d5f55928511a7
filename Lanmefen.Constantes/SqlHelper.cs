using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace Lanmefen.Constantes
{
    public static class SqlHelper
    {
        /// <summary>
        /// Connection string "CORPORATE" of the program's .config file; empty when it is missing.
        /// </summary>
        public static string Get_ConnectionString()
        {
            ConnectionStringSettings oConexion = ConfigurationManager.ConnectionStrings["CORPORATE"];
            return oConexion == null ? string.Empty : oConexion.ConnectionString;
        }

        /// <summary>
        /// Encrypts a credential for the mobile login under Globales.PASSWORD_ENCRYPTION, as Base64 of
        /// [IV][ciphertext].
        /// </summary>
        public static string EncryptKey(string valor)
        {
            using (Rijndael objRijndael = Rijndael.Create())
            {
                objRijndael.Key = new PasswordDeriveBytes(Globales.PASSWORD_ENCRYPTION, null).GetBytes(32);
                byte[] bytSource = Encoding.UTF8.GetBytes(valor);
                byte[] bytEncrypted = objRijndael.CreateEncryptor().TransformFinalBlock(bytSource, 0, bytSource.Length);
                byte[] bytResult = new byte[objRijndael.IV.Length + bytEncrypted.Length];
                objRijndael.IV.CopyTo(bytResult, 0);
                bytEncrypted.CopyTo(bytResult, objRijndael.IV.Length);
                return Convert.ToBase64String(bytResult);
            }
        }
    }
}
