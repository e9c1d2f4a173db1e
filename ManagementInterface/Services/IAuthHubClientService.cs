/*
 * Exposes two notification streams without data: one for authentication changes, one for
 * connection.
 */
using System;
using System.Reactive;

namespace ManagementInterface.Services
{
    public interface IAuthHubClientService
    {
        IObservable<Unit> AuthenticationChanged { get; }
        
        IObservable<Unit> Connected { get; }
    }
}
