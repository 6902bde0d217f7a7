/*
 * Abstracts prompting the user for a string, with an optional default value.
 */
namespace DbMaint.UI
{
    internal interface IInputService
    {
        bool TryGetInput(string prompt, out string result, string defaultValue = "");
    }
}
