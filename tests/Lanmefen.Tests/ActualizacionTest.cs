/*
 * Tests the update checker against an HTTP server that each test instance runs itself on a free
 * loopback port. The constructor starts the listener, and Atender answers GET requests from the
 * archivos dictionary and echoes POST bodies. Each test fills archivos, or writes AutoUpdate.xml
 * through Configurar where NewRelease reads it, and then calls the code under test. Downloads and
 * zips go to a temp folder made fresh for each instance, and Dispose stops the server and removes
 * what the tests left in the runner's folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Lanmefen.CheckUpdate;
using Xunit;

namespace Lanmefen.Tests
{
    /// <summary>
    /// The update checker (Lanmefen.CheckUpdate) against an update server that the test serves itself on 127.0.0.1.
    /// NewRelease reads AutoUpdate.xml and LogsHelper writes Logs/ in Application.StartupPath, which
    /// under the test runner is the runner's folder: the tests write and remove them there.
    /// </summary>
    public class ActualizacionTest : IDisposable
    {
        /// <summary>
        /// {0} takes the version the server announces; the URL, date and two file names are what
        /// XmlHelper_LeeArchivosUrlFechaYVersion reads back.
        /// </summary>
        private const string Manifiesto =
            "<AutoUpdater><URLAddres URL=\"http://127.0.0.1/sgc/\"/><UpdateTime Date=\"2023-05-02\"/>" +
            "<Version Num=\"{0}\"/><UpdateFileList><File FileName=\"Lanmefen.zip\"/>" +
            "<File FileName=\"Lanmefen.Business.dll\"/></UpdateFileList></AutoUpdater>";

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own listener, served
        /// files, port and temp folder; url is set by a field initializer, before the constructor
        /// adds it as the listener prefix.
        /// </summary>
        private readonly HttpListener servidor = new HttpListener();
        private readonly Dictionary<string, byte[]> archivos = new Dictionary<string, byte[]>();
        private readonly string url = "http://127.0.0.1:" + PuertoLibre() + "/";
        private readonly string carpeta = Path.Combine(Path.GetTempPath(), "lanmefen-" + Guid.NewGuid().ToString("N"));

        public ActualizacionTest()
        {
            Directory.CreateDirectory(carpeta);
            servidor.Prefixes.Add(url);
            servidor.Start();
            // Only one request is awaited at a time; Atender queues the next one.
            servidor.BeginGetContext(Atender, null);
        }

        public void Dispose()
        {
            // Closing the listener completes the pending BeginGetContext, and the EndGetContext in
            // Atender then throws and ends the loop.
            servidor.Close();
            LogServer.Close();
            // AutoUpdate.xml and Logs are shared by every test in the runner's folder, so they are
            // removed after each one; File.Delete does nothing when the file was never written.
            File.Delete(Path.Combine(Application.StartupPath, "AutoUpdate.xml"));
            if (Directory.Exists(Path.Combine(Application.StartupPath, "Logs")))
                Directory.Delete(Path.Combine(Application.StartupPath, "Logs"), true);
            Directory.Delete(carpeta, true);
        }

        /// <summary>
        /// Binding port 0 lets the system choose a free loopback port, which is read and released
        /// for the caller; nothing listens there afterward, which Check_SinServidorDevuelveMenosDos
        /// relies on.
        /// </summary>
        private static int PuertoLibre()
        {
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            int puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            return puerto;
        }

        /// <summary>GET: the file of that name; POST: the content type and the body, back.</summary>
        private void Atender(IAsyncResult resultado)
        {
            HttpListenerContext contexto;
            // The next request is queued before this one is served, so the server keeps accepting;
            // after Close, EndGetContext throws and the callback returns without queuing another.
            try { contexto = servidor.EndGetContext(resultado); servidor.BeginGetContext(Atender, null); }
            catch (Exception) { return; }

            byte[] datos;
            // A POST is echoed as "<content type>:<body>", e.g. "text/plain:empresa=20100000001".
            // A GET name is the path without its leading slash, unescaped so that
            // "AutoUpdate%202023.1.0.5.xml" finds the key "AutoUpdate 2023.1.0.5.xml". An unknown
            // name leaves datos null and answers 404 with no body.
            if (contexto.Request.HttpMethod == "POST")
                datos = Encoding.ASCII.GetBytes(contexto.Request.ContentType + ":" + new StreamReader(contexto.Request.InputStream).ReadToEnd());
            else if (!archivos.TryGetValue(Uri.UnescapeDataString(contexto.Request.Url.AbsolutePath.Substring(1)), out datos))
                contexto.Response.StatusCode = 404;
            if (datos != null)
            {
                // The length is set before the body is written, so the response goes out with a
                // fixed length.
                contexto.Response.ContentLength64 = datos.Length;
                contexto.Response.OutputStream.Write(datos, 0, datos.Length);
            }
            // Close ends the response, for a 404 as well.
            contexto.Response.Close();
        }

        private static void Configurar(string urlServidor)
        {
            // Only the URL element is written, the one value the tests need NewRelease.Check to
            // take from this file.
            File.WriteAllText(Path.Combine(Application.StartupPath, "AutoUpdate.xml"),
                "<AutoUpdater><URLAddres URL=\"" + urlServidor + "\"/></AutoUpdater>");
        }

        [Fact]
        public void Check_ComparaLaVersionDelServidorConLaActual()
        {
            // Both manifests announce 2023.1.0.10 and are served under names holding the two local
            // versions checked below.
            archivos["AutoUpdate 2023.1.0.5.xml"] = Encoding.UTF8.GetBytes(string.Format(Manifiesto, "2023.1.0.10"));
            archivos["AutoUpdate 2023.1.0.10.xml"] = Encoding.UTF8.GetBytes(string.Format(Manifiesto, "2023.1.0.10"));
            Configurar(url);
            string configuracion, urlRemota;

            // Local 2023.1.0.5 is older than the announced 2023.1.0.10, so Check gives 1, the
            // manifest text and the configured URL, not the URL written inside the manifest; an
            // equal version gives 0.
            Assert.Equal(1, NewRelease.Check("2023.1.0.5", out configuracion, out urlRemota));
            Assert.Equal(url, urlRemota);
            Assert.Equal(string.Format(Manifiesto, "2023.1.0.10"), configuracion);
            Assert.Equal(0, NewRelease.Check("2023.1.0.10", out configuracion, out urlRemota));
        }

        [Fact]
        public void Check_SinServidorDevuelveMenosDos()
        {
            // A freshly released port has no listener, so the request fails and Check gives -2.
            Configurar("http://127.0.0.1:" + PuertoLibre() + "/");
            string configuracion, urlRemota;

            Assert.Equal(-2, NewRelease.Check("2023.1.0.5", out configuracion, out urlRemota));
        }

        [Fact]
        public void XmlHelper_LeeArchivosUrlFechaYVersion()
        {
            string manifiesto = string.Format(Manifiesto, "2023.1.0.6");

            Assert.Equal(new[] { "Lanmefen.zip", "Lanmefen.Business.dll" }, XmlHelper.GetFiles(manifiesto));
            Assert.Equal("http://127.0.0.1/sgc/", XmlHelper.GetURL(manifiesto));
            Assert.Equal("2023-05-02", XmlHelper.GetTheLastUpdateTime(manifiesto));
            Assert.Equal("2023.1.0.6", XmlHelper.GetVersion(manifiesto));
        }

        [Fact]
        public void GetFile_DescargaEnKeepInAvisandoElProgreso()
        {
            // Seed 13 gives the same 2500 bytes on every run; there must be more than one progress
            // event, and the last must report all 2500 bytes of 2500.
            byte[] paquete = new byte[2500];
            new Random(13).NextBytes(paquete);
            archivos["Lanmefen.zip"] = paquete;
            HttpClient cliente = new HttpClient(url + "Lanmefen.zip") { KeepIn = Path.Combine(carpeta, "Lanmefen.zip") };
            List<ProgresoEventArgs> avisos = new List<ProgresoEventArgs>();
            cliente.Progreso += (s, e) => avisos.Add(e);

            Assert.True(cliente.GetFile());
            Assert.Equal(paquete, File.ReadAllBytes(cliente.KeepIn));
            Assert.True(avisos.Count > 1);
            Assert.Equal(2500, avisos[avisos.Count - 1].BytesReceived);
            Assert.Equal(2500, avisos[avisos.Count - 1].BytesTotals);
        }

        [Fact]
        public void GetFile_QueFallaCierraLaRespuesta()
        {
            // Each download in the loop fails because KeepIn lies in a folder that is never
            // created, and Assert.Throws needs exactly Exception, not a subclass.
            archivos["Lanmefen.zip"] = new byte[2500];
            // Each response left open keeps one of the few connections the runtime allows to the server.
            for (int i = 0; i < ServicePointManager.DefaultConnectionLimit; i++)
                Assert.Throws<Exception>(() => new HttpClient(url + "Lanmefen.zip") { KeepIn = Path.Combine(carpeta, "no-existe", "Lanmefen.zip") }.GetFile());
            HttpClient cliente = new HttpClient(url + "Lanmefen.zip") { KeepIn = Path.Combine(carpeta, "Lanmefen.zip") };
            // The good download runs on another task, so a download stuck waiting for a connection
            // fails the test after 5 seconds instead of hanging it; writing all 2500 bytes shows
            // the failed calls released theirs.
            System.Threading.Tasks.Task descarga = System.Threading.Tasks.Task.Run(() => cliente.GetFile());

            Assert.True(System.Threading.SpinWait.SpinUntil(() => descarga.IsCompleted, 5000));
            Assert.Equal(2500, new FileInfo(cliente.KeepIn).Length);
        }

        [Fact]
        public void SendData_PostEnviaLosDatosYDevuelveLaRespuesta()
        {
            int error;

            // The echo shows the data went as the body with content type text/plain, and SendData
            // returns the response text.
            Assert.Equal("text/plain:empresa=20100000001", new HttpClient(url, "post", "empresa=20100000001").SendData(out error));
            Assert.Equal(0, error);
        }

        [Fact]
        public void KillName_TerminaLosProcesosDeEseNombre()
        {
            // A random name makes sure KillName can only reach the process started here; the copy
            // of /bin/sleep runs under that name, so the test needs a Unix system.
            string nombre = "lmf" + Guid.NewGuid().ToString("N").Substring(0, 10);
            File.Copy("/bin/sleep", Path.Combine(carpeta, nombre));
            Process proceso = Process.Start(Path.Combine(carpeta, nombre), "60");
            try
            {
                // The name is the new program's only once it has started.
                System.Threading.SpinWait.SpinUntil(() => Process.GetProcessesByName(nombre).Length > 0, 5000);
                // The only step is setting KillName on a new client; the 60-second sleep must then
                // end within 5.
                new HttpClient(url) { KillName = nombre };

                Assert.True(proceso.WaitForExit(5000));
            }
            finally
            {
                // This ends the sleep if KillName did not, so no process outlives the test.
                if (!proceso.HasExited) proceso.Kill();
            }
        }

        private string Comprimir(params string[] entradas)
        {
            // Each call rewrites the same paquete.zip in the instance folder; every entry holds
            // "contenido de " plus its own name, which the unzip tests read back.
            string zip = Path.Combine(carpeta, "paquete.zip");
            using (ZipOutputStream salida = new ZipOutputStream(File.Create(zip)))
                foreach (string entrada in entradas)
                {
                    salida.PutNextEntry(new ZipEntry(entrada));
                    byte[] datos = Encoding.ASCII.GetBytes("contenido de " + entrada);
                    salida.Write(datos, 0, datos.Length);
                }
            return zip;
        }

        [Fact]
        public void UnZip_DescomprimeEnLaCarpetaDeDestino()
        {
            // The destination ends in "/", and the entry under Script/ must land in a subfolder of
            // it.
            string destino = Path.Combine(carpeta, "app") + "/";

            Assert.True(ZipClass.UnZip(Comprimir("Lanmefen.Business.dll", "Script/001_Sistemas.sql"), destino));
            Assert.Equal("contenido de Lanmefen.Business.dll", File.ReadAllText(destino + "Lanmefen.Business.dll"));
            Assert.Equal("contenido de Script/001_Sistemas.sql", File.ReadAllText(destino + "Script/001_Sistemas.sql"));
        }

        [Fact]
        public void UnZip_RechazaUnaEntradaQueSaleDeLaCarpeta()
        {
            string destino = Path.Combine(carpeta, "app") + "/";

            // "../fuera.txt" would land in carpeta, beside the destination; UnZip must report
            // false and write nothing there.
            Assert.False(ZipClass.UnZip(Comprimir("../fuera.txt"), destino));
            Assert.False(File.Exists(Path.Combine(carpeta, "fuera.txt")));
        }

        [Fact]
        public void Log_EscribeCadaEntradaEnSuLinea()
        {
            // Logs hold one folder per day, named yyyy-MM-dd from the local date, and the test
            // expects exactly one file in it, which Dispose removes.
            string dia = Path.Combine(Application.StartupPath, "Logs", DateTime.Now.ToString("yyyy-MM-dd"));
            LogServer.Open();
            LogServer.Log("inicio de la actualización");
            LogServer.Log("descargado Lanmefen.zip");
            LogServer.Log("fin", true);
            LogServer.Close();

            // Each entry is its own line in the order logged, ending in a tab and the message;
            // what comes before the tab is not checked.
            string[] lineas = File.ReadAllLines(Assert.Single(Directory.GetFiles(dia)));
            Assert.Equal(3, lineas.Length);
            Assert.EndsWith("\tinicio de la actualización", lineas[0]);
            Assert.EndsWith("\tdescargado Lanmefen.zip", lineas[1]);
            Assert.EndsWith("\tfin", lineas[2]);
        }
    }
}
