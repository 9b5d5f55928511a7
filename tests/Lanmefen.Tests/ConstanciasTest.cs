/*
 * Tests Constancias from Exports.Word, which copies a Word template to a destination and replaces
 * placeholders in the copy. Each test writes a small .docx template with OpenXml and runs
 * FindAndReplace, SaveDocument and CloseDocument on it. It then reads back the body text or the
 * runs of the result. The collection Pantalla keeps these tests from running at the same time as
 * the other tests in that collection.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Exports.Word;
using Xunit;

namespace Lanmefen.Tests
{
    /// <summary>
    /// Work certificates of Exports.Word, filled from a Word template.
    /// </summary>
    [Collection("Pantalla")]
    public class ConstanciasTest
    {
        /// <summary>
        /// InnerText joins the paragraphs with nothing between them, so the expected texts below
        /// run the sentences together.
        /// </summary>
        private static string Texto(string archivo)
        {
            using (WordprocessingDocument documento = WordprocessingDocument.Open(archivo, false))
            {
                return documento.MainDocumentPart.Document.Body.InnerText;
            }
        }

        private static Paragraph Parrafo(params string[] partes)
        {
            Paragraph parrafo = new Paragraph();
            foreach (string parte in partes)
            {
                // Each part becomes its own run, so a placeholder can be split over runs the way
                // Word splits it; Preserve keeps the spaces at the edges of a part.
                parrafo.AppendChild(new Run(new Text(parte) { Space = DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve }));
            }
            return parrafo;
        }

        /// <summary>Writes a template of these paragraphs in the temp folder and returns its path.</summary>
        private static string Plantilla(string nombre, params Paragraph[] parrafos)
        {
            // All templates share this folder, so each test uses its own file names; Create
            // overwrites a template left from an earlier run.
            string carpeta = Path.Combine(Path.GetTempPath(), "lanmefen-constancias");
            Directory.CreateDirectory(carpeta);
            string plantilla = Path.Combine(carpeta, nombre);
            using (WordprocessingDocument documento = WordprocessingDocument.Create(plantilla, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                documento.AddMainDocumentPart().Document = new Document(new Body(parrafos));
            }
            return plantilla;
        }

        [Fact]
        public void Constancia_LlenaLaCopiaYDejaLaPlantilla()
        {
            // "Traba" and "jador" are separate runs, so "Trabajador" must be found across runs.
            string plantilla = Plantilla("plantilla.docx",
                Parrafo("Se certifica que ", "Traba", "jador, con documento DNI, laboró en el área area como cargo."),
                Parrafo("Desde el inicio hasta el fin."),
                Parrafo("Trabajadores, DNIs, cargos, final y Cargo no cambian."));
            string destino = Path.Combine(Path.GetDirectoryName(plantilla), "constancia.docx");
            string original = Texto(plantilla);

            Constancias constancia = new Constancias(plantilla, destino);
            // The last paragraph shows that only whole words of matching case are replaced:
            // "Trabajadores", "DNIs", "cargos", "final" and "Cargo" stay, and in "área area" only
            // the second word changes.
            constancia.FindAndReplace("Trabajador", "ANA TORRES");
            constancia.FindAndReplace("DNI", "41234567");
            constancia.FindAndReplace("area", "Contabilidad");
            constancia.FindAndReplace("cargo", "Asistente");
            constancia.FindAndReplace("inicio", "01/03/2020");
            constancia.FindAndReplace("fin", "31/12/2023");
            constancia.SaveDocument();
            constancia.CloseDocument();

            Assert.Equal("Se certifica que ANA TORRES, con documento 41234567, laboró en el área Contabilidad como Asistente."
                + "Desde el 01/03/2020 hasta el 31/12/2023."
                + "Trabajadores, DNIs, cargos, final y Cargo no cambian.", Texto(destino));
            // The template keeps its text, so the replacements reach only the copy at destino.
            Assert.Equal(original, Texto(plantilla));
        }

        [Fact]
        public void Constancia_MarcadorPartidoEnVariosRuns_ConservaElFormatoDeCadaRun()
        {
            Paragraph parrafo = Parrafo("Se deja constancia que don(ña) ", "Traba", "jador", ", identificado(a) con documento ", "DNI");
            // ElementAt counts from zero, so "Traba", "jador" and "DNI" are bold.
            foreach (int negrita in new[] { 1, 2, 4 }) parrafo.Elements<Run>().ElementAt(negrita).PrependChild(new RunProperties(new Bold()));
            string plantilla = Plantilla("plantilla-negrita.docx", parrafo);
            string destino = Path.Combine(Path.GetDirectoryName(plantilla), "constancia-negrita.docx");

            Constancias constancia = new Constancias(plantilla, destino);
            constancia.FindAndReplace("Trabajador", "ANA TORRES");
            constancia.FindAndReplace("DNI", "41234567");
            constancia.SaveDocument();
            constancia.CloseDocument();

            using (WordprocessingDocument documento = WordprocessingDocument.Open(destino, false))
            {
                // Empty runs are skipped: "jador" is emptied once "ANA TORRES" is written into
                // "Traba", the bold run where the match starts.
                var runs = documento.MainDocumentPart.Document.Body.Descendants<Run>().Where(r => r.InnerText.Length > 0)
                    .Select(r => (r.InnerText, r.RunProperties?.Bold != null));
                Assert.Equal(new[] { ("Se deja constancia que don(ña) ", false), ("ANA TORRES", true),
                    (", identificado(a) con documento ", false), ("41234567", true) }, runs);
            }
        }

        [Fact]
        public void Constancia_CerradaSinGuardar_NoCambiaLaCopia()
        {
            string plantilla = Plantilla("plantilla-sin-guardar.docx", Parrafo("Se certifica que Trabajador laboró."));
            string destino = Path.Combine(Path.GetDirectoryName(plantilla), "constancia-sin-guardar.docx");

            Constancias constancia = new Constancias(plantilla, destino);
            constancia.FindAndReplace("Trabajador", "ANA TORRES");
            constancia.CloseDocument();

            // Without SaveDocument the copy at destino keeps the template's text, so the copy
            // exists from construction on.
            Assert.Equal("Se certifica que Trabajador laboró.", Texto(destino));
        }

        [Fact]
        public void Constancia_SinPlantilla_AvisaYLanzaElError()
        {
            string destino = Path.Combine(Path.GetTempPath(), "lanmefen-sin-plantilla.docx");
            // Deleting first ensures the last assertion shows that the failed constructor made no
            // copy, rather than passing or failing on a file from an earlier run.
            File.Delete(destino);

            // The warning dialog is answered with OK, and its title comes back to be checked.
            string titulo = Dialogos.Responder(DialogResult.OK, () =>
                Assert.Throws<FileNotFoundException>(() => new Constancias(Path.Combine(Path.GetTempPath(), "no-existe.docx"), destino)));

            Assert.Equal("Advertencia", titulo);
            Assert.False(File.Exists(destino));
        }
    }
}
