// Stand-in for the state the local services keep (accounts, devices, settings), seeded from the data file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using DraftingService.Shared.Models;

namespace ModuleServices
{
    public class ModuleData
    {
        public Dictionary<string, bool> Modules { get; set; } = new();
        public CoreData Core { get; set; } = new();
        public DraftingData Drafting { get; set; } = new();
        public AlertExportData AlertExport { get; set; } = new();
        public CoordinatorData Coordinator { get; set; } = new();
        public CowData CowData { get; set; } = new();
    }

    public record Login(string MasterUsername, string CompanyAccountNumber);

    public record ProxySettings(string Host, ushort Port, bool IsActive);

    public class CoreData
    {
        public string ApplicationIdentifier { get; set; } = "";
        public bool InternetAccess { get; set; }
        public bool ServerAccess { get; set; }
        public List<Login> Accounts { get; set; } = new();
        public ProxySettings Proxy { get; set; } = new("", 0, false);
    }

    public class DraftingData
    {
        public bool Synchronised { get; set; }
        public int ExportIntervalMinutes { get; set; } = 5;
        public List<DraftingAreaDto> Areas { get; set; } = new();
        public List<DraftingTimeDto> Times { get; set; } = new();
    }

    public class AlertExportData
    {
        public string[] SupportedExportTypes { get; set; } = [];
        public bool Enabled { get; set; }
        public string ExportDirectory { get; set; } = "";
        public string ExportType { get; set; } = "";
    }

    public class ReceiverData
    {
        public string ComPort { get; set; } = "";
        public string HardwareVersion { get; set; } = "";
        public string SoftwareVersion { get; set; } = "";
        public uint NetworkAddress { get; set; }
        public ulong IeeeAddress { get; set; }
        public bool IsCoordinator { get; set; }
        public bool IsRouter { get; set; }
    }

    public class SensorData
    {
        public ulong IeeeAddress { get; set; }
        public uint NetworkAddress { get; set; }
        public string SoftwareVersion { get; set; } = "";
        public string HardwareVersion { get; set; } = "";
        public bool HasHardwareDefect { get; set; }
        public bool AlreadyJoined { get; set; }
        public bool AlreadyQueued { get; set; }
    }

    public class SegmentationData
    {
        public bool IsSegmentedNetwork { get; set; }
        public int CurrentSegment { get; set; }
        public List<int> RegisteredSegmentNumbers { get; set; } = new();
    }

    public class CoordinatorData
    {
        public bool Synchronised { get; set; }

        /// <summary>
        /// Joined sensors the network holds; sensors beyond it are queued. 0 means no limit.
        /// </summary>
        public int NetworkCapacity { get; set; }
        public List<ReceiverData> Receivers { get; set; } = new();
        public List<SensorData> Sensors { get; set; } = new();
        public SegmentationData Segmentation { get; set; } = new();
    }

    public class CowDataVersionData
    {
        public string Version { get; set; } = "";
        public string FileFilterHeader { get; set; } = "";
        public string FileFilter { get; set; } = "";
        public string EventFilterHeader { get; set; } = "";
        public string EventFilter { get; set; } = "";
    }

    public class CowDataSourceData
    {
        public string Name { get; set; } = "";
        public List<CowDataVersionData> Versions { get; set; } = new();
    }

    public class CowDataSettingsData
    {
        public string Source { get; set; } = "";
        public string Version { get; set; } = "";
        public string FileFilter { get; set; } = "";
        public string EventFilter { get; set; } = "";
        public string ExportDirectory { get; set; } = "";
    }

    public class CowData
    {
        public bool Enabled { get; set; }
        public string Version { get; set; } = "";
        public bool Synchronised { get; set; }
        public List<CowDataSourceData> Sources { get; set; } = new();
        public CowDataSettingsData Settings { get; set; } = new();
    }

    /// <summary>
    /// An export configuration as the client sent it, with the moment it was stored.
    /// </summary>
    public record StoredExport(JsonObject Configuration, DateTimeOffset Stored);

    /// <summary>
    /// The whole in-memory state of the stand-in services. Callers lock on it while they read or change it.
    /// </summary>
    public class ModuleState
    {
        private static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web);

        public ModuleState(string dataFile)
        {
            DataFile = dataFile;
            Data = Read(dataFile);
        }

        public string DataFile { get; }
        public ModuleData Data { get; }
        public DateTimeOffset Started { get; } = DateTimeOffset.UtcNow;
        public TimeSpan Uptime => DateTimeOffset.UtcNow - Started;
        public Login? Login { get; set; }
        public Dictionary<Guid, StoredExport> Exports { get; } = new();

        /// <summary>
        /// False after an alert export setting changed, true once an export ran after it.
        /// </summary>
        public bool AlertExportSynchronised { get; set; } = true;
        public bool JoiningSessionRunning { get; set; }

        public bool IsRunning(string module) => Data.Modules.GetValueOrDefault(module);

        public ReceiverData? Coordinator => Data.Coordinator.Receivers.FirstOrDefault(r => r.IsCoordinator);

        /// <summary>
        /// Replaces the segmentation with the one in the data file, as the account settings hold it.
        /// </summary>
        public void ReloadSegmentation() => Data.Coordinator.Segmentation = Read(DataFile).Coordinator.Segmentation;

        public CowDataVersionData? FindCowDataVersion(string source, string version) =>
            Data.CowData.Sources.FirstOrDefault(s => s.Name == source)?.Versions.FirstOrDefault(v => v.Version == version);

        private static ModuleData Read(string dataFile) =>
            JsonSerializer.Deserialize<ModuleData>(File.ReadAllText(dataFile), JsonOptions)
            ?? throw new InvalidDataException($"No data in {dataFile}");
    }
}
