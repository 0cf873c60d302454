/*
 * Init must run once, before any Mapper.Map call, because it sets up the static mapper.
 */
using AutoMapper;
using TachoDataAccess.RdlFileStorageService;

namespace TachoDataAccess.Models
{
    public class MapperConfig
    {
        public static void Init()
        {
            Mapper.Initialize(cfg =>
            {
                // The service's lower-case id has to be mapped to FileId explicitly. Other members
                // are matched by name.
                cfg.CreateMap<DataFile, RenmemexDataFile>()
                    .ForMember(dest => dest.FileId, opt => opt.MapFrom(src => src.id));

                // The mock service types map into the same models, so consumers work with either
                // source.
                cfg.CreateMap<TachoDataAccess.RdlFileStorageServiceMock.DataFile, RenmemexDataFile>()
                    .ForMember(dest => dest.FileId, opt => opt.MapFrom(src => src.id));

                // History maps both ways by matching member names.
                cfg.CreateMap<RenmemexDataFile, RenmemexDataFileHistory>();
                cfg.CreateMap<RenmemexDataFileHistory, RenmemexDataFile>();
                cfg.CreateMap<RdlFileStorageService.FileListResponse, FileList>();
                cfg.CreateMap<RdlFileStorageServiceMock.FileListResponse, FileList>();
            });
        }
    }
}
