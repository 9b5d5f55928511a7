/*
 * Decides whether a newer release exists: takes the server address from the local AutoUpdate.xml
 * or falls back to serverURL, fetches the version-specific config with a GET, and compares its
 * Version Num attribute with the running version. Check hands the fetched text and the address
 * back to the caller.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Lanmefen.CheckUpdate
{
    public class NewRelease
    {
        public const string configFileName = "AutoUpdate.xml";
        public const string serverURL = "http://systemupdate.example/sgc/";

        #region Check
        /// <summary>
        /// Returns 1 when the server version is newer, 0 when it is equal or older, and -2 when the
        /// fetch reported an error; on failure remoteConfig may hold an error message instead of
        /// XML.
        /// </summary>
        public static int Check(string currentVersion, out string remoteConfig, out string remoteURL)
        {
            // Variables
            string strLocalConfig = GetLocalConfig();
            string strConfigURL = string.Empty;

            // Remote Config.
            remoteConfig = string.Empty; 
            remoteURL = string.Empty;
            
            // Error Remote.
            int errCode = 0;

            if (!string.IsNullOrEmpty(strLocalConfig))
            {
                // A local file without a URLAddres element yields an empty address, so the config
                // URL is then the bare file name.
                remoteURL = XmlHelper.GetURL(strLocalConfig);                
            }
            else
            {
                remoteURL = serverURL;
            }
           
            // For currentVersion 1.2.0 the name is "AutoUpdate 1.2.0.xml", with a space, appended
            // directly to the server address.
            strConfigURL = remoteURL + getAutoUpdateXML(currentVersion);
            remoteConfig = GetServerConfig(strConfigURL, out errCode);

            // Sin Error.
            if (errCode == 0)
            {
                string remoteVersion = XmlHelper.GetVersion(remoteConfig);
                return CheckVersionNumber(currentVersion, remoteVersion);
            }
            
            return -2;
        }
        #endregion

        #region CheckVersionNumber
        /// <summary>
        /// Non-numeric versions fall back to a culture-sensitive, case-sensitive string comparison:
        /// current "beta" against remote "rc" returns 1.
        /// </summary>
        static int CheckVersionNumber(string currentVer, string newRelease)
        {
            currentVer.Split(".".ToCharArray());
            newRelease.Split(".".ToCharArray());

            // Compara numéricamente cuando ambas versiones son válidas.
            Version currentVersion;
            Version releaseVersion;
            // Version.TryParse needs two to four numeric parts; current 1.10 against remote 1.9
            // compares numerically and returns 0, where the string comparison would call 1.9
            // newer.
            if (Version.TryParse(currentVer, out currentVersion) && Version.TryParse(newRelease, out releaseVersion))
                return currentVersion < releaseVersion ? 1 : 0;

            // Return 1 denota que el servidor posee una version Mayor.
            if (string.Compare(currentVer, newRelease, false) != 0 && string.Compare(currentVer, newRelease, false) < 0)
                return 1;

            // Retorna Cero porque son iguales.
            return 0;
        }
        #endregion

        #region Set AutoUpdate.xml
        public static string getAutoUpdateXML(string currentVersion){
            return "AutoUpdate " + currentVersion + ".xml";
        }
        #endregion

        #region GetLocalConfig
        /// <summary>
        /// Read failures are logged and return empty, which sends Check to the default serverURL.
        /// </summary>
        static string GetLocalConfig()
        {
            // Inicializa
            FileInfo LocalConfigFile = new FileInfo(Application.StartupPath + "/AutoUpdate.xml");
            string retVal = string.Empty;

            // Valida.
            if (LocalConfigFile.Exists)
            {
                try
                {
                    using (StreamReader LocalConfigReader = LocalConfigFile.OpenText())
                        retVal = LocalConfigReader.ReadToEnd();
                }
                catch (Exception Mex)
                {
                    retVal = string.Empty;
                    LogServer.Log("Exception in Lanmefen.CheckUpdate.NewRelease:GetLocalConfig " + Mex.Message, true);
                }
            }

            return retVal;
        }
        #endregion

        #region GetServerConfig
        static string GetServerConfig(string configURL, out int errorCode)
        {
            HttpClient _HttpClient = new HttpClient(configURL);
            errorCode = 0;
            return _HttpClient.SendData(out errorCode);
        }
        #endregion        
    }
}
