/*
 * Holds the accounts the selector offers and turns a selection into a call to the callback given
 * at construction.
 */
using Communication.Data;
using MvvmExtentions.Commands;
using MvvmExtentions.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace DormeLor.ViewModel
{
    public class AccountSelectorViewModel : LocalizedPropertyChangedImpl
    {
        private readonly Action<AccountDTO> onAccountSelected;

        public AccountSelectorViewModel(IEnumerable<AccountDTO> accounts, Action<AccountDTO> onAccountSelected)
        {
            // Passing the accounts through a HashSet drops duplicates by AccountDTO's equality.
            // The resulting order follows the set's enumeration, not necessarily the input order.
            Items = new HashSet<AccountDTO>(accounts).ToList();
            this.onAccountSelected = onAccountSelected;
        }

        public List<AccountDTO> Items { get; private set; }

        public ICommand SelectedAccountCommand
        {
            get
            {
                // Each read builds a new command. The parameter is cast with as, so anything that
                // is not an AccountDTO reaches the callback as null, and a null callback is
                // skipped.
                return new DelegateCommand { CommandAction = delegate (object x)
                    {
                        onAccountSelected?.Invoke(x as AccountDTO);
                    }
                };
            }
        }
    }
}
