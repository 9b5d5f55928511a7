// Stand-in for SQL Server, which these machines cannot have: a small console program that listens on
// 127.0.0.1, speaks enough TDS for System.Data.SqlClient, loads the product's T-SQL scripts at start
// and runs them on SQLite (Microsoft.Data.Sqlite).
// Usage: SqlServer <port> <folder of the *.sql scripts>
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int puerto = int.Parse(args[0]);
            var motor = new Motor();
            try
            {
                foreach (string archivo in Directory.GetFiles(args[1], "*.sql").OrderBy(f => f, StringComparer.Ordinal))
                    motor.CargarScript(File.ReadAllText(archivo), Path.GetFileName(archivo));
            }
            catch (TSqlException ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
            var servidor = new TcpListener(IPAddress.Loopback, puerto);
            servidor.Start();
            Console.WriteLine("LISTO " + puerto);
            while (true)
            {
                TcpClient cliente = servidor.AcceptTcpClient();
                cliente.NoDelay = true;
                new Thread(new TdsSession(cliente, motor).Run) { IsBackground = true }.Start();
            }
        }
    }
}
