// Stand-in for the REST APIs of the core service (login, proxy settings), the drafting service and the alert export service.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;

namespace ModuleServices
{
    public static class RestApi
    {
        /// <summary>
        /// Login, application identifier and proxy settings on port 12000; each login change is told on /hubs/auth.
        /// </summary>
        public static void MapCore(WebApplication app, ModuleState state)
        {
            var core = state.Data.Core;
            var api = app.MapGroup("/api").RequireHost("*:12000");
            api.MapGet("/auth/applicationIdentifier", () => new { applicationIdentifier = core.ApplicationIdentifier });
            api.MapGet("/auth/login", () =>
            {
                lock (state)
                {
                    return state.Login is { } login ? Results.Ok(login) : Results.NotFound();
                }
            });
            api.MapPost("/auth/login", async (Login login, IHubContext<AuthHub> hub) =>
            {
                lock (state)
                {
                    if (!core.Accounts.Contains(login))
                    {
                        return Refuse("Unknown master username or company account number.");
                    }
                    state.Login = login;
                }
                await hub.Clients.All.SendAsync("AuthenticationChanged");
                return Results.Ok();
            });
            api.MapDelete("/auth/login", async (IHubContext<AuthHub> hub) =>
            {
                lock (state)
                {
                    state.Login = null;
                }
                await hub.Clients.All.SendAsync("AuthenticationChanged");
                return Results.Ok();
            });
            api.MapGet("/proxysettings", () => core.Proxy);
            api.MapPost("/proxysettings", (ProxySettings settings) =>
            {
                core.Proxy = settings;
                return Results.Ok();
            });
        }

        /// <summary>
        /// Drafting exports, areas and times on port 12000. Exports run every ExportIntervalMinutes from when they were stored.
        /// </summary>
        public static void MapDrafting(WebApplication app, ModuleState state)
        {
            var drafting = state.Data.Drafting;
            var api = app.MapGroup("/api/drafting").RequireHost("*:12000");
            api.MapGet("/areas", () => drafting.Areas);
            api.MapGet("/times", () => drafting.Times);
            api.MapGet("/exports", () =>
            {
                var now = DateTimeOffset.UtcNow;
                var interval = TimeSpan.FromMinutes(drafting.ExportIntervalMinutes);
                lock (state)
                {
                    return state.Exports.Values.Select(export =>
                    {
                        var runs = Math.Floor((now - export.Stored) / interval);
                        return new
                        {
                            lastExportMoment = runs > 0 ? export.Stored + interval * runs : (DateTimeOffset?)null,
                            nextExportMoment = export.Stored + interval * (runs + 1),
                            configuration = export.Configuration,
                        };
                    }).ToArray();
                }
            });
            api.MapPost("/exports/configurations", (JsonObject configuration) =>
            {
                var idName = configuration.Select(p => p.Key).FirstOrDefault(k => k.Equals("id", StringComparison.OrdinalIgnoreCase)) ?? "id";
                if (!Guid.TryParse((string?)configuration[idName], out var id) || id == Guid.Empty)
                {
                    id = Guid.NewGuid();
                    configuration[idName] = id;
                }
                lock (state)
                {
                    state.Exports[id] = new StoredExport(configuration, DateTimeOffset.UtcNow);
                }
                return Results.Ok();
            });
            api.MapDelete("/exports/configurations/{id:guid}", (Guid id) =>
            {
                lock (state)
                {
                    return state.Exports.Remove(id) ? Results.Ok() : Results.NotFound();
                }
            });
        }

        /// <summary>
        /// Alert export settings and manual trigger on port 12002. Each POST answers the stored value.
        /// </summary>
        public static void MapAlertExport(WebApplication app, ModuleState state)
        {
            var alert = state.Data.AlertExport;
            var api = app.MapGroup("/api/alertexport").RequireHost("*:12002");
            api.MapGet("/enabled", () => alert.Enabled);
            api.MapPost("/enabled", ([FromBody] bool enabled) =>
            {
                lock (state)
                {
                    alert.Enabled = enabled;
                    state.AlertExportSynchronised = false;
                    return alert.Enabled;
                }
            });
            api.MapGet("/exportdirectory", () => alert.ExportDirectory);
            api.MapPost("/exportdirectory", ([FromBody] string exportDirectory) =>
            {
                lock (state)
                {
                    alert.ExportDirectory = exportDirectory;
                    state.AlertExportSynchronised = false;
                    return alert.ExportDirectory;
                }
            });
            api.MapGet("/supportedexporttypes", () => alert.SupportedExportTypes);
            api.MapGet("/exporttype", () => alert.ExportType);
            api.MapPost("/exporttype", ([FromBody] string exportType) =>
            {
                lock (state)
                {
                    if (!alert.SupportedExportTypes.Contains(exportType))
                    {
                        return Refuse($"Export type '{exportType}' is not supported.");
                    }
                    alert.ExportType = exportType;
                    state.AlertExportSynchronised = false;
                    return Results.Text(alert.ExportType);
                }
            });
            api.MapPost("/manualtrigger", () =>
            {
                lock (state)
                {
                    if (!alert.Enabled || string.IsNullOrWhiteSpace(alert.ExportDirectory))
                    {
                        return Refuse("Alert export is disabled or has no export directory.");
                    }
                    var now = DateTime.Now;
                    Directory.CreateDirectory(alert.ExportDirectory);
                    File.WriteAllText(Path.Combine(alert.ExportDirectory, $"{alert.ExportType}_{now:yyyyMMdd_HHmmss_fff}.txt"), $"{alert.ExportType} alert export {now:O}{Environment.NewLine}");
                    state.AlertExportSynchronised = true;
                    return Results.Ok();
                }
            });
        }

        /// <summary>
        /// A 400 answer with a problem detail, which Refit turns into a ValidationApiException.
        /// </summary>
        private static IResult Refuse(string detail) => Results.Problem(detail: detail, statusCode: StatusCodes.Status400BadRequest);
    }
}
