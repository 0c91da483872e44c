using Microsoft.Extensions.Logging;
using System.Text;

public class RequestResponseLoggingMiddleware
{
    private readonly RequestDelegate _next;
    private readonly ILogger<RequestResponseLoggingMiddleware> _logger;

    public RequestResponseLoggingMiddleware(RequestDelegate next, ILogger<RequestResponseLoggingMiddleware> logger)
    {
        _next = next;
        _logger = logger;
    }

    public async Task InvokeAsync(HttpContext context)
    {
        // Log request
        string requestBody = await FormatRequest(context.Request);
        _logger.LogInformation(requestBody);

        // Copy original response body stream
        var originalBodyStream = context.Response.Body;
        using var responseBody = new MemoryStream();

        // Replace response body stream with a memory stream
        context.Response.Body = responseBody;

        try
        {
            // Call the next middleware in the pipeline
            await _next(context);

            // Log response
            string responseBodyText = await FormatResponse(context.Response);
            _logger.LogInformation(responseBodyText);

            // Copy the contents of the new memory stream (which contains the response) to the original stream
            await responseBody.CopyToAsync(originalBodyStream);
        }
        finally
        {
            context.Response.Body = originalBodyStream;
        }
    }

    private async Task<string> FormatRequest(HttpRequest request)
    {
        // Buffering makes the request body seekable, so it can be rewound after logging and read
        // again by later handlers.
        request.EnableBuffering();
        var bodyStream = request.Body;
        // leaveOpen keeps the request body open when the reader is disposed, because the pipeline
        // still needs it.
        using var reader = new StreamReader(bodyStream, Encoding.UTF8, detectEncodingFromByteOrderMarks: false, bufferSize: 4096, leaveOpen: true);
        string requestBody = await reader.ReadToEndAsync();
        request.Body.Position = 0;

        return $"HTTP {request.Method} {request.Path} {request.QueryString} {requestBody}";
    }

    private async Task<string> FormatResponse(HttpResponse response)
    {
        // Downstream writes leave the position at the end, so rewind before reading and again
        // afterwards so the copy to the client sends everything.
        response.Body.Seek(0, SeekOrigin.Begin);
        var text = await new StreamReader(response.Body).ReadToEndAsync();
        response.Body.Seek(0, SeekOrigin.Begin);

        return $"HTTP {response.StatusCode}: {text}";
    }
}
