using System;
using System.Collections.Generic;
using System.Reactive;
using ReactiveUI;

namespace ManagementInterface.Tests.Support
{
    /// <summary>
    /// Collects what reaches ReactiveUI's default exception handler, which in the program ends it.
    /// Each command takes the handler when it is built, so this comes before the view model.
    /// </summary>
    public sealed class Unhandled : IDisposable
    {
        private readonly IObserver<Exception> _previous = RxApp.DefaultExceptionHandler;

        public List<Exception> Exceptions { get; } = new();

        public Unhandled() => RxApp.DefaultExceptionHandler = Observer.Create<Exception>(ex => { lock (Exceptions) Exceptions.Add(ex); });

        public void Dispose() => RxApp.DefaultExceptionHandler = _previous;
    }
}
