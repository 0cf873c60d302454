namespace TachoDataAccess.RdlFileStorageServiceMock {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://localhost/RdFileStorageMock/", ConfigurationName="RdlFileStorageServiceMock.RdlFileStorageMockSoap")]
    public interface RdlFileStorageMockSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/RdFileStorageMock/GetNewFiles", ReplyAction="*")]
        GetNewFilesResponse GetNewFiles(GetNewFilesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/RdFileStorageMock/GetNewFilesPA", ReplyAction="*")]
        GetNewFilesPAResponse GetNewFilesPA(GetNewFilesPARequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/RdFileStorageMock/GetNewFilesPR", ReplyAction="*")]
        GetNewFilesPRResponse GetNewFilesPR(GetNewFilesPRRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/RdFileStorageMock/GetFiles", ReplyAction="*")]
        GetFilesResponse GetFiles(GetFilesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/RdFileStorageMock/GetFilesPA", ReplyAction="*")]
        GetFilesPAResponse GetFilesPA(GetFilesPARequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/RdFileStorageMock/GetFilesPR", ReplyAction="*")]
        GetFilesPRResponse GetFilesPR(GetFilesPRRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/RdFileStorageMock/GetNewFileHeaders", ReplyAction="*")]
        GetNewFileHeadersResponse GetNewFileHeaders(GetNewFileHeadersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/RdFileStorageMock/GetNewFileHeadersPA", ReplyAction="*")]
        GetNewFileHeadersPAResponse GetNewFileHeadersPA(GetNewFileHeadersPARequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/RdFileStorageMock/GetNewFileHeadersPR", ReplyAction="*")]
        GetNewFileHeadersPRResponse GetNewFileHeadersPR(GetNewFileHeadersPRRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/RdFileStorageMock/GetFileHeaders", ReplyAction="*")]
        GetFileHeadersResponse GetFileHeaders(GetFileHeadersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/RdFileStorageMock/GetFileHeadersPA", ReplyAction="*")]
        GetFileHeadersPAResponse GetFileHeadersPA(GetFileHeadersPARequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/RdFileStorageMock/GetFileHeadersPR", ReplyAction="*")]
        GetFileHeadersPRResponse GetFileHeadersPR(GetFileHeadersPRRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/RdFileStorageMock/LoadFileByID", ReplyAction="*")]
        LoadFileByIDResponse LoadFileByID(LoadFileByIDRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/RdFileStorageMock/LoadFileByID_PA", ReplyAction="*")]
        LoadFileByID_PAResponse LoadFileByID_PA(LoadFileByID_PARequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://localhost/RdFileStorageMock/LoadFileByID_PR", ReplyAction="*")]
        LoadFileByID_PRResponse LoadFileByID_PR(LoadFileByID_PRRequest request);
    }

}
