/*
 * Carries a string error code next to the exception message, set once at construction.
 */
using System;

namespace SydaBex
{
	public class AppException : Exception
	{
		public string ErrorCode { get; set; }

		public AppException(string errorCode, string errorMessage) : base(errorMessage)
		{
			ErrorCode = errorCode;
		}
	}
}
