/*
 * Contract for fetching the installer an AppUpdateInfo names, reporting progress and completion
 * with WebClient's event types.
 */
using System.ComponentModel;
using System.Net;

namespace DormeLor.Modules
{
    public interface IUpdateDownloader
    {
        event DownloadProgressChangedEventHandler DownloadProgressChangedEvent;

        event AsyncCompletedEventHandler DownloadCompletedEvent;

        void DownloadUpdate(AppUpdateInfo updateInfo);
    }
}
