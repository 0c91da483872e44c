/*
 * Wraps the rest of the request pipeline so any exception thrown downstream is logged and answered
 * with a plain-text 500 response instead of propagating further up.
 */
using Microsoft.Extensions.Logging;
using System;

namespace PrineTec
{
    public class ExceptionHandlingMiddleware
    {
        private readonly RequestDelegate _next;
        private readonly ILogger<ExceptionHandlingMiddleware> _logger;

        public ExceptionHandlingMiddleware(RequestDelegate next, ILogger<ExceptionHandlingMiddleware> logger)
        {
            _next = next;
            _logger = logger;
        }

        public async Task Invoke(HttpContext context)
        {
            try
            {
                // Everything registered after this middleware runs inside this await, so its
                // exceptions land in the catch below.
                await _next(context);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "An unexpected error occurred");
                context.Response.StatusCode = 500;
                await context.Response.WriteAsync("An unexpected error occurred");
            }
        }
    }
}
