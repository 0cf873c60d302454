using System;
using System.ServiceModel;
using System.Threading.Tasks;
using AutoMapper;
using TachoDataAccess.Classes;
using TachoDataAccess.Logging;
using TachoDataAccess.Models;
using TachoDataAccess.RdlFileStorageServiceMock;

namespace TachoDataAccess.ServiceExtension
{
	/// <summary>
	/// Wrapper of service 
	/// </summary>
	public class RdlFileStorageMockWrapper : IFileStorageClient
	{
		/// <summary>
		/// Created once in the constructor and shared by every call below. It is released only in
		/// Dispose.
		/// </summary>
		private readonly RdlFileStorageMockSoapClient _client;
		private readonly UserSession _session;
		private readonly ILogger _logger;
		private readonly string _passphrase;

		public RdlFileStorageMockWrapper(UserSession session, BasicHttpBinding binding, EndpointAddress address, ILogger logger)
		{
			_logger = logger;
			_logger.LogDebug("Initialize RdlFileStorageMockSoapClient");

			_client = new RdlFileStorageMockSoapClient(binding, address);

			// Logs the resolved endpoint so debug output shows which service address the client
			// uses.
			_logger.LogDebug(string.Format("Endpoint: {0}", _client.Endpoint.Address.Uri));
			_session = session;

			// Every call below passes the session password through StringCipher.Decrypt with this
			// value, so changing it changes what every call sends.
			_passphrase = "PLACEHOLDER_CIPHER_PASSPHRASE";
		}

		public void Dispose()
		{
			// Logs before the check, so the message appears even when there is no client to
			// dispose.
			_logger.LogDebug("Destroying RdlFileStorageMockSoapClient");
			if (_client != null)
			{
				_client.Dispose();
			}
		}

		/// <summary>
		/// Get headers of ff-source and ff-image files asynchronously from web service.
		/// </summary>
		/// <returns>File list containing headers from web service.</returns>
		public async Task<FileList> GetNewFilesAsync()
		{
			// This one awaits its task and the others return theirs directly. Callers see the same
			// outcome either way: a FileList, or null on failure.
			return await Task.Factory.StartNew(() =>
			{
				// Stays null if decryption, the service call or the mapping throws. Callers must
				// test for null; no exception reaches them.
				FileList Ret = null;

				try
				{
					// The user name and password are read from the session when the task runs, not
					// when the method is called. The password is decrypted again for each request.
					Ret = Mapper.Map<FileListResponse, FileList>(_client.GetNewFiles(_session.UserName, StringCipher.Decrypt(_session.Password, _passphrase)));
				}
				catch (Exception e)
				{
					// The exception is logged and dropped, so the returned task never faults.
					_logger.LogException(e);
				}
				return Ret;
			});
		}

		/// <summary>
		/// Get headers of pa-source and pa-image files asynchronously from web service.
		/// </summary>
		/// <returns>File list containing headers from web service.</returns>
		public Task<FileList> GetNewFilesPAAsync()
		{
			// Same pattern as GetNewFilesAsync: the blocking SOAP call runs inside a started task,
			// and any failure gives null.
			return Task.Factory.StartNew(() =>
			{
				FileList Ret = null;

				try
				{
					// Mapper.Map needs a FileListResponse-to-FileList mapping configured first.
					// Without one, every call logs an exception and returns null.
					Ret = Mapper.Map<FileListResponse, FileList>(_client.GetNewFilesPA(_session.UserName, StringCipher.Decrypt(_session.Password, _passphrase)));
				}
				catch (Exception e)
				{
					_logger.LogException(e);
				}
				return Ret;
			});
		}

		/// <summary>
		/// Get headers of pr-source and pr-image files asynchronously from web service.
		/// </summary>
		/// <returns>File list containing headers from web service.</returns>
		public Task<FileList> GetNewFilesPRAsync()
		{
			return Task.Factory.StartNew(() =>
			{
				FileList Ret = null;

				try
				{
					Ret = Mapper.Map<FileListResponse, FileList>(_client.GetNewFilesPR(_session.UserName, StringCipher.Decrypt(_session.Password, _passphrase)));
				}
				catch (Exception e)
				{
					_logger.LogException(e);
				}
				return Ret;
			});
		}

		/// <summary>
		/// Get headers of source and image files asynchronously from web service.
		/// </summary>
		/// <param name="aFrom">first file ID from which should be return header</param>
		/// <param name="aTo">last file ID from which should be return header</param>
		/// <returns>File list containing headers from web service.</returns>
		public Task<FileList> GetFilesAsync(uint aFrom, uint aTo)
		{
			// aFrom and aTo go to the service unchecked. Nothing here requires aFrom to be at most
			// aTo.
			return Task.Factory.StartNew(() =>
			{
				FileList Ret = null;

				try
				{
					// Both bounds are uint, so the service never receives a negative file ID from
					// this path.
					Ret = Mapper.Map<FileListResponse, FileList>(_client.GetFiles(_session.UserName, StringCipher.Decrypt(_session.Password, _passphrase), aFrom, aTo));
				}
				catch (Exception e)
				{
					_logger.LogException(e);
				}
				return Ret;
			});
		}

		/// <summary>
		/// Get headers of pa-source and pa-image files asynchronously from web service.
		/// </summary>
		/// <param name="aFrom">first file ID from which should be return header</param>
		/// <param name="aTo">last file ID from which should be return header</param>
		/// <returns>File list containing headers from web service.</returns>
		public Task<FileList> GetFilesPAAsync(uint aFrom, uint aTo)
		{
			return Task.Factory.StartNew(() =>
			{
				FileList Ret = null;

				try
				{
					Ret = Mapper.Map<FileListResponse, FileList>(_client.GetFilesPA(_session.UserName, StringCipher.Decrypt(_session.Password, _passphrase), aFrom, aTo));
				}
				catch (Exception e)
				{
					_logger.LogException(e);
				}
				return Ret;
			});
		}

		/// <summary>
		/// Get headers of pr-source and pr-image files asynchronously from web service.
		/// </summary>
		/// <param name="aFrom">first file ID from which should be return header</param>
		/// <param name="aTo">last file ID from which should be return header</param>
		/// <returns>File list containing headers from web service.</returns>
		public Task<FileList> GetFilesPRAsync(uint aFrom, uint aTo)
		{
			return Task.Factory.StartNew(() =>
			{
				FileList Ret = null;

				try
				{
					Ret = Mapper.Map<FileListResponse, FileList>(_client.GetFilesPR(_session.UserName, StringCipher.Decrypt(_session.Password, _passphrase), aFrom, aTo));
				}
				catch (Exception e)
				{
					_logger.LogException(e);
				}
				return Ret;
			});
		}

		/// <summary>
		/// Get NEW files headers of source and image t-files and f-files asynchronously from web service.
		/// </summary>
		/// <returns>File list containing headers from web service.</returns>
		public Task<FileList> GetNewFileHeadersAsync()
		{
			// Header-only counterpart of GetNewFilesAsync, with the same null-on-failure rule.
			return Task.Factory.StartNew(() =>
			{
				FileList Ret = null;

				try
				{
					Ret = Mapper.Map<FileListResponse, FileList>(_client.GetNewFileHeaders(_session.UserName, StringCipher.Decrypt(_session.Password, _passphrase)));
				}
				catch (Exception e)
				{
					_logger.LogException(e);
				}
				return Ret;
			});
		}

		/// <summary>
		/// Get NEW files headers of pa-source and pa-image t-files and f-files asynchronously from web service.
		/// </summary>
		/// <returns>File list containing headers from web service.</returns>
		public Task<FileList> GetNewFileHeadersPAAsync()
		{
			return Task.Factory.StartNew(() =>
			{
				FileList Ret = null;

				try
				{
					Ret = Mapper.Map<FileListResponse, FileList>(_client.GetNewFileHeadersPA(_session.UserName, StringCipher.Decrypt(_session.Password, _passphrase)));
				}
				catch (Exception e)
				{
					_logger.LogException(e);
				}
				return Ret;
			});
		}

		/// <summary>
		/// Get NEW files headers of pr-source and pr-image t-files and f-files asynchronously from web service.
		/// </summary>
		/// <returns>File list containing headers from web service.</returns>
		public Task<FileList> GetNewFileHeadersPRAsync()
		{
			return Task.Factory.StartNew(() =>
			{
				FileList Ret = null;

				try
				{
					Ret = Mapper.Map<FileListResponse, FileList>(_client.GetNewFileHeadersPR(_session.UserName, StringCipher.Decrypt(_session.Password, _passphrase)));
				}
				catch (Exception e)
				{
					_logger.LogException(e);
				}
				return Ret;
			});
		}

		/// <summary>
		/// Get headers of source and image t-files and f-files asynchronously from web service.
		/// </summary>
		/// <param name="aFrom">first file ID from which should be return header</param>
		/// <param name="aTo">last file ID from which should be return header</param>
		/// <returns>File list containing headers from web service.</returns>
		public Task<FileList> GetFileHeadersAsync(uint aFrom, uint aTo)
		{
			return Task.Factory.StartNew(() =>
			{
				FileList Ret = null;

				try
				{
					// Logged inside the try block, so a failure while logging also ends in a null
					// result.
					_logger.LogDebug(string.Format("GetFileHeadersAsync. from: {0} to: {1}", aFrom, aTo));
					Ret = Mapper.Map<FileListResponse, FileList>(_client.GetFileHeaders(_session.UserName, StringCipher.Decrypt(_session.Password, _passphrase), aFrom, aTo));
				}
				catch (Exception e)
				{
					_logger.LogException(e);
				}
				return Ret;
			});

		}

		/// <summary>
		/// Get headers of pa-source and pa-image t-files and f-files asynchronously from web service.
		/// </summary>
		/// <param name="aFrom">first file ID from which should be return header</param>
		/// <param name="aTo">last file ID from which should be return header</param>
		/// <returns>File list containing headers from web service.</returns>
		public Task<FileList> GetFileHeadersPAAsync(uint aFrom, uint aTo)
		{
			// Same as GetFileHeadersAsync, but calls the PA variant of the service.
			return Task.Factory.StartNew(() =>
			{
				FileList Ret = null;

				try
				{
					_logger.LogDebug(string.Format("GetFileHeadersPAAsync. from: {0} to: {1}", aFrom, aTo));
					Ret = Mapper.Map<FileListResponse, FileList>(_client.GetFileHeadersPA(_session.UserName, StringCipher.Decrypt(_session.Password, _passphrase), aFrom, aTo));
				}
				catch (Exception e)
				{
					_logger.LogException(e);
				}
				return Ret;
			});
		}

		/// <summary>
		/// Get headers of pr-source and pr-image t-files and f-files asynchronously from web service.
		/// </summary>
		/// <param name="aFrom">first file ID from which should be return header</param>
		/// <param name="aTo">last file ID from which should be return header</param>
		/// <returns>File list containing headers from web service.</returns>
		public Task<FileList> GetFileHeadersPRAsync(uint aFrom, uint aTo)
		{
			// Same as GetFileHeadersAsync, but calls the PR variant of the service.
			return Task.Factory.StartNew(() =>
			{
				FileList Ret = null;

				try
				{
					_logger.LogDebug(string.Format("GetFileHeadersPRAsync. from: {0} to: {1}", aFrom, aTo));
					Ret = Mapper.Map<FileListResponse, FileList>(_client.GetFileHeadersPR(_session.UserName, StringCipher.Decrypt(_session.Password, _passphrase), aFrom, aTo));
				}
				catch (Exception e)
				{
					_logger.LogException(e);
				}
				return Ret;
			});
		}

		/// <summary>
		/// Get t-files and f-files identified by file ID asynchronously from web service.
		/// </summary>
		/// <param name="aFileID">Download file ID</param>
		/// <returns>File list containing headers from web service.</returns>
		public Task<FileList> LoadFileByIDAsync(int aFileID)
		{
			// aFileID is an int and is passed unchecked, so zero or negative values reach the
			// service as given.
			return Task.Factory.StartNew(() =>
			{
				FileList Ret = null;

				try
				{
					Ret = Mapper.Map<FileListResponse, FileList>(_client.LoadFileByID(_session.UserName, StringCipher.Decrypt(_session.Password, _passphrase), aFileID));
				}
				catch (Exception e)
				{
					_logger.LogException(e);
				}
				return Ret;
			});
		}

		/// <summary>
		/// Get pa-source and pa-image t-files and f-files identified by file ID asynchronously from web service.
		/// </summary>
		/// <param name="aFileID">Download file ID</param>
		/// <returns>File list containing headers from web service.</returns>
		public Task<FileList> LoadFileByID_PAAsync(int aFileID)
		{
			// PA variant of LoadFileByIDAsync. A failure gives null, as in the other methods.
			return Task.Factory.StartNew(() =>
			{
				FileList Ret = null;

				try
				{
					Ret = Mapper.Map<FileListResponse, FileList>(_client.LoadFileByID_PA(_session.UserName, StringCipher.Decrypt(_session.Password, _passphrase), aFileID));
				}
				catch (Exception e)
				{
					_logger.LogException(e);
				}
				return Ret;
			});
		}

		/// <summary>
		/// Get pr-source and pr-image t-files and f-files identified by file ID asynchronously from web service.
		/// </summary>
		/// <param name="aFileID">Download file ID</param>
		/// <returns>File list containing headers from web service.</returns>
		public Task<FileList> LoadFileByID_PRAsync(int aFileID)
		{
			// PR variant of LoadFileByIDAsync. A failure gives null, as in the other methods.
			return Task.Factory.StartNew(() =>
			{
				FileList Ret = null;

				try
				{
					Ret = Mapper.Map<FileListResponse, FileList>(_client.LoadFileByID_PR(_session.UserName, StringCipher.Decrypt(_session.Password, _passphrase), aFileID));
				}
				catch (Exception e)
				{
					_logger.LogException(e);
				}
				return Ret;
			});
		}
	}
}
