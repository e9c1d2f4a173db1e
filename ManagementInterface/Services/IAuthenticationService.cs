/*
 * Publishes login state, both login names and the application identifier as observable streams,
 * and offers asynchronous login with both names and logout.
 */
using System;
using System.Reactive;
using System.Threading.Tasks;

namespace ManagementInterface.Services
{
    public interface IAuthenticationService
    {
        IObservable<bool> UserIsLoggedIn { get; }

        IObservable<string> MasterUsername { get; }

        IObservable<string> CompanyAccountNumber { get; }
        
        IObservable<string> ApplicationIdentifier{ get; }

        Task Login(string masterUsername, string companyAccountNumber);

        Task Logout();
    }
}
