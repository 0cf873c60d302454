/*
 * Operation result codes: zero means success and negative values mean a failure.
 */
namespace TachoDataAccess.Enums
{
    public enum OperationStatus
    {
        Ok = 0,
        AccessDenied = -1,
        UnknownError = -99
    }
}
