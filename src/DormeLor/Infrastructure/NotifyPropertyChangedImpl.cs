/*
 * Base for view models that raise PropertyChanged. NotifyPropertyChanged raises it for the named
 * property. It then uses reflection to scan the runtime type's public properties and raises it
 * again for each one whose DependsOn attribute names that property.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Markup;

namespace Valvavan.Infrastructure
{
    /// <summary>
    /// Raises PropertyChanged for a property and for every property that carries
    /// [DependsOn] with its name.
    /// </summary>
    public class NotifyPropertyChangedImpl : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

            // Only one level is followed: a dependent of a dependent is not raised.
            var dependents = GetType().GetProperties()
                .Where(p => p.GetCustomAttributes(typeof(DependsOnAttribute), true)
                    .Cast<DependsOnAttribute>().Any(a => a.Name == propertyName));
            foreach (var dependent in dependents)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(dependent.Name));
            }
        }
    }
}
