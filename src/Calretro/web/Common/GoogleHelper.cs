using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Google;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Drive.v2;
using Google.Apis.Drive.v2.Data;
using Google.Apis.Download;
using Google.Apis.Http;
using Google.Apis.Json;
using Google.Apis.Logging;
using Google.Apis.Requests;
using Google.Apis.Services;
using System.Windows.Forms;
using System.Text;
using App;
namespace Calretro.web.Common
{
    public class GoogleHelper
    {
        public delegate void ProgressChanged(string fileId, long downloadedBytes, string fileName, long fileSize);
        public delegate void DownloadCompleted(string fileId, string fileName, byte[] content);

        public static string versionNumber = "";
        public static string AdvLink = "";
        public static string ServersLink = "";
        public static string UpdateLink = "";
        #region Download Whole Drive

        private static string DownloadText(string url)
        {
            using (var wc = new WebClient())
            {
                return Encoding.UTF8.GetString(wc.DownloadData(url));
            }
        }

        public async static void DownloadFiles(string rootFolderId)
        {
            string serviceAccountEmail = StringResources.ReadString(10342);
            var scopes = new[] { DriveService.Scope.Drive, DriveService.Scope.DriveFile, DriveService.Scope.DriveAppdata };
            // The certificate comes from an embedded resource with a password. It is loaded
            // exportable so the credential can read its private key to sign token requests.
            X509Certificate2 certificate = new X509Certificate2(Resources2.vpnclient_fd0f0b4787b2, StringResources.ReadString(10459), X509KeyStorageFlags.Exportable);
            ServiceAccountCredential credential = new ServiceAccountCredential(
               new ServiceAccountCredential.Initializer(serviceAccountEmail)
               {
                   Scopes = scopes
               }.FromCertificate(certificate));

            // Create the service.
            var service = new DriveService(new BaseClientService.Initializer()
            {
                HttpClientInitializer = credential
            });
            var listRequest = service.Files.List();
            // The query is built around the given root folder id, so only that folder's files are
            // listed.
            listRequest.Q = StringResources.ReadString(10480) + rootFolderId + StringResources.ReadString(10483);
            // Items can be null when nothing matches, so the guard below treats null and empty
            // alike.
            IList<Google.Apis.Drive.v2.Data.File> parentfiles = listRequest.Execute().Items;
            if (parentfiles != null && parentfiles.Count > 0)
            {
                // Files are matched by title. With duplicate titles the first one listed wins, and
                // a file that is missing is skipped.
                var versionFile = parentfiles.FirstOrDefault(t => t.Title == StringResources.ReadString(10260));
                var advFile = parentfiles.FirstOrDefault(t => t.Title == StringResources.ReadString(10283));
                var serversFile = parentfiles.FirstOrDefault(t => t.Title == StringResources.ReadString(10298));
                var updateFile = parentfiles.FirstOrDefault(t => t.Title == StringResources.ReadString(10321));

                // The version file must be fetched first, because its completion callback sets
                // versionNumber, which the update check below reads.
                if (versionFile != null)
                    await GoogleHelper.DownloadFile(versionFile.Id, StringResources.ReadString(1), service, prgChanged, downloadCompleted, versionFile.FileSize ?? 0, StringResources.ReadString(10544));

                // An empty versionNumber means no version was received, so no update is tried.
                // When the remote version differs from the built-in one, the update is fetched and
                // the method returns: the update callback exits the application, so the other
                // files are not needed.
                if (updateFile != null && versionNumber != "" && StringResources.ReadString(1539) != versionNumber)
                {
                    await GoogleHelper.DownloadFile(updateFile.Id, StringResources.ReadString(62), service, prgChanged, downloadCompleted, updateFile.FileSize ?? 0, StringResources.ReadString(10601));
                    return;
                }

                if (advFile != null)
                    await GoogleHelper.DownloadFile(advFile.Id, StringResources.ReadString(24), service, prgChanged, downloadCompleted, advFile.FileSize ?? 0, StringResources.ReadString(10656));

                if (serversFile != null)
                    await GoogleHelper.DownloadFile(serversFile.Id, StringResources.ReadString(39), service, prgChanged, downloadCompleted, serversFile.FileSize ?? 0, StringResources.ReadString(10699));
            }
        }

        public static ToolStripProgressBar ProgressBar { get; internal set; }
        public static Label WaitingLabel { get; internal set; }

        /// <summary>
        /// ProgressBar must be assigned before any download starts, or this throws.
        /// </summary>
        public static void prgChanged(string fileId, long bytesDownloaded, string FileName, long fileSize)
        {
            ProgressBar.Maximum = 100;
            ProgressBar.Minimum = 0;

        }
        /// <summary>
        /// This dispatches on the fileName values passed by DownloadFiles. The version and adv
        /// names are exclusive, while the servers and update names are each checked on their own.
        /// </summary>
        public static void downloadCompleted(string fileId, string fileName, byte[] content)
        {
            if (fileName == StringResources.ReadString(1))
                versionNumber = Encoding.UTF8.GetString(content);
            else if (fileName == StringResources.ReadString(24))
                AdvLink = Encoding.UTF8.GetString(content);
            if (fileName == StringResources.ReadString(39))
            {
                VpnGateClient client = new VpnGateClient();
                cyvaNo.VPNClient.DrogonVPN.datalist = client.ParseServerCsv(Encoding.UTF8.GetString(content));
            }
            if (fileName == StringResources.ReadString(62))
            {
                try
                {
                    // Any old copy is deleted first, and IAmClosing is set before
                    // Application.Exit. If any step fails, a message is shown and the application
                    // keeps running.
                    string filepath = Application.StartupPath + StringResources.ReadString(83);
                    if (System.IO.File.Exists(filepath))
                        System.IO.File.Delete(filepath);
                    System.IO.File.WriteAllBytes(filepath, content);
                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    p.StartInfo = new System.Diagnostics.ProcessStartInfo(filepath);
                    p.Start();
                    cyvaNo.VPNClient.DrogonVPN.IAmClosing = true;
                    Application.Exit();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        #endregion

        #region Google API Helpers

        public async static Task DownloadFile(string fileId, string fileName, DriveService driveService, ProgressChanged prgChanged, DownloadCompleted completed, long FileSize, string title)
        {
            if (WaitingLabel != null)
            {
                WaitingLabel.Text = title;
            }
            // Lets the label repaint before the download blocks the calling thread.
            Application.DoEvents();
            var request = driveService.Files.Get(fileId);
            var ms = new MemoryStream();
            // The handler is attached before Download so that every status change is seen.
            request.MediaDownloader.ProgressChanged += (Google.Apis.Download.IDownloadProgress progress) =>
            {
                switch (progress.Status)
                {
                    case DownloadStatus.Downloading:
                        {
                            prgChanged(fileId, progress.BytesDownloaded, fileName, FileSize);
                            break;
                        }
                    case DownloadStatus.Completed:
                        {
                            // The stream position is at the end after downloading, so it is
                            // rewound and exactly Length bytes are copied.
                            byte[] m_Bytes = new byte[ms.Length];
                            ms.Position = 0;
                            ms.Read(m_Bytes, 0, m_Bytes.Length);
                            completed(fileId, fileName, m_Bytes);
                            break;
                        }
                    case DownloadStatus.Failed:
                        {
                            // On failure, completed is never called, so the matching field keeps
                            // its previous value.
                            MessageBox.Show(StringResources.ReadString(10750));
                            break;
                        }
                }
            };

            request.Download(ms);
        }

        public async static Task ExportFileAsync(string downloadFileName, string fileId, string exportMimeType, DriveService service, ProgressChanged prgChanged, DownloadCompleted downloadCompleted)
        {
            // The chunk size is 256 KiB, which is 262144 bytes.
            var DownloadChunkSize = 256 * 0x400;
            var exportRequest = service.Files.Export(fileId, exportMimeType);
            var httpClient = exportRequest.Service.HttpClient;
            long? totalSize = await GetFileSizeFromServerAsync(fileId, service);
            using (var memStream = new MemoryStream())
            {
                // The stream is presized so each chunk can be written at its own offset.
                memStream.SetLength(totalSize ?? 0);
                // For example, a size of 600000 gives 600000 / 262144 = 2, plus 1, which is 3
                // chunks. A null size gives one chunk.
                long? TotalChunks = ((totalSize ?? 0) / DownloadChunkSize) + 1;
                for (long currentChunks = 0; currentChunks < TotalChunks; currentChunks++)
                {

                    var request = exportRequest.CreateRequest();
                    var from = DownloadChunkSize * currentChunks;
                    var to = from + (DownloadChunkSize - 1);
                    // A native document reports no size, so it is asked for whole.
                    if (totalSize != null)
                        request.Headers.Range = new System.Net.Http.Headers.RangeHeaderValue(from, to);
                    var response = await httpClient.SendAsync(request);

                    // A ranged request answers 206, and a whole request answers 200.
                    if (response.StatusCode == HttpStatusCode.PartialContent || response.IsSuccessStatusCode)
                    {
                        using (var stream = await response.Content.ReadAsStreamAsync())
                        {
                            // Seeking to the chunk's offset puts every chunk at its place in the
                            // file.
                            memStream.Seek(from, SeekOrigin.Begin);
                            await stream.CopyToAsync(memStream);
                        }

                    }
                    else
                        response.EnsureSuccessStatusCode();
                    //  set download progress.
                    if (prgChanged != null)
                    {
                        // This reports the share done before this chunk. With 3 chunks it sends 0,
                        // 33 and 66. The percent goes in the byte-count argument, and fileSize is
                        // 0.
                        int progress = Convert.ToInt32((decimal)currentChunks / TotalChunks.Value * 100);
                        prgChanged(fileId, progress, downloadFileName, 0);
                    }

                }

                if (downloadCompleted != null)
                {
                    byte[] m_Bytes = new byte[memStream.Length];
                    memStream.Position = 0;
                    memStream.Read(m_Bytes, 0, m_Bytes.Length);
                    downloadCompleted(fileId, downloadFileName, m_Bytes);
                }
            }
        }

        private async static Task<long?> GetFileSizeFromServerAsync(string fileId, DriveService service)
        {
            var remoteFile = await service.Files.Get(fileId).ExecuteAsync();
            // FileSize is null for native documents.
            return remoteFile.FileSize;

        }
        #endregion
    }
}
