namespace Alreren.NetConfigurator.Model
{
    /// <summary>
    /// Its names are read through Enum.GetName to name the configuration file.
    /// </summary>
    public enum ApplicationType
    {
        App,
        Exe,
        Web
    }
}
