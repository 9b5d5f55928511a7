/*
 * Checks the Lanmefen.Business catalogue lookups against the rows of the shared test database.
 * Most read-only catalogues must return known entries with their official codes, in a fixed order
 * where the test compares whole sequences. Turno must round-trip an insert, update and delete, and
 * Ubigeo must resolve the same district through the department, province and district chain, by
 * its six-digit code and by its ID.
 */
using System.Linq;
using Lanmefen.Constantes;
using Lanmefen.Entities;
using Xunit;

namespace Lanmefen.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, which keeps the static Globales
    /// set below from being changed by another test of the collection in the middle of a run.
    /// </summary>
    [Collection("BaseDatos")]
    public class CatalogoTest
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this resets the static company globals to
        /// company 1 before each one.
        /// </summary>
        public CatalogoTest()
        {
            Globales.gEmpresaId = 1;
            Globales.gTipoEmpresa = 0;
        }

        [Fact]
        public void Catalogos_DevuelvenLasEntradasDeSuOpcionConElCodigoOficial()
        {
            // The official code sits in Tipo as text with its leading zero, while Codigo is only
            // checked to be a positive row key.
            Assert.Contains(Lanmefen.Business.TipoDocumento.Consultar(), i => i.Tipo == "01" && i.Nombre == "DOCUMENTO NACIONAL DE IDENTIDAD" && i.Codigo > 0);
            // Assert.Equal on the sequence also fixes the order and fails on any extra row.
            Assert.Equal(new[] { "MASCULINO", "FEMENINO" }, Lanmefen.Business.Sexo.Consultar().Select(i => i.Nombre));
        }

        [Fact]
        public void Catalogos_LargaDistanciaConSusColumnasYFiltroPorPadre()
        {
            // Codigo keeps the leading zero as text ("054"), while ID is the row key.
            Assert.Contains(Lanmefen.Business.LargaDistancia.Consultar(), l => l.Codigo == "054" && l.Descripcion == "AREQUIPA" && l.ID > 0);
            // Entries with no parent belong to every company type.
            Assert.Equal(new[] { "PRIVADO GENERAL - D.LEG. 728", "MICROEMPRESA - D.LEG. 1086" }, Lanmefen.Business.Comun.Consultar_Regimen_Laboral(2).Select(i => i.Nombre));
            // Passing 0 as the parent returns all four regimes of the catalogue.
            Assert.Equal(4, Lanmefen.Business.Comun.Consultar_Regimen_Laboral(0).Count);
        }

        [Fact]
        public void EPS_DevuelveLasEntidadesPrestadorasNoLaSituacionEspecial()
        {
            // The exact sequence of three names means any extra row, or a row from another
            // catalogue, fails the test.
            Assert.Equal(new[] { "RIMAC S.A. EPS", "PACIFICO S.A. EPS", "MAPFRE PERU S.A. EPS" }, Lanmefen.Business.EPS.Consultar().Select(i => i.Nombre));
        }

        [Fact]
        public void Turno_InsertarActualizarEliminar()
        {
            // Insertar returns the new row's code, which every later call uses to find the same
            // turno.
            int codigo = Lanmefen.Business.Turno.Insertar(new Item { Nombre = "R", Descripcion = "ROTATIVO" });

            Item turno = Lanmefen.Business.Turno.Consultar(codigo);
            // Fields come back swapped: the inserted Descripcion is read as Nombre and the
            // inserted Nombre as Tipo.
            Assert.Equal("ROTATIVO", turno.Nombre);
            Assert.Equal("R", turno.Tipo);
            Assert.True(Lanmefen.Business.Turno.Consultar().Count > 1);
            // Actualizar and Eliminar return the rows they affected, so 1 means exactly this turno
            // was changed.
            Assert.Equal(1, Lanmefen.Business.Turno.Actualizar(new Item { Codigo = codigo, Nombre = "RT", Descripcion = "ROTATIVO TOTAL" }));
            Assert.Equal("ROTATIVO TOTAL", Lanmefen.Business.Turno.Consultar(codigo).Nombre);
            Assert.Equal(1, Lanmefen.Business.Turno.Eliminar(new Item { Codigo = codigo }));
            // After the delete, looking up the code gives null rather than an empty Item.
            Assert.Null(Lanmefen.Business.Turno.Consultar(codigo));
        }

        [Fact]
        public void Ubigeo_DepartamentoProvinciaDistritoYPorCodigo()
        {
            Item lima = Lanmefen.Business.Ubigeo.Consultar_Departamento().Single(d => d.Nombre == "LIMA");
            // Provinces are looked up by the department's Codigo passed as a string, and come back
            // in the order LIMA, CAÑETE.
            var provincias = Lanmefen.Business.Ubigeo.Consultar_Provincia(lima.Codigo.ToString());
            Assert.Equal(new[] { "LIMA", "CAÑETE" }, provincias.Select(p => p.Nombre));
            Assert.Contains(Lanmefen.Business.Ubigeo.Consultar_Distrito(provincias[0].Codigo.ToString()), d => d.Nombre == "MIRAFLORES");

            // The six-digit code resolves to names at every level; its last two digits, "22", come
            // back as DistritoID in the lookup by ID below.
            Lanmefen.Entities.General.Ubigeo miraflores = Lanmefen.Business.Ubigeo.Consultar_Ubigeo("150122");
            Assert.Equal("LIMA", miraflores.Departamento);
            Assert.Equal("MIRAFLORES", miraflores.Distrito);
            Lanmefen.Entities.General.Ubigeo porId = Lanmefen.Business.Ubigeo.Consultar(miraflores.ID.ToString());
            Assert.Equal("22", porId.DistritoID);
            Assert.Equal("LIMA", porId.Provincia);
        }

        [Fact]
        public void MonedaYBanco_DevuelvenSusFilas()
        {
            // Currencies carry a numeric Codigo, while banks carry their SUNAT code as text
            // ("18").
            Assert.Contains(Lanmefen.Business.Comun.Consultar_Moneda(), m => m.Codigo == 2 && m.Descripcion == "US$");
            var bancos = Lanmefen.Business.Banco.Consultar();
            Assert.True(bancos.Count > 1);
            Assert.Contains(bancos, b => b.Codigo_Sunat == "18" && b.Descripcion == "BANCO DE LA NACION");
        }
    }
}
