using System;
using System.IO;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;

namespace ManagementInterface.Tests.Support
{
    /// <summary>
    /// The stand-in back end, hosted in the test process on its localhost ports with its own data
    /// file (copied to the test output), which a test may change before the start.
    /// </summary>
    public sealed class BackEnd : IAsyncDisposable
    {
        private readonly WebApplication _app;
        private readonly string _dataFile;

        private BackEnd(WebApplication app, string dataFile)
        {
            _app = app;
            _dataFile = dataFile;
        }

        public static async Task<BackEnd> StartAsync(Action<JsonNode> changeData = null)
        {
            var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
            changeData?.Invoke(data);
            var dataFile = Path.GetTempFileName();
            await File.WriteAllTextAsync(dataFile, data.ToJsonString());
            return new BackEnd(await ModuleServices.Program.StartAsync(dataFile), dataFile);
        }

        public async ValueTask DisposeAsync()
        {
            await _app.StopAsync();
            await _app.DisposeAsync();
            File.Delete(_dataFile);
        }
    }
}
