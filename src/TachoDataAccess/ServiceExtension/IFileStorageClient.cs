/*
 * Asynchronous, disposable client for a file storage service. It lists new files, files in a range
 * and file headers, and loads single files by id. Each operation comes in plain, PA and PR
 * variants, and every call returns a FileList.
 */
using System;
using System.Threading.Tasks;
using TachoDataAccess.Models;
using TachoDataAccess.Service;
using TachoDataAccess.Logging;

namespace TachoDataAccess.ServiceExtension
{
    public interface IFileStorageClient : IDisposable
    {
        Task<FileList> GetNewFilesAsync();
        Task<FileList> GetNewFilesPAAsync();
        Task<FileList> GetNewFilesPRAsync();
        /// <summary>
        /// aFrom and aTo are unsigned, so neither range bound can be negative.
        /// </summary>
        Task<FileList> GetFilesAsync(uint aFrom, uint aTo);
        Task<FileList> GetFilesPAAsync(uint aFrom, uint aTo);
        Task<FileList> GetFilesPRAsync(uint aFrom, uint aTo);
        Task<FileList> GetNewFileHeadersAsync();
        Task<FileList> GetNewFileHeadersPAAsync();
        Task<FileList> GetNewFileHeadersPRAsync();
        Task<FileList> GetFileHeadersAsync(uint aFrom, uint aTo);
        Task<FileList> GetFileHeadersPAAsync(uint aFrom, uint aTo);
        Task<FileList> GetFileHeadersPRAsync(uint aFrom, uint aTo);
        /// <summary>
        /// The id is a signed int, unlike the uint range bounds above.
        /// </summary>
        Task<FileList> LoadFileByIDAsync(int aFileID);
        Task<FileList> LoadFileByID_PAAsync(int aFileID);
        Task<FileList> LoadFileByID_PRAsync(int aFileID);
    }
}
