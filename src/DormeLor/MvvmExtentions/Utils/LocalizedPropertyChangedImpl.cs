using Valvavan.Infrastructure;

namespace MvvmExtentions.Utils
{
    /// <summary>
    /// A NotifyPropertyChangedImpl that also reads the program's strings by key.
    /// </summary>
    public class LocalizedPropertyChangedImpl : NotifyPropertyChangedImpl
    {
        protected string L(string key)
        {
            return DormeLor.Utils.L.Get(key);
        }
    }
}
