/*
 * Drives an update dialog through the stages held in Step: 0 while waiting for acceptance, 1 while
 * downloading, 2 on error. Running DownloadUpdateCommand switches to stage 1, hooks the
 * downloader's progress and completion events, and starts the download for UpdateInfo. Progress
 * percentages flow into DownloadProgress. An error, whether thrown immediately or reported on
 * completion, fills ErrorMessage and switches to stage 2. Dispose unhooks both events.
 */
using DormeLor.Modules;
using DormeLor.Utils;
using MahApps.Metro.Controls.Dialogs;
using MvvmExtentions.Commands;
using MvvmExtentions.Utils;
using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Input;
using System.Windows.Markup;

namespace DormeLor.ViewModel
{
    class UpdateWindowViewModel : LocalizedPropertyChangedImpl, IUpdateWindowViewModel, IDisposable
    {        
        // 0 - user must accept the update
        // 1 - Downloading
        // 2 - Error
        int step = 0;
        public int Step
        {
            get { return step; }
            set
            {
                if (step != value)
                {
                    step = value;
                    NotifyPropertyChanged(nameof(Step));
                }
            }
        }

        int downloadProgress = 0;
        public int DownloadProgress
        {
            get { return downloadProgress; }
            set
            {
                if (downloadProgress != value)
                {
                    downloadProgress = value;
                    NotifyPropertyChanged(nameof(DownloadProgress));
                }
            }
        }

        /// <summary>
        /// A new command object is created on every read of the property, and executing it calls
        /// OnDownloadUpdate.
        /// </summary>
        public ICommand DownloadUpdateCommand
        {
            get
            {
                return new DelegateCommand
                {
                    CommandAction = x => { OnDownloadUpdate(); }
                };
            }
        }

        readonly IUpdateDownloader updateDownloader;
        readonly IDialogCoordinator dialogCoordinator;

        AppUpdateInfo updateInfo;
        public AppUpdateInfo UpdateInfo
        {
            get { return updateInfo; }
            set
            {
                if (updateInfo != value)
                {
                    updateInfo = value;
                    NotifyPropertyChanged(nameof(UpdateInfo));
                }
            }
        }

        [DependsOn(nameof(UpdateInfo))]
        public string UpdateMessage
        {
            get
            {
                // Reading this while UpdateInfo is null throws a NullReferenceException, since
                // Version is dereferenced without a check.
                return string.Format(L("UpdateWindow.Message"),
                    UpdateInfo.Version.ToString());
            }
        }

        string errorMessage;
        public string ErrorMessage
        {
            get { return errorMessage; }
            set
            {
                if (errorMessage != value)
                {
                    errorMessage = value;
                    NotifyPropertyChanged(nameof(ErrorMessage));
                }
            }
        }

        public UpdateWindowViewModel(
            IDialogCoordinator dialogCoordinator,
            IUpdateDownloader updateDownloader)
        {
            this.dialogCoordinator = dialogCoordinator;
            this.updateDownloader = updateDownloader;
        }

        private void UpdateDownloader_DownloadProgressChangedEvent(object sender, DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage is normally 0 to 100, and the setter raises a notification only
            // when the percentage actually changes.
            DownloadProgress = e.ProgressPercentage;
        }

        private void UpdateDownloader_DownloadCompletedEvent(object sender, AsyncCompletedEventArgs e)
        {
            // A completion without an error does nothing here, so Step remains at 1; only a failed
            // completion moves the dialog to stage 2.
            if (e.Error != null)
                OnError(e.Error);
        }

        private void OnDownloadUpdate()
        {
            try
            {
                // Step is set before starting, so the view shows the download stage at once. If
                // DownloadUpdate throws synchronously, the catch block replaces it with stage 2.
                Step = 1;
                updateDownloader.DownloadProgressChangedEvent += UpdateDownloader_DownloadProgressChangedEvent;
                updateDownloader.DownloadCompletedEvent += UpdateDownloader_DownloadCompletedEvent;
                updateDownloader.DownloadUpdate(UpdateInfo);
            }
            catch (Exception ex)
            {
                OnError(ex);
            }
        }

        private void OnError(Exception ex)
        {
            // ErrorMessage is set before Step, so the text is already in place when the view
            // switches to the error stage.
            ErrorMessage = ex.Message;
            Step = 2;
        }

        #region IDisposable Support
        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag turns repeat calls into no-ops. Unsubscribing stops the downloader's
        /// events from updating this view model.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    updateDownloader.DownloadProgressChangedEvent -= UpdateDownloader_DownloadProgressChangedEvent;
                    updateDownloader.DownloadCompletedEvent -= UpdateDownloader_DownloadCompletedEvent;
                }

                disposed = true;
            }
        }
        #endregion
    }
}
