/*
 * Carries download progress from HttpClient.GetFile: BytesReceived is the running total written so
 * far, and BytesTotals is the response ContentLength, unchanged across events and possibly -1.
 */
using System;

namespace Lanmefen.CheckUpdate
{
    public class ProgresoEventArgs : EventArgs
    {
        private readonly long bytesReceived;
        private readonly long bytesTotals;

        public ProgresoEventArgs(long bytesReceived, long bytesTotals)
        {
            this.bytesReceived = bytesReceived;
            this.bytesTotals = bytesTotals;
        }

        public long BytesReceived
        {
            get { return bytesReceived; }
        }

        public long BytesTotals
        {
            get { return bytesTotals; }
        }
    }

    public delegate void ProgresoEventHandler(object sender, ProgresoEventArgs e);
}
