namespace TorroFen.Controllers
{
    /// <summary>
    /// An acceleration that is started with its configuration and stopped again.
    /// </summary>
    public interface IAccService
    {
        AccStartStatus Start(IAccConfig config);

        bool Stop();
    }

    public interface IAccConfig
    {
    }
}
