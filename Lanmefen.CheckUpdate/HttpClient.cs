/*
 * Wraps WebRequest for two uses: SendData makes a short-timeout request, optionally posting ASCII
 * text, and returns the body of a 200 response with an error code, while GetFile streams a
 * response into the file named by KeepIn and raises Progreso after every chunk. The constructor
 * fixes the URL, method and post body that both paths share. KeepIn must be assigned before
 * GetFile runs because the output file is opened from it, and assigning KillName immediately ends
 * matching processes.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Lanmefen.CheckUpdate
{
    public class HttpClient
    {
        public event ProgresoEventHandler Progreso;

        string _method;
        string _postdata;
        string _url;        
        string _KillName;
        string _KeepIn;

        #region Constructor

        /// <summary>
        /// Defaults the method to "Get"; SendData upper-cases it, so this sends a GET with no body.
        /// </summary>
        public HttpClient(string url)
        {
            _url = string.Empty;
            _method = string.Empty;
            _postdata = string.Empty;

            _url = url;
            _method = "Get";
        }

        public HttpClient(string url, string Method, string postData)
        {
            _url = string.Empty;
            _method = string.Empty;
            _postdata = string.Empty;

            _url = url;
            _method = Method;
            _postdata = postData;
        }
        #endregion

        #region Implements.
        /// <summary>
        /// Write-only: each assignment immediately ends every process with that name through
        /// Accesories.Kill_System.
        /// </summary>
        public string KillName
        {
            set
            {
                _KillName = value;
                Accesories.Kill_System(_KillName);
            }
        }

        public string KeepIn
        {
            get { return _KeepIn; }
            // The value is stored before the check, so an empty path stays assigned after the
            // exception; a null value fails at Length instead.
            set
            {
                _KeepIn = value;
                if (_KeepIn.Length < 1)
                    throw new Exception("No se proporciono la ubicación en la cual se guardara el archivo");
            }
        }
        #endregion

        #region GetFile
        /// <summary>
        /// Returns true on success; any failure after the response arrives closes the file and
        /// response and rethrows wrapped in a new Exception, so false is never returned.
        /// GetResponse runs outside the try, so its failures propagate unwrapped before any file is
        /// created.
        /// </summary>
        public bool GetFile()
        {
            bool retVal = true;

            // Creamos la Petición.
            WebRequest _WebRequest = WebRequest.Create(_url);

            // Obtenemos Respuesta.
            WebResponse _WebResponse = _WebRequest.GetResponse();
            BinaryWriter EscritorArchivo = null;

            try
            {
                // Dimensión total de la respuesta.
                long DimensionTotal = _WebResponse.ContentLength;
                // Reads in 1 KB chunks; ContentLength may be -1 when the server sends no length,
                // and that value is passed unchanged as the total in every progress event.
                byte[] DataBuff = new byte[1024];

                // cantidad de buffer.
                int CantDataBuff = 0;

                // cantidad de descargados.
                long DataRead = 0;

                // Inicializa el LectorRespuesta.
                BinaryReader LectorRespuesta = new BinaryReader(_WebResponse.GetResponseStream());
                
                // Stream para generar el archivo.
                EscritorArchivo = new BinaryWriter(new FileStream(KeepIn, FileMode.Create, FileAccess.Write, FileShare.None));

                CantDataBuff = LectorRespuesta.Read(DataBuff, 0, 1024);

                while (CantDataBuff > 0)
                {
                    // Valida
                    EscritorArchivo.Write(DataBuff, 0, CantDataBuff);

                    // DataRead is cumulative: for a 2500-byte body whose reads fill the buffer,
                    // the events report 1024, 2048, then 2500.
                    DataRead += CantDataBuff;

                    // Envía Evento.
                    OnProgreso(new ProgresoEventArgs(DataRead, DimensionTotal));

                    CantDataBuff = LectorRespuesta.Read(DataBuff, 0, 1024);
                }

                // Cierra la Secuencia.
                EscritorArchivo.Close();
            }
            catch (Exception ex)
            {
                retVal = false;
                // Cierra el archivo y la Respuesta también cuando la descarga falla.
                if (EscritorArchivo != null)
                    EscritorArchivo.Close();
                _WebResponse.Close();
                throw new Exception(ex.Message, ex);
            }

            // Cierra la Respuesta.
            _WebResponse.Close();

            return retVal;
        }
        #endregion

        #region Send Data
        /// <summary>
        /// errCode is 0 on success, -2 when writing the POST body fails (its exception message is
        /// returned) and -1 when getting or reading the response fails. A non-throwing status other
        /// than 200 yields an empty string with errCode 0.
        /// </summary>
        public string SendData(out int errCode)
        {
            string strResult = string.Empty;
            errCode = 0;

            // Chequea el Metodo.
            HttpWebRequest _HttpWebRequest = (HttpWebRequest)WebRequest.Create(_url);
            // Upper-casing lets callers pass "Get" or "post"; the POST branch below compares
            // against the upper-case form.
            _HttpWebRequest.Method = _method.ToUpper();

            // Configura la petición antes de escribir los datos del POST.
            _HttpWebRequest.Credentials = CredentialCache.DefaultCredentials;
            _HttpWebRequest.ContentType = "application/x-any";

            //set de timeout on the request
            _HttpWebRequest.Timeout = 3000;
            // Timeout bounds GetResponse and GetRequestStream, ReadWriteTimeout each stream read
            // or write, both at 3000 ms.
            _HttpWebRequest.ReadWriteTimeout = 3000;

            //Si el metodo es POST Necesita enviar datos adicionales.
            if (_HttpWebRequest.Method == "POST")
            {
                // ContentLength must be set before GetRequestStream; the character count equals
                // the byte count because ASCII encoding yields one byte per character.
                _HttpWebRequest.ContentLength = _postdata.Length;
                _HttpWebRequest.ContentType = "text/plain";

                try
                {
                    // Crea el Buffer.
                    byte[] bytesPost = Encoding.ASCII.GetBytes(_postdata);

                    // Configura el Streaming.
                    Stream FlujoPeticion = _HttpWebRequest.GetRequestStream();
                    FlujoPeticion.Write(bytesPost, 0, bytesPost.Length);
                    FlujoPeticion.Flush();
                    FlujoPeticion.Close();
                }
                catch (Exception Mex)
                {                    
                    errCode = -2;
                    _HttpWebRequest.Abort();
                    return Mex.Message;
                }
            }

            try
            {
                //obtiene el Stream.
                HttpWebResponse GetHttpWebResponse = null;

                try
                {
                    //get response stream
                    GetHttpWebResponse = (HttpWebResponse)_HttpWebRequest.GetResponse();

                    if (GetHttpWebResponse != null)
                    {
                        // Error statuses throw from GetResponse and land in the catch below; other
                        // non-200 statuses leave strResult empty.
                        if (GetHttpWebResponse.StatusCode == HttpStatusCode.OK)
                        {
                            // Envia a leer la data.
                            using (StreamReader sr = new StreamReader(GetHttpWebResponse.GetResponseStream()))
                            {
                                strResult = sr.ReadToEnd();
                            }
                        }

                        GetHttpWebResponse.Close();
                    }
                }
                catch (Exception)
                {
                    // Swallowed: the caller sees only errCode -1 with whatever strResult held,
                    // normally empty.
                    errCode = -1;
                }

                // Abort runs on every path through the inner try, releasing the connection whether
                // or not a response was read.
                _HttpWebRequest.Abort();
            }
            catch (Exception Mex)
            {
                LogServer.Log("Exception in Lanmefen.CheckUpdate.HttpClient:SendData " + Mex.Message, true);
                strResult = Mex.Message;
                errCode = -1;
            }

            return strResult;
        }
        #endregion

        #region OnProgreso
        /// <summary>
        /// Skips raising when no handler is attached; being virtual, a subclass can observe
        /// progress without subscribing.
        /// </summary>
        protected virtual void OnProgreso(ProgresoEventArgs e)
        {
            if (Progreso != null)
                Progreso(this, e);
        }
        #endregion
    }
}
