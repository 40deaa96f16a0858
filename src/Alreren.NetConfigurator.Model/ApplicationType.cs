namespace Alreren.NetConfigurator.Model
{
    /// <summary>
    /// Its names are read through Enum.GetName when hashing applications.
    /// </summary>
    public enum ApplicationType
    {
        App,
        Exe,
        Web
    }
}
