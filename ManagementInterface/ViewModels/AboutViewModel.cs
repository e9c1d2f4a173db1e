/*
 * Backs the About page. On activation it polls the installed-modules provider every five seconds
 * and rebuilds a fixed, ordered list of module labels and versions. It also mirrors the
 * authentication service's streams into properties for the username, company account number and
 * application identifier, splitting the identifier in two. Every subscription is added to the
 * activation's disposables, so all of them stop when the view deactivates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreService.Abstractions;
using BradaRio.Shared.Modules.Services;
using ManagementInterface.Services;
using ManagementInterface.Utils;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Reactive.Concurrency;
using System.Reactive.Subjects;
using System.Reactive.Linq;

namespace ManagementInterface.ViewModels
{
    public class AboutViewModel : ReactiveObject, IAboutViewModel
    {
        private readonly IInstalledModulesProvider _installedModulesProvider;

        /// <summary>
        /// These are compared with the provider's name field by exact, case-sensitive string
        /// equality in ReloadModules.
        /// </summary>
        private const string coreService = "CoreService";
        private const string managementInterface = "ManagementInterface";
        private const string draftingService = "DraftingService";
        private const string alertExportService = "AlertExportService";
        private const string coordinatorService = "CoordinatorService";
        private const string cowDataService = "CowDataService";

        public ViewModelActivator Activator { get; set; } = new ViewModelActivator();
        /// <summary>
        /// Read once at construction using local time, so the year stays fixed if it rolls over
        /// while the page is open.
        /// </summary>
        public int CurrentYear { get; } = DateTime.Now.Year;

        public AboutViewModel(
            IScreen screen,
            IInstalledModulesProvider installedModulesProvider,
            IAuthenticationService authenticationService)
        {
            HostScreen = screen;

            this.WhenActivated(
                disposables =>
                {
                    // Fires immediately and then every 5 seconds, so the module list appears at
                    // once and picks up installs or removals later.
                    var timerdisp = Observable.Timer(TimeSpan.Zero, TimeSpan.FromSeconds(5))
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Subscribe(_ => ReloadModules());

                    disposables.Add(timerdisp);
                    // AppId is set on the main thread because the AppIdFirst and AppIdSecond
                    // pipelines, which hang off it, raise UI-bound property changes.
                    disposables.Add(authenticationService.ApplicationIdentifier
                        .ObserveOn(RxApp.MainThreadScheduler)
                        .Subscribe(appid => AppId = appid));
                    // The initial value "-" is shown until the first username or account number
                    // arrives.
                    disposables.Add(authenticationService.MasterUsername
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .WhenNull("-")
                    .ToPropertyEx(this, x => x.MasterUsername, "-"));
                    disposables.Add(authenticationService.CompanyAccountNumber
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .WhenNull("-")
                    .ToPropertyEx(this, x => x.CompanyAccountNumber, "-"));
                    // The slices need at least 36 characters. For a 36-character value, AppIdFirst
                    // takes indices 0 to 31 and AppIdSecond takes 32 to 35. A shorter value throws
                    // ArgumentOutOfRangeException from the range.
                    disposables.Add(this.WhenAnyValue(x => x.AppId).WhereNotNull()
                    .Select(appid => appid[0..32])
                    .ToPropertyEx(this, x => x.AppIdFirst));
                    disposables.Add(this.WhenAnyValue(x => x.AppId).WhereNotNull()
                    .Select(appid => appid[32..36])
                    .ToPropertyEx(this, x => x.AppIdSecond));
                });

            // The activation block runs only after the constructor returns, so ReloadModules
            // always finds this field set.
            _installedModulesProvider = installedModulesProvider;
        }

        /// <summary>
        /// Runs on the main thread through the timer. Each call assigns a new list to Modules, so
        /// the Reactive property raises a change notification every five seconds even when the
        /// contents are the same.
        /// </summary>
        void ReloadModules()
        {
            var modulesInfo = _installedModulesProvider.GetInstalledModules();

            // Pairs each display label with the name the modules provider reports; the order here
            // is the order shown.
            var merge = new[]
            {
                (Messages.Coreservice, coreService),
                (Messages.ManagementInterface, managementInterface),
                (Messages.DraftingExports, draftingService),
                (Messages.AlertExport, alertExportService),
                (Messages.CoordinatorService, coordinatorService),
                (Messages.CowDataService, cowDataService)
            };
            // Left outer join: every listed module appears even if not installed, with a null
            // version; a name reported twice yields two rows.
            Modules = merge
                .GroupJoin(modulesInfo, m => m.Item2, im => im.name, (m,img)=>new { m, img})
                .SelectMany(a => a.img.DefaultIfEmpty(),(a, im) => new IAboutViewModel.ModuleViewModel(){ Name = a.m.Item1, Version = im.version}).ToList();

        }

        [Reactive]
        public ICollection<IAboutViewModel.ModuleViewModel> Modules { get; set; }

        /// <summary>
        /// ReactiveUI uses this segment to identify the view model in the host screen's navigation.
        /// </summary>
        public string UrlPathSegment => "About";

        public IScreen HostScreen { get; }

        public string CompanyAccountNumber { [ObservableAsProperty] get; }

        public string MasterUsername { [ObservableAsProperty] get; }

        /// <summary>
        /// Only the application identifier subscription writes this, through the private setter.
        /// </summary>
        [Reactive]
        public string AppId { get; private set; }

        public string AppIdFirst { [ObservableAsProperty] get; }
        public string AppIdSecond { [ObservableAsProperty] get; }
        
    }
}
