namespace Bravinix.AppBuilder.Library
{
    /// <summary>
    /// A property-grid wrapper whose object holds collections edited by MapCollectionEditor; new
    /// items find their parent through it.
    /// </summary>
    public interface IMapCollectionContainerPropertyInterface : IMapPropertyInterface
    {
    }
}
