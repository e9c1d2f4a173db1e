// Stand-in for the maker's shared hosting library: application name, configuration sources and console logging.
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace BradaRio.Shared.Hosting
{
    public static class BradaRioHostBuilderExtensions
    {
        /// <summary>
        /// Names the application and roots it in the program's folder; configuration comes from
        /// appsettings.json there (optional), environment variables and the command line, in
        /// rising precedence.
        /// </summary>
        public static IHostBuilder ConfigureHostBuilderForBradaRio(this IHostBuilder builder, string name, string[] args)
        {
            builder.ConfigureHostConfiguration(config => config.AddInMemoryCollection(new Dictionary<string, string?>
            {
                [HostDefaults.ApplicationKey] = name,
                [HostDefaults.ContentRootKey] = AppContext.BaseDirectory,
            }));

            builder.ConfigureAppConfiguration((context, config) =>
            {
                config.SetBasePath(context.HostingEnvironment.ContentRootPath);
                config.AddJsonFile("appsettings.json", optional: true, reloadOnChange: true);
                config.AddEnvironmentVariables();
                config.AddCommandLine(args);
            });

            builder.ConfigureLogging((context, logging) =>
            {
                logging.AddConfiguration(context.Configuration.GetSection("Logging"));
                logging.AddConsole();
            });

            return builder;
        }
    }
}
