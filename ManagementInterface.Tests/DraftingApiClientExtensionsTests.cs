/*
 * Feeds GetExports a fake client whose raw results are hand-built JSON objects, one per export
 * type, then checks the concrete configuration class and one type-specific field of each result.
 * The fake implements only GetExportsRaw and every other member throws, so the test also shows
 * that GetExports needs nothing but the raw call.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DraftingService.Shared.Export;
using DraftingService.Shared.Models;
using ManagementInterface.Services;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ManagementInterface.Tests
{
    public class DraftingApiClientExtensionsTests
    {
        /// <summary>
        /// Each known export type reads as its own configuration class with its specific
        /// field kept, an unknown type as the basic configuration, and both moments are read.
        /// </summary>
        [Fact]
        public async Task GetExportsPicksTheConfigurationClassOfEachExportType()
        {
            // Each entry pairs a type name with one field that only that type's configuration
            // carries, plus the value that must come through; FutureExport is a type name the
            // reader has no class for, carrying a fresh Guid under Id.
            var specific = new (string Type, string Field, JToken Value)[]
            {
                ("DummyExport", "ExportFolder", "dummy"),
                ("ProtrackG1Export", "ExportFolder", "g1"),
                ("ProtrackG2Export", "ExportFolder", "g2"),
                ("ProtrackG3Export", "Left", new JObject { ["AreaId"] = 3 }),
                ("EvvazoGateExport", "IpAddress", "10.0.0.7"),
                ("DeLavalDSGExport", "ExportFolder", "dsg"),
                ("ODonnelExport", "ExportFolder", "odonnel"),
                ("MistroExport", "ExportFolder", "mistro"),
                ("FutureExport", "Id", Guid.NewGuid()),
            };
            var next = new DateTimeOffset(2024, 5, 1, 12, 0, 0, TimeSpan.Zero);
            // The first element gets a null last moment and every other one gets five minutes
            // before the next moment, so both the null and the set cases are read.
            var raw = specific.Select((s, i) => new JObject
            {
                ["lastExportMoment"] = i == 0 ? null : next.AddMinutes(-5),
                ["nextExportMoment"] = next,
                ["configuration"] = new JObject { ["ExportType"] = s.Type, [s.Field] = s.Value },
            }).ToArray();

            var exports = await new FakeDraftingApiClient(raw).GetExports();

            Assert.Equal(specific.Length, exports.Length);
            foreach (var (export, s) in exports.Zip(specific))
            {
                // The expected class name is the type name plus "Configuration", so
                // ProtrackG1Export must give ProtrackG1ExportConfiguration; the unknown type must
                // fall back to BasicExportConfiguration.
                Assert.Equal(s.Type == "FutureExport" ? nameof(BasicExportConfiguration) : s.Type + "Configuration", export.Configuration.GetType().Name);
                // Serializing the parsed configuration back with JObject.FromObject and comparing
                // with DeepEquals checks that the field kept its value, including the nested
                // object under Left.
                Assert.True(JToken.DeepEquals(s.Value, JObject.FromObject(export.Configuration)[s.Field]), s.Type);
                Assert.Equal(next, export.NextExportMoment);
            }
            Assert.Null(exports[0].LastExportMoment);
            Assert.Equal(next.AddMinutes(-5), exports[1].LastExportMoment);
        }

        /// <summary>
        /// The primary constructor captures the raw array, which GetExportsRaw hands back unchanged
        /// on every call.
        /// </summary>
        private class FakeDraftingApiClient(JObject[] exports) : IDraftingApiClient
        {
            public Task<JObject[]> GetExportsRaw() => Task.FromResult(exports);
            public Task GetTest() => throw new NotSupportedException();
            public Task<DraftingAreaDto[]> GetAreas() => throw new NotSupportedException();
            public Task<DraftingTimeDto[]> GetTimes() => throw new NotSupportedException();
            public Task UpsertConfiguration(IExportConfiguration configuration) => throw new NotSupportedException();
            public Task DeleteConfiguration(Guid id) => throw new NotSupportedException();
        }
    }
}
