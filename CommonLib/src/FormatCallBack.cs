/*
 * Unsafe callback delegate: command type, modifier, raw pointer; returns byte.
 */
namespace CommonLib
{
    internal unsafe delegate byte FormatCallBackFunction(CALLBACK_COMMAND_TYPE Command, uint Modifier, void* Argument);
}
