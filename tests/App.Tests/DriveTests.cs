using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Calretro.web.Common;
using Google.Apis.Drive.v2;
using Google.Apis.Services;
using Xunit;

namespace App.Tests
{
    public class DriveTests
    {
        [Fact]
        public async Task ExportOfADocumentThatReportsNoSizeDeliversItsContent()
        {
            // Port 0 yields a free port, which is then released for HttpListener. HttpListener
            // prefixes must end with "/".
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            string address = "http://localhost:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
            port.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(address);
            listener.Start();
            // Drive's answers: the file's metadata, without fileSize as for a native document, then its export.
            Task.Run(() =>
            {
                // Close ends the loop. GetContext then throws inside this task, which is never
                // awaited.
                while (listener.IsListening)
                {
                    HttpListenerContext context = listener.GetContext();
                    bool export = context.Request.Url.AbsolutePath.EndsWith("/export");
                    // Any path not ending in /export gets the metadata with no fileSize, as for a
                    // native document.
                    byte[] body = Encoding.UTF8.GetBytes(export ? "exported text" : "{\"id\":\"doc\",\"title\":\"Doc\"}");
                    context.Response.ContentType = export ? "text/plain" : "application/json";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
            try
            {
                byte[] content = null;
                // BaseUri sends every request to the local listener.
                var service = new DriveService(new BaseClientService.Initializer { BaseUri = address });
                await GoogleHelper.ExportFileAsync("Doc.txt", "doc", "text/plain", service, null, (id, name, bytes) => content = bytes);
                Assert.Equal("exported text", Encoding.UTF8.GetString(content));
            }
            finally
            {
                listener.Close();
            }
        }
    }
}
