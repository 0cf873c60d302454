// Starts the stand-in for the RdlFileStorage SOAP web service: RdlFileStorageStub.exe DATA_FOLDER PREFIX
// (PREFIX like http://localhost:8080/). It serves until Enter is pressed, or for good when it has no input.
using System;
using System.Threading;

namespace RdlFileStorageStub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("Usage: RdlFileStorageStub.exe DATA_FOLDER PREFIX");
                Environment.Exit(2);
            }
            using (RdlFileStorageServer server = new RdlFileStorageServer(args[0]))
            {
                server.Start(args[1]);
                Console.WriteLine("Serving {0} at {1}; press Enter to stop.", args[0], args[1]);
                if (Console.ReadLine() == null)
                {
                    Thread.Sleep(Timeout.Infinite);
                }
            }
        }
    }
}
