/*
 * Gives every entity an integer Id, the key repository lookups go by.
 */
namespace TachoDataAccess.DAL
{
    public interface IEntity
    {
        int Id { get; set; }
    }
}
