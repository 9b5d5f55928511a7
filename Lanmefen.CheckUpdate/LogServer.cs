/*
 * Static front for one shared LogsHelper: Log creates it lazily on first use, Open replaces it
 * with a fresh numbered file, and Close writes out buffered text. Close leaves the instance in
 * place, so a later Log reopens a new file through LogsHelper.Logs.
 */
using System.Diagnostics;
using System.Text;

namespace Lanmefen.CheckUpdate
{
    public class LogServer
    {
        #region Creacion de la propiedad de LogsHelper.
        protected static LogsHelper logHelper { get; set; }
        #endregion

        #region Open.
        public static void Open()
        {
            Close();
            logHelper = new LogsHelper();
        }
        #endregion

        #region Close.
        public static void Close()
        {
            if (logHelper != null)
                logHelper.CloseLogFile();
        } 
        #endregion

        #region GetCallStackInfo.
        /// <summary>
        /// Frame 0 is this method itself, so the output starts with GetCallStackInfo and, when
        /// called from LogCallStack, lists LogCallStack next.
        /// </summary>
        public static string GetCallStackInfo()
        {
            StringBuilder strBuilder = new StringBuilder();
            StackTrace callStack = new StackTrace();

            for (int i = 0; i < callStack.FrameCount; i++)
                strBuilder.AppendFormat("MethodName: {0};\r\n", callStack.GetFrame(i).GetMethod());

            return strBuilder.ToString();
        }
        #endregion

        #region LogCallStack.
        public static void LogCallStack(bool FlushData)
        {
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.AppendFormat("Call stack =>\r\n");
            strBuilder.Append(GetCallStackInfo());

            Log(strBuilder.ToString(), FlushData);
        }
        #endregion

        #region Log Sin Flasheo.
        /// <summary>
        /// Does not flush: the line stays buffered until the buffer passes 1024 characters, a
        /// flushing call or Close.
        /// </summary>
        public static void Log(string log)
        {
            // Inicializa la Instancia.
            if (logHelper == null)
                logHelper = new LogsHelper();

            logHelper.Logs(log, false);
        }
        #endregion

        #region Log Con Flasheo.
        public static void Log(string log, bool FlushData)
        {
            // Inicializa la Instancia.
            if (logHelper == null)
                logHelper = new LogsHelper();

            logHelper.Logs(log, FlushData);
        }
        #endregion
    }
}
