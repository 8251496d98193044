/*
 * Output numbers 1–4; default(CommandOutput) is 0, which names no member.
 */
namespace dsc.run.Protocol.IT100
{
    internal enum CommandOutput
    {
        COMMAND_1 = 1, COMMAND_2 = 2, COMMAND_3 = 3, COMMAND_4 = 4,
    }
}
