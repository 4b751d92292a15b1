/*
 * An interface that adds no members of its own to IDisposable.
 */
using System;

namespace DormeLor.ViewModel
{
    public interface IUpdateWindowViewModel : IDisposable
    {
    }
}
