/*
 * xUnit tests for the view models and the update downloader. AccountSelectorViewModel is checked
 * for dropping equal accounts and handing its choice to a callback, and the hotkey view model for
 * taking its texts from resources. UpdateWindowViewModel is driven through TestDownloader, a fake
 * that records the request, can throw, and raises progress and completion on demand. This lets
 * Step, DownloadProgress and ErrorMessage be followed without a network. The last test runs the
 * real UpdateDownloader on a file URI that does not exist.
 */
using Communication.Data;
using DormeLor.Modules;
using DormeLor.ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using Xunit;
using static DormeLor.HotkeyManager;

namespace DormeLor.Tests
{
    public class ViewModelTests
    {
        [Fact]
        public void AccountSelectorDropsDuplicatesAndHandsOnTheChosenAccount()
        {
            var first = new AccountDTO { Name = "Mail", Login = "ann" };
            var second = new AccountDTO { Name = "Mail", Login = "bob" };
            var chosen = new List<AccountDTO>();
            // The second Mail/ann entry equals the first under AccountDTO's Name and Login
            // equality, so Items keeps two accounts.
            var vm = new AccountSelectorViewModel(
                new[] { first, new AccountDTO { Name = "Mail", Login = "ann" }, second }, chosen.Add);

            Assert.Equal(2, vm.Items.Count);
            Assert.Contains(first, vm.Items);
            Assert.Contains(second, vm.Items);

            vm.SelectedAccountCommand.Execute(second);
            // A parameter that is not an account still reaches the callback, as null.
            vm.SelectedAccountCommand.Execute("not an account");
            Assert.Equal(new[] { second, null }, chosen);
        }

        [Fact]
        public void HotkeysTakeTheirTextFromResourcesAndKeepTheHotkey()
        {
            var vm = new NotificationNotSubscribedHotkeysViewModel(new Dictionary<Shortcut, string>
            {
                { Shortcut.InputLogin, "Ctrl+Alt+L" },
                { Shortcut.InputPassword, "Ctrl+Alt+P" },
                { Shortcut.InputOtp, "Ctrl+Alt+O" },
                { Shortcut.InputDefaultPassword, "Ctrl+Alt+D" },
                { Shortcut.AddNewPassword, "Ctrl+Alt+N" },
            });

            // Expects the English resource texts, paired with the given hotkeys in the same order.
            Assert.Equal(
                new[] { "Input login", "Input password", "Input one-time password", "Input default password", "Add new password" },
                vm.Shortcuts.Select(s => s.InfoText));
            Assert.Equal(
                new[] { "Ctrl+Alt+L", "Ctrl+Alt+P", "Ctrl+Alt+O", "Ctrl+Alt+D", "Ctrl+Alt+N" },
                vm.Shortcuts.Select(s => s.ShortcutHotkey));
        }

        private class TestDownloader : IUpdateDownloader
        {
            public event DownloadProgressChangedEventHandler DownloadProgressChangedEvent;

            public event AsyncCompletedEventHandler DownloadCompletedEvent;

            public AppUpdateInfo Requested { get; private set; }

            public Exception ToThrow { get; set; }

            public void DownloadUpdate(AppUpdateInfo updateInfo)
            {
                Requested = updateInfo;
                if (ToThrow != null)
                    throw ToThrow;
            }

            public void Progress(int percent)
            {
                // DownloadProgressChangedEventArgs has no public constructor, so it is built by
                // reflection. The arguments are percentage, user state, bytes received and total
                // bytes, so 40 gives 40 of 100 bytes.
                var args = (DownloadProgressChangedEventArgs)Activator.CreateInstance(typeof(DownloadProgressChangedEventArgs),
                    BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { percent, null, (long)percent, 100L }, null);
                DownloadProgressChangedEvent?.Invoke(this, args);
            }

            public void Complete(Exception error)
            {
                // Never marked cancelled; a null error means success.
                DownloadCompletedEvent?.Invoke(this, new AsyncCompletedEventArgs(error, false, null));
            }
        }

        private static readonly AppUpdateInfo Info = new AppUpdateInfo { Version = new Version(2, 1), InstallerUri = new Uri("file:///setup.exe") };

        [Fact]
        public void UpdateMessageFormatsTheVersionAndFollowsUpdateInfo()
        {
            var vm = new UpdateWindowViewModel(null, new TestDownloader());
            var raised = new List<string>();
            vm.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            vm.UpdateInfo = Info;

            // Exactly these two notifications, once each and in this order.
            Assert.Equal(new[] { "UpdateInfo", "UpdateMessage" }, raised);
            // Version 2.1 prints as "2.1" because Version.ToString prints only the parts it was
            // built with.
            Assert.Equal("Version 2.1 is available. Do you want to update now?", vm.UpdateMessage);
        }

        [Fact]
        public void DownloadUpdateCommandFollowsProgressAndCompletion()
        {
            var downloader = new TestDownloader();
            var vm = new UpdateWindowViewModel(null, downloader) { UpdateInfo = Info };

            vm.DownloadUpdateCommand.Execute(null);
            Assert.Same(Info, downloader.Requested);
            // Step becomes 1 as soon as the request is made.
            Assert.Equal(1, vm.Step);

            downloader.Progress(40);
            Assert.Equal(40, vm.DownloadProgress);

            // A successful completion leaves Step at 1; only a completion with an error moves it
            // to 2 and shows the message.
            downloader.Complete(null);
            Assert.Equal(1, vm.Step);

            downloader.Complete(new WebException("lost connection"));
            Assert.Equal("lost connection", vm.ErrorMessage);
            Assert.Equal(2, vm.Step);
        }

        /// <summary>
        /// An exception thrown directly by DownloadUpdate ends in the same state as a failed
        /// completion: its message is shown and Step is 2.
        /// </summary>
        [Fact]
        public void DownloadUpdateThrowShowsTheError()
        {
            var downloader = new TestDownloader { ToThrow = new InvalidOperationException("no installer") };
            var vm = new UpdateWindowViewModel(null, downloader) { UpdateInfo = Info };

            vm.DownloadUpdateCommand.Execute(null);

            Assert.Equal("no installer", vm.ErrorMessage);
            Assert.Equal(2, vm.Step);
        }

        /// <summary>
        /// After Dispose, later progress and completion change nothing: DownloadProgress stays 0
        /// and Step stays 1.
        /// </summary>
        [Fact]
        public void DisposedViewModelNoLongerHearsTheDownloader()
        {
            var downloader = new TestDownloader();
            var vm = new UpdateWindowViewModel(null, downloader) { UpdateInfo = Info };
            vm.DownloadUpdateCommand.Execute(null);

            vm.Dispose();
            downloader.Progress(80);
            downloader.Complete(new WebException("late"));

            Assert.Equal(0, vm.DownloadProgress);
            Assert.Equal(1, vm.Step);
        }

        [Fact]
        public void UpdateDownloaderReportsAMissingInstaller()
        {
            // A random folder under the temp path that is never created, so WebClient's download
            // fails and the installer is never started.
            var missing = new Uri(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "setup.exe"));
            var downloader = new UpdateDownloader();
            AsyncCompletedEventArgs completed = null;
            using (var done = new ManualResetEventSlim())
            {
                downloader.DownloadCompletedEvent += (s, e) => { completed = e; done.Set(); };

                downloader.DownloadUpdate(new AppUpdateInfo { Version = new Version(2, 1), InstallerUri = missing });

                // Completion is raised asynchronously, so the test blocks on the event for up to
                // ten seconds.
                Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            }
            Assert.NotNull(completed.Error);
        }
    }
}
