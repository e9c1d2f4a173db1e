/*
 * Refit HTTP contract for alert export settings: paired GET and POST routes read and write the
 * enabled flag, export directory and export type, and a bodyless POST hits the manual trigger
 * route.
 */
using Refit;
using System.Threading.Tasks;

namespace AlertExportClient.Client
{
	public interface IAlertExportApiClient
	{
		[Get("/alertexport/enabled")]
		Task<bool> GetEnabled();

		/// <summary>
		/// Each POST sends its value as a serialized body and reads a value of the same type back.
		/// </summary>
		[Post("/alertexport/enabled")]
		Task<bool> PostEnabled([Body(BodySerializationMethod.Serialized)] bool enabled);

		[Get("/alertexport/exportdirectory")]
		Task<string> GetExportDirectory();

		[Post("/alertexport/exportdirectory")]
		Task<string> PostExportDirectory([Body(BodySerializationMethod.Serialized)] string exportDirectory);

		[Get("/alertexport/supportedexporttypes")]
		Task<string[]> GetSupportedExportTypes();

		[Get("/alertexport/exporttype")]
		Task<string> GetExportType();

		[Post("/alertexport/exporttype")]
		Task<string> PostExportType([Body(BodySerializationMethod.Serialized)] string exportType);

		[Post("/alertexport/manualtrigger")]
		Task PostManualTrigger();
	}
}
