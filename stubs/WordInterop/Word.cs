// Stand-in for Microsoft.Office.Interop.Word (Word through COM, which this machine cannot have): only
// the members that Exports.Word calls, doing the work on .docx files with DocumentFormat.OpenXml.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml.Packaging;
using OpenXmlText = DocumentFormat.OpenXml.Wordprocessing.Text;
using OpenXmlParagraph = DocumentFormat.OpenXml.Wordprocessing.Paragraph;

namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Imitates the Word objects that Exports.Word drives, acting directly on the .docx package.
    /// Documents.Open opens the file and makes it the active document, which Application shares.
    /// Selection.Find.Execute rewrites the text of that active document, so Open must come before
    /// Execute. Quit saves each open package only when given wdSaveChanges, then disposes all of
    /// them.
    /// </summary>
    public enum WdSaveOptions { wdDoNotSaveChanges = 0, wdSaveChanges = -1, wdPromptToSaveChanges = -2 }
    public enum WdReplace { wdReplaceNone = 0, wdReplaceOne = 1, wdReplaceAll = 2 }
    public enum WdFindWrap { wdFindStop = 0, wdFindContinue = 1, wdFindAsk = 2 }

    public interface _Application
    {
        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public class Application : _Application
    {
        public Application()
        {
            Documents = new Documents(this);
            Selection = new Selection(this);
        }

        public bool Visible { get; set; }
        public Documents Documents { get; private set; }
        public Selection Selection { get; private set; }
        internal Document ActiveDocument { get; set; }

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            bool guardar = SaveChanges is WdSaveOptions && (WdSaveOptions)SaveChanges == WdSaveOptions.wdSaveChanges;
            foreach (Document doc in Documents.Abiertos)
            {
                if (guardar) doc.Save();
                doc.Cerrar();
            }
            Documents.Abiertos.Clear();
            ActiveDocument = null;
        }
    }

    public class Documents
    {
        private readonly Application app;
        internal readonly List<Document> Abiertos = new List<Document>();

        internal Documents(Application app)
        {
            this.app = app;
        }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            bool soloLectura = ReadOnly is bool && (bool)ReadOnly;
            var doc = new Document(app, WordprocessingDocument.Open((string)FileName, !soloLectura, new OpenSettings { AutoSave = false }));
            Abiertos.Add(doc);
            app.ActiveDocument = doc;
            return doc;
        }
    }

    public class Document
    {
        private readonly Application app;
        internal readonly WordprocessingDocument Paquete;

        internal Document(Application app, WordprocessingDocument paquete)
        {
            this.app = app;
            Paquete = paquete;
        }

        public void Activate()
        {
            app.ActiveDocument = this;
        }

        public void Save()
        {
            Paquete.Save();
        }

        internal void Cerrar()
        {
            Paquete.Dispose();
        }
    }

    public class Selection
    {
        internal Selection(Application app)
        {
            Find = new Find(app);
        }

        public Find Find { get; private set; }
    }

    public class Find
    {
        private readonly Application app;

        internal Find(Application app)
        {
            this.app = app;
        }

        /// <summary>
        /// Replaces the text in every paragraph of the active document's body. A replacement takes the
        /// format of the run where its match starts; the rest of the text keeps its own runs.
        /// </summary>
        public bool Execute(ref object FindText, ref object MatchCase, ref object MatchWholeWord, ref object MatchWildcards,
            ref object MatchSoundsLike, ref object MatchAllWordForms, ref object Forward, ref object Wrap, ref object Format,
            ref object ReplaceWith, ref object Replace, ref object MatchKashida, ref object MatchDiacritics,
            ref object MatchAlefHamza, ref object MatchControl)
        {
            string patron = Regex.Escape((string)FindText);
            if (MatchWholeWord is bool && (bool)MatchWholeWord) patron = @"\b" + patron + @"\b";
            var opciones = MatchCase is bool && (bool)MatchCase ? RegexOptions.None : RegexOptions.IgnoreCase;
            var regex = new Regex(patron, opciones);
            // Unlike Word, this stub ignores MatchWildcards, MatchSoundsLike, MatchAllWordForms,
            // Forward, Wrap and Format, and searches every paragraph of the body instead of
            // starting at the selection. It also replaces the first match when Replace is
            // wdReplaceNone, where Word only finds it.
            string nuevo = ReplaceWith == null ? string.Empty : ReplaceWith.ToString();
            bool todos = Replace is int && (int)Replace == (int)WdReplace.wdReplaceAll;

            bool encontrado = false;
            foreach (OpenXmlParagraph parrafo in app.ActiveDocument.Paquete.MainDocumentPart.Document.Body.Descendants<OpenXmlParagraph>())
            {
                List<OpenXmlText> textos = parrafo.Descendants<OpenXmlText>().ToList();
                string texto = string.Concat(textos.Select(t => t.Text));
                if (textos.Count == 0 || !regex.IsMatch(texto)) continue;

                encontrado = true;
                var inicios = new int[textos.Count];
                for (int i = 1; i < textos.Count; i++) inicios[i] = inicios[i - 1] + textos[i - 1].Text.Length;
                Func<int, int> run = pos => Enumerable.Range(0, textos.Count).First(i => pos < inicios[i] + textos[i].Text.Length);
                List<Match> coincidencias = regex.Matches(texto).Cast<Match>().Take(todos ? int.MaxValue : 1).ToList();
                // As Word does: the replacement takes the format of the run where the match starts,
                // the rest of the match is taken out of the runs it spans, and the other text stays
                // in its own run. Going from the last match back keeps the earlier offsets valid.
                foreach (Match m in Enumerable.Reverse(coincidencias))
                {
                    int i = run(m.Index), j = run(m.Index + m.Length - 1);
                    int fin = m.Index + m.Length - inicios[j];
                    string resto = i == j ? textos[i].Text.Substring(fin) : string.Empty;
                    textos[i].Text = textos[i].Text.Substring(0, m.Index - inicios[i]) + nuevo + resto;
                    for (int k = i + 1; k < j; k++) textos[k].Text = string.Empty;
                    if (j > i) textos[j].Text = textos[j].Text.Substring(fin);
                    textos[i].Space = textos[j].Space = DocumentFormat.OpenXml.SpaceProcessingModeValues.Preserve;
                }
                if (!todos) break;
            }
            return encontrado;
        }
    }
}
