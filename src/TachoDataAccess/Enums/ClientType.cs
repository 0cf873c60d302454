/*
 * Enumerates client kinds; zero, NotSet, is the default for an unassigned value.
 */
namespace TachoDataAccess.Enums
{
    public enum ClientType
    {
        NotSet = 0,
        Customer = 1,
        Partner = 2,
        Provider = 3
    }
}
