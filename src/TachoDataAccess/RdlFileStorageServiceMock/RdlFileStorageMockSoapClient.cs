namespace TachoDataAccess.RdlFileStorageServiceMock {
    using System.Runtime.Serialization;
    using System;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetFileHeadersPAResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetFileHeadersPAResponse", Namespace="http://localhost/RdFileStorageMock/", Order=0)]
        public TachoDataAccess.RdlFileStorageServiceMock.GetFileHeadersPAResponseBody Body;
        
        public GetFileHeadersPAResponse() {
        }
        
        public GetFileHeadersPAResponse(TachoDataAccess.RdlFileStorageServiceMock.GetFileHeadersPAResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/RdFileStorageMock/")]
    public class GetFileHeadersPAResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0, EmitDefaultValue=false)]
        public TachoDataAccess.RdlFileStorageServiceMock.FileListResponse GetFileHeadersPAResult;
        
        public GetFileHeadersPAResponseBody() {
        }
        
        public GetFileHeadersPAResponseBody(TachoDataAccess.RdlFileStorageServiceMock.FileListResponse GetFileHeadersPAResult) {
            this.GetFileHeadersPAResult = GetFileHeadersPAResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/RdFileStorageMock/")]
    public class GetFileHeadersPRRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0, EmitDefaultValue=false)]
        public string aUser;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1, EmitDefaultValue=false)]
        public string aPwd;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public uint aFrom;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public uint aTo;
        
        public GetFileHeadersPRRequestBody() {
        }
        
        public GetFileHeadersPRRequestBody(string aUser, string aPwd, uint aFrom, uint aTo) {
            this.aUser = aUser;
            this.aPwd = aPwd;
            this.aFrom = aFrom;
            this.aTo = aTo;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class LoadFileByIDRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="LoadFileByID", Namespace="http://localhost/RdFileStorageMock/", Order=0)]
        public TachoDataAccess.RdlFileStorageServiceMock.LoadFileByIDRequestBody Body;
        
        public LoadFileByIDRequest() {
        }
        
        public LoadFileByIDRequest(TachoDataAccess.RdlFileStorageServiceMock.LoadFileByIDRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/RdFileStorageMock/")]
    public class LoadFileByIDRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0, EmitDefaultValue=false)]
        public string aUser;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1, EmitDefaultValue=false)]
        public string aPwd;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int aFileID;
        
        public LoadFileByIDRequestBody() {
        }
        
        public LoadFileByIDRequestBody(string aUser, string aPwd, int aFileID) {
            this.aUser = aUser;
            this.aPwd = aPwd;
            this.aFileID = aFileID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/RdFileStorageMock/")]
    public class LoadFileByIDResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0, EmitDefaultValue=false)]
        public TachoDataAccess.RdlFileStorageServiceMock.FileListResponse LoadFileByIDResult;
        
        public LoadFileByIDResponseBody() {
        }
        
        public LoadFileByIDResponseBody(TachoDataAccess.RdlFileStorageServiceMock.FileListResponse LoadFileByIDResult) {
            this.LoadFileByIDResult = LoadFileByIDResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class LoadFileByID_PARequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="LoadFileByID_PA", Namespace="http://localhost/RdFileStorageMock/", Order=0)]
        public TachoDataAccess.RdlFileStorageServiceMock.LoadFileByID_PARequestBody Body;
        
        public LoadFileByID_PARequest() {
        }
        
        public LoadFileByID_PARequest(TachoDataAccess.RdlFileStorageServiceMock.LoadFileByID_PARequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/RdFileStorageMock/")]
    public class LoadFileByID_PARequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0, EmitDefaultValue=false)]
        public string aUser;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1, EmitDefaultValue=false)]
        public string aPwd;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int aFileID;
        
        public LoadFileByID_PARequestBody() {
        }
        
        public LoadFileByID_PARequestBody(string aUser, string aPwd, int aFileID) {
            this.aUser = aUser;
            this.aPwd = aPwd;
            this.aFileID = aFileID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class LoadFileByID_PAResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="LoadFileByID_PAResponse", Namespace="http://localhost/RdFileStorageMock/", Order=0)]
        public TachoDataAccess.RdlFileStorageServiceMock.LoadFileByID_PAResponseBody Body;
        
        public LoadFileByID_PAResponse() {
        }
        
        public LoadFileByID_PAResponse(TachoDataAccess.RdlFileStorageServiceMock.LoadFileByID_PAResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/RdFileStorageMock/")]
    public class LoadFileByID_PAResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0, EmitDefaultValue=false)]
        public TachoDataAccess.RdlFileStorageServiceMock.FileListResponse LoadFileByID_PAResult;
        
        public LoadFileByID_PAResponseBody() {
        }
        
        public LoadFileByID_PAResponseBody(TachoDataAccess.RdlFileStorageServiceMock.FileListResponse LoadFileByID_PAResult) {
            this.LoadFileByID_PAResult = LoadFileByID_PAResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class LoadFileByID_PRRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="LoadFileByID_PR", Namespace="http://localhost/RdFileStorageMock/", Order=0)]
        public TachoDataAccess.RdlFileStorageServiceMock.LoadFileByID_PRRequestBody Body;
        
        public LoadFileByID_PRRequest() {
        }
        
        public LoadFileByID_PRRequest(TachoDataAccess.RdlFileStorageServiceMock.LoadFileByID_PRRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/RdFileStorageMock/")]
    public class LoadFileByID_PRRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0, EmitDefaultValue=false)]
        public string aUser;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1, EmitDefaultValue=false)]
        public string aPwd;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int aFileID;
        
        public LoadFileByID_PRRequestBody() {
        }
        
        public LoadFileByID_PRRequestBody(string aUser, string aPwd, int aFileID) {
            this.aUser = aUser;
            this.aPwd = aPwd;
            this.aFileID = aFileID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class LoadFileByID_PRResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="LoadFileByID_PRResponse", Namespace="http://localhost/RdFileStorageMock/", Order=0)]
        public TachoDataAccess.RdlFileStorageServiceMock.LoadFileByID_PRResponseBody Body;
        
        public LoadFileByID_PRResponse() {
        }
        
        public LoadFileByID_PRResponse(TachoDataAccess.RdlFileStorageServiceMock.LoadFileByID_PRResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://localhost/RdFileStorageMock/")]
    public class LoadFileByID_PRResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0, EmitDefaultValue=false)]
        public TachoDataAccess.RdlFileStorageServiceMock.FileListResponse LoadFileByID_PRResult;
        
        public LoadFileByID_PRResponseBody() {
        }
        
        public LoadFileByID_PRResponseBody(TachoDataAccess.RdlFileStorageServiceMock.FileListResponse LoadFileByID_PRResult) {
            this.LoadFileByID_PRResult = LoadFileByID_PRResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class RdlFileStorageMockSoapClient : System.ServiceModel.ClientBase<TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap>, TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap, IDisposable {
        
        public RdlFileStorageMockSoapClient() {
        }
        
        public RdlFileStorageMockSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RdlFileStorageMockSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RdlFileStorageMockSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RdlFileStorageMockSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFilesResponse TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap.GetNewFiles(global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFilesRequest request) {
            return base.Channel.GetNewFiles(request);
        }
        
        public TachoDataAccess.RdlFileStorageServiceMock.FileListResponse GetNewFiles(string aUser, string aPwd) {
            global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFilesRequest inValue = new global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFilesRequest();
            inValue.Body = new global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFilesRequestBody();
            inValue.Body.aUser = aUser;
            inValue.Body.aPwd = aPwd;
            global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFilesResponse retVal = ((global::TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap)(this)).GetNewFiles(inValue);
            return retVal.Body.GetNewFilesResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFilesPAResponse TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap.GetNewFilesPA(global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFilesPARequest request) {
            return base.Channel.GetNewFilesPA(request);
        }
        
        public TachoDataAccess.RdlFileStorageServiceMock.FileListResponse GetNewFilesPA(string aUser, string aPwd) {
            global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFilesPARequest inValue = new global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFilesPARequest();
            inValue.Body = new global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFilesPARequestBody();
            inValue.Body.aUser = aUser;
            inValue.Body.aPwd = aPwd;
            global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFilesPAResponse retVal = ((global::TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap)(this)).GetNewFilesPA(inValue);
            return retVal.Body.GetNewFilesPAResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFilesPRResponse TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap.GetNewFilesPR(global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFilesPRRequest request) {
            return base.Channel.GetNewFilesPR(request);
        }
        
        public TachoDataAccess.RdlFileStorageServiceMock.FileListResponse GetNewFilesPR(string aUser, string aPwd) {
            global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFilesPRRequest inValue = new global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFilesPRRequest();
            inValue.Body = new global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFilesPRRequestBody();
            inValue.Body.aUser = aUser;
            inValue.Body.aPwd = aPwd;
            global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFilesPRResponse retVal = ((global::TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap)(this)).GetNewFilesPR(inValue);
            return retVal.Body.GetNewFilesPRResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::TachoDataAccess.RdlFileStorageServiceMock.GetFilesResponse TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap.GetFiles(global::TachoDataAccess.RdlFileStorageServiceMock.GetFilesRequest request) {
            return base.Channel.GetFiles(request);
        }
        
        public TachoDataAccess.RdlFileStorageServiceMock.FileListResponse GetFiles(string aUser, string aPwd, uint aFrom, uint aTo) {
            global::TachoDataAccess.RdlFileStorageServiceMock.GetFilesRequest inValue = new global::TachoDataAccess.RdlFileStorageServiceMock.GetFilesRequest();
            inValue.Body = new global::TachoDataAccess.RdlFileStorageServiceMock.GetFilesRequestBody();
            inValue.Body.aUser = aUser;
            inValue.Body.aPwd = aPwd;
            inValue.Body.aFrom = aFrom;
            inValue.Body.aTo = aTo;
            global::TachoDataAccess.RdlFileStorageServiceMock.GetFilesResponse retVal = ((global::TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap)(this)).GetFiles(inValue);
            return retVal.Body.GetFilesResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::TachoDataAccess.RdlFileStorageServiceMock.GetFilesPAResponse TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap.GetFilesPA(global::TachoDataAccess.RdlFileStorageServiceMock.GetFilesPARequest request) {
            return base.Channel.GetFilesPA(request);
        }
        
        public TachoDataAccess.RdlFileStorageServiceMock.FileListResponse GetFilesPA(string aUser, string aPwd, uint aFrom, uint aTo) {
            global::TachoDataAccess.RdlFileStorageServiceMock.GetFilesPARequest inValue = new global::TachoDataAccess.RdlFileStorageServiceMock.GetFilesPARequest();
            inValue.Body = new global::TachoDataAccess.RdlFileStorageServiceMock.GetFilesPARequestBody();
            inValue.Body.aUser = aUser;
            inValue.Body.aPwd = aPwd;
            inValue.Body.aFrom = aFrom;
            inValue.Body.aTo = aTo;
            global::TachoDataAccess.RdlFileStorageServiceMock.GetFilesPAResponse retVal = ((global::TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap)(this)).GetFilesPA(inValue);
            return retVal.Body.GetFilesPAResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::TachoDataAccess.RdlFileStorageServiceMock.GetFilesPRResponse TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap.GetFilesPR(global::TachoDataAccess.RdlFileStorageServiceMock.GetFilesPRRequest request) {
            return base.Channel.GetFilesPR(request);
        }
        
        public TachoDataAccess.RdlFileStorageServiceMock.FileListResponse GetFilesPR(string aUser, string aPwd, uint aFrom, uint aTo) {
            global::TachoDataAccess.RdlFileStorageServiceMock.GetFilesPRRequest inValue = new global::TachoDataAccess.RdlFileStorageServiceMock.GetFilesPRRequest();
            inValue.Body = new global::TachoDataAccess.RdlFileStorageServiceMock.GetFilesPRRequestBody();
            inValue.Body.aUser = aUser;
            inValue.Body.aPwd = aPwd;
            inValue.Body.aFrom = aFrom;
            inValue.Body.aTo = aTo;
            global::TachoDataAccess.RdlFileStorageServiceMock.GetFilesPRResponse retVal = ((global::TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap)(this)).GetFilesPR(inValue);
            return retVal.Body.GetFilesPRResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFileHeadersResponse TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap.GetNewFileHeaders(global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFileHeadersRequest request) {
            return base.Channel.GetNewFileHeaders(request);
        }
        
        public TachoDataAccess.RdlFileStorageServiceMock.FileListResponse GetNewFileHeaders(string aUser, string aPwd) {
            global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFileHeadersRequest inValue = new global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFileHeadersRequest();
            inValue.Body = new global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFileHeadersRequestBody();
            inValue.Body.aUser = aUser;
            inValue.Body.aPwd = aPwd;
            global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFileHeadersResponse retVal = ((global::TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap)(this)).GetNewFileHeaders(inValue);
            return retVal.Body.GetNewFileHeadersResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFileHeadersPAResponse TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap.GetNewFileHeadersPA(global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFileHeadersPARequest request) {
            return base.Channel.GetNewFileHeadersPA(request);
        }
        
        public TachoDataAccess.RdlFileStorageServiceMock.FileListResponse GetNewFileHeadersPA(string aUser, string aPwd) {
            global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFileHeadersPARequest inValue = new global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFileHeadersPARequest();
            inValue.Body = new global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFileHeadersPARequestBody();
            inValue.Body.aUser = aUser;
            inValue.Body.aPwd = aPwd;
            global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFileHeadersPAResponse retVal = ((global::TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap)(this)).GetNewFileHeadersPA(inValue);
            return retVal.Body.GetNewFileHeadersPAResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFileHeadersPRResponse TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap.GetNewFileHeadersPR(global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFileHeadersPRRequest request) {
            return base.Channel.GetNewFileHeadersPR(request);
        }
        
        public TachoDataAccess.RdlFileStorageServiceMock.FileListResponse GetNewFileHeadersPR(string aUser, string aPwd) {
            global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFileHeadersPRRequest inValue = new global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFileHeadersPRRequest();
            inValue.Body = new global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFileHeadersPRRequestBody();
            inValue.Body.aUser = aUser;
            inValue.Body.aPwd = aPwd;
            global::TachoDataAccess.RdlFileStorageServiceMock.GetNewFileHeadersPRResponse retVal = ((global::TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap)(this)).GetNewFileHeadersPR(inValue);
            return retVal.Body.GetNewFileHeadersPRResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::TachoDataAccess.RdlFileStorageServiceMock.GetFileHeadersResponse TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap.GetFileHeaders(global::TachoDataAccess.RdlFileStorageServiceMock.GetFileHeadersRequest request) {
            return base.Channel.GetFileHeaders(request);
        }
        
        public TachoDataAccess.RdlFileStorageServiceMock.FileListResponse GetFileHeaders(string aUser, string aPwd, uint aFrom, uint aTo) {
            global::TachoDataAccess.RdlFileStorageServiceMock.GetFileHeadersRequest inValue = new global::TachoDataAccess.RdlFileStorageServiceMock.GetFileHeadersRequest();
            inValue.Body = new global::TachoDataAccess.RdlFileStorageServiceMock.GetFileHeadersRequestBody();
            inValue.Body.aUser = aUser;
            inValue.Body.aPwd = aPwd;
            inValue.Body.aFrom = aFrom;
            inValue.Body.aTo = aTo;
            global::TachoDataAccess.RdlFileStorageServiceMock.GetFileHeadersResponse retVal = ((global::TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap)(this)).GetFileHeaders(inValue);
            return retVal.Body.GetFileHeadersResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::TachoDataAccess.RdlFileStorageServiceMock.GetFileHeadersPAResponse TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap.GetFileHeadersPA(global::TachoDataAccess.RdlFileStorageServiceMock.GetFileHeadersPARequest request) {
            return base.Channel.GetFileHeadersPA(request);
        }
        
        public TachoDataAccess.RdlFileStorageServiceMock.FileListResponse GetFileHeadersPA(string aUser, string aPwd, uint aFrom, uint aTo) {
            global::TachoDataAccess.RdlFileStorageServiceMock.GetFileHeadersPARequest inValue = new global::TachoDataAccess.RdlFileStorageServiceMock.GetFileHeadersPARequest();
            inValue.Body = new global::TachoDataAccess.RdlFileStorageServiceMock.GetFileHeadersPARequestBody();
            inValue.Body.aUser = aUser;
            inValue.Body.aPwd = aPwd;
            inValue.Body.aFrom = aFrom;
            inValue.Body.aTo = aTo;
            global::TachoDataAccess.RdlFileStorageServiceMock.GetFileHeadersPAResponse retVal = ((global::TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap)(this)).GetFileHeadersPA(inValue);
            return retVal.Body.GetFileHeadersPAResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::TachoDataAccess.RdlFileStorageServiceMock.GetFileHeadersPRResponse TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap.GetFileHeadersPR(global::TachoDataAccess.RdlFileStorageServiceMock.GetFileHeadersPRRequest request) {
            return base.Channel.GetFileHeadersPR(request);
        }
        
        public TachoDataAccess.RdlFileStorageServiceMock.FileListResponse GetFileHeadersPR(string aUser, string aPwd, uint aFrom, uint aTo) {
            global::TachoDataAccess.RdlFileStorageServiceMock.GetFileHeadersPRRequest inValue = new global::TachoDataAccess.RdlFileStorageServiceMock.GetFileHeadersPRRequest();
            inValue.Body = new global::TachoDataAccess.RdlFileStorageServiceMock.GetFileHeadersPRRequestBody();
            inValue.Body.aUser = aUser;
            inValue.Body.aPwd = aPwd;
            inValue.Body.aFrom = aFrom;
            inValue.Body.aTo = aTo;
            global::TachoDataAccess.RdlFileStorageServiceMock.GetFileHeadersPRResponse retVal = ((global::TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap)(this)).GetFileHeadersPR(inValue);
            return retVal.Body.GetFileHeadersPRResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::TachoDataAccess.RdlFileStorageServiceMock.LoadFileByIDResponse TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap.LoadFileByID(global::TachoDataAccess.RdlFileStorageServiceMock.LoadFileByIDRequest request) {
            return base.Channel.LoadFileByID(request);
        }
        
        public TachoDataAccess.RdlFileStorageServiceMock.FileListResponse LoadFileByID(string aUser, string aPwd, int aFileID) {
            global::TachoDataAccess.RdlFileStorageServiceMock.LoadFileByIDRequest inValue = new global::TachoDataAccess.RdlFileStorageServiceMock.LoadFileByIDRequest();
            inValue.Body = new global::TachoDataAccess.RdlFileStorageServiceMock.LoadFileByIDRequestBody();
            inValue.Body.aUser = aUser;
            inValue.Body.aPwd = aPwd;
            inValue.Body.aFileID = aFileID;
            global::TachoDataAccess.RdlFileStorageServiceMock.LoadFileByIDResponse retVal = ((global::TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap)(this)).LoadFileByID(inValue);
            return retVal.Body.LoadFileByIDResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::TachoDataAccess.RdlFileStorageServiceMock.LoadFileByID_PAResponse TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap.LoadFileByID_PA(global::TachoDataAccess.RdlFileStorageServiceMock.LoadFileByID_PARequest request) {
            return base.Channel.LoadFileByID_PA(request);
        }
        
        public TachoDataAccess.RdlFileStorageServiceMock.FileListResponse LoadFileByID_PA(string aUser, string aPwd, int aFileID) {
            global::TachoDataAccess.RdlFileStorageServiceMock.LoadFileByID_PARequest inValue = new global::TachoDataAccess.RdlFileStorageServiceMock.LoadFileByID_PARequest();
            inValue.Body = new global::TachoDataAccess.RdlFileStorageServiceMock.LoadFileByID_PARequestBody();
            inValue.Body.aUser = aUser;
            inValue.Body.aPwd = aPwd;
            inValue.Body.aFileID = aFileID;
            global::TachoDataAccess.RdlFileStorageServiceMock.LoadFileByID_PAResponse retVal = ((global::TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap)(this)).LoadFileByID_PA(inValue);
            return retVal.Body.LoadFileByID_PAResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        global::TachoDataAccess.RdlFileStorageServiceMock.LoadFileByID_PRResponse TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap.LoadFileByID_PR(global::TachoDataAccess.RdlFileStorageServiceMock.LoadFileByID_PRRequest request) {
            return base.Channel.LoadFileByID_PR(request);
        }
        
        public TachoDataAccess.RdlFileStorageServiceMock.FileListResponse LoadFileByID_PR(string aUser, string aPwd, int aFileID) {
            global::TachoDataAccess.RdlFileStorageServiceMock.LoadFileByID_PRRequest inValue = new global::TachoDataAccess.RdlFileStorageServiceMock.LoadFileByID_PRRequest();
            inValue.Body = new global::TachoDataAccess.RdlFileStorageServiceMock.LoadFileByID_PRRequestBody();
            inValue.Body.aUser = aUser;
            inValue.Body.aPwd = aPwd;
            inValue.Body.aFileID = aFileID;
            global::TachoDataAccess.RdlFileStorageServiceMock.LoadFileByID_PRResponse retVal = ((global::TachoDataAccess.RdlFileStorageServiceMock.RdlFileStorageMockSoap)(this)).LoadFileByID_PR(inValue);
            return retVal.Body.LoadFileByID_PRResult;
        }
        
        public void Dispose() {
            Dispose(true);
        }
        
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                try {
                    if ((this.State != System.ServiceModel.CommunicationState.Faulted)) {
                        this.Close();
                    }
                }
                finally {
                    if ((this.State != System.ServiceModel.CommunicationState.Closed)) {
                        this.Abort();
                    }
                }
            }
        }
        
        ~RdlFileStorageMockSoapClient() {
            Dispose(false);
        }
    }
}
