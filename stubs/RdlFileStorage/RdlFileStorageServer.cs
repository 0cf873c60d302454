// Stand-in for the RdlFileStorage SOAP web service, which can't be had here. It answers SOAP 1.1 POSTs for both
// contracts, the mocked one (http://localhost/RdFileStorageMock/) and the real one
// (http://rdl.filestorage.example/RdlFileStorage/), each in the namespace of its request, from a data folder:
//   users.txt                       a line a user: name password type (Customer, Partner or Provider)
//   Customer/, Partner/, Provider/  the files of each client type; a file's date is its last write time (UTC)
// The plain operations serve the Customer files, the *PA ones the Partner files, the *PR ones the Provider files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace RdlFileStorageStub
{
    public class RdlFileStorageServer : IDisposable
    {
        private const int Ok = 0, AccessDenied = -1, UnknownError = -99;
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private readonly string _dataFolder;
        private readonly HashSet<string> _loaded = new HashSet<string>();
        private readonly HttpListener _listener = new HttpListener();

        public RdlFileStorageServer(string dataFolder)
        {
            _dataFolder = dataFolder;
        }

        public void Start(string prefix)
        {
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            using (HttpListenerResponse response = context.Response)
            {
                XElement request = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
                XElement result = new XElement(request.Name.Namespace + (request.Name.LocalName + "Result"));
                lock (_loaded)
                {
                    Answer(request, result);
                }
                XDocument envelope = new XDocument(new XElement(Soap + "Envelope",
                    new XElement(Soap + "Body", new XElement(request.Name.Namespace + (request.Name.LocalName + "Response"), result))));
                byte[] body = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
                response.ContentType = "text/xml; charset=utf-8";
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            }
        }

        private void Answer(XElement request, XElement result)
        {
            XNamespace ns = request.Name.Namespace;
            string operation = request.Name.LocalName;
            string user = (string)request.Element(ns + "aUser");
            string clientType = operation.EndsWith("PA") ? "Partner" : operation.EndsWith("PR") ? "Provider" : "Customer";

            bool known = File.ReadAllLines(Path.Combine(_dataFolder, "users.txt"))
                .Select(line => line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .Any(u => u.Length == 3 && u[0] == user && u[1] == (string)request.Element(ns + "aPwd") && u[2] == clientType);
            if (!known)
            {
                result.Add(new XElement(ns + "Status", AccessDenied));
                return;
            }

            Dictionary<int, FileInfo> files = ReadFiles(clientType);
            IEnumerable<KeyValuePair<int, FileInfo>> answer;
            if (operation.StartsWith("LoadFileByID"))
            {
                int id = (int)request.Element(ns + "aFileID");
                if (!files.ContainsKey(id))
                {
                    result.Add(new XElement(ns + "Status", UnknownError));
                    return;
                }
                answer = files.Where(f => f.Key == id).ToList();
                _loaded.Add(user + "/" + id);
            }
            else if (operation.StartsWith("GetNewFile"))
            {
                answer = files.Where(f => !_loaded.Contains(user + "/" + f.Key));
            }
            else if (operation.StartsWith("GetFile"))
            {
                uint from = (uint)request.Element(ns + "aFrom"), to = (uint)request.Element(ns + "aTo");
                answer = files.Where(f => (from == 0 || UnixTime(f.Value) >= from) && (to == 0 || UnixTime(f.Value) <= to));
            }
            else
            {
                result.Add(new XElement(ns + "Status", UnknownError));
                return;
            }

            bool withContent = !operation.Contains("Headers");
            result.Add(new XElement(ns + "Status", Ok), new XElement(ns + "Files", answer.Select(f => new XElement(ns + "DataFile",
                new XElement(ns + "id", f.Key),
                new XElement(ns + "FileName", f.Value.Name),
                withContent ? new XElement(ns + "Content", Convert.ToBase64String(File.ReadAllBytes(f.Value.FullName))) : null))));
        }

        /// <summary>
        /// The files of a client type by id; an id is taken from the file's path in the data folder, so it stays
        /// the same while the file is there, and is unique in the data folder (ToDictionary refuses a clash).
        /// </summary>
        private Dictionary<int, FileInfo> ReadFiles(string clientType)
        {
            DirectoryInfo folder = new DirectoryInfo(Path.Combine(_dataFolder, clientType));
            return !folder.Exists ? new Dictionary<int, FileInfo>() : folder.GetFiles().ToDictionary(f => FileId(clientType + "/" + f.Name));
        }

        private static int FileId(string path)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToInt32(md5.ComputeHash(Encoding.UTF8.GetBytes(path)), 0) & 0x7fffffff;
            }
        }

        private static uint UnixTime(FileInfo file)
        {
            return (uint)(file.LastWriteTimeUtc - UnixEpoch).TotalSeconds;
        }
    }
}
