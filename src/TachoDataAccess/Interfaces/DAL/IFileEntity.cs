/*
 * Extends IEntity with a file name, a second integer file id and a nullable download time.
 */
using System;

namespace TachoDataAccess.DAL
{
    public interface IFileEntity : IEntity
    {
        String FileName { get; set; }
        Int32 FileId { get; set; }
        DateTime? DownloadDateUtc { get; set; }
    }
}
