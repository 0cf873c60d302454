/*
 * Checks the smaller rules the jobs rely on. These cover id lookups split into chunks, value
 * lookups that match null, AsyncRelayCommand handing a task's failure to the synchronization
 * context, the StringCipher round trip, and interception logging of a task that faults. The
 * repository tests run against a TestEnvironment database, and the interception test reads the
 * environment's log file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.Unity;
using TachoDataAccess.Classes;
using TachoDataAccess.DAL;
using TachoDataAccess.Logging;
using TachoDataAccess.Models;
using TachoDataAccess.MVVMLight;
using TachoDataAccess.Utils;
using Xunit;

namespace TachoDataAccess.Tests
{
    /// <summary>
    /// The rules that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public async Task FindByFileIds_FindsIdsBeyondTheFirstChunk()
        {
            using (new TestEnvironment())
            {
                var repository = new FileRepository<RenmemexDataFileHistory>();
                // The ids 3, 6, …, 1530 are 510 rows, more than the 500-id chunk size.
                var rows = Enumerable.Range(1, IdChunk.Size + 10).Select(id => new RenmemexDataFileHistory { FileId = id * 3, FileName = "f" + id }).ToList();
                await repository.AddAllAsync(rows);

                // Adding 1 and 2, which match no row, gives 512 ids, split into chunks of 500 and
                // 12. Ids from the second chunk must still be found, and the unmatched ones must
                // be ignored.
                var found = await repository.FindByFileIdsAsync(rows.Select(r => r.FileId).Concat(new[] { 1, 2 }).ToList());

                Assert.Equal(rows.Select(r => r.FileId), found.Select(f => f.FileId).OrderBy(id => id));
            }
        }

        [Fact]
        public async Task FindByValue_MatchesANullablePropertyAndNull()
        {
            using (new TestEnvironment())
            {
                var repository = new FileRepository<RenmemexDataFileHistory>();
                var date = new DateTime(2020, 1, 10, 12, 0, 0, DateTimeKind.Utc);
                await repository.AddAllAsync(new List<RenmemexDataFileHistory>
                {
                    new RenmemexDataFileHistory { FileId = 1, FileName = "new" },
                    new RenmemexDataFileHistory { FileId = 2, FileName = "downloaded", DownloadDateUtc = date }
                });

                // Passing null finds the row whose DownloadDateUtc is null; passing the date finds
                // only the downloaded row.
                Assert.Equal(1, Assert.Single(await repository.FindByValueAsync("DownloadDateUtc", null)).FileId);
                Assert.Equal(2, Assert.Single(await repository.FindByValueAsync("DownloadDateUtc", date)).FileId);
            }
        }

        /// <summary>Runs what is posted to it at once, and keeps the exception that it throws.</summary>
        private class RecordingContext : SynchronizationContext
        {
            public Exception Raised { get; private set; }

            /// <summary>
            /// Runs the callback at once on the posting thread, so the exception is recorded before
            /// Execute returns.
            /// </summary>
            public override void Post(SendOrPostCallback callback, object state)
            {
                try
                {
                    callback(state);
                }
                catch (Exception ex)
                {
                    Raised = ex;
                }
            }
        }

        [Fact]
        public void AsyncRelayCommand_Executed_RaisesTheFailureOfItsTask()
        {
            var context = new RecordingContext();
            SynchronizationContext previous = SynchronizationContext.Current;
            // The command posts its failure to the current context, so the recording context must
            // be installed first.
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                // The task has already faulted when Execute receives it, so its failure is posted
                // right away.
                new AsyncRelayCommand(() => Task.FromException(new InvalidOperationException("failed"))).Execute(null);
            }
            finally
            {
                // Restores the previous context even if Execute throws, so later code on this
                // thread is unaffected.
                SynchronizationContext.SetSynchronizationContext(previous);
            }

            Assert.Equal("failed", Assert.IsType<InvalidOperationException>(context.Raised).Message);
        }

        [Fact]
        public void StringCipher_RoundTripsAndRefusesAWrongPassphrase()
        {
            string cipher = StringCipher.Encrypt("secret", "passphrase");

            // Two encryptions of the same text differ, so the cipher text is not fixed for a given
            // input, yet each still decrypts.
            Assert.NotEqual(cipher, StringCipher.Encrypt("secret", "passphrase"));
            Assert.Equal("secret", StringCipher.Decrypt(cipher, "passphrase"));
            // A wrong passphrase throws rather than returning wrong text.
            Assert.ThrowsAny<CryptographicException>(() => StringCipher.Decrypt(cipher, "other"));
        }

        public interface IFaulting
        {
            Task<int> FailAsync(string message);
        }

        public class Faulting : IFaulting
        {
            public async Task<int> FailAsync(string message)
            {
                // Yielding first means the returned task is still pending and faults later, so the
                // interceptor has to handle the failure that arrives through the task.
                await Task.Yield();
                throw new InvalidOperationException(message);
            }
        }

        [Fact]
        public async Task InterceptedCall_WhoseTaskFaults_IsLoggedAndRethrown()
        {
            using (var env = new TestEnvironment())
            {
                // Registers a single instance wrapped with the facade's interface interceptors, so
                // the resolved proxy logs its calls.
                env.Container.RegisterType<IFaulting, Faulting>(new ContainerControlledLifetimeManager(), SmartInspectFacade.GetInterfaceInterceptors());
                // The Guid makes the message unique, so a match in the shared log file comes from
                // this run.
                string message = "fault " + Guid.NewGuid();

                var ex = await Assert.ThrowsAsync<InvalidOperationException>(() => env.Container.Resolve<IFaulting>().FailAsync(message));

                Assert.Equal(message, ex.Message);
                string log = TestEnvironment.ReadLog(Path.Combine(TestEnvironment.OutputFolder, "TachoDataAccess.log"));
                // The log names the faulted call by the interface's full name plus the method, and
                // includes the message.
                Assert.Contains(typeof(IFaulting).FullName + ".FailAsync", log);
                Assert.Contains(message, log);
            }
        }
    }
}
