/*
 * View model for the main window. It keeps the window manager and the server given at construction
 * and exposes an ActivatedCommand that runs OnShow.
 */
using MvvmExtentions.Commands;
using DormeLor.Modules;
using DormeLor.Properties;
using MvvmExtentions.Utils;
using System;
using System.Windows.Input;

namespace DormeLor.ViewModel
{
    class MainWindowViewModel : LocalizedPropertyChangedImpl
    {
        private readonly IWindowManager windowManager;
        private DormeLorServer dormeLorServer;

        public MainWindowViewModel(IWindowManager windowManager, DormeLorServer dormeLorServer)
        {
            this.windowManager = windowManager;
            this.dormeLorServer = dormeLorServer;
        }

        public ICommand ActivatedCommand
        {
            get
            {
                // Each read returns a new command object, and each one calls OnShow whatever
                // parameter it receives.
                return new DelegateCommand { CommandAction = delegate (object x)
                    {
                        OnShow();
                    }
                };
            }
        }

        private void ShowError(Exception ex)
        {
            // Only the exception's message reaches the window manager. Its type, stack trace and
            // inner exceptions are not passed on.
            windowManager.ShowError(ex.Message);
        }

        protected void OnShow()
        {
        }
    }
}
