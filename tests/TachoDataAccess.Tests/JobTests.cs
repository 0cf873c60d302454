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
using TachoDataAccess.Properties;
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
        /// <summary>
        /// Files get this last write time. AddMonths(1) and AddMonths(2) give February 10 and March
        /// 10, which the date-range test filters on.
        /// </summary>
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
                // AddAsync reports the affected row count, one for a single insert.
                Assert.Equal(1, await repository.AddAsync(session));
                Assert.Equal("driver", (await repository.FindByIdAsync(session.Id)).UserName);
                Assert.Equal(1, await repository.DeleteAsync(session));
                // An empty list after the delete shows that the environment's database begins with
                // no sessions.
                Assert.Empty(await repository.GetList());

                // Same instance, not just equal values: the login view model edits the very
                // UserSession the container hands out, and the wrapper reads it too.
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
                // Without a user name, login stays disabled even when a password is set.
                Assert.False(login.LoginCommand.CanExecute(null));

                login.UserSession.UserName = "driver";
                login.Password = "wrong";
                await RunAsync(login.LoginCommand);
                Assert.True(login.IsAuthError);
                Assert.Empty(navigations);

                login.Password = "secret";
                login.UserSession.RememberMe = true;
                // With RememberMe set, a successful login stores the session, checked through
                // env.Service below.
                await RunAsync(login.LoginCommand);
                Assert.False(login.IsAuthError);
                Assert.Equal(WindowType.DownloadClient, Assert.Single(navigations));
                Assert.Equal("driver", (await env.Service.GetUserSession()).UserName);

                // The next start: the session comes back from the database, and the preset password logs in.
                UserSession session = env.Container.Resolve<UserSession>();
                // Clearing the shared session imitates a new start; LoadWindowCommand must then
                // fetch the stored session from the database.
                session.Id = 0;
                session.UserName = null;
                session.Password = null;
                LoginViewModel next = ServiceLocator.Current.GetInstance<LoginViewModel>();
                await RunAsync(next.LoadWindowCommand);
                Assert.Equal("driver", next.UserSession.UserName);
                // A restored session keeps its encrypted password, so login is possible without
                // typing one.
                Assert.True(next.IsPasswordPreset);
                Assert.True(next.LoginCommand.CanExecute(null));
                await RunAsync(next.LoginCommand);
                Assert.False(next.IsAuthError);
                // The second login sends the second DownloadClient navigation.
                Assert.Equal(2, navigations.Count);

                // Changing the password drops the preset one, so login stays disabled until a new
                // password is entered.
                next.ChangePasswordCommand.Execute(null);
                Assert.False(next.IsPasswordPreset);
                Assert.Null(next.UserSession.Password);
                Assert.False(next.LoginCommand.CanExecute(null));
                GC.KeepAlive(recipient);
            }
        }

        [Fact]
        public async Task DownloadWindowLoad_CreatesTheUserStateAndListsTheNewFiles()
        {
            using (var env = new TestEnvironment())
            {
                env.AddFile(ClientType.Customer, "C_load_1.ddd", January);
                env.AddFile(ClientType.Customer, "C_load_2.ddd", January);
                await env.OpenMainAsync();

                Assert.Equal("driver", env.Main.UserState.UserName);
                Assert.NotEqual(0, env.Main.UserState.Id);
                // The download folder resolves to the full path of "downloads" under the
                // environment's folder.
                Assert.Equal(Path.GetFullPath(Path.Combine(env.Folder, "downloads")), env.Main.DownloadPath);
                Assert.True(env.Main.IsDownloadPathValid);
                // The main view starts in new-files-only mode, so both freshly added files are
                // listed as new.
                Assert.True(env.Main.IsNewOnly);
                Assert.Equal(new[] { "C_load_1.ddd", "C_load_2.ddd" }, env.Main.Files.Select(f => f.FileName).OrderBy(n => n));
                Assert.All(env.Main.Files, f => Assert.True(f.IsNew && f.FileId != 0));
                Assert.NotNull(env.Main.UpdateDateUtc);
            }
        }

        [Fact]
        public async Task DownloadWindowLoad_WithABadDownloadPath_TurnsAutoDownloadOff()
        {
            using (var env = new TestEnvironment())
            {
                await env.LogInAsync("driver");
                // The stored state asks for auto download before the window loads, so the load
                // itself must switch it off.
                await env.Service.SaveUserState(new UserState { UserName = "driver", AutoDownload = true });
                // A NUL character makes the path invalid, which IsDownloadPathValid detects.
                Settings.Default["DownloadFolder"] = "bad\0path";

                await RunAsync(env.Main.LoadWindowCommand);

                Assert.False(env.Main.IsDownloadPathValid);
                Assert.False(env.Main.UserState.AutoDownload);
                // The switched-off flag is also written back to the database, not only kept in
                // memory.
                Assert.False((await env.Service.GetUserState()).AutoDownload);
                Assert.False(env.Main.DownloadCommand.CanExecute(null));
            }
        }

        [Fact]
        public async Task Listing_ByDateAndAll_KeepsTheDatesInOrder()
        {
            using (var env = new TestEnvironment())
            {
                env.AddFile(ClientType.Customer, "C_january.ddd", January);
                env.AddFile(ClientType.Customer, "C_february.ddd", January.AddMonths(1));
                env.AddFile(ClientType.Customer, "C_march.ddd", January.AddMonths(2));
                await env.OpenMainAsync();
                MainViewModel main = env.Main;

                main.IsByDate = true;
                // February 1 to 28 contains only the file dated February 10.
                main.StartDate = new DateTime(2020, 2, 1);
                main.EndDate = new DateTime(2020, 2, 28);
                await RunAsync(main.LoadRemoteFilesCommand);
                Assert.Equal("C_february.ddd", Assert.Single(main.Files).FileName);

                main.Files[0].IsSelected = true;
                await RunAsync(main.DownloadCommand);

                main.IsAll = true;
                // The listing modes exclude each other: setting IsAll clears IsByDate.
                Assert.False(main.IsByDate);
                await RunAsync(main.LoadRemoteFilesCommand);
                Assert.Equal(3, main.Files.Count);
                // Only the file downloaded above carries a download date once all files are listed
                // again.
                Assert.NotNull(main.Files.Single(f => f.FileName == "C_february.ddd").DownloadDateUtc);
                Assert.All(main.Files.Where(f => f.FileName != "C_february.ddd"), f => Assert.Null(f.DownloadDateUtc));

                // A start after the end pushes the end to the next day: start March 5 makes the
                // end March 6. An end before the start pulls the start to the previous day: end
                // March 1 makes the start February 29, since 2020 is a leap year.
                main.StartDate = new DateTime(2020, 3, 5);
                Assert.Equal(new DateTime(2020, 3, 6), main.EndDate);
                main.EndDate = new DateTime(2020, 3, 1);
                Assert.Equal(new DateTime(2020, 2, 29), main.StartDate);
                main.ClearStartDateCommand.Execute(null);
                main.ClearEndDateCommand.Execute(null);
                Assert.Null(main.StartDate);
                Assert.Null(main.EndDate);
            }
        }

        [Fact]
        public async Task Download_WritesTheSelectedFilesLogsThemAndDropsThemFromTheNewList()
        {
            using (var env = new TestEnvironment())
            {
                env.AddFile(ClientType.Customer, "C_download_a.ddd", January);
                env.AddFile(ClientType.Customer, "C_download_b.ddd", January);
                env.AddFile(ClientType.Customer, "C_download_c.ddd", January);
                env.AddFile(ClientType.Customer, "C_download_d.ddd", January);
                await env.OpenMainAsync();
                MainViewModel main = env.Main;
                var progress = new List<int>();
                var recipient = new object();
                // Collects the Current value of each progress message, one for each file
                // attempted.
                Messenger.Default.Register<DownloadProgress>(recipient, p => progress.Add(p.Current));
                // A folder of its name stands in the download folder: that file alone can't be written.
                Directory.CreateDirectory(Path.Combine(main.DownloadPath, "C_download_d.ddd"));

                // Selects a, b and d; c stays unselected and must be left alone.
                foreach (var file in main.Files.Where(f => f.FileName != "C_download_c.ddd"))
                    file.IsSelected = true;
                await RunAsync(main.DownloadCommand);

                // Only a and b reach the folder, because d's write fails on the directory in its
                // place.
                Assert.Equal(new[] { "C_download_a.ddd", "C_download_b.ddd" }, env.DownloadedFiles());
                Assert.Equal("content of C_download_a.ddd", File.ReadAllText(Path.Combine(main.DownloadPath, "C_download_a.ddd")));
                // Progress counts all three selected files, including d, which failed.
                Assert.Equal(new[] { 1, 2, 3 }, progress);
                // The downloaded files leave the new-only list; the unselected c and the failed d
                // remain.
                Assert.Equal(new[] { "C_download_c.ddd", "C_download_d.ddd" }, main.Files.Select(f => f.FileName).OrderBy(n => n));
                // After the run, progress is reset and the download flag is off.
                Assert.Null(main.DownloadProgress);
                Assert.False(main.IsDownload);

                var history = await env.Service.GetFilesHistoryAsync();
                // The history database records a download date only for the files that were
                // written.
                Assert.Equal(new[] { "C_download_a.ddd", "C_download_b.ddd" },
                    history.Where(h => h.DownloadDateUtc != null).Select(h => h.FileName).OrderBy(n => n));

                // Reads the file of the one log4net FileAppender and checks that the downloads
                // were logged and that c, which was never downloaded, does not appear.
                string log = ReadLog(LogManager.GetRepository().GetAppenders().OfType<FileAppender>().Single().File);
                Assert.Contains("DOWNLOAD", log);
                Assert.Contains("C_download_a.ddd", log);
                Assert.Contains("C_download_b.ddd", log);
                Assert.DoesNotContain("C_download_c.ddd", log);
                GC.KeepAlive(recipient);
            }
        }

        [Fact]
        public async Task CancelDownload_StopsBeforeTheNextFile()
        {
            using (var env = new TestEnvironment())
            {
                env.AddFile(ClientType.Customer, "C_cancel_1.ddd", January);
                env.AddFile(ClientType.Customer, "C_cancel_2.ddd", January);
                env.AddFile(ClientType.Customer, "C_cancel_3.ddd", January);
                await env.OpenMainAsync();
                var recipient = new object();
                Messenger.Default.Register<DownloadProgress>(recipient, p =>
                {
                    // Cancelling as the first progress message arrives must stop the loop before
                    // the second file.
                    if (p.Current == 1)
                        env.Main.CancelDownloadCommand.Execute(null);
                });

                env.Main.SelectAllCommand.Execute(true);
                await RunAsync(env.Main.DownloadCommand);

                Assert.Single(env.DownloadedFiles());
                // The two files that were not downloaded stay in the new-files list.
                Assert.Equal(2, env.Main.Files.Count);
                GC.KeepAlive(recipient);
            }
        }

        [Fact]
        public async Task AutoDownload_StoresTheStateAndDownloadsEveryFileNotYetDownloaded()
        {
            using (var env = new TestEnvironment())
            {
                env.AddFile(ClientType.Customer, "C_auto_1.ddd", January);
                env.AddFile(ClientType.Customer, "C_auto_2.ddd", January);
                await env.OpenMainAsync();
                env.Main.Files.Single(f => f.FileName == "C_auto_1.ddd").IsSelected = true;
                await RunAsync(env.Main.DownloadCommand);
                // Added after the first download, so auto download must also pick up a file that
                // the loaded list did not contain.
                env.AddFile(ClientType.Customer, "C_auto_3.ddd", January);

                env.Main.UserState.AutoDownload = true;
                // Runs with the flag already set, so the command must store the state and download
                // the rest.
                await RunAsync(env.Main.AutoDownloadCommand);

                Assert.True((await env.Service.GetUserState()).AutoDownload);
                // Auto download lists all files and writes the two missing ones; C_auto_1 comes
                // from the earlier manual download.
                Assert.True(env.Main.IsAll);
                Assert.Equal(new[] { "C_auto_1.ddd", "C_auto_2.ddd", "C_auto_3.ddd" }, env.DownloadedFiles());
                Assert.All(env.Main.Files, f => Assert.NotNull(f.DownloadDateUtc));

                // The service unreachable: refreshing keeps the list.
                env.Server.Dispose();
                // With the server gone, the wrapper returns null after logging; the refresh keeps
                // the three listed files and clears IsBusy.
                await RunAsync(env.Main.LoadRemoteFilesCommand);
                Assert.Equal(3, env.Main.Files.Count);
                Assert.False(env.Main.IsBusy);
            }
        }

        [Fact]
        public async Task History_ListsTheDownloadsNewestFirst()
        {
            using (var env = new TestEnvironment())
            {
                env.AddFile(ClientType.Customer, "C_history_first.ddd", January);
                env.AddFile(ClientType.Customer, "C_history_second.ddd", January);
                await env.OpenMainAsync();
                foreach (var name in new[] { "C_history_first.ddd", "C_history_second.ddd" })
                {
                    env.Main.Files.Single(f => f.FileName == name).IsSelected = true;
                    await RunAsync(env.Main.DownloadCommand);
                    // The pause keeps the two download times apart, so the newest-first order is
                    // decided.
                    await Task.Delay(20);
                }

                await RunAsync(env.Main.LoadHistoryCommand);
                Assert.True(env.Main.IsHistory);
                // The history lists the later download first.
                Assert.Equal(new[] { "C_history_second.ddd", "C_history_first.ddd" }, env.Main.History.Select(h => h.FileName));

                // Leaving history mode also empties the history list.
                env.Main.ChangeModeCommand.Execute(null);
                Assert.False(env.Main.IsHistory);
                Assert.Empty(env.Main.History);
            }
        }

        [Fact]
        public async Task Selection_AllSelectedHoldsOnlyWhileEveryFileIsSelected()
        {
            using (var env = new TestEnvironment())
            {
                env.AddFile(ClientType.Customer, "C_select_1.ddd", January);
                env.AddFile(ClientType.Customer, "C_select_2.ddd", January);
                await env.OpenMainAsync();
                MainViewModel main = env.Main;
                // Download is disabled while no file is selected.
                Assert.False(main.DownloadCommand.CanExecute(null));

                main.SelectAllCommand.Execute(true);
                Assert.All(main.Files, f => Assert.True(f.IsSelected));
                Assert.True(main.IsAllSelected);
                Assert.True(main.DownloadCommand.CanExecute(null));

                // Clearing one file's selection clears IsAllSelected; selecting it again through
                // SelectItemCommand sets it once more.
                main.Files[0].IsSelected = false;
                Assert.False(main.IsAllSelected);
                main.SelectItemCommand.Execute(main.Files[0]);
                Assert.True(main.IsAllSelected);

                main.SelectAllCommand.Execute(false);
                Assert.All(main.Files, f => Assert.False(f.IsSelected));
                Assert.False(main.IsAllSelected);
                Assert.False(main.DownloadCommand.CanExecute(null));
            }
        }

        [Fact]
        public async Task PartnerClient_ListsAndDownloadsThePartnerFiles()
        {
            // The environment's client type is Partner, so the partner user logs in against the
            // Partner files.
            using (var env = new TestEnvironment(ClientType.Partner))
            {
                env.AddFile(ClientType.Customer, "C_customer.ddd", January);
                env.AddFile(ClientType.Partner, "C_partner.ddd", January);
                await env.LogInAsync("partner");
                await RunAsync(env.Main.LoadWindowCommand);

                // The Customer file is not listed, because a Partner only gets the Partner files.
                Assert.Equal("C_partner.ddd", Assert.Single(env.Main.Files).FileName);
                env.Main.SelectAllCommand.Execute(true);
                await RunAsync(env.Main.DownloadCommand);
                Assert.Equal(new[] { "C_partner.ddd" }, env.DownloadedFiles());
            }
        }

        [Fact]
        public async Task RealServiceProxy_ListsHeadersAndLoadsAFile()
        {
            using (var env = new TestEnvironment())
            {
                env.AddFile(ClientType.Customer, "C_real.ddd", January);
                await env.LogInAsync("driver");
                var session = env.Container.Resolve<UserSession>();

                // Builds the real-contract proxy directly on the asmx address, with the session
                // that was filled at login.
                using (var client = new RdlFileStorageWrapper(session, new BasicHttpBinding(), new EndpointAddress(env.ServiceAddress + "RdlFileStorage.asmx"), Logger))
                {
                    FileList headers = await client.GetFileHeadersAsync(0, 0);
                    Assert.Equal(OperationStatus.Ok, headers.Status);
                    RenmemexDataFile header = Assert.Single(headers.Files);
                    Assert.Equal("C_real.ddd", header.FileName);
                    // Header calls bring no content; the mapped Content is empty rather than null.
                    Assert.Empty(header.Content);

                    FileList loaded = await client.LoadFileByIDAsync(header.FileId);
                    // Loading by the id from the header returns the bytes that AddFile wrote.
                    Assert.Equal("content of C_real.ddd", System.Text.Encoding.UTF8.GetString(Assert.Single(loaded.Files).Content));
                }
            }
        }
    }
}
