// Stand-in for the status gRPC services of the core (12101), drafting (12100) and alert export (12102) services.
using System.Threading.Tasks;
using AlertExportService.Grpc;
using CoreService.Grpc;
using DraftingService.Grpc;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;

namespace ModuleServices
{
    /// <summary>
    /// Internet and server access come from the data file; user access holds while a login is stored.
    /// </summary>
    public class CoreStatusService(ModuleState state) : StatusService.StatusServiceBase
    {
        public override Task<CoreStatusResponse> CoreStatus(Empty request, ServerCallContext context)
        {
            lock (state)
            {
                return Task.FromResult(new CoreStatusResponse
                {
                    InternetAccess = state.Data.Core.InternetAccess,
                    CowManagerServerAccess = state.Data.Core.ServerAccess,
                    CowManagerServerUserAccess = state.Login != null,
                });
            }
        }
    }

    public class DraftingStatusService(ModuleState state) : DraftingService.Grpc.DraftingService.DraftingServiceBase
    {
        public override Task<DraftingStatusResponse> DraftingStatus(Empty request, ServerCallContext context) =>
            Task.FromResult(new DraftingStatusResponse { Synchronised = state.Data.Drafting.Synchronised });
    }

    /// <summary>
    /// Active while enabled; synchronised once an export ran after the last settings change.
    /// </summary>
    public class AlertExportStatusService(ModuleState state) : AlertExportService.Grpc.AlertExportService.AlertExportServiceBase
    {
        public override Task<AlertExportStatusResponse> AlertExportStatus(Empty request, ServerCallContext context)
        {
            lock (state)
            {
                return Task.FromResult(new AlertExportStatusResponse
                {
                    Active = state.Data.AlertExport.Enabled,
                    Synchronised = state.AlertExportSynchronised,
                });
            }
        }
    }
}
