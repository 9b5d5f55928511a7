/*
 * Fills a Word document built from a template. The constructor copies the template to a
 * destination path, overwriting any file already there, and opens that copy in a hidden Word
 * instance. Callers then run FindAndReplace for each text, SaveDocument and CloseDocument, in that
 * order. All of these methods share wordApp and aDoc. If the constructor fails, it shows a
 * warning, quits Word and rethrows.
 */
using System.IO;
using Word = Microsoft.Office.Interop.Word;
using Lanmefen.Utils;



namespace Exports.Word
{
    public class Constancias
    {
        private Microsoft.Office.Interop.Word.Application wordApp;
        private Microsoft.Office.Interop.Word.Document aDoc;
        private object filename;
        private static object area = "area";
        private static object cargo = "cargo";
        private static object fin = "fin";
        private static object inicio = "inicio";
        private static object Trabajador = "Trabajador";
        private static object DNI = "DNI";

        /// <summary>
        /// Every optional interop argument that should keep Word's default is passed as this value
        /// by ref.
        /// </summary>
        private object missing = System.Reflection.Missing.Value;
        public Constancias(string Path_Origen, string Path_Destino)
        {
            try
            {
                // The template itself is never opened, so edits and saves reach only the
                // destination copy.
                File.Copy(Path_Origen, Path_Destino, true);

                wordApp = new Microsoft.Office.Interop.Word.Application();

                filename = Path_Destino;

                // If the file is absent, the constructor only shows a warning and leaves aDoc
                // unset.
                if (File.Exists((string)filename))
                {
                    object readOnly = false;
                    object isVisible = false;

                    wordApp.Visible = false;

                    // readOnly sits in the third argument slot so the copy can be saved, and
                    // isVisible in the twelfth so its window stays hidden.
                    aDoc = wordApp.Documents.Open(ref filename, ref missing,
                       ref readOnly, ref missing, ref missing, ref missing,
                       ref missing, ref missing, ref missing, ref missing,
                       ref missing, ref isVisible, ref missing, ref missing,
                       ref missing, ref missing);

                    // FindAndReplace works through wordApp.Selection, so this document must be the
                    // active one.
                    aDoc.Activate();
                }

                else
                {
                    SysDialogs.ShowWarningMessage("El archivo no existe.");
                }
            }

            catch (System.Exception ex)
            {
                SysDialogs.ShowWarningMessage("Error durante el proceso. Descripcion: " + ex.Message);
                // Quits the hidden Word started above; the caller gets no half-built object.
                if (wordApp != null)
                    CloseDocument();
                throw;
            }
        }

        public void SaveDocument()
        {
            try
            {
                // Writes to Path_Destino. A failure is swallowed after a warning, so the caller
                // cannot tell it happened.
                aDoc.Save();
            }

            catch
            {
                SysDialogs.ShowWarningMessage("Error durante el proceso. Descripcion: ");
            }
        }

        /// <summary>
        /// Quits the whole Word instance started by the constructor, which closes the document with
        /// it without saving; SaveDocument keeps the changes.
        /// </summary>
        public void CloseDocument()
        {
            // _Application is needed because Quit is both a method and an event on Application.
            object doNotSaveChanges = Microsoft.Office.Interop.Word.WdSaveOptions.wdDoNotSaveChanges;

            ((Microsoft.Office.Interop.Word._Application)wordApp).Quit(ref doNotSaveChanges, ref missing, ref missing);
        }

        public void FindAndReplace(object findText, object replaceText)
        {
            findAndReplace(wordApp, findText, replaceText);
        }

        /// <summary>
        /// Replaces every case-sensitive, whole-word match of findText with replaceText.
        /// wdFindContinue wraps the search from the end back to the start, so the whole document is
        /// covered wherever the selection sits. For example, with findText "DNI", a lowercase "dni"
        /// is left unchanged.
        /// </summary>
        public void findAndReplace(Microsoft.Office.Interop.Word.Application wordApp, object findText, object replaceText)
        {
            object matchCase = true;
            object matchWholeWord = true;
            object matchWildCards = false;
            object matchSoundsLike = false;
            object matchAllWordForms = false;
            object forward = true;
            object format = false;
            object matchKashida = false;
            object matchDiacritics = false;
            object matchAlefHamza = false;
            object matchControl = false;
            object replace = (int)Microsoft.Office.Interop.Word.WdReplace.wdReplaceAll;
            object wrap = (int)Microsoft.Office.Interop.Word.WdFindWrap.wdFindContinue;

            wordApp.Selection.Find.Execute(ref findText, ref matchCase, ref matchWholeWord,
                ref matchWildCards, ref matchSoundsLike, ref matchAllWordForms, ref forward, ref wrap, ref format, ref replaceText, ref replace,
                ref matchKashida, ref matchDiacritics, ref matchAlefHamza, ref matchControl);
        }
    }

}
