// Stand-in for Google's Drive v2 client (Google.Apis.Drive.v2), which NuGet does not serve here.
// Only the members that the program calls; the real Google.Apis package's BaseClientService,
// ClientServiceRequest and MediaDownloader do the HTTP work against BaseUri.
using System.Collections.Generic;
using System.IO;
using Google.Apis.Discovery;
using Google.Apis.Download;
using Google.Apis.Requests;
using Google.Apis.Services;
using Google.Apis.Util;

namespace Google.Apis.Drive.v2
{
    public class DriveService : BaseClientService
    {
        public DriveService(Initializer initializer) : base(initializer)
        {
            Files = new FilesResource(this);
        }

        public override string Name => "drive";
        public override string BaseUri => BaseUriOverride ?? "https://www.googleapis.com/drive/v2/";
        public override string BasePath => "drive/v2/";
        public override IList<string> Features => new string[0];

        public FilesResource Files { get; }

        public class Scope
        {
            public const string Drive = "https://www.googleapis.com/auth/drive";
            public const string DriveFile = "https://www.googleapis.com/auth/drive.file";
            public const string DriveAppdata = "https://www.googleapis.com/auth/drive.appdata";
        }
    }

    public class FilesResource
    {
        private readonly IClientService service;

        public FilesResource(IClientService service)
        {
            this.service = service;
        }

        public ListRequest List() => new ListRequest(service);
        public GetRequest Get(string fileId) => new GetRequest(service, fileId);
        public ExportRequest Export(string fileId, string mimeType) => new ExportRequest(service, fileId, mimeType);

        /// <summary>
        /// Registers no parameters of its own. The library's generated Drive request base also
        /// registers common ones such as fields, key and prettyPrint.
        /// </summary>
        public abstract class DriveRequest<TResponse> : ClientServiceRequest<TResponse>
        {
            protected DriveRequest(IClientService service) : base(service)
            {
                InitParameters();
            }

            public override string HttpMethod => "GET";

            protected void AddParameter(string name, string type, bool required)
            {
                RequestParameters.Add(name, new Parameter { Name = name, ParameterType = type, IsRequired = required });
            }
        }

        public class ListRequest : DriveRequest<Data.FileList>
        {
            public ListRequest(IClientService service) : base(service)
            {
            }

            [RequestParameter("q", RequestParameterType.Query)]
            public string Q { get; set; }

            public override string MethodName => "list";
            public override string RestPath => "files";

            protected override void InitParameters()
            {
                base.InitParameters();
                AddParameter("q", "query", false);
            }
        }

        public class GetRequest : DriveRequest<Data.File>
        {
            public GetRequest(IClientService service, string fileId) : base(service)
            {
                FileId = fileId;
                MediaDownloader = new MediaDownloader(service);
            }

            [RequestParameter("fileId", RequestParameterType.Path)]
            public string FileId { get; private set; }

            public override string MethodName => "get";
            public override string RestPath => "files/{fileId}";

            public MediaDownloader MediaDownloader { get; private set; }

            protected override void InitParameters()
            {
                base.InitParameters();
                AddParameter("fileId", "path", true);
            }

            /// <summary>Fetches the file's content into the stream; MediaDownloader asks for it with alt=media.</summary>
            public void Download(Stream stream)
            {
                MediaDownloader.Download(GenerateRequestUri(), stream);
            }
        }

        public class ExportRequest : DriveRequest<string>
        {
            public ExportRequest(IClientService service, string fileId, string mimeType) : base(service)
            {
                FileId = fileId;
                MimeType = mimeType;
            }

            [RequestParameter("fileId", RequestParameterType.Path)]
            public string FileId { get; private set; }

            [RequestParameter("mimeType", RequestParameterType.Query)]
            public string MimeType { get; private set; }

            public override string MethodName => "export";
            public override string RestPath => "files/{fileId}/export";

            protected override void InitParameters()
            {
                base.InitParameters();
                AddParameter("fileId", "path", true);
                AddParameter("mimeType", "query", true);
            }
        }
    }
}

namespace Google.Apis.Drive.v2.Data
{
    /// <summary>
    /// Holds only these members. The library's File and FileList carry many more, such as MimeType.
    /// </summary>
    public class File
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public long? FileSize { get; set; }
    }

    public class FileList
    {
        public IList<File> Items { get; set; }
    }
}
