/*
 * Checks that DataAccess.Encrypt and Decrypt return the original text under the same 32-byte key,
 * and that the wrong key gives the empty string instead.
 */
using System;
using System.Security.Cryptography;
using Lanmefen.Data.DataAccessLayer;
using Xunit;

namespace Lanmefen.Tests
{
    /// <summary>
    /// DataAccess.Encrypt/Decrypt keep the users' credentials in the database.
    /// </summary>
    public class CifradoTest
    {
        [Fact]
        public void EncryptDecrypt_RecuperaElTextoConLaMismaClave()
        {
            DataAccess oDatos = DataAccessHelper.GetDataAccess();
            // The phrase is turned into 32 bytes once, and that same array goes to both calls,
            // which is all the round trip needs.
            byte[] clave = new PasswordDeriveBytes("frase de prueba", null).GetBytes(32);

            byte[] cifrado = oDatos.Encrypt("usuario@empresa.pe", clave);

            Assert.Equal("usuario@empresa.pe", oDatos.Decrypt(cifrado, clave));
        }

        [Fact]
        public void Decrypt_ConOtraClaveDevuelveVacio()
        {
            DataAccess oDatos = DataAccessHelper.GetDataAccess();
            // [IV de ceros]["usuario" cifrado con 32 bytes de valor 1]
            byte[] cifrado = Convert.FromBase64String("AAAAAAAAAAAAAAAAAAAAAFAdv36QZGtdPQrP5C2BXvY=");
            byte[] clave = new byte[32];

            // The call returns the empty string rather than throwing, so callers detect a wrong
            // key by an empty result.
            Assert.Equal("", oDatos.Decrypt(cifrado, clave));
            // Refills the same array in place, turning it into the key the bytes were made with.
            for (int i = 0; i < clave.Length; i++) clave[i] = 1;
            Assert.Equal("usuario", oDatos.Decrypt(cifrado, clave));
        }
    }
}
