using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using log4net;
using log4net.Appender;
using TachoDataAccess.DAL;
using TachoDataAccess.Enums;
using TachoDataAccess.Messages;
using TachoDataAccess.Models;
using TachoDataAccess.ServiceExtension;
using TachoDataAccess.ViewModel;
using Xunit;
using static TachoDataAccess.Tests.TestEnvironment;

namespace TachoDataAccess.Tests
{
    /// <summary>
    /// One test a job, through the view models as the program joins them, against the stand-in service.
    /// </summary>
    public class JobTests
    {
        private static readonly DateTime January = new DateTime(2020, 1, 10, 12, 0, 0, DateTimeKind.Utc);

        [Fact]
        public async Task Start_SetsUpLoggingDatabaseAndContainer()
        {
            using (var env = new TestEnvironment())
            {
                Assert.True(LoggingReady);
                Assert.True(env.DatabaseReady);

                var repository = new Repository<UserSession>();
                var session = new UserSession { UserName = "driver", Password = "x", RememberMe = true };
                Assert.Equal(1, await repository.AddAsync(session));
                Assert.Equal("driver", (await repository.FindByIdAsync(session.Id)).UserName);
                Assert.Equal(1, await repository.DeleteAsync(session));
                Assert.Empty(await repository.GetList());

                Assert.Same(env.Container.Resolve<UserSession>(), ServiceLocator.Current.GetInstance<LoginViewModel>().UserSession);
            }
        }

        [Fact]
        public async Task LogIn_RemembersTheSessionAndRefusesAWrongPassword()
        {
            using (var env = new TestEnvironment())
            {
                var navigations = new List<WindowType>();
                var recipient = new object();
                Messenger.Default.Register<NavigationMessage>(recipient, m => navigations.Add(m.StateName));

                LoginViewModel login = ServiceLocator.Current.GetInstance<LoginViewModel>();
                login.Password = "secret";
                Assert.False(login.LoginCommand.CanExecute(null));

                login.UserSession.UserName = "driver";
                login.Password = "wrong";
                await RunAsync(login.LoginCommand);
                Assert.True(login.IsAuthError);
                Assert.Empty(navigations);

                login.Password = "secret";
                login.UserSession.RememberMe = true;
                await RunAsync(login.LoginCommand);
                Assert.False(login.IsAuthError);
                Assert.Equal(WindowType.DownloadClient, Assert.Single(navigations));
                Assert.Equal("driver", (await env.Service.GetUserSession()).UserName);

                // The next start: the session comes back from the database, and the preset password logs in.
                UserSession session = env.Container.Resolve<UserSession>();
                session.Id = 0;
                session.UserName = null;
                session.Password = null;
                LoginViewModel next = ServiceLocator.Current.GetInstance<LoginViewModel>();
                await RunAsync(next.LoadWindowCommand);
                Assert.Equal("driver", next.UserSession.UserName);
                Assert.True(next.IsPasswordPreset);
                Assert.True(next.LoginCommand.CanExecute(null));
                await RunAsync(next.LoginCommand);
                Assert.False(next.IsAuthError);
                Assert.Equal(2, navigations.Count);

                next.ChangePasswordCommand.Execute(null);
                Assert.False(next.IsPasswordPreset);
                Assert.Null(next.UserSession.Password);
                Assert.False(next.LoginCommand.CanExecute(null));
                GC.KeepAlive(recipient);
            }
        }
    }
}
