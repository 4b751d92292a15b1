using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;

namespace DormeLor.Modules
{
    /// <summary>
    /// Downloads the installer into the temp folder, passing on WebClient's progress and
    /// completion, and starts the installer once the download has succeeded.
    /// </summary>
    public class UpdateDownloader : IUpdateDownloader
    {
        public event DownloadProgressChangedEventHandler DownloadProgressChangedEvent;

        public event AsyncCompletedEventHandler DownloadCompletedEvent;

        public void DownloadUpdate(AppUpdateInfo updateInfo)
        {
            var fileName = Path.Combine(Path.GetTempPath(), Path.GetFileName(updateInfo.InstallerUri.LocalPath));
            var client = new WebClient();
            client.DownloadProgressChanged += (sender, e) => DownloadProgressChangedEvent?.Invoke(this, e);
            client.DownloadFileCompleted += (sender, e) =>
            {
                client.Dispose();
                if (e.Error == null && !e.Cancelled)
                {
                    Process.Start(fileName);
                }
                DownloadCompletedEvent?.Invoke(this, e);
            };
            client.DownloadFileAsync(updateInfo.InstallerUri, fileName);
        }
    }
}
