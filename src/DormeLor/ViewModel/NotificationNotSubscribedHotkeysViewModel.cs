/*
 * Builds the view model for a notice that lists shortcuts which could not be subscribed. Each
 * dictionary entry becomes a ShortcutViewModel holding the shortcut, a text obtained through
 * L.Get, and the entry's string value, and these are gathered in Shortcuts. Title, Message and the
 * per-shortcut texts raise change notifications only when the new value differs from the stored
 * one.
 */
using DormeLor.Utils;
using Valvavan.Infrastructure;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using static DormeLor.HotkeyManager;

namespace DormeLor.ViewModel
{
    class NotificationNotSubscribedHotkeysViewModel : NotifyPropertyChangedImpl
    {
        /// <summary>
        /// The getter-only property always exposes the same collection instance, and it is filled
        /// only by the constructor.
        /// </summary>
        public ObservableCollection<ShortcutViewModel> Shortcuts { get; } = new ObservableCollection<ShortcutViewModel>();

        public NotificationNotSubscribedHotkeysViewModel(IDictionary<Shortcut, string> notSubscribedShortcuts)
        {
            foreach (var item in notSubscribedShortcuts)
            {
                // The key passed to L.Get is "Shortcut." followed by the enum member name, so a
                // member named X gives "Shortcut.X". A value with no named member gives just
                // "Shortcut.", because Enum.GetName returns null and concatenating null adds
                // nothing. Rows are added in the dictionary's enumeration order.
                Shortcuts.Add(new ShortcutViewModel(item.Key, L.Get("Shortcut." + Enum.GetName(typeof(Shortcut), item.Key)), item.Value));
            }
        }

        string title;
        public string Title
        {
            get { return title; }
            set
            {
                // Strings compare by value here, so setting the same text again raises no
                // notification.
                if (value != title)
                {
                    title = value;
                    NotifyPropertyChanged(nameof(Title));
                }
            }
        }

        string message;
        public string Message
        {
            get { return message; }
            set
            {
                if (value != message)
                {
                    message = value;
                    NotifyPropertyChanged(nameof(Message));
                }
            }
        }

        public class ShortcutViewModel : NotifyPropertyChangedImpl
        {
            /// <summary>
            /// The shortcut is fixed once the object is built, while both texts stay settable and
            /// notify on change.
            /// </summary>
            public ShortcutViewModel(Shortcut shortcut, string infoText, string shortcutHotkey)
            {
                Shortcut = shortcut;
                InfoText = infoText;
                ShortcutHotkey = shortcutHotkey;
            }

            public Shortcut Shortcut { get; }

            string infoText;
            public string InfoText
            {
                get { return infoText; }
                set
                {
                    if (value != infoText)
                    {
                        infoText = value;
                        NotifyPropertyChanged(nameof(InfoText));
                    }
                }
            }

            string shortcutHotkey;
            public string ShortcutHotkey
            {
                get { return shortcutHotkey; }
                set
                {
                    if (value != shortcutHotkey)
                    {
                        shortcutHotkey = value;
                        NotifyPropertyChanged(nameof(ShortcutHotkey));
                    }
                }
            }
        }
    }
}
