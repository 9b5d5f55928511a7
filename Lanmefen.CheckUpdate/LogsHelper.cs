/*
 * Writes timestamped lines to a numbered file under a per-date folder inside Logs beside the
 * executable, buffering them in memory and writing when asked to flush or when the buffer passes
 * 1024 characters. The constructor opens the file, and Logs reopens one lazily after CloseLogFile,
 * always as the next unused number in that day's folder. One lock object guards the writer, stream
 * and buffer, which are either all set or all null.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Lanmefen.CheckUpdate
{
    public class LogsHelper
    {
        #region Declaracion de Variables.
        // Evita el Error de los Hilos.
        readonly object objLock = new object();

        private string LogFileName;
        private string _LogDirToday;

        FileStream LogFileStream = null;
        StreamWriter LogWriter = null;
        StringBuilder sBuilderBuff = null;

        string LogsDirectory = Application.StartupPath + @"\Logs";
        #endregion

        #region LogDirToday
        public string LogDirToday
        {
            get { return _LogDirToday; }
        }
        #endregion

        #region Constructor
        public LogsHelper()
        {
            OpenLogFile();
        }
        #endregion

        #region OpenLogFile.
        protected void OpenLogFile()
        {
            // Starts at 0 and is incremented before use, so the first candidate is 1.txt; with
            // 1.txt and 2.txt present the loop settles on 3.txt.
            int Index_File = 0;

            // Returns early when already open, so the date folder is fixed when the file opens;
            // entries written after midnight stay in the earlier day's file.
            lock (objLock)
            {
                // Valida las Variables.
                if (LogWriter != null && LogFileStream != null && sBuilderBuff != null)
                    return;

                // Recupera el Dia.
                _LogDirToday = DateTime.Now.ToString("yyyy-MM-dd");

                // Valida Existencia del Directorio.
                if (!Directory.Exists(LogsDirectory))
                    Directory.CreateDirectory(LogsDirectory);

                // Valida Existencia del Directorio.
                if (!Directory.Exists(LogsDirectory + @"\" + _LogDirToday))
                    Directory.CreateDirectory(LogsDirectory + @"\" + _LogDirToday);

                // Crea la Ubicación y Nombre.
                do
                {
                    Index_File++;
                    LogFileName = string.Format(@"{0}\{1}\{2}.txt", LogsDirectory, _LogDirToday, Index_File);
                }
                while (File.Exists(LogFileName));


                // Configura la Clase.
                LogFileStream = new FileStream(LogFileName, System.IO.FileMode.OpenOrCreate);
                LogWriter = new StreamWriter(LogFileStream);
                sBuilderBuff = new StringBuilder(1024);
            }
        }
        #endregion

        #region CloseLogFile.
        public void CloseLogFile()
        {
            // evita conflicto con los Hilos.
            lock (objLock)
            {
                // Libera la memoria.
                if (LogWriter != null)
                {
                    // Pending buffered entries are written before closing, so Close does not drop
                    // them.
                    if (sBuilderBuff.Length > 0)
                    {
                        LogWriter.WriteLine(sBuilderBuff.ToString());
                        LogWriter.Flush();
                    }

                    // Cierra la Secuencia.
                    LogWriter.Close();
                    LogFileStream.Close();
                }

                // Pone en Valores Nulos las Variables.
                sBuilderBuff = null;
                LogWriter = null;
                LogFileStream = null;
            }
        }
        #endregion

        #region Logs.
        /// <summary>
        /// Calls OpenLogFile outside the lock, so another thread may close the file before the lock
        /// is taken; the LogWriter null check covers that case, and the message is then dropped.
        /// </summary>
        public void Logs(string Msg, bool FlushData)
        {
            // Inicializa las Variables.
            OpenLogFile();

            // evita conflicto con los Hilos.
            lock (objLock)
            {
                // Valida Instancia.
                if (LogWriter != null)
                {
                    // Arma la línea de resultado, en su propia línea del buffer :)
                    if (sBuilderBuff.Length > 0)
                        sBuilderBuff.AppendLine();
                    // Each entry is stamped with local time to seven fractional-second digits,
                    // separated from the message by a tab.
                    sBuilderBuff.Append(string.Format("{0}\t{1}",
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fffffff"),
                        Msg));

                    // The buffer is written when the caller asks or once it exceeds 1024
                    // characters; a fresh builder then starts empty.
                    if (FlushData || sBuilderBuff.Length > 1024)
                    {
                        LogWriter.WriteLine(sBuilderBuff.ToString());
                        LogWriter.Flush();
                        sBuilderBuff = new StringBuilder();
                    }
                }
            }
        }
        #endregion
    }
}
