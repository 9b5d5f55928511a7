/*
 * Tests the worker business layer against a live database. Each test builds workers with Nuevo,
 * Contrato and Sueldo, stores them, reads them back with Leer or a search method, and checks what
 * was kept. Insertar and Actualizar wrap calls whose transaction scope throws after the server has
 * committed. So they assert that exception, and Insertar then finds the new worker by document in
 * company 1. HaberBasico reads the stored basic pay with plain SQL to check the value the data
 * layer derived. Every business call relies on the static company id that the constructor sets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;
using Lanmefen.Constantes;
using Lanmefen.Data.DataAccessLayer;
using Lanmefen.Entities;
using Lanmefen.Entities.Configuracion;
using Lanmefen.Entities.General;
using Lanmefen.Entities.Planilla;
using Xunit;

namespace Lanmefen.Tests
{
    /// <summary>
    /// Workers, their contracts, salaries and terminations, and their dependants (schema Planilla).
    /// </summary>
    [Collection("BaseDatos")]
    public class EmpleadoTest
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so this resets the static company id before
        /// every test. The shared BaseDatos collection stops classes that change it from running at
        /// the same time.
        /// </summary>
        public EmpleadoTest()
        {
            Globales.gEmpresaId = 1;
        }

        /// <summary>
        /// Builds a worker of branch 1 with empty contract and salary lists. The document is "4000"
        /// plus the code without its first letter, so "E7007" gives "40007007". Each test uses its
        /// own code, and so its own document, because Insertar finds the new worker by it.
        /// </summary>
        private static Empleado Nuevo(string codigo, string paterno, string nombre)
        {
            return new Empleado
            {
                Codigo = codigo, Paterno = paterno, Materno = "ROJAS", Nombre = nombre, DNI = "4000" + codigo.Substring(1),
                FechaIngreso = "01/03/2024", FechaNacimiento = "05/06/1990", TipoDocumento = new Item { Codigo = 1 },
                Categoria = new Item { Codigo = 3 }, Sede = new Sucursal { ID = 1 },
                Contrato = new List<ContratoPersonal>(), Sueldo = new List<SueldoEmpleado>()
            };
        }

        /// <summary>
        /// Every contract lasts twelve months. Fin may be empty, as for the last contract in
        /// several tests, and cuspp stays empty except where a test checks it.
        /// </summary>
        private static ContratoPersonal Contrato(int numero, string inicio, string fin, string cuspp = "")
        {
            return new ContratoPersonal { NroContrato = numero, Fecha_Ingreso = inicio, Fecha_Cese = fin, Nro_Meses = 12, Cont_Cuspp = cuspp };
        }

        private static SueldoEmpleado Sueldo(decimal monto, string aumento)
        {
            return new SueldoEmpleado { Monto = monto, Fecha_Aumento = aumento };
        }

        // Mono's System.Transactions throws when the scope ends, after the server has committed it
        // (see README), so the id the call returns is lost: the worker is found by its document.
        private static int Insertar(Empleado empleado, Attachments foto = null)
        {
            Assert.Throws<TransactionAbortedException>(() => Lanmefen.Business.Empleado.Insertar(empleado, foto));
            // The lookup uses company 1, the id the constructor stores. The same document in
            // another company gives 0, as Consultar_Id_Empleado_DevuelveElDelDocumentoEnEsaEmpresa
            // shows.
            return Lanmefen.Business.Empleado.Consultar_Id_Empleado(empleado.DNI, 1);
        }

        private static void Actualizar(Empleado empleado)
        {
            // The update goes through the same kind of transaction scope, so it throws in the same
            // way after committing.
            Assert.Throws<TransactionAbortedException>(() => Lanmefen.Business.Empleado.Actualizar(empleado, null));
        }

        private static Empleado Leer(int id)
        {
            // Consultar(id) returns a list, and Assert.Single fails the test unless exactly one
            // worker has that id.
            return Assert.Single(Lanmefen.Business.Empleado.Consultar(id));
        }

        private static decimal HaberBasico(int id)
        {
            // Nuevo never sets the basic pay, so this column shows only the value the data layer
            // derived from the salaries.
            return Convert.ToDecimal(ServidorSql.Ejecutar("SELECT Emple_HaberBasico FROM Planilla.Empleado WHERE ID = @p0", id));
        }

        [Fact]
        public void Insertar_GuardaElEmpleadoConSuFotoContratosSueldosYHaberBasico()
        {
            Empleado nuevo = Nuevo("E7001", "HUAMAN", "ROSA");
            nuevo.BancoCTS = new Banco { ID = 1 };
            nuevo.BancoRemuneracion = new Banco { ID = 2 };
            nuevo.Materno = "SANTISTEBAN";
            nuevo.Email = "rosa.huaman@empresa.com.pe";
            nuevo.Ubigeo_Trabajador = new Ubigeo { DistritoID = "4" };
            nuevo.DepartamentoID = new Departamento { ID = 5 };
            nuevo.Contrato.Add(Contrato(1, "01/03/2023", "29/02/2024"));
            nuevo.Contrato.Add(Contrato(2, "01/03/2024", "", "CUSPP2"));
            nuevo.Sueldo.Add(Sueldo(1200m, "01/03/2023"));
            nuevo.Sueldo.Add(Sueldo(1500m, "15/03/2024"));
            Attachments foto = new Attachments { FileName = "rosa", Extention = ".jpg", FilePath = new byte[] { 1, 2 }, AttachmentTypeId = 2 };

            // The photo is saved together with the worker in the same call.
            int id = Insertar(nuevo, foto);

            Empleado guardado = Leer(id);
            Assert.Equal("E7001", guardado.Codigo);
            Assert.Equal("01/03/2024", guardado.FechaIngreso);
            Assert.Equal("DOCUMENTO NACIONAL DE IDENTIDAD", guardado.TipoDocumento.Descripcion);
            // Only district 4 was given, and reading the worker fills in department 1 and province
            // 2 for it.
            Assert.Equal(new[] { "4", "1", "2" }, new[] { guardado.Ubigeo_Trabajador.DistritoID, guardado.Ubigeo_Trabajador.DepartamentoID, guardado.Ubigeo_Trabajador.ProvinciaID });
            Assert.Equal(5, guardado.DepartamentoID.ID);
            Assert.Equal(new[] { 1, 2 }, new[] { guardado.BancoCTS.ID, guardado.BancoRemuneracion.ID });
            Assert.Equal(("SANTISTEBAN", "rosa.huaman@empresa.com.pe"), (guardado.Materno, guardado.Email));
            // Equality with nuevo shows the insert writes the new attachment id back onto the
            // entity passed in. The next check makes sure it is a real id.
            Assert.Equal(nuevo.Id_Attachment, guardado.Id_Attachment);
            Assert.True(guardado.Id_Attachment > 0);
            Assert.Equal(new[] { 1, 2 }, guardado.Contrato.Select(c => c.NroContrato));
            Assert.Equal("29/02/2024", guardado.Contrato[0].Fecha_Cese);
            // The CUSPP was set only on the second contract, and it reads back as the worker's own
            // Emp_Cuspp.
            Assert.Equal("CUSPP2", guardado.Emp_Cuspp);
            Assert.Equal(new[] { 1200m, 1500m }, guardado.Sueldo.Select(s => s.Monto));
            Assert.Equal("15/03/2024", guardado.Sueldo[1].Fecha_Aumento);
            // The basic pay is the latest salary: 1500 from 15/03/2024 wins over 1200 from
            // 01/03/2023.
            Assert.Equal(1500m, HaberBasico(id));
        }

        [Fact]
        public void Actualizar_ReemplazaContratosYSueldosSoloSiVienenYRecalculaElBasico()
        {
            Empleado empleado = Nuevo("E7002", "QUISPE", "LUIS");
            empleado.Contrato.Add(Contrato(1, "01/01/2020", "31/12/2020"));
            empleado.Sueldo.Add(Sueldo(1000m, "01/01/2020"));
            int id = Insertar(empleado);

            // Starts from the stored worker so the update carries its id and the values read back.
            empleado = Leer(id);
            empleado.Nombre = "LUIS ALBERTO";
            empleado.Email = "luis.quispe@empresa.com.pe";
            empleado.Contrato = new List<ContratoPersonal>();
            empleado.Sueldo = new List<SueldoEmpleado>();
            // Empty lists leave what is stored alone: the one contract from the insert is still
            // there.
            Actualizar(empleado);
            Assert.Single(Leer(id).Contrato);

            empleado.Contrato = new List<ContratoPersonal> { Contrato(1, "01/01/2020", "31/12/2020"), Contrato(2, "01/01/2021", "") };
            empleado.Sueldo = new List<SueldoEmpleado> { Sueldo(1000m, "01/01/2020"), Sueldo(1300m, "01/01/2021") };
            // Non-empty lists replace the stored contracts and salaries. The first contract is
            // sent again, so the result holds both.
            Actualizar(empleado);

            Empleado guardado = Leer(id);
            Assert.Equal(("LUIS ALBERTO", "luis.quispe@empresa.com.pe"), (guardado.Nombre, guardado.Email));
            // After the replacement the older contract has state 0 and the newest has state 1.
            Assert.Equal(new[] { 0, 1 }, guardado.Contrato.Select(c => c.Estado));
            Assert.Equal(new[] { 1000m, 1300m }, guardado.Sueldo.Select(s => s.Monto));
            // The basic pay follows the new last salary, 1300.
            Assert.Equal(1300m, HaberBasico(id));
        }

        [Fact]
        public void Consultar_BuscaPorApellidoYEliminar_LoQuita()
        {
            int ana = Insertar(Nuevo("E7003", "PALOMINO", "ANA"));
            int beto = Insertar(Nuevo("E7004", "PALOMINO", "BETO"));

            // The surname is given in lower case and still matches both workers, listed in the
            // order of their ids.
            List<Empleado> hallados = Lanmefen.Business.Empleado.Consultar(new Empleado { Paterno = "palomino" });

            Assert.Equal(new[] { ana, beto }, hallados.Select(e => e.ID));
            // Category code 3 from Nuevo reads back as EMPLEADO, and a new worker reads back as
            // not ceased.
            Assert.Equal("EMPLEADO", hallados[0].Categoria.Nombre);
            Assert.Equal("NO", hallados[0].Cesado.Nombre);
            // Eliminar returns the id it removed, and the worker then drops out of the surname
            // search.
            Assert.Equal(ana, Lanmefen.Business.Empleado.Eliminar(new Empleado { ID = ana }));
            Assert.Equal(new[] { beto }, Lanmefen.Business.Empleado.Consultar(new Empleado { Paterno = "PALOMINO" }).Select(e => e.ID));
        }

        [Fact]
        public void Activar_Empleado_ComoCesadoLoLlevaALaBusquedaDeCesados()
        {
            int juan = Insertar(Nuevo("E7005", "CCORI", "JUAN"));
            int pedro = Insertar(Nuevo("E7006", "CCORI", "PEDRO"));
            // This third worker is never ceased, so the ceased search below must leave it out.
            Insertar(Nuevo("E7015", "CCORI", "RUTH"));

            // A Cesado code of 1 marks the worker as ceased, and the call returns the worker's id.
            Assert.Equal(juan, Lanmefen.Business.Empleado.Activar_Empleado(new Empleado { ID = juan, Cesado = new Item { Codigo = 1 } }));
            Lanmefen.Business.Empleado.Activar_Empleado(new Empleado { ID = pedro, Cesado = new Item { Codigo = 1 } });

            List<Empleado> cesados = Lanmefen.Business.Empleado.Consultar_Empleado_Cesado(new Empleado { Paterno = "CCORI" });
            Assert.Equal(new[] { juan, pedro }, cesados.Select(e => e.ID));
            Assert.Equal(new[] { 1, 1 }, cesados.Select(e => e.Cesado.Codigo));
        }

        [Fact]
        public void Validar_CuentaLosEmpleadosDeLaEmpresaConEseCodigoODocumento()
        {
            Insertar(Nuevo("E7007", "SALAS", "EVA"));

            // The code check ignores case and looks only at codes, so the worker's document given
            // as a code counts 0.
            Assert.Equal(1, Lanmefen.Business.Empleado.Validar_Codigo("e7007"));
            Assert.Equal(0, Lanmefen.Business.Empleado.Validar_Codigo("40007007"));
            // The document that Nuevo built from E7007 is 40007007.
            Assert.Equal(1, Lanmefen.Business.Empleado.Validar_DNI("40007007"));
        }

        [Fact]
        public void Consultar_Id_Empleado_DevuelveElDelDocumentoEnEsaEmpresa()
        {
            int id = Insertar(Nuevo("E7016", "ARCE", "NOE"));

            Assert.Equal(id, Lanmefen.Business.Empleado.Consultar_Id_Empleado("40007016", 1));
            // The same document in company 2 finds no worker and gives 0.
            Assert.Equal(0, Lanmefen.Business.Empleado.Consultar_Id_Empleado("40007016", 2));
        }

        [Fact]
        public void Actualizar_Foto_Empleado_EnlazaElArchivo()
        {
            int id = Insertar(Nuevo("E7012", "VEGA", "OLGA"));

            // The data-layer call links attachment 77 to the worker and returns the worker's id.
            Assert.Equal(id, DataAccessHelper.GetDataAccess().Actualizar_Foto_Empleado(new Empleado { ID = id, Id_Attachment = 77 }));

            Assert.Equal(77, Leer(id).Id_Attachment);
        }

        [Fact]
        public void Cesar_Empleado_GuardaListaCambiaYEliminaSusCeses()
        {
            int id = Insertar(Nuevo("E7008", "TORRES", "IVAN"));

            // A termination without an ID is inserted, and the call returns its new id.
            Lanmefen.Business.Empleado.Cesar_Empleado(new Cesados { Id_Empleado = id, FIngreso = "01/01/2018", FCese = "31/12/2019", Motivo = "RENUNCIA" });
            int segundo = Lanmefen.Business.Empleado.Cesar_Empleado(new Cesados { Id_Empleado = id, FIngreso = "01/01/2021", FCese = "30/06/2022", Motivo = "FIN" });
            // Passing that id back updates the same record and returns the id again. So the list
            // holds two terminations, not three.
            Assert.Equal(segundo, Lanmefen.Business.Empleado.Cesar_Empleado(new Cesados { ID = segundo, Id_Empleado = id, FIngreso = "01/01/2021", FCese = "30/06/2022", Motivo = "DESPIDO" }));

            List<Cesados> ceses = Lanmefen.Business.Empleado.Consultar_Cesado(id);
            // Terminations come back in the order they were stored, with the second one's reason
            // replaced.
            Assert.Equal(new[] { "RENUNCIA", "DESPIDO" }, ceses.Select(c => c.Motivo));
            Assert.Equal("31/12/2019", ceses[0].FCese);
            // Eliminar_Cesado removes every termination of the worker and returns how many it
            // removed, here 2.
            Assert.Equal(2, Lanmefen.Business.Empleado.Eliminar_Cesado(id));
            Assert.Empty(Lanmefen.Business.Empleado.Consultar_Cesado(id));
        }

        [Fact]
        public void Consultar_Contratos_Vencidos_ListaElUltimoContratoVencidoDeCadaEmpleado()
        {
            // A new position and department give the first worker descriptions that the report can
            // be checked against.
            int cargo = Lanmefen.Business.Cargo.Insertar(new Cargo { Codigo = "C71", Descripcion = "ALMACENERO" });
            int area = Lanmefen.Business.Departamento.Insertar(new Departamento { Codigo = "D71", Descripcion = "LOGISTICA" });
            Empleado raul = Nuevo("E7009", "MAMANI", "RAUL");
            // Nuevo sets neither Cargo_Empleado nor DepartamentoID, so these assignments rely on
            // Empleado providing both objects.
            raul.Cargo_Empleado.ID = cargo;
            raul.DepartamentoID.ID = area;
            raul.TipoContrato = new Item { Codigo = 3 };
            raul.Contrato.Add(Contrato(1, "01/02/2010", "31/07/2010"));
            Empleado sara = Nuevo("E7010", "MAMANI", "SARA");
            sara.Contrato.Add(Contrato(1, "01/01/2010", "30/06/2010"));
            Empleado tito = Nuevo("E7011", "MAMANI", "TITO");
            tito.Contrato.Add(Contrato(1, "01/01/2010", "30/06/2010"));
            // This worker's first contract ended before the cut-off date, but the second runs to
            // 31/12/2010, after it.
            tito.Contrato.Add(Contrato(2, "01/07/2010", "31/12/2010"));
            int[] ids = { Insertar(raul), Insertar(sara), Insertar(tito) };

            // The cut-off date is 31/08/2010. The filter keeps only this test's workers, since
            // other workers in the database may also have expired contracts.
            List<ContratoPersonal> vencidos = Lanmefen.Business.ContratoPersonal.Consultar_Contratos_Vencidos("31/08/2010")
                .Where(c => ids.Contains(c.Trabajador.ID)).ToList();

            // Only the first two workers are listed: the one whose contract ended 30/06/2010 comes
            // before the one ending 31/07/2010. The third is absent, since his latest contract
            // ends after the cut-off.
            Assert.Equal(new[] { ids[1], ids[0] }, vencidos.Select(c => c.Trabajador.ID));
            Empleado trabajador = vencidos[1].Trabajador;
            // The name is built from the paternal and maternal surnames, a comma, then the given
            // name. The maternal surname ROJAS comes from Nuevo.
            Assert.Equal("MAMANI ROJAS, RAUL", trabajador.Nombre);
            Assert.Equal(new[] { "ALMACENERO", "LOGISTICA", "POR INICIO O INCREMENTO DE ACTIVIDAD" },
                new[] { trabajador.Cargo_Empleado.Descripcion, trabajador.DepartamentoID.Descripcion, trabajador.TipoContrato.Descripcion });
            Assert.Equal("SEDE PRINCIPAL", trabajador.Sede.Nombre);
            Assert.Equal("31/07/2010", vencidos[1].Fecha_Cese);
            // The DataTable form of the same query gives the same workers in the same order, read
            // from its ID column.
            DataTable tabla = Lanmefen.Business.ContratoPersonal.Consultar_Contratos_Vencidos_2("31/08/2010");
            Assert.Equal(new[] { ids[1], ids[0] }, tabla.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["ID"])).Where(ids.Contains));
        }

        /// <summary>
        /// Builds a dependant of the given worker. acredita is both the bond code and the last
        /// digit of the document, so 1 gives document 71001.
        /// </summary>
        private static Derechohabiente Dependiente(int idEmpleado, string nombres, int acredita)
        {
            return new Derechohabiente
            {
                Id_Empleado = idEmpleado, Nombres = nombres, Apellido_Paterno = "CHAVEZ", Apellido_Materno = "PAZ",
                NumeroDocuemento = "7100" + acredita, FechaNacimiento = "10/10/2015", TipoDocumento = new Item { Codigo = 1 },
                AcreditaVinculo = new Item { Codigo = acredita }, Estado = new Item { Codigo = 1 }
            };
        }

        [Fact]
        public void Derechohabiente_SeGuardaConSusDireccionesCambiaDaDeBajaYElimina()
        {
            int empleado = Insertar(Nuevo("E7013", "CHAVEZ", "MARIA"));
            Derechohabiente hija = Dependiente(empleado, "LUCIA", 1);
            // A new Derechohabiente already holds a Direccion list, and each address here carries
            // only a district.
            hija.Direccion.Add(new DireccionDerechohabiente { NombreVia = "LOS PINOS", Ubigeo = new Ubigeo { DistritoID = "4" } });
            hija.Direccion.Add(new DireccionDerechohabiente { NombreVia = "LAS ROSAS", Ubigeo = new Ubigeo { DistritoID = "14" } });
            Assert.Throws<TransactionAbortedException>(() => Lanmefen.Business.Derechohabiente.Insertar(hija));
            // Dependants are also inserted inside a transaction scope, so each insert throws after
            // committing.
            Assert.Throws<TransactionAbortedException>(() => Lanmefen.Business.Derechohabiente.Insertar(Dependiente(empleado, "JORGE", 2)));

            List<Derechohabiente> lista = Lanmefen.Business.Derechohabiente.Consultar(empleado);
            Assert.Equal(new[] { "LUCIA", "JORGE" }, lista.Select(d => d.Nombres));
            // Bond codes 1 and 2 read back as HIJO and CONYUGE.
            Assert.Equal(new[] { "HIJO", "CONYUGE" }, lista.Select(d => d.Vinculo.Descripcion));
            Assert.Equal("DOCUMENTO NACIONAL DE IDENTIDAD", lista[0].TipoDocumento.Nombre);
            int idHija = lista[0].ID, idEsposo = lista[1].ID;

            Derechohabiente leida = Assert.Single(Lanmefen.Business.Derechohabiente.Consultar_Derechohabiente(idHija));
            Assert.Equal(1, leida.Vinculo.Codigo);
            // District 14 reads back with department 11.
            Assert.Equal("11", leida.Direccion[1].Ubigeo.DepartamentoID);
            leida.Nombres = "LUCIA ISABEL";
            leida.Direccion[0].NombreVia = "LOS OLIVOS";
            // The update changes the name and the first address, and the second address keeps its
            // street.
            Assert.Throws<TransactionAbortedException>(() => Lanmefen.Business.Derechohabiente.Actualizar(leida));
            leida = Lanmefen.Business.Derechohabiente.Consultar_Derechohabiente(idHija)[0];
            Assert.Equal("LUCIA ISABEL", leida.Nombres);
            Assert.Equal(new[] { "LOS OLIVOS", "LAS ROSAS" }, leida.Direccion.Select(d => d.NombreVia));

            // Estado with code 0 and a reason for leaving deactivates the spouse and returns its
            // id.
            Assert.Equal(idEsposo, Lanmefen.Business.Derechohabiente.Estado(new Derechohabiente { ID = idEsposo, Estado = new Item { Codigo = 0 }, MotivoBaja = new Item { Codigo = 2 } }));
            Assert.Equal(idHija, Lanmefen.Business.Derechohabiente.Eliminar(new Derechohabiente { ID = idHija }));
            // Eliminar removes the daughter from the list entirely, while the deactivated spouse
            // stays listed as INACTIVO.
            Assert.Equal("INACTIVO", Assert.Single(Lanmefen.Business.Derechohabiente.Consultar(empleado)).Estado.Descripcion);
        }

        [Fact]
        public void Derechohabiente_Actualizar_ConservaSuCodigoDeLargaDistancia()
        {
            Derechohabiente hijo = Dependiente(Insertar(Nuevo("E7019", "SALAS", "ROSA")), "PEDRO", 1);
            // Codigos already exists on a new Derechohabiente. Id 2 is the value the update must
            // keep.
            hijo.Codigos.ID = 2;
            Assert.Throws<TransactionAbortedException>(() => Lanmefen.Business.Derechohabiente.Insertar(hijo));
            int id = Assert.Single(Lanmefen.Business.Derechohabiente.Consultar(hijo.Id_Empleado)).ID;

            Derechohabiente leido = Lanmefen.Business.Derechohabiente.Consultar_Derechohabiente(id)[0];
            leido.Nombres = "PEDRO LUIS";
            // An empty Item leaves the document type unchosen.
            leido.TipoDocumento = new Item();
            Assert.Throws<TransactionAbortedException>(() => Lanmefen.Business.Derechohabiente.Actualizar(leido));
            // Reading after the update still shows long-distance code id 2.
            Assert.Equal(2, Lanmefen.Business.Derechohabiente.Consultar_Derechohabiente(id)[0].Codigos.ID);
            // No document type chosen is stored as NULL, as insert does.
            Assert.Equal(DBNull.Value, ServidorSql.Ejecutar("SELECT Id_TipoDocumento FROM Planilla.Derechohabiente WHERE ID = @p0", id));
        }

        [Fact]
        public void Insertar_Empleado_SinEmpleado_DevuelveCeroYDejaElError()
        {
            DataAccess oDatos = DataAccessHelper.GetDataAccess();

            // A null worker makes the data layer fail. It returns 0 and records the message, with
            // the method's prefix, in Error instead of throwing.
            Assert.Equal(0, oDatos.Insertar_Empleado(null));
            Assert.StartsWith("Lanmefen.Data.SQLDataAccesLayer.Insertar_Empleado:", oDatos.Error);
        }
    }
}
