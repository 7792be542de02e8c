namespace Privavan.Windows.Music
{
    // indicates whether we should cache the data
    public interface ICacheable
    {
        bool ShouldCache { get; }
    }
}
