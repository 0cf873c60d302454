/*
 * Adapts the generated RdlFileStorage SOAP client to IFileStorageClient. Each public method hands
 * a lambda or method group to CallAsync, which runs the call on a task. The call receives the
 * session's user name and its password, decrypted with the fixed passphrase, and AutoMapper turns
 * the FileListResponse into a FileList. The session is read on every call, not copied, so it must
 * hold the logged-in user before any method runs. A failure of any kind is logged and comes back
 * as a null FileList, never as a faulted task.
 */
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using AutoMapper;
using TachoDataAccess.Classes;
using TachoDataAccess.Logging;
using TachoDataAccess.Models;
using TachoDataAccess.RdlFileStorageService;

namespace TachoDataAccess.ServiceExtension
{
	/// <summary>
	/// Wrapper of the real RdlFileStorage service
	/// </summary>
	public class RdlFileStorageWrapper : IFileStorageClient
	{
		/// <summary>
		/// Created once in the constructor and released by Dispose; every call of this wrapper
		/// shares it.
		/// </summary>
		private readonly RdlFileStorageSoapClient _client;
		/// <summary>
		/// Shared session object whose UserName and encrypted Password are read afresh on each
		/// call.
		/// </summary>
		private readonly UserSession _session;
		private readonly ILogger _logger;
		private readonly string _passphrase;

		public RdlFileStorageWrapper(UserSession session, BasicHttpBinding binding, EndpointAddress address, ILogger logger)
		{
			_logger = logger;
			_logger.LogDebug("Initialize RdlFileStorageSoapClient");

			_client = new RdlFileStorageSoapClient(binding, address);

			_logger.LogDebug(string.Format("Endpoint: {0}", _client.Endpoint.Address.Uri));
			_session = session;

			// Must equal the passphrase that encrypted the session's password;
			// StringCipher.Decrypt throws a CryptographicException for any other, which CallAsync
			// then logs as a null result.
			_passphrase = "PLACEHOLDER_CIPHER_PASSPHRASE";
		}

		public void Dispose()
		{
			_logger.LogDebug("Destroying RdlFileStorageSoapClient");
			if (_client != null)
			{
				// Disposing the client ends its channel, so no call may be started after Dispose.
				_client.Dispose();
			}
		}

		public Task<FileList> GetNewFilesAsync()
		{
			return CallAsync(_client.GetNewFiles);
		}

		public Task<FileList> GetNewFilesPAAsync()
		{
			return CallAsync(_client.GetNewFilesPA);
		}

		public Task<FileList> GetNewFilesPRAsync()
		{
			return CallAsync(_client.GetNewFilesPR);
		}

		public Task<FileList> GetFilesAsync(uint aFrom, uint aTo)
		{
			// The two bounds pass to the service unchanged; the lambda fills in the credentials
			// that CallAsync supplies.
			return CallAsync((user, pwd) => _client.GetFiles(user, pwd, aFrom, aTo));
		}

		public Task<FileList> GetFilesPAAsync(uint aFrom, uint aTo)
		{
			return CallAsync((user, pwd) => _client.GetFilesPA(user, pwd, aFrom, aTo));
		}

		public Task<FileList> GetFilesPRAsync(uint aFrom, uint aTo)
		{
			return CallAsync((user, pwd) => _client.GetFilesPR(user, pwd, aFrom, aTo));
		}

		public Task<FileList> GetNewFileHeadersAsync()
		{
			return CallAsync(_client.GetNewFileHeaders);
		}

		public Task<FileList> GetNewFileHeadersPAAsync()
		{
			return CallAsync(_client.GetNewFileHeadersPA);
		}

		public Task<FileList> GetNewFileHeadersPRAsync()
		{
			return CallAsync(_client.GetNewFileHeadersPR);
		}

		public Task<FileList> GetFileHeadersAsync(uint aFrom, uint aTo)
		{
			_logger.LogDebug(string.Format("GetFileHeadersAsync. from: {0} to: {1}", aFrom, aTo));
			// The bounds are logged before the task starts, so the log keeps them even when the
			// call fails.
			return CallAsync((user, pwd) => _client.GetFileHeaders(user, pwd, aFrom, aTo));
		}

		public Task<FileList> GetFileHeadersPAAsync(uint aFrom, uint aTo)
		{
			_logger.LogDebug(string.Format("GetFileHeadersPAAsync. from: {0} to: {1}", aFrom, aTo));
			return CallAsync((user, pwd) => _client.GetFileHeadersPA(user, pwd, aFrom, aTo));
		}

		public Task<FileList> GetFileHeadersPRAsync(uint aFrom, uint aTo)
		{
			_logger.LogDebug(string.Format("GetFileHeadersPRAsync. from: {0} to: {1}", aFrom, aTo));
			return CallAsync((user, pwd) => _client.GetFileHeadersPR(user, pwd, aFrom, aTo));
		}

		public Task<FileList> LoadFileByIDAsync(int aFileID)
		{
			return CallAsync((user, pwd) => _client.LoadFileByID(user, pwd, aFileID));
		}

		public Task<FileList> LoadFileByID_PAAsync(int aFileID)
		{
			return CallAsync((user, pwd) => _client.LoadFileByID_PA(user, pwd, aFileID));
		}

		public Task<FileList> LoadFileByID_PRAsync(int aFileID)
		{
			return CallAsync((user, pwd) => _client.LoadFileByID_PR(user, pwd, aFileID));
		}

		/// <summary>
		/// Calls the web service with the session's credentials on a worker thread and maps its answer.
		/// </summary>
		private Task<FileList> CallAsync(Func<string, string, FileListResponse> call)
		{
			// Runs the blocking SOAP call off the calling thread and hands back a task that always
			// completes successfully.
			return Task.Factory.StartNew(() =>
			{
				FileList Ret = null;

				try
				{
					// Decryption happens inside the try, so a wrong passphrase is handled like a
					// failed service call. The mapping relies on the static AutoMapper
					// configuration holding a FileListResponse-to-FileList map.
					Ret = Mapper.Map<FileListResponse, FileList>(call(_session.UserName, StringCipher.Decrypt(_session.Password, _passphrase)));
				}
				catch (Exception e)
				{
					// The exception is logged and swallowed, and Ret stays null, so every caller
					// has to check the result for null.
					_logger.LogException(e);
				}
				return Ret;
			});
		}
	}
}
