/*
 * Asynchronous service contract that pairs loading, saving and deleting the user session and state
 * with data file queries, file history and download. The session save and delete methods return a
 * bool, while SaveUserState returns an int.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace TachoDataAccess.Service
{
    public interface IBusinessLogicService
    {
        #region UserSession

        Task<Models.UserSession> GetUserSession();
        Task<bool> SaveUserSession(Models.UserSession session);
        Task<bool> DeleteUserSession(Models.UserSession session);
        Task<Models.UserState> GetUserState();
        Task<int> SaveUserState(Models.UserState state);

        #endregion

        #region Data manipulate

        Task<List<Models.RenmemexDataFile>> GetFilesByDatesAsync(DateTime? startDate = null, DateTime? endDate = null);
        Task<List<Models.RenmemexDataFile>> GetNewFilesAsync();
        Task<List<Models.RenmemexDataFileHistory>> GetFilesHistoryAsync();
        /// <summary>
        /// The token lets the caller request that a running download stop; the method returns a
        /// list of files.
        /// </summary>
        Task<List<Models.RenmemexDataFile>> DownloadFilesAsync(Models.UserState state, string downloadPath,
            List<Models.RenmemexDataFile> files, CancellationToken cancelationToken);

        #endregion
    }
}
