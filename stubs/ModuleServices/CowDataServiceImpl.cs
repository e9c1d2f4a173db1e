// Stand-in for the cow data service (12104), which uploads the farm's exported cow data files.
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CowDataService.Grpc;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;

namespace ModuleServices
{
    /// <summary>
    /// Sources, their versions and filters come from the data file; the enabled flag and the settings are stored.
    /// </summary>
    public class CowDataServiceImpl(ModuleState state) : CowDataService.Grpc.CowDataService.CowDataServiceBase
    {
        private CowData Data => state.Data.CowData;

        public override Task<CowDataStatusResponse> CowDataStatus(Empty request, ServerCallContext context) =>
            Task.FromResult(new CowDataStatusResponse { Version = Data.Version, Synchronised = Data.Synchronised });

        public override Task<CowDataSource> GetCowDataSources(Empty request, ServerCallContext context)
        {
            var response = new CowDataSource();
            response.Sources.AddRange(Data.Sources.Select(s => s.Name));
            return Task.FromResult(response);
        }

        /// <summary>
        /// Empty for an unknown source.
        /// </summary>
        public override Task<CowDataVersionsResponse> GetCowDataSourceVersions(StringValue request, ServerCallContext context)
        {
            var response = new CowDataVersionsResponse();
            response.Versions.AddRange(Data.Sources.Where(s => s.Name == request.Value).SelectMany(s => s.Versions).Select(v => v.Version));
            return Task.FromResult(response);
        }

        /// <summary>
        /// Empty for an unknown source or version.
        /// </summary>
        public override Task<CowDataVersionFilterResponse> GetCowDataSourceVersionsFilters(CowDataVersionFilterRequest request, ServerCallContext context)
        {
            var version = state.FindCowDataVersion(request.Source, request.Version) ?? new CowDataVersionData();
            return Task.FromResult(new CowDataVersionFilterResponse
            {
                FileFilterHeader = version.FileFilterHeader,
                FileFilter = version.FileFilter,
                EventFilterHeader = version.EventFilterHeader,
                EventFilter = version.EventFilter,
            });
        }

        public override Task<CowDataSourceSettings> GetStoredSettings(Empty request, ServerCallContext context)
        {
            lock (state)
            {
                var settings = Data.Settings;
                return Task.FromResult(new CowDataSourceSettings
                {
                    Source = settings.Source,
                    Version = settings.Version,
                    FileFilter = settings.FileFilter,
                    EventFilter = settings.EventFilter,
                    ExportDirectory = settings.ExportDirectory,
                });
            }
        }

        /// <summary>
        /// Refuses a source or version the data file does not list.
        /// </summary>
        public override Task<CowDataResult> SetStoredSettings(CowDataSourceSettings request, ServerCallContext context)
        {
            if (state.FindCowDataVersion(request.Source, request.Version) == null)
            {
                return Task.FromResult(new CowDataResult { Success = false, Message = $"Unknown source '{request.Source}' or version '{request.Version}'." });
            }
            lock (state)
            {
                Data.Settings = new CowDataSettingsData
                {
                    Source = request.Source,
                    Version = request.Version,
                    FileFilter = request.FileFilter,
                    EventFilter = request.EventFilter,
                    ExportDirectory = request.ExportDirectory,
                };
            }
            return Task.FromResult(new CowDataResult { Success = true, Message = "Settings stored." });
        }

        /// <summary>
        /// Uploads the files in the export directory that match the file and event filters.
        /// </summary>
        public override Task<CowDataResult> UploadCowData(CowDataSourceSettings request, ServerCallContext context)
        {
            if (!Directory.Exists(request.ExportDirectory))
            {
                return Task.FromResult(new CowDataResult { Success = false, Message = $"Export directory '{request.ExportDirectory}' does not exist." });
            }
            var files = Matching(request.ExportDirectory, request.FileFilter);
            var events = Matching(request.ExportDirectory, request.EventFilter);
            return Task.FromResult(files + events == 0
                ? new CowDataResult { Success = false, Message = $"No files in '{request.ExportDirectory}' match '{request.FileFilter}' or '{request.EventFilter}'." }
                : new CowDataResult { Success = true, Message = $"Uploaded {files} cow data and {events} event files." });
        }

        public override Task<CowDataConfig> IsEnabled(Empty request, ServerCallContext context) =>
            Task.FromResult(new CowDataConfig { Enabled = Data.Enabled });

        public override Task<Empty> SetEnabled(CowDataConfig request, ServerCallContext context)
        {
            Data.Enabled = request.Enabled;
            return Task.FromResult(new Empty());
        }

        private static int Matching(string directory, string filter) =>
            string.IsNullOrWhiteSpace(filter) ? 0 : Directory.GetFiles(directory, filter).Length;
    }
}
