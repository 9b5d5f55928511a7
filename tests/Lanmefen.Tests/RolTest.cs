/*
 * xUnit tests that drive the role operations of the business layer against the database of the
 * shared "BaseDatos" collection fixture. Each test inserts its own role through Insertar and reads
 * it back with Consultar, passing the id as a string, so no test depends on rows made by another.
 * One test calls the data access layer directly so it can read its Error text.
 */
using System;
using System.Transactions;
using Lanmefen.Constantes;
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using Xunit;

namespace Lanmefen.Tests
{
    [Collection("BaseDatos")]
    public class RolTest
    {
        public RolTest()
        {
            // xUnit builds a new instance for each test, so this resets the static company id that
            // other classes in the same collection change, such as the test that sets it to 19.
            Globales.gEmpresaId = 1;
        }

        private static int Insertar(string nombre)
        {
            // Only Nombre is set, yet the assertions below expect the new role to come back
            // ACTIVO.
            return Lanmefen.Business.Rol.Insertar(new Lanmefen.Entities.Sistema.Rol { Nombre = nombre });
        }

        [Fact]
        public void Insertar_DevuelveElIdYElRolApareceActivo()
        {
            int id = Insertar("CONTADOR");

            Assert.True(id > 0);
            Lanmefen.Entities.Sistema.Rol rol = Assert.Single(Lanmefen.Business.Rol.Consultar(id.ToString()));
            Assert.Equal("CONTADOR", rol.Nombre);
            Assert.Equal("ACTIVO", rol.Activo.Nombre);
            Assert.True(rol.Nro_Activo);
            // The unfiltered list is checked with Contains rather than a count, because other
            // tests add roles to the same database.
            Assert.Contains(Lanmefen.Business.Rol.Consultar(), r => r.ID == id);
        }

        [Fact]
        public void Modificar_CambiaNombreYEstado()
        {
            int id = Insertar("ASISTENTE");

            // Codigo 0 is expected to read back as INACTIVO.
            bool ok = Lanmefen.Business.Rol.Modificar(new Lanmefen.Entities.Sistema.Rol { ID = id, Nombre = "ASISTENTE RRHH", Activo = new Item { Codigo = 0 } });

            Assert.True(ok);
            Lanmefen.Entities.Sistema.Rol rol = Assert.Single(Lanmefen.Business.Rol.Consultar(id.ToString()));
            Assert.Equal("ASISTENTE RRHH", rol.Nombre);
            Assert.Equal("INACTIVO", rol.Activo.Nombre);
        }

        [Fact]
        public void Eliminar_BorraUnaVezYLuegoDevuelveFalse()
        {
            int id = Insertar("TEMPORAL");

            Assert.True(Lanmefen.Business.Rol.Eliminar(id.ToString()));
            Assert.Empty(Lanmefen.Business.Rol.Consultar(id.ToString()));
            Assert.False(Lanmefen.Business.Rol.Eliminar(id.ToString()));
        }

        [Fact]
        public void Modificar_SinActivo_DevuelveFalseYDejaElError()
        {
            DataAccess oDatos = DataAccessHelper.GetDataAccess();

            bool ok = oDatos.Modificar_Rol(new Lanmefen.Entities.Sistema.Rol { ID = 1, Nombre = "X", Activo = null });

            Assert.False(ok);
            Assert.StartsWith("Almacen.DAlmacen.Modificar_Rol:", oDatos.Error);
        }

        [Fact]
        public void TransaccionNoCompletada_NoDejaElRol()
        {
            int id = 0;
            // Mono's System.Transactions rolls the connection's clone of the transaction back a
            // second time when the scope ends, after the server has rolled back (see README).
            Assert.Throws<ObjectDisposedException>(() =>
            {
                using (new TransactionScope())
                {
                    id = Insertar("SIN CONFIRMAR");
                    Assert.True(id > 0);
                }
            });

            // The scope is never completed, so the insert is rolled back, and no row remains for
            // the id assigned inside the scope.
            Assert.Empty(Lanmefen.Business.Rol.Consultar(id.ToString()));
        }
    }
}
