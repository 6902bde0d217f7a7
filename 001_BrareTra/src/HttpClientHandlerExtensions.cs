/// <summary>
/// Declares an internal class with no fields, methods or nested types.
/// </summary>
internal class HttpClientHandlerExtensions
{
}
