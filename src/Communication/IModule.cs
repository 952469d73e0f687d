namespace Communication.Module
{
    /// <summary>
    /// A feature module as the placeholder and the host see it.
    /// </summary>
    public interface IModule
    {
        string ModuleName
        {
            get;
        }
    }
}
