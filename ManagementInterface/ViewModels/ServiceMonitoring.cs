/*
 * Tracks the health of a core service and four optional add-on services, keeping one ModuleDetails
 * per module in ListModuleStates, keyed by the Label_ constants, with one bool per sub-check. The
 * constructor stores the gRPC clients, fills the static GUI_Label_*Items lists with display texts
 * and adds only the Core entry. Each Service_Monitoring_* method polls one service, creates that
 * module's entry on first use when it is installed or removes it when it is not, and writes the
 * results into the entry, with failed calls caught and recorded as false. GetOverallStatus folds
 * all entries into one flag, and the core poll uses OverallSyncStatus to decide whether it may
 * skip its own remote call.
 */
using CoordinatorService.Grpc;
using Google.Protobuf.WellKnownTypes;
using ManagementInterface.Models;
using ManagementInterface.Services;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using static CoordinatorService.Grpc.CoordinatorStatusResponse.Types;
using static CoordinatorService.Grpc.CoordinatorSyncStatusResponse.Types;

namespace ManagementInterface.ViewModels
{
    /// <summary>
    /// Instances share the static label lists; each construction clears and refills them, so the
    /// most recently built instance decides their content.
    /// </summary>
    public class ServiceMonitoring
    {
        /// <summary>
        /// Read only by the core poll, where its NrOfModulesRunning count decides whether the core
        /// service is queried at all.
        /// </summary>
        public ModuleServiceDetector ModuleServiceDetector { get; }
        //Shared Status Service for Core and Module SubModules
        private readonly CoreService.Grpc.StatusService.StatusServiceClient _statusServiceClient;

        //Core Status
        #region Core
        public static string GUI_Label_Core => Messages.Core;
        /// <summary>
        /// Dictionary keys for the Core entry's sub-checks, in the same order in which the
        /// constructor fills GUI_Label_CoreItems with the matching display texts.
        /// </summary>
        public static readonly List<string> Label_CoreItems = new List<string>
        {
            Label_Internet,
            Label_CowServerStatus,
            Label_CowServerUserAccess
        };
        /// <summary>
        /// Static, so shared by every instance, and empty until a ServiceMonitoring has been
        /// constructed.
        /// </summary>
        public static readonly List<string> GUI_Label_CoreItems = new List<string>();
        public const string Label_Core = "Core";

        /// <summary>
        /// Label_ constants are the fixed keys into SubModuleStates, while the GUI_Label_
        /// properties read display text from Messages on each access. Changing a constant changes
        /// the key, so every method that indexes with it must still agree.
        /// </summary>
        public const string Label_Internet = "Internet";
        public string GUI_Label_Internet => Messages.Internet;

        public const string Label_CowServerStatus = "CowManager server status";
        public string GUI_Label_CowServerStatus => Messages.BradaRioServerStatus;

        public const string Label_CowServerUserAccess = "User access to server";
        public string GUI_Label_CowServerUserAccess => Messages.UserAccessToServer;

        /// <summary>
        /// Label_ServiceActive and Label_SyncStatus appear in every add-on entry, which lets
        /// OverallSyncStatus test all four modules with the same two keys.
        /// </summary>
        public const string Label_ServiceActive = "Service active";
        public string GUI_Label_ServiceActive => Messages.ServiceActive;

        public const string Label_SyncStatus = "Synchronization status";
        public string GUI_Label_SyncStatus => Messages.SynchronizationStatus;
        /// <summary>
        /// Maps a module label to its sub-check states. Only Core is added up front; add-on entries
        /// appear and disappear with the installed flag passed to their status methods. It is a
        /// public field, so outside code can read and change it too.
        /// </summary>
        public IDictionary<string, ModuleDetails> ListModuleStates = new Dictionary<string, ModuleDetails>();

        #endregion Core

        #region Alert Export

        public const string Label_AlertExport = "Alert export";
        /// <summary>
        /// Holds the latest reply, which is read right after it is assigned.
        /// </summary>
        private AlertExportService.Grpc.AlertExportStatusResponse _alertExportstatus;
        private AlertExportService.Grpc.AlertExportService.AlertExportServiceClient _alertexportServiceClient;

        public static readonly List<string> Label_AlertExportItems = new List<string>
        {
                Label_ServiceActive,
                Label_SyncStatus,
        };
        public static string GUI_Label_AlertExport => Messages.AlertExport;
        public static readonly List<string> GUI_Label_AlertExportItems = new List<string>();

        #endregion Alert Export

        #region Coordinator

        /// <summary>
        /// This label, not a coordinator one, is the ListModuleStates key for the coordinator entry
        /// and the key OverallSyncStatus checks.
        /// </summary>
        public const string Label_SensorNetwork = "Sensor network";
        public static string GUI_Label_SensorNetwork => Messages.SensorNetwork;

        public const string Label_CoordinatorConfigured = "Coordinator configured";
        public string GUI_Label_CoordinatorConfigured => Messages.CoordinatorConfigured;

        public const string Label_CoordinatorActive = "Coordinator active";
        public string GUI_Label_CoordinatorActive => Messages.CoordinatorActive;

        public static readonly List<string> Label_CoordinatorItems = new List<string>
        {
                Label_ServiceActive,
                Label_CoordinatorConfigured,
                Label_CoordinatorActive,
                Label_SyncStatus,
        };
        public static readonly List<string> GUI_Label_CoordinatorItems = new List<string>();
        private CoordinatorService.Grpc.ReceiverService.ReceiverServiceClient _receiverServiceClient;
        private CoordinatorService.Grpc.CoordinatorService.CoordinatorServiceClient _coordinatorServiceClient;
        private AttachedReceiversResponse AttachedReceivers;
        /// <summary>
        /// Set by LoadConfiguredReceivers, or to null when that call throws; the coordinator poll
        /// reads it immediately afterwards.
        /// </summary>
        private ConfiguredCoordinatorInfo ConfiguredReceiver;
        private CoordinatorStatusResponse _coordinatorStatus;
        private CoordinatorSyncStatusResponse _coordinatorSyncStatus;

        #endregion Coordinator

        #region Cow Data

        public const string Label_CowData = "CowData interface";
        public static string GUI_Label_CowData => Messages.CowDataInterface;

        public static readonly List<string> Label_CowDataItems = new List<string>
        {
            Label_ServiceActive,
            Label_SyncStatus,
        };
        public static readonly List<string> GUI_Label_CowDataItems = new List<string>();
        private CowDataService.Grpc.CowDataService.CowDataServiceClient _cowdataServiceClient;
        private CowDataService.Grpc.CowDataStatusResponse _cowdataStatus;

        #endregion Cow Data

        #region Drafting

        public const string Label_Drafting = "Drafting export";
        public static string GUI_Label_Drafting => Messages.DraftingExports;

        public static readonly List<string> Label_DraftingItems = new List<string>
        {
            Label_ServiceActive,
            Label_SyncStatus
        };
        public static readonly List<string> GUI_Label_DraftingItems = new List<string>();
        private DraftingService.Grpc.DraftingService.DraftingServiceClient _draftingServiceClient;
        private DraftingService.Grpc.DraftingStatusResponse _draftingStatus;

        #endregion Drafting

        /// <summary>
        /// Wires clients and labels before the first poll. No add-on entries are created here, so
        /// right after construction ListModuleStates holds only Core with all three checks false.
        /// </summary>
        public ServiceMonitoring(
            CoreService.Grpc.StatusService.StatusServiceClient statusServiceClient,
            CoordinatorService.Grpc.ReceiverService.ReceiverServiceClient receiverServiceClient,
            CoordinatorService.Grpc.CoordinatorService.CoordinatorServiceClient coordinatorServiceClient,
            DraftingService.Grpc.DraftingService.DraftingServiceClient draftingServiceClient,
            AlertExportService.Grpc.AlertExportService.AlertExportServiceClient alertexportServiceClient,
            CowDataService.Grpc.CowDataService.CowDataServiceClient cowDataServiceClient,
            ModuleServiceDetector moduleServiceDetector)
        {
            ModuleServiceDetector = moduleServiceDetector;
            GUI_Label_CoreItems.Clear();
            GUI_Label_CoreItems.Add(GUI_Label_Internet);
            GUI_Label_CoreItems.Add(GUI_Label_CowServerStatus);
            GUI_Label_CoreItems.Add(GUI_Label_CowServerUserAccess);

            _statusServiceClient = statusServiceClient;

            // Seeded with false so the core poll can assign by key without adding; Add would throw
            // on a duplicate key, but this instance field starts empty.
            ListModuleStates.Add(Label_Core, new ModuleDetails());
            ListModuleStates[Label_Core].SubModuleStates.Add(Label_Internet, false);
            ListModuleStates[Label_Core].SubModuleStates.Add(Label_CowServerStatus, false);
            ListModuleStates[Label_Core].SubModuleStates.Add(Label_CowServerUserAccess, false);

            ServiceMonitoring_CoordinatorInfo(receiverServiceClient, coordinatorServiceClient);
            ServiceMonitoring_DraftingInfo(draftingServiceClient);
            ServiceMonitoring_AlertExportInfo(alertexportServiceClient);
            ServiceMonitoring_CowDataInfo(cowDataServiceClient);
        }

        /// <summary>
        /// All or nothing: false when there are no entries or when any entry's OverallState is
        /// false, true otherwise. For example, a good Core entry plus a CowData entry whose
        /// OverallState is false gives false; polling CowData with ModuleInstalled false removes
        /// that entry and can turn the result back to true.
        /// </summary>
        public bool GetOverallStatus()
        {
            if (ListModuleStates.Count == 0)
                return false;

            foreach (KeyValuePair<string, ModuleDetails> keyValue in ListModuleStates)
            {
                if (keyValue.Value.OverallState == false)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false only when an add-on reports its service active but not synchronised. A
        /// stopped service does not count: Drafting with ServiceActive false and SyncStatus false
        /// still lets this return true. Absent entries are skipped, so with no add-ons installed
        /// the result is true. The indexer reads rely on each add-on entry holding both keys, which
        /// the status methods always create together.
        /// </summary>
        private bool OverallSyncStatus()
        {
            if (ListModuleStates.ContainsKey(Label_AlertExport))
            {
                if ((ListModuleStates[Label_AlertExport].SubModuleStates[Label_SyncStatus] == false) && (ListModuleStates[Label_AlertExport].SubModuleStates[Label_ServiceActive] == true))
                    return false;
            }
            if (ListModuleStates.ContainsKey(Label_SensorNetwork))
            {
                if ((ListModuleStates[Label_SensorNetwork].SubModuleStates[Label_SyncStatus] == false) && (ListModuleStates[Label_SensorNetwork].SubModuleStates[Label_ServiceActive] == true))
                    return false;
            }
            if (ListModuleStates.ContainsKey(Label_CowData))
            {
                if ((ListModuleStates[Label_CowData].SubModuleStates[Label_SyncStatus] == false) && (ListModuleStates[Label_CowData].SubModuleStates[Label_ServiceActive] == true))
                    return false;
            }
            if (ListModuleStates.ContainsKey(Label_Drafting))
            {
                if ((ListModuleStates[Label_Drafting].SubModuleStates[Label_SyncStatus] == false) && (ListModuleStates[Label_Drafting].SubModuleStates[Label_ServiceActive] == true))
                    return false;
            }

            return true;
        }

        #region Core Status
        /// <summary>
        /// When NrOfModulesRunning is 0 and no add-on is stuck out of sync, all three core checks
        /// are set true without contacting the core service. Otherwise CoreStatusAsync is called
        /// and its three access flags are copied; with a null client the previous values stay. The
        /// catch indexes the Core entry that the constructor adds.
        /// </summary>
        public async Task<Unit> Service_Monitoring_CoreStatus()
        {
            try
            {
                if (ModuleServiceDetector.NrOfModulesRunning == 0 && OverallSyncStatus())
                {
                    ListModuleStates[Label_Core].SubModuleStates[Label_Internet] = true;
                    ListModuleStates[Label_Core].SubModuleStates[Label_CowServerStatus] = true;
                    ListModuleStates[Label_Core].SubModuleStates[Label_CowServerUserAccess] = true;
                }
                else
                {
                    if (_statusServiceClient != null)
                    {
                        var response = await _statusServiceClient.CoreStatusAsync(new Empty());

                        ListModuleStates[Label_Core].SubModuleStates[Label_Internet] = response.InternetAccess;
                        ListModuleStates[Label_Core].SubModuleStates[Label_CowServerStatus] = response.CowManagerServerAccess;
                        ListModuleStates[Label_Core].SubModuleStates[Label_CowServerUserAccess] = response.CowManagerServerUserAccess;
                    }
                }
            }
            catch
            {
                // A failed status call counts as no access, as the add-on entries do.
                ListModuleStates[Label_Core].SubModuleStates[Label_Internet] = false;
                ListModuleStates[Label_Core].SubModuleStates[Label_CowServerStatus] = false;
                ListModuleStates[Label_Core].SubModuleStates[Label_CowServerUserAccess] = false;
            }

            return Unit.Default;
        }

        #endregion Core Status

        #region Alert Export Status
        /// <summary>
        /// Stores the client and rebuilds this module's static GUI list; the constructor calls it
        /// once.
        /// </summary>
        public void ServiceMonitoring_AlertExportInfo(AlertExportService.Grpc.AlertExportService.AlertExportServiceClient alertexportServiceClient)
        {
            _alertexportServiceClient = alertexportServiceClient;

            GUI_Label_AlertExportItems.Clear();
            GUI_Label_AlertExportItems.Add(GUI_Label_ServiceActive);
            GUI_Label_AlertExportItems.Add(GUI_Label_SyncStatus);
        }

        /// <summary>
        /// Does nothing unless the Alert export entry exists, so it must run after the step that
        /// adds it. Unlike the Drafting and CowData helpers, it catches failures itself and writes
        /// both checks false.
        /// </summary>
        async Task<Unit> GetAlertExportStatus()
        {
            if (ListModuleStates.ContainsKey(Label_AlertExport))
            {
                try
                {
                    _alertExportstatus = await _alertexportServiceClient.AlertExportStatusAsync(new Empty());

                    ListModuleStates[Label_AlertExport].SubModuleStates[Label_ServiceActive] = _alertExportstatus.Active;
                    ListModuleStates[Label_AlertExport].SubModuleStates[Label_SyncStatus] = _alertExportstatus.Synchronised;
                }
                catch (Exception)
                {
                    ListModuleStates[Label_AlertExport].SubModuleStates[Label_ServiceActive] = false;
                    ListModuleStates[Label_AlertExport].SubModuleStates[Label_SyncStatus] = false;
                }
            }

            return Unit.Default;
        }

        /// <summary>
        /// Installed: creates the entry with both checks false if missing, then polls. Not
        /// installed: removes the entry, so the module drops out of GetOverallStatus and
        /// OverallSyncStatus; Remove on a missing key simply returns false.
        /// </summary>
        public async Task<Unit> Service_Monitoring_AlertExportStatus(bool ModuleInstalled)
        {
            if (ModuleInstalled)
            {
                if (ListModuleStates.ContainsKey(Label_AlertExport) == false)
                {
                    ListModuleStates.Add(Label_AlertExport, new ModuleDetails());
                    ListModuleStates[Label_AlertExport].SubModuleStates.Add(Label_ServiceActive, false);
                    ListModuleStates[Label_AlertExport].SubModuleStates.Add(Label_SyncStatus, false);
                }

                // ConfigureAwait(true) resumes on the captured context, so the caller continues
                // there after the poll.
                await GetAlertExportStatus().ConfigureAwait(true);
            }
            else
                ListModuleStates.Remove(Label_AlertExport);

            return Unit.Default;
        }

        #endregion Alert Export Status

        #region Coordinator Status

        /// <summary>
        /// Stores both clients: the receiver client supplies the configured coordinator, the
        /// coordinator client supplies status and sync state. Also rebuilds this module's static
        /// GUI list.
        /// </summary>
        public void ServiceMonitoring_CoordinatorInfo(
            CoordinatorService.Grpc.ReceiverService.ReceiverServiceClient receiverServiceClient,
            CoordinatorService.Grpc.CoordinatorService.CoordinatorServiceClient coordinatorServiceClient)
        {
            _receiverServiceClient = receiverServiceClient;
            _coordinatorServiceClient = coordinatorServiceClient;

            GUI_Label_CoordinatorItems.Clear();
            GUI_Label_CoordinatorItems.Add(GUI_Label_ServiceActive);
            GUI_Label_CoordinatorItems.Add(GUI_Label_CoordinatorConfigured);
            GUI_Label_CoordinatorItems.Add(GUI_Label_CoordinatorActive);
            GUI_Label_CoordinatorItems.Add(GUI_Label_SyncStatus);
        }
        private async Task<Unit> LoadAttachedReceivers()
        {
            AttachedReceivers = await _receiverServiceClient.GetAttachedReceiversAsync(new Empty());
            return Unit.Default;
        }

        /// <summary>
        /// Lets a failed call throw; the coordinator poll catches it and clears ConfiguredReceiver.
        /// </summary>
        private async Task<Unit> LoadConfiguredReceivers()
        {
            ConfiguredReceiver = await _receiverServiceClient.GetConfiguredCoordinatorAsync(new Empty());
            return Unit.Default;
        }

        /// <summary>
        /// Like the receiver loads, these two let exceptions reach the coordinator poll, which
        /// turns them into null fields.
        /// </summary>
        async Task LoadCoordinatorStatus()
        {
            _coordinatorStatus = await _coordinatorServiceClient.CoordinatorStatusAsync(new Empty());
        }

        async Task LoadCoordinatorSyncStatus()
        {
            _coordinatorSyncStatus = await _coordinatorServiceClient.CoordinatorSyncStatusAsync(new Empty());
        }

        /// <summary>
        /// Not installed removes the entry. Installed with moduleActive false writes ServiceActive
        /// false and the other three checks false without any remote call. Installed and active
        /// runs three independent calls, each guarded so one failure does not stop the others. The
        /// initial true of CoordinatorServiceActive is replaced by moduleActive before it is ever
        /// stored.
        /// </summary>
        public async Task<Unit> Service_Monitoring_CoordinatorStatus(bool moduleInstalled, bool moduleActive)
        {
            bool CoordinatorServiceActive = true;
            bool CoordinatorConfigured = false;
            bool CoordinatorActive = false;
            bool SynchronizationOk = false;

            if (moduleInstalled)
            {
                CoordinatorServiceActive = moduleActive;

                if (CoordinatorServiceActive)
                {
                    try
                    {
                        await LoadConfiguredReceivers().ConfigureAwait(true);
                    }
                    catch (Exception)
                    {
                        ConfiguredReceiver = null;
                    }
                    finally
                    {
                        // A failed call is swallowed and clears ConfiguredReceiver, so the
                        // coordinator then counts as not configured. It counts as configured only
                        // with a non-blank COM port and a non-zero IEEE address.
                        if (ConfiguredReceiver != null &&
                            !string.IsNullOrWhiteSpace(ConfiguredReceiver.ComPort) &&
                            ConfiguredReceiver.IeeeAddress != 0)
                            CoordinatorConfigured = true;
                    }

                    try
                    {
                        await LoadCoordinatorStatus().ConfigureAwait(true);
                    }
                    catch (Exception)
                    {
                        _coordinatorStatus = null;
                    }
                    finally
                    {
                        // Like the check above, a failed call leaves _coordinatorStatus null and
                        // the coordinator inactive. The coordinator is active only in the Watching
                        // state; every other status maps to false.
                        if (_coordinatorStatus != null)
                            CoordinatorActive = _coordinatorStatus.Status == CoordinatorStatus.Watching;
                    }

                    try
                    {
                        await LoadCoordinatorSyncStatus().ConfigureAwait(true);
                    }
                    catch (Exception)
                    {
                        _coordinatorSyncStatus = null;
                    }
                    finally
                    {
                        // Synchronisation counts as OK for any reported state except OutOfSync;
                        // only a failed call, or a stopped module, leaves it false.
                        if (_coordinatorSyncStatus != null)
                            SynchronizationOk = _coordinatorSyncStatus.SyncStatus != CoordinatorSyncStatus.OutOfSync;
                    }
                }
                // The entry is created on the first installed poll with all four checks false and
                // then overwritten in full, so values from an earlier poll never linger.
                if (ListModuleStates.ContainsKey(Label_SensorNetwork) == false)
                {
                    ListModuleStates.Add(Label_SensorNetwork, new ModuleDetails());
                    ListModuleStates[Label_SensorNetwork].SubModuleStates.Add(Label_ServiceActive, false);
                    ListModuleStates[Label_SensorNetwork].SubModuleStates.Add(Label_CoordinatorConfigured, false);
                    ListModuleStates[Label_SensorNetwork].SubModuleStates.Add(Label_CoordinatorActive, false);
                    ListModuleStates[Label_SensorNetwork].SubModuleStates.Add(Label_SyncStatus, false);
                }
                if (ListModuleStates.ContainsKey(Label_SensorNetwork))
                {
                    ListModuleStates[Label_SensorNetwork].SubModuleStates[Label_ServiceActive] = CoordinatorServiceActive;
                    ListModuleStates[Label_SensorNetwork].SubModuleStates[Label_CoordinatorConfigured] = CoordinatorConfigured;
                    ListModuleStates[Label_SensorNetwork].SubModuleStates[Label_CoordinatorActive] = CoordinatorActive;
                    ListModuleStates[Label_SensorNetwork].SubModuleStates[Label_SyncStatus] = SynchronizationOk;
                }
            }
            else
                ListModuleStates.Remove(Label_SensorNetwork);

            return Unit.Default;
        }
        #endregion Coordinator Status

        #region Cow Data Status

        /// <summary>
        /// Stores the client and rebuilds this module's static GUI list; the constructor calls it
        /// once.
        /// </summary>
        public void ServiceMonitoring_CowDataInfo(CowDataService.Grpc.CowDataService.CowDataServiceClient cowdataServiceClient)
        {
            _cowdataServiceClient = cowdataServiceClient;

            GUI_Label_CowDataItems.Clear();
            GUI_Label_CowDataItems.Add(GUI_Label_ServiceActive);
            GUI_Label_CowDataItems.Add(GUI_Label_SyncStatus);
        }

        private async Task<Unit> GetCowDataStatus()
        {
            _cowdataStatus = await _cowdataServiceClient.CowDataStatusAsync(new Empty());
            return Unit.Default;
        }

        /// <summary>
        /// A failed call marks the service inactive and not synchronised; a successful one marks it
        /// active and copies Synchronised. _cowdataStatus is read only after a successful call, so
        /// the reply used always belongs to this poll. The try or catch always sets ServiceActive,
        /// so its initial value never reaches the entry.
        /// </summary>
        public async Task<Unit> Service_Monitoring_CowDataStatus(bool ModuleInstalled)
        {
            var ServiceActive = true;
            bool SynchronizationOk = false;

            if (ModuleInstalled)
            {
                try
                {
                    await GetCowDataStatus().ConfigureAwait(true);
                    ServiceActive = true;
                }
                catch (Exception)
                {
                    ServiceActive = false;
                }

                if (ServiceActive)
                {
                    if (_cowdataStatus.Synchronised)
                        SynchronizationOk = true;
                    else
                        SynchronizationOk = false;
                }

                // Created on the first installed poll, then both checks are overwritten with this
                // poll's results.
                if (ListModuleStates.ContainsKey(Label_CowData) == false)
                {
                    ListModuleStates.Add(Label_CowData, new ModuleDetails());
                    ListModuleStates[Label_CowData].SubModuleStates.Add(Label_ServiceActive, false);
                    ListModuleStates[Label_CowData].SubModuleStates.Add(Label_SyncStatus, false);
                }
                if (ListModuleStates.ContainsKey(Label_CowData))
                {
                    ListModuleStates[Label_CowData].SubModuleStates[Label_ServiceActive] = ServiceActive;
                    ListModuleStates[Label_CowData].SubModuleStates[Label_SyncStatus] = SynchronizationOk;
                }
            }
            else
                ListModuleStates.Remove(Label_CowData);

            return Unit.Default;
        }

        #endregion Cow Data Status

        #region Drafting Status

        /// <summary>
        /// Stores the client and rebuilds this module's static GUI list; the constructor calls it
        /// once.
        /// </summary>
        public void ServiceMonitoring_DraftingInfo(DraftingService.Grpc.DraftingService.DraftingServiceClient draftingServiceClient)
        {
            _draftingServiceClient = draftingServiceClient;

            GUI_Label_DraftingItems.Clear();
            GUI_Label_DraftingItems.Add(GUI_Label_ServiceActive);
            GUI_Label_DraftingItems.Add(GUI_Label_SyncStatus);
        }

        async Task<Unit> GetDraftingStatus()
        {
            _draftingStatus = await _draftingServiceClient.DraftingStatusAsync(new Empty());
            return Unit.Default;
        }

        /// <summary>
        /// Same flow as the CowData poll: a thrown call gives ServiceActive false and sync false, a
        /// successful one gives active true and copies Synchronised, and ModuleInstalled false
        /// removes the entry instead.
        /// </summary>
        public async Task<Unit> Service_Monitoring_DraftingStatus(bool ModuleInstalled)
        {
            bool ServiceActive = true;
            bool SynchronizationOk = false;

            if (ModuleInstalled)
            {
                try
                {
                    await GetDraftingStatus().ConfigureAwait(true);
                    ServiceActive = true;
                }
                catch (Exception)
                {
                    ServiceActive = false;
                }

                if (ServiceActive)
                {
                    if (_draftingStatus.Synchronised)
                        SynchronizationOk = true;
                    else
                        SynchronizationOk = false;
                }

                // Created on the first installed poll with both checks false, then overwritten
                // below with this poll's values.
                if (ListModuleStates.ContainsKey(Label_Drafting) == false)
                {
                    ListModuleStates.Add(Label_Drafting, new ModuleDetails());
                    ListModuleStates[Label_Drafting].SubModuleStates.Add(Label_ServiceActive, false);
                    ListModuleStates[Label_Drafting].SubModuleStates.Add(Label_SyncStatus, false);
                }
                if (ListModuleStates.ContainsKey(Label_Drafting))
                {
                    ListModuleStates[Label_Drafting].SubModuleStates[Label_ServiceActive] = ServiceActive;
                    ListModuleStates[Label_Drafting].SubModuleStates[Label_SyncStatus] = SynchronizationOk;
                }
            }
            else
                ListModuleStates.Remove(Label_Drafting);

            return Unit.Default;
        }

        #endregion Drafting Status
    }
}
