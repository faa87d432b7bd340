using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// Tests that set the static MSInfoManager.Path, the local time zone or bind the log manager's
    /// fixed port: run one at a time and apart from every other collection.
    /// </summary>
    [CollectionDefinition("Settings", DisableParallelization = true)]
    public class SettingsCollection
    {
    }
}
