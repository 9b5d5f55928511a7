/*
 * Tests company-level data through the business and data layers. It covers the company record with
 * its logo, attachments, branches, exchange rates, the week calendar, per-company configuration,
 * per-company table copies and the server clock. Each test works under company 1, set by the
 * constructor. The exceptions are the configuration tests, which switch the static id to 77 or 78;
 * there the first Actualizar returns a new id. Rows already seeded in the database, such as
 * company 2 and its RUC, are read as given.
 */
using System;
using System.Data;
using System.Linq;
using Lanmefen.Constantes;
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using Lanmefen.Entities.General;
using Xunit;

namespace Lanmefen.Tests
{
    [Collection("BaseDatos")]
    public class EmpresaTest
    {
        /// <summary>
        /// Runs before every test, so the company id changed by the configuration tests is reset.
        /// </summary>
        public EmpresaTest()
        {
            Globales.gEmpresaId = 1;
        }

        [Fact]
        public void Entidad_ModificarConLogoNuevo_LoGuardaYSeLeePorIdYPorRuc()
        {
            // Company 2 is seeded, and its address resolves to department AREQUIPA.
            Entidad empresa = Assert.Single(Lanmefen.Business.Entidad.Consultar_Entidad_By_Id(2));
            Assert.Equal("AREQUIPA", empresa.Ubigeo.Departamento);
            empresa.Emp_Telefono = "054-999999";
            // Each i is cast to byte, so the values wrap every 256. This gives a 9000-byte logo
            // whose content can be compared byte for byte.
            byte[] logo = Enumerable.Range(0, 9000).Select(i => (byte)i).ToArray();

            // Passing an attachment saves the logo and links it to the company. The call returns
            // the number of company rows changed.
            int filas = Lanmefen.Business.Entidad.Modificar(empresa, new Attachments { FileName = "logo", Extention = ".png", FilePath = logo, AttachmentTypeId = 1 });

            Assert.Equal(1, filas);
            // The same company is read back by its RUC, and its Id_Attachment leads to the stored
            // bytes.
            Entidad leida = Assert.Single(Lanmefen.Business.Entidad.Consultar_Entidad_By_Ruc("20100000002"));
            Assert.Equal("054-999999", leida.Emp_Telefono);
            Assert.Equal(logo, Assert.Single(Lanmefen.Business.Attachment.Consultar(leida.Id_Attachment)).FilePath);
            // Id 0 lists every company instead of just one.
            Assert.True(Lanmefen.Business.Entidad.Consultar_Entidad_By_Id(0).Count > 1);
        }

        [Fact]
        public void Modificar_Entidad_SinUbigeo_DevuelveCeroYDejaElError()
        {
            DataAccess oDatos = DataAccessHelper.GetDataAccess();

            // A company without a Ubigeo makes the update fail. It returns 0 and leaves the
            // message in Error.
            Assert.Equal(0, oDatos.Modificar_Entidad(new Entidad { ID = 1, Ubigeo = null }));
            Assert.StartsWith("VELRIVEX.Lanmefen.Data.SQLdataAccesLayer.Modificar_Entidad:", oDatos.Error);
        }

        [Fact]
        public void Attachment_InsertarYReemplazar_GuardaElArchivo()
        {
            DataAccess oDatos = DataAccessHelper.GetDataAccess();
            Attachments archivo = new Attachments { FileName = "foto", Extention = ".jpg", FilePath = new byte[] { 1, 2, 3 }, ItemOrder = 1, AttachmentTypeId = 2 };

            // Mode 1 inserts and returns the new id. The id is kept on the entity so the mode 2
            // call can target it.
            archivo.ID = oDatos.Maintenance_Attachments(archivo, 1);
            archivo.FilePath = new byte[] { 4, 5 };

            Assert.True(archivo.ID > 0);
            // Mode 2 replaces the stored file of that id and returns the same id.
            Assert.Equal(archivo.ID, oDatos.Maintenance_Attachments(archivo, 2));
            Attachments leido = Assert.Single(Lanmefen.Business.Attachment.Consultar(archivo.ID));
            Assert.Equal(new byte[] { 4, 5 }, leido.FilePath);
            // Type 0 lists all attachment types, and type 2 is an image type.
            Assert.True(Lanmefen.Business.AttachmentTypes.Consultar(0).Count > 1);
            Assert.True(Assert.Single(Lanmefen.Business.AttachmentTypes.Consultar(2)).IsImage);
        }

        [Fact]
        public void Sede_InsertarFiltrarActualizarEliminar()
        {
            Sucursal sede = new Sucursal { Codigo = "0101", Nombre = "SEDE SAN ISIDRO", Direccion = "AV. JAVIER PRADO 100", Estado = new Item { Codigo = 1 } };
            // Sucursal creates its own Ubigeo. District 5 reads back as SAN ISIDRO in LIMA.
            sede.Ubigeo.DistritoID = "5";
            sede.ID = Lanmefen.Business.Sede.Insertar(sede);
            // The second branch has neither address nor district.
            int otra = Lanmefen.Business.Sede.Insertar(new Sucursal { Codigo = "0102", Nombre = "SEDE CAÑETE", Estado = new Item { Codigo = 1 } });

            var sedes = Lanmefen.Business.Sede.Consultar(new Sucursal());
            Assert.Contains(sedes, s => s.ID == sede.ID && s.Ubigeo.Distrito == "SAN ISIDRO" && s.Ubigeo.Provincia == "LIMA" && s.Empresa.Nombre == "EMPRESA DEMO S.A.C.");
            Assert.Contains(sedes, s => s.ID == otra);
            // Searching the code column by its start, 010, finds both branches. Each item's Nombre
            // then holds the code.
            Assert.Equal(new[] { "0101", "0102" }, Lanmefen.Business.Sede.Consultar("Sed_Codigo", "010", 1).Select(i => i.Nombre));
            // Searching the description column matches text inside it (SAN IS), and Nombre then
            // holds the description.
            Assert.Equal(new[] { "SEDE SAN ISIDRO" }, Lanmefen.Business.Sede.Consultar("Sed_Descripcion", "SAN IS", 2).Select(i => i.Nombre));

            sede.Nombre = "SEDE SAN ISIDRO NORTE";
            // Actualizar and Eliminar here return the number of rows changed, 1 each.
            Assert.Equal(1, Lanmefen.Business.Sede.Actualizar(sede));
            Assert.Equal("SEDE SAN ISIDRO NORTE", Assert.Single(Lanmefen.Business.Sede.Consultar(new Sucursal { ID = sede.ID })).Nombre);
            Assert.Equal(1, Lanmefen.Business.Sede.Eliminar(sede));
            Assert.Empty(Lanmefen.Business.Sede.Consultar(new Sucursal { ID = sede.ID }));
        }

        [Fact]
        public void TipoCambio_InsertarConsultarVigenteFiltrarModificarEliminar()
        {
            int primero = Lanmefen.Business.TipoCambio.Insertar(new TipoCambio { Moneda = new Item { Codigo = 2 }, Fecha = "02/01/2030", Compra = 3.701m, Venta = 3.712m });
            int segundo = Lanmefen.Business.TipoCambio.Insertar(new TipoCambio { Moneda = new Item { Codigo = 2 }, Fecha = "05/01/2030", Compra = 3.72m, Venta = 3.73m });

            var lista = Lanmefen.Business.TipoCambio.Consultar(new TipoCambio { Moneda = new Item { Codigo = 2 } });
            // Rates come back newest date first. Other rates of the same currency in the database
            // are filtered out.
            Assert.Equal(new[] { segundo, primero }, lista.Select(t => t.ID).Where(id => id == primero || id == segundo));
            Assert.Equal("02/01/2030", lista.Single(t => t.ID == primero).Fecha);
            // The JSON is an array with one object per rate.
            Newtonsoft.Json.Linq.JArray json = Newtonsoft.Json.Linq.JArray.Parse(Lanmefen.Business.TipoCambio.JSON_TipoCambio(lista));
            Assert.Equal(lista.Count, json.Count);
            // Each JSON object names its buy rate COMPRA.
            Assert.Equal(3.72m, (decimal)json.Single(j => (int)j["ID"] == segundo)["COMPRA"]);
            // A day with no rate of its own takes the last one given before it.
            TipoCambio vigente = Lanmefen.Business.TipoCambio.Consultar(new Moneda { ID = 2 }, "04/01/2030");
            // No rate was given for 04/01/2030, so the one from 02/01 applies and not the later
            // one from 05/01.
            Assert.Equal(primero, vigente.ID);
            Assert.Equal(3.712m, vigente.Venta);
            Assert.Equal("DOLARES AMERICANOS", vigente.Moneda.Nombre);
            // Without a date, the latest rate of the currency is returned.
            Assert.Equal(segundo, Lanmefen.Business.TipoCambio.Consultar(new Moneda { ID = 2 }).ID);
            // The date column is matched by the start of its stored yyyymmdd form, and Nombre
            // returns that form.
            Assert.Equal(new[] { "20300102", "20300105" }, Lanmefen.Business.TipoCambio.Consultar("tpc_fecha", "203001", 1).Select(i => i.Nombre));

            // Modificar and Eliminar return the number of rows changed.
            Assert.Equal(1, Lanmefen.Business.TipoCambio.Modificar(new TipoCambio { ID = segundo, Moneda = new Item { Codigo = 2 }, Fecha = "05/01/2030", Compra = 3.8m, Venta = 3.81m }));
            Assert.Equal(3.81m, Assert.Single(Lanmefen.Business.TipoCambio.Consultar(new TipoCambio { ID = segundo })).Venta);
            Assert.Equal(1, Lanmefen.Business.TipoCambio.Eliminar(primero));
            Assert.Empty(Lanmefen.Business.TipoCambio.Consultar(new TipoCambio { ID = primero }));
        }

        [Fact]
        public void DiaSemana_CrearAnio_ArmaSemanasDeLunesADomingoYElAnioSeOfrece()
        {
            // 1 January 2031 is a Wednesday: the first week runs to Sunday the 5th.
            Assert.Equal(53, Lanmefen.Business.DiaSemana.Crear_DiaSemana(2031));

            // The 53 weeks are the part week 1–5 January, 51 full weeks from Monday 6 January to
            // Sunday 28 December, and the part week 29–31 December.
            var enero = Lanmefen.Business.DiaSemana.Consultar(2031, 1);
            // Weeks are listed under the month they start in. So the week from 27/01 ends 02/02
            // yet belongs to January.
            Assert.Equal(new[] { "01/01/2031", "06/01/2031", "13/01/2031", "20/01/2031", "27/01/2031" }, enero.Select(s => s.Fecha_Inicio));
            Assert.Equal("05/01/2031", enero[0].Fecha_Fin);
            Assert.Equal("02/02/2031", enero[4].Fecha_Fin);
            // The last week is cut at the end of the year, 31/12/2031.
            Assert.Equal("31/12/2031", Lanmefen.Business.DiaSemana.Consultar(2031, 12).Last().Fecha_Fin);
            // Once its weeks exist, 2031 appears among the years offered.
            Assert.Contains(Lanmefen.Business.Comun.Consultar_Anio_Cortos(), a => a.Codigo == 2031 && a.Nombre == "2031");
        }

        [Fact]
        public void Configuracion_InsertarYActualizar_SeLeePorEmpresa()
        {
            // In company 77 the first Actualizar returns a new id. A second call updates that row
            // and returns the number of rows changed, 1.
            Globales.gEmpresaId = 77;
            Lanmefen.Entities.Sistema.Configuracion conf = new Lanmefen.Entities.Sistema.Configuracion { Remuneracion = 5, HorasLey = 8, MontoBasico = 1130, PorcentajeEPS = 2.25, AutogeneraPersonal = true, Moneda_Nacional = 1 };

            conf.ID = Lanmefen.Business.Configuracion.Actualizar(conf);
            conf.Remuneracion = 6;
            conf.BonoNocturno = 123;

            Assert.True(conf.ID > 0);
            Assert.Equal(1, Lanmefen.Business.Configuracion.Actualizar(conf));
            // Consultar reads the single configuration row of the current company.
            Lanmefen.Entities.Sistema.Configuracion leida = Assert.Single(Lanmefen.Business.Configuracion.Consultar());
            Assert.Equal(conf.ID, leida.ID);
            Assert.Equal((6, 123), (leida.Remuneracion, leida.BonoNocturno));
            // Fields never set read back as 0 or false.
            Assert.Equal(0, leida.Dominical);
            Assert.Equal(1130, leida.MontoBasico);
            Assert.Equal(2.25, leida.PorcentajeEPS);
            Assert.True(leida.AutogeneraPersonal);
            Assert.False(leida.CalcularCategoria5);
        }

        [Fact]
        public void Configuracion_Consultar_DevuelveLosMontosConDecimales()
        {
            // Company 78 gives this test a configuration row apart from the previous test's.
            Globales.gEmpresaId = 78;
            Lanmefen.Business.Configuracion.Actualizar(new Lanmefen.Entities.Sistema.Configuracion { MontoBasico = 102.50m, PorcetajeQuincena = 33.33m });

            Lanmefen.Entities.Sistema.Configuracion leida = Assert.Single(Lanmefen.Business.Configuracion.Consultar());
            // The amounts keep their decimals: 102.50 and 33.33 come back unchanged.
            Assert.Equal((102.50m, 33.33m), (leida.MontoBasico, leida.PorcetajeQuincena));
        }

        [Fact]
        public void CrearYEliminarTablas_CopianYQuitanLasTablasDeLaEmpresa()
        {
            DataAccess oDatos = DataAccessHelper.GetDataAccess();

            // The first call for company 90 creates six tables and returns 6, and a second call
            // returns 0. Removing them behaves the same way, so the test leaves no tables behind.
            Assert.Equal(6, oDatos.Crear_Tablas(90));
            Assert.Equal(0, oDatos.Crear_Tablas(90));
            Assert.Equal(6, oDatos.Eliminar_Tablas(90));
            Assert.Equal(0, oDatos.Eliminar_Tablas(90));
        }

        [Fact]
        public void Consultar_Fecha_Hora_DevuelveLaHoraDelServidor()
        {
            DataTable tabla = Lanmefen.Business.Comun.Consultar_Fecha_Hora();

            DateTime fecha = (DateTime)Assert.Single(tabla.Rows.Cast<DataRow>())[0];
            // The server time must lie within five minutes either side of the local clock.
            Assert.InRange(fecha, DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));
        }
    }
}
