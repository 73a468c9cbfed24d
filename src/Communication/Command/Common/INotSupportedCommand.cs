namespace Norvirex.AppDevKit.Query2.Communication.Command.Common
{
    /// <summary>
    /// Marks a command that stands for a function the device does not support, so that the
    /// device leaves that function out of its capabilities.
    /// </summary>
    public interface INotSupportedCommand
    {
    }
}
