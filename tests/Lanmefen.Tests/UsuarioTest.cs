/*
 * xUnit tests for users, login, profiles, role and user permissions, branches and periods, run
 * against the shared database fixture. Users are created through the Insertar helper with a fixed
 * surname, a login built from the name and the password Clave#1, then located with Buscar. Several
 * tests skip the business layer and call the data access layer, so they can read its Error text.
 * Results are checked by id or by order, so each test works on new rows of its own rather than
 * assuming empty tables.
 */
using System.Collections.Generic;
using System.Linq;
using Lanmefen.Constantes;
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities.Seguridad;
using Lanmefen.Entities.Sistema;
using Xunit;
using Usuario = Lanmefen.Entities.Sistema.Usuario;

namespace Lanmefen.Tests
{
    /// <summary>
    /// Users, login, profiles and permissions (schema Sistemas).
    /// </summary>
    [Collection("BaseDatos")]
    public class UsuarioTest
    {
        public UsuarioTest()
        {
            // Both globals are reset for every test, because
            // Consultar_Usuario_Sucursal_ListaSusSucursalesDeLaEmpresa switches the company to 19.
            Globales.gEmpresaId = 1;
            Globales.gSistemaId = 1;
        }

        private static int Insertar(string nombre, int idRol = 1, int idPerfil = 1)
        {
            return Lanmefen.Business.Usuario.Insertar(new Usuario
            {
                Nombre = nombre, Apellido = "QUISPE", MailLogin = nombre + "@empresa.pe", MailPassword = "Clave#1",
                Id_Rol = idRol, Id_Perfil = idPerfil
            });
        }

        private static Usuario Buscar(int id)
        {
            // SingleOrDefault yields null once the user is deleted, and the delete checks below
            // rely on that.
            return Lanmefen.Business.Usuario.Consultar().SingleOrDefault(u => u.ID == id);
        }

        [Fact]
        public void Insertar_Actualizar_Eliminar_GuardaLasCredencialesCifradas()
        {
            // ana gets profile 2 and beto gets profile 3, so filtering by profile 3 below must
            // return beto and not ana.
            int id = Insertar("ana", 1, 2);
            int otro = Insertar("beto", 1, 3);

            Usuario ana = Buscar(id);
            Assert.Equal("ana@empresa.pe", ana.MailLogin);
            Assert.Equal("Clave#1", ana.MailPassword);
            // The read returns the password both in plain text and encrypted, and the two must
            // differ.
            Assert.NotEqual(ana.MailPassword, ana.MailPassword_Encrypt);
            Assert.Equal("ADMINISTRADOR", ana.Name_Rol);
            Assert.Equal("1", ana.Estado);
            Assert.NotNull(Buscar(otro));
            List<Usuario> delPerfil = Lanmefen.Business.Usuario.Consultar_Usuario(3);
            Assert.Contains(delPerfil, u => u.ID == otro);
            Assert.DoesNotContain(delPerfil, u => u.ID == id);

            ana.Apellido = "GOMEZ";
            ana.Estado = "0";
            ana.MailPassword = "Otra#2";
            // Actualizar returns the number of rows changed; the new password shows up in plain
            // text on the next read.
            Assert.Equal(1, Lanmefen.Business.Usuario.Actualizar(ana));
            ana = Buscar(id);
            Assert.Equal("GOMEZ", ana.Apellido);
            Assert.Equal("0", ana.Estado);
            Assert.Equal("Otra#2", ana.MailPassword);

            Assert.Equal(1, Lanmefen.Business.Usuario.Eliminar(id));
            Assert.Null(Buscar(id));
            // A second delete finds no row and returns 0.
            Assert.Equal(0, Lanmefen.Business.Usuario.Eliminar(id));
        }

        [Fact]
        public void Insertar_SinUsuario_DevuelveCeroYDejaElError()
        {
            DataAccess oDatos = DataAccessHelper.GetDataAccess();

            // A null user gives 0 instead of an exception, with the failure text left in Error.
            Assert.Equal(0, oDatos.Insertar_Usuario(null));
            Assert.StartsWith("SGC.Data.SQLdataAccesLayer.Insertar_Entidad:", oDatos.Error);
        }

        [Fact]
        public void ValidarAcceso_ConSuClave_EntraYCargaLasPaginasDeSuRol()
        {
            int idRol = Lanmefen.Business.Rol.Insertar(new Rol { Nombre = "CAJERO" });
            DataAccess oDatos = DataAccessHelper.GetDataAccess();
            // Pages 2 and 5 are granted and page 3 is stored inactive, so the login below loads
            // only pages 2 and 5.
            oDatos.Insertar_Permiso(idRol, 2, 1);
            oDatos.Insertar_Permiso(idRol, 5, 1);
            oDatos.Insertar_Permiso(idRol, 3, 0);
            int id = Insertar("carla", idRol);

            Respuesta resp = oDatos.ValidarAcceso("1", "CARLA@empresa.pe", "Clave#1", 1);

            Assert.Equal("OK", resp.Estado);
            Assert.Equal(id, resp.Usuario.ID);
            // A successful login also fills the static Id_Usuario global and the globals for the
            // encrypted credentials.
            Assert.Equal(id, Globales.Id_Usuario);
            Assert.Equal(resp.Usuario.MailLogin_Encrypt, Globales.User_ENCRYPTION);
            Assert.Equal(resp.Usuario.MailPassword_Encrypt, Globales.Clave_ENCRYPTION);
            Assert.Equal(new[] { 2, 5 }, resp.Seguridad.Select(s => s.ID));
            Assert.Equal("FrmEmpleado", resp.Seguridad[1].s_File);
        }

        [Fact]
        public void ValidarAcceso_ConOtraClave_DevuelveError()
        {
            Insertar("dario");

            // clave#1 differs from the stored Clave#1 only by case.
            Respuesta resp = DataAccessHelper.GetDataAccess().ValidarAcceso("1", "dario@empresa.pe", "clave#1", 1);

            Assert.Equal("ERROR", resp.Estado);
            // On failure the response still carries a Usuario, with ID 0.
            Assert.Equal(0, resp.Usuario.ID);
        }

        [Fact]
        public void Consultar_Perfil_DevuelveElPerfilDelUsuario()
        {
            int id = Insertar("elsa", 1, 2);

            Perfil perfil = Assert.Single(Lanmefen.Business.Usuario.Consultar_Perfil(id));

            Assert.Equal(2, perfil.ID);
            Assert.Equal("PLANILLERO", perfil.Per_Descripcion);
        }

        [Fact]
        public void PermisosDelRol_SeAsignanListanYEliminan()
        {
            int idRol = Lanmefen.Business.Rol.Insertar(new Rol { Nombre = "VENDEDOR" });
            DataAccess oDatos = DataAccessHelper.GetDataAccess();

            Assert.Equal(1, oDatos.Insertar_Permiso(idRol, 2, 1));
            Assert.Equal(1, oDatos.Insertar_Permiso(idRol, 5, 1));
            // Page 5 is sent again with flag 0; the checks below expect only page 2 to be active
            // and 2 rows to be deleted, one per page.
            Assert.Equal(1, oDatos.Insertar_Permiso(idRol, 5, 0));

            List<Seguridad> paginas = oDatos.Consultar_Permiso(idRol);
            Assert.Equal(new[] { 2 }, paginas.Where(p => p.s_Activo).Select(p => p.ID));
            Seguridad usuarios = paginas.Single(p => p.ID == 2);
            Assert.Equal("Usuarios", usuarios.s_Name);
            // Page 2, Usuarios, is expected to sit under page 1 at level 2.
            Assert.Equal(1, usuarios.Id_Parent);
            Assert.Equal(2, usuarios.s_Nivel);
            Assert.Contains(paginas, p => p.ID == 5 && !p.s_Activo);
            Assert.Equal(2, oDatos.Eliminar_Permiso(idRol));
            Assert.DoesNotContain(oDatos.Consultar_Permiso(idRol), p => p.s_Activo);
        }

        [Fact]
        public void PermisosDelUsuario_SeAsignanListanYEliminan()
        {
            int id = Insertar("fabio");
            DataAccess oDatos = DataAccessHelper.GetDataAccess();
            // Lists the buttons of page 2, each with its Activo flag for this user; the ids are
            // read here before any grant.
            List<Permiso> botones = oDatos.Consultar_Permiso_Usuario(2, id);

            Assert.Equal(1, oDatos.Insertar_Permiso_Usuario(id, botones[0].ID, 1));
            Assert.Equal(1, oDatos.Insertar_Permiso_Usuario(id, botones[2].ID, 1));

            botones = oDatos.Consultar_Permiso_Usuario(2, id);
            Assert.Equal(new[] { "Nuevo", "Modificar", "Eliminar" }, botones.Select(b => b.Descripcion));
            // Buttons 0 and 2 (Nuevo and Eliminar) were granted, which gives true, false, true.
            Assert.Equal(new[] { true, false, true }, botones.Select(b => b.Activo));
            Assert.Equal(2, oDatos.Eliminar_Permiso_Usuario(id));
            Assert.DoesNotContain(oDatos.Consultar_Permiso_Usuario(2, id), b => b.Activo);
        }

        [Fact]
        public void Copiar_Permisos_ReemplazaLosDelOtroUsuario()
        {
            int origen = Insertar("gloria");
            int destino = Insertar("hector");
            DataAccess oDatos = DataAccessHelper.GetDataAccess();
            // Page 5 is expected to have at least four buttons: origen gets buttons 0 and 3,
            // destino gets button 1.
            List<Permiso> botones = oDatos.Consultar_Permiso_Usuario(5, origen);
            oDatos.Insertar_Permiso_Usuario(origen, botones[0].ID, 1);
            oDatos.Insertar_Permiso_Usuario(origen, botones[3].ID, 1);
            oDatos.Insertar_Permiso_Usuario(destino, botones[1].ID, 1);

            // One permission of the destination deleted, two copied.
            Assert.Equal(3, oDatos.Copiar_Permisos(origen, destino));

            // After the copy, destino holds exactly the buttons of origen, 0 and 3.
            Assert.Equal(new[] { true, false, false, true }, oDatos.Consultar_Permiso_Usuario(5, destino).Select(b => b.Activo));
        }

        [Fact]
        public void Consultar_Usuario_DevuelveSusCredencialesCifradas()
        {
            int id = Insertar("ines");
            Usuario guardado = Buscar(id);

            // Looks the user up by name for company "1"; MailLogin and MailPassword come back
            // holding the encrypted values.
            Usuario usuario = DataAccessHelper.GetDataAccess().Consultar_Usuario("1", "ines");

            Assert.Equal(guardado.MailLogin_Encrypt, usuario.MailLogin);
            Assert.Equal(guardado.MailPassword_Encrypt, usuario.MailPassword);
            Assert.Null(DataAccessHelper.GetDataAccess().Consultar_Usuario("1", "nadie"));
        }

        [Fact]
        public void Consultar_Usuario_Sucursal_ListaSusSucursalesDeLaEmpresa()
        {
            // Company 19 applies to the user and to both branches created below; the constructor
            // restores 1 for later tests.
            Globales.gEmpresaId = 19;
            Insertar("julio");
            int lima = Lanmefen.Business.Sede.Insertar(new Lanmefen.Entities.General.Sucursal { Nombre = "LIMA" });
            int arequipa = Lanmefen.Business.Sede.Insertar(new Lanmefen.Entities.General.Sucursal { Nombre = "AREQUIPA" });

            List<Lanmefen.Entities.Item> sucursales = DataAccessHelper.GetDataAccess().Consultar_Usuario_Sucursal("19", "julio");

            Assert.Equal(new[] { "LIMA", "AREQUIPA" }, sucursales.Select(s => s.Nombre));
            Assert.Equal(new[] { lima, arequipa }, sucursales.Select(s => s.Codigo));
            // Branches come back in insertion order, with Tipo holding the company id as text;
            // asking for company 1 returns none.
            Assert.Equal("19", sucursales[0].Tipo);
            Assert.Empty(DataAccessHelper.GetDataAccess().Consultar_Usuario_Sucursal("1", "julio"));
        }

        [Fact]
        public void Consultar_Periodos_DevuelveLosDoceMeses()
        {
            List<Lanmefen.Entities.Contabilidad.Periodos> meses = Lanmefen.Business.Periodos.Consultar();

            // Codes must be exactly 1 to 12 in order, with December last.
            Assert.Equal(Enumerable.Range(1, 12), meses.Select(m => m.Codigo));
            Assert.Equal("Diciembre", meses[11].Descripcion);
        }
    }
}
