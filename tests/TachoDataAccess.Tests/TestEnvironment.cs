/*
 * Builds a throwaway copy of the application for integration tests: each TestEnvironment gets its
 * own temporary folder, a file-storage server on a free local port, application settings pointed
 * at both, and a Unity container wired up for the view models. The constructor's order matters,
 * since settings are written before registrations read them and the service locator is set before
 * anything resolves through it. Helpers add server files, log in, run async commands and list
 * downloads, and Dispose takes the pieces down again. Settings.Default and the service locator are
 * process-wide, which is why the assembly turns off parallel test runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading.Tasks;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using RdlFileStorageStub;
using TachoDataAccess.DAL;
using TachoDataAccess.Enums;
using TachoDataAccess.Logging;
using TachoDataAccess.Models;
using TachoDataAccess.MVVMLight;
using TachoDataAccess.Properties;
using TachoDataAccess.Service;
using TachoDataAccess.ServiceExtension;
using TachoDataAccess.ViewModel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TachoDataAccess.Tests
{
    /// <summary>
    /// The program as ViewModelLocator joins it, in its order (its constructor names System.Windows.Application,
    /// which Mono lacks), over a temporary database and download folder and the stand-in service started in-process.
    /// IDialogService's class can't load under Mono: MainViewModel gets null for it.
    /// </summary>
    public sealed class TestEnvironment : IDisposable
    {
        /// <summary>
        /// Static field initializers run in textual order before the static constructor body, so
        /// Logger exists before LoggingReady's Init runs, and all three come before
        /// MapperConfig.Init.
        /// </summary>
        public static readonly string OutputFolder = Path.GetDirectoryName(typeof(TestEnvironment).Assembly.Location);
        public static readonly ILogger Logger = new SmartInspectFacade(typeof(TestEnvironment).Assembly.Location);
        public static readonly bool LoggingReady = Log4NetConfiguration.Init(null, typeof(TestEnvironment).Assembly.Location);

        static TestEnvironment()
        {
            // Runs once for the type, not once per environment, so every test shares the same
            // mappings.
            MapperConfig.Init();
        }

        public TestEnvironment(ClientType clientType = ClientType.Customer)
        {
            // The "N" format gives 32 hex digits with no dashes, so each environment gets a fresh
            // folder name.
            Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tacho-" + Guid.NewGuid().ToString("N"))).FullName;
            DataFolder = Directory.CreateDirectory(Path.Combine(Folder, "data")).FullName;
            // Each line pairs a name with the password LogInAsync enters and a client type; the
            // server receives this folder just below.
            File.WriteAllText(Path.Combine(DataFolder, "users.txt"), "driver secret Customer\npartner secret Partner\n");
            // The trailing slash lets the service file name be appended directly further down.
            ServiceAddress = "http://localhost:" + FreePort() + "/";
            Server = new RdlFileStorageServer(DataFolder);
            Server.Start(ServiceAddress);

            // These writes must come before the registrations, because the EndpointAddress and the
            // UserSession type both read Settings back.
            Settings.Default["DataFilePath"] = Path.Combine(Folder, "db", "tacho.db");
            Settings.Default["DownloadFolder"] = Path.Combine(Folder, "downloads");
            Settings.Default["RdlFileStorageMockServiceAddress"] = ServiceAddress + "RdFileStorageMock.asmx";
            Settings.Default["ClientType"] = (int)clientType;

            Container = new UnityContainer();
            Container.AddNewExtension<Interception>();
            ServiceLocator.SetLocatorProvider(() => new UnityServiceLocator(Container));
            Container.RegisterInstance<ILogger>(Logger);
            // Needs the ILogger registration just above. The result is kept in DatabaseReady
            // rather than asserted, so a test can check it.
            DatabaseReady = Configuration.Init(Container.Resolve<ILogger>());

            // HierarchicalLifetimeManager keeps one instance per container, and child containers
            // get their own; each registration also takes SmartInspectFacade's interface
            // interceptors.
            Container.RegisterType<IFileRepository<RenmemexDataFileHistory>, FileRepository<RenmemexDataFileHistory>>(new HierarchicalLifetimeManager(), SmartInspectFacade.GetInterfaceInterceptors());
            Container.RegisterType<IRepository<UserState>, Repository<UserState>>(new HierarchicalLifetimeManager(), SmartInspectFacade.GetInterfaceInterceptors());
            Container.RegisterType<IRepository<UserSession>, Repository<UserSession>>(new HierarchicalLifetimeManager(), SmartInspectFacade.GetInterfaceInterceptors());
            // All three size limits share one value, so buffers and received messages are capped
            // alike.
            Container.RegisterInstance(new BasicHttpBinding { MaxBufferPoolSize = 104857600L, MaxBufferSize = 104857600, MaxReceivedMessageSize = 104857600L });
            Container.RegisterInstance(new EndpointAddress(Settings.Default.RdlFileStorageMockServiceAddress));
            Container.RegisterType<IFileStorageClient, RdlFileStorageMockWrapper>(new HierarchicalLifetimeManager(), SmartInspectFacade.GetInterfaceInterceptors());
            // ContainerControlledLifetimeManager makes this one instance per container, so the
            // Service property and Main share it.
            Container.RegisterType<IBusinessLogicService, BusinessLogicService>(new ContainerControlledLifetimeManager(), SmartInspectFacade.GetInterfaceInterceptors());
            Container.RegisterType<DownloadMonitoring>(new ContainerControlledLifetimeManager());
            // The type comes from the setting written above, so new
            // TestEnvironment(ClientType.Partner) yields a Partner session.
            Container.RegisterInstance(new UserSession { Type = (ClientType)Settings.Default.ClientType });

            Main = new MainViewModel(Service, null, Container.Resolve<UserSession>(), Logger);
        }

        public string Folder { get; private set; }
        public string DataFolder { get; private set; }
        public string ServiceAddress { get; private set; }
        public RdlFileStorageServer Server { get; private set; }
        public IUnityContainer Container { get; private set; }
        public bool DatabaseReady { get; private set; }
        public MainViewModel Main { get; private set; }

        public IBusinessLogicService Service
        {
            // Resolves on every read, but the container-controlled registration hands back the
            // same object each time.
            get { return Container.Resolve<IBusinessLogicService>(); }
        }

        /// <summary>Puts a file into the stand-in service's data, dated <paramref name="dateUtc"/>.</summary>
        public void AddFile(ClientType clientType, string name, DateTime dateUtc)
        {
            // Files land in a subfolder named after the enum value: for example, Partner and
            // "a.ddd" give DataFolder/Partner/a.ddd.
            string path = Path.Combine(Directory.CreateDirectory(Path.Combine(DataFolder, clientType.ToString())).FullName, name);
            File.WriteAllText(path, "content of " + name);
            // Set after writing, since the write itself would update the timestamp.
            File.SetLastWriteTimeUtc(path, dateUtc);
        }

        public async Task<LoginViewModel> LogInAsync(string userName)
        {
            // Resolved through the locator provider set in the constructor.
            LoginViewModel login = ServiceLocator.Current.GetInstance<LoginViewModel>();
            login.UserSession.UserName = userName;
            login.Password = "secret";
            // Awaiting the command's task, instead of calling Execute, lets the assertion see the
            // finished login.
            await RunAsync(login.LoginCommand);
            Assert.False(login.IsAuthError);
            return login;
        }

        /// <summary>Logs the driver in and opens the download window.</summary>
        public async Task OpenMainAsync()
        {
            await LogInAsync("driver");
            await RunAsync(Main.LoadWindowCommand);
        }

        public string[] DownloadedFiles()
        {
            // A missing download folder yields an empty array instead of an exception. Names are
            // sorted with the default culture-aware comparer.
            return Directory.Exists(Main.DownloadPath) ? Directory.GetFiles(Main.DownloadPath).Select(Path.GetFileName).OrderBy(n => n).ToArray() : new string[0];
        }

        public static Task RunAsync(RelayCommand command)
        {
            // Throws InvalidCastException if the command is not an AsyncRelayCommand.
            return ((AsyncRelayCommand)command).ExecuteAsync();
        }

        /// <summary>Reads a log file that its logger still holds open.</summary>
        public static string ReadLog(string path)
        {
            // FileShare.ReadWrite lets this open succeed while the logger's own handle still has
            // write access.
            using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }

        public void Dispose()
        {
            // Runs first, while the server and container are still alive for anything the closing
            // command touches.
            Main.ClosingWindowCommand.Execute(null);
            Server.Dispose();
            Container.Dispose();
            // Clears sqlite-net's connection pool so no pooled connection holds the database file
            // when the folder is deleted recursively.
            SQLite.SQLiteAsyncConnection.ResetPool();
            Directory.Delete(Folder, true);
        }

        private static int FreePort()
        {
            // Port 0 makes the system pick an unused port. The listener is stopped again so the
            // server can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
