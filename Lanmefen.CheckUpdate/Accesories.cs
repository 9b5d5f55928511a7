/*
 * Ends every running process whose name equals sName exactly (case-sensitive, no extension); the
 * first exception is logged with a flush and stops the loop, leaving later matches running.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Lanmefen.CheckUpdate
{
    public class Accesories
    {
        public static void Kill_System(string sName)
        {
            try
            {
                foreach (Process _process in Process.GetProcesses())
                    if (_process.ProcessName == sName)
                        _process.Kill();
            }
            catch (Exception Mex)
            {
                LogServer.Log("Exception in Lanmefen.CheckUpdate.Accesories:Kill_System " + Mex.Message, true);
            }
        }
    }
}
