/*
 * Builds one Unity container when constructed, fills it with logging, the data layer,
 * repositories, a file storage client, services, a user session and view models, and publishes it
 * through the common ServiceLocator. The Main and Login properties resolve view models from that
 * locator, so they only work once the constructor has run. Order matters: the logger instance must
 * be registered before the initialization steps that read it. Any failure during setup is logged
 * as fatal and shuts the application down instead of propagating.
 */
using GalaSoft.MvvmLight;
using CommonServiceLocator;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.InterceptionExtension;
using System;
using System.Reflection;
using System.ServiceModel;
using System.Windows;
using TachoDataAccess.DAL;
using TachoDataAccess.Enums;
using TachoDataAccess.Logging;
using TachoDataAccess.Models;
using TachoDataAccess.Properties;
using TachoDataAccess.Service;
using TachoDataAccess.ServiceExtension;

namespace TachoDataAccess.ViewModel
{
    public class ViewModelLocator
    {
        public IUnityContainer Container { get; set; }

        public ViewModelLocator()
        {
            // Created outside the try so the catch block can still log when container setup fails.
            var log = new SmartInspectFacade(Assembly.GetExecutingAssembly().Location);

            try
            {
                log.LogVerbose("Initialization of application.");

                Container = new UnityContainer();
                // Interception must be added before any registration that passes interceptor
                // settings, or those settings cannot take effect.
                Container.AddNewExtension<Interception>();

                // The provider lambda captures this container, so every later
                // ServiceLocator.Current call resolves from it.
                ServiceLocator.SetLocatorProvider(() => new UnityServiceLocator(Container));

                Container.RegisterInstance<ILogger>(log);

                // Runs after the ILogger registration and receives the container, so it can
                // resolve that logger.
                Log4NetConfiguration.Init(Container, Assembly.GetExecutingAssembly().Location);

                MapperConfig.Init();

                // Resolves the logger registered above; a false result becomes an exception
                // handled by the catch below.
                if (!Configuration.Init(Container.Resolve<ILogger>()))
                {
                    throw new Exception("Initialization of DAL has failed.");
                }

                // Models
                Container.RegisterType<IFileRepository<RenmemexDataFileHistory>, FileRepository<RenmemexDataFileHistory>>(new HierarchicalLifetimeManager(), SmartInspectFacade.GetInterfaceInterceptors());
                // A hierarchical lifetime keeps one instance per container, and a separate one in
                // each child container.
                Container.RegisterType<IRepository<UserState>, Repository<UserState>>(new HierarchicalLifetimeManager(), SmartInspectFacade.GetInterfaceInterceptors());
                Container.RegisterType<IRepository<UserSession>, Repository<UserSession>>(new HierarchicalLifetimeManager(), SmartInspectFacade.GetInterfaceInterceptors());

                // Only one binding, one endpoint address and one IFileStorageClient implementation
                // are registered, chosen by this setting.
                if (Settings.Default.UseMockedService)
                {
                    // 104857600 bytes is 100 × 1024 × 1024; this binding sets no security mode,
                    // unlike the other branch.
                    Container.RegisterInstance(new BasicHttpBinding { MaxBufferPoolSize = 104857600L, MaxBufferSize = 104857600, MaxReceivedMessageSize = 104857600L });
                    Container.RegisterInstance(new EndpointAddress(Settings.Default.RdlFileStorageMockServiceAddress));
                    Container.RegisterType<IFileStorageClient, RdlFileStorageMockWrapper>(new HierarchicalLifetimeManager(), SmartInspectFacade.GetInterfaceInterceptors());
                }
                else
                {
                    // Transport security mode expects the configured address to use https.
                    Container.RegisterInstance(new BasicHttpBinding(BasicHttpSecurityMode.Transport) { MaxBufferPoolSize = 104857600L, MaxBufferSize = 104857600, MaxReceivedMessageSize = 104857600L });
                    Container.RegisterInstance(new EndpointAddress(Settings.Default.RdlFileStorageServiceAddress));
                    Container.RegisterType<IFileStorageClient, RdlFileStorageWrapper>(new HierarchicalLifetimeManager(), SmartInspectFacade.GetInterfaceInterceptors());
                }

                // Services
                Container.RegisterType<IBusinessLogicService, BusinessLogicService>(new ContainerControlledLifetimeManager(), SmartInspectFacade.GetInterfaceInterceptors());
                // A concrete type registered as a singleton, without the interceptor settings the
                // other services get.
                Container.RegisterType<DownloadMonitoring>(new ContainerControlledLifetimeManager());
                Container.RegisterType<IDialogService, DialogService>(new ContainerControlledLifetimeManager(), SmartInspectFacade.GetInterfaceInterceptors());

                // Session
                Container.RegisterInstance(new UserSession { Type = (ClientType)Settings.Default.ClientType});
                
                // ViewModels
                Container.RegisterType<MainViewModel>(new ContainerControlledLifetimeManager());

                log.LogVerbose("Initialization has been finished.");
            }
            catch (Exception ex)
            {
                log.LogException(ex);
                log.LogFatal("Application startup has failed.");

                // Shutdown is only requested; the constructor still returns, and Container may be
                // partly configured.
                Application.Current.Shutdown();
            }
        }

        public MainViewModel Main
        {
            get
            {
                return ServiceLocator.Current.GetInstance<MainViewModel>();
            }
        }

        public LoginViewModel Login
        {
            get
            {
                // LoginViewModel has no registration here, so Unity builds this concrete type anew
                // on each call.
                return ServiceLocator.Current.GetInstance<LoginViewModel>();
            }
        }
  
        public static void Cleanup()
        {
        }
    }
}
