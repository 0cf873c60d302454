/*
 * Enumerates window kinds by code, with zero as the unset default.
 */
namespace TachoDataAccess.Enums
{
    public enum WindowType
    {
        NotSet = 0,
        Login = 1,
        DownloadClient = 2,
    }
}
