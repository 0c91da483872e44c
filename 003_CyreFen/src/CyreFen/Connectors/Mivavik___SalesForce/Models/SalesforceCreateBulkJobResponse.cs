#nullable disable
using System;

namespace CyreFen.Connectors.Mivavik___SalesForce.Models
{
	/// <summary>
	/// Bulk Job.
	/// </summary>
	public class SalesforceCreateBulkJobResponse
	{
		/// <summary>
		/// ID of the job.
		/// </summary>
		public string id { get; set; }

		/// <summary>
		/// Processing operation for the job.
		/// </summary>
		public string operation { get; set; }
		
		/// <summary>
		/// Object type for the job.
		/// </summary>
		public string _object { get; set; }

		/// <summary>
		/// ID of the user who created this job.
		/// </summary>
		public string createdById { get; set; }

		/// <summary>
		/// Date and time in the UTC time zone when the job was created.
		/// </summary>
		public DateTime createdDate { get; set; }

		/// <summary>
		/// Date and time in the UTC time zone that the job was last modified.
		/// This is of type xsd:dateTime.
		/// </summary>
		public DateTime systemModstamp { get; set; }

		/// <summary>
		/// Current state of processing for the job.
		/// Valid values are: <br />
		/// UploadComplete - Upload of the job data is completed. The job awaits processing of uploaded data. This value is set upon successful creation of a job. <br />
		/// InProgress - CSV file was accepted for processing. <br />
		/// Aborted - Job was aborted. <br />
		/// JobComplete - Job was processed. <br />
		/// Failed - Some records in the job failed. <br />
		/// </summary>
		public string state { get; set; }

		/// <summary>
		/// External ID field in the object being updated. Only needed for upsert operations.
		/// Field values must also exist in CSV file.
		/// </summary>
		public string externalIdFieldName { get; set; }

		/// <summary>
		/// Concurrency mode for the job. Valid values are: <br />
		/// Parallel - Default; process records in parallel, which is faster unless there is lock contention <br />
		/// Serial - Process records serially, avoiding lock contention but slower <br />
		/// </summary>
		public string concurrencyMode { get; set; }

		/// <summary>
		/// Content type for the job.
		/// Only CSV is supported on job creation.
		/// </summary>
		public string contentType { get; set; }

		/// <summary>
		/// This specifies the API version of the Bulk API to use.
		/// The default is latest version of Salesforce at time of deployment.
		/// </summary>
		public float apiVersion { get; set; }

		/// <summary>
		/// This is the relative path to the location where the CSV file or request data is uploaded or retrieved.
		/// The URL that represents the resource for retrieving CSV files of successful records, failed records,
		/// or unprocessed records.
		/// </summary>
		public string contentUrl { get; set; }

		/// <summary>
		/// Line ending used in the CSV data for this job.
		/// Valid values are: <br />
		/// LF - linefeed character <br />
		/// CRLF (default) - carriage return character followed by a linefeed character <br />
		/// </summary>
		public string lineEnding { get; set; }

		/// <summary>
		/// Column delimiter used for CSV job. If no delimiter is specified, default is a comma.
		/// Valid values are: <br />
		/// BACKQUOTE (`) <br />
		/// CARET (^) <br />
		/// COMMA (,) - This is the default <br />
		/// PIPE (|) <br />
		/// SEMICOLON (;) <br />
		/// TAB (&lt;tab&gt;) <br />
		/// </summary>
		public string columnDelimiter { get; set; }
	}
}
