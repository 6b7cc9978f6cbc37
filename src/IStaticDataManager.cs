/// <summary>
/// An empty interface and implementation; Game binds one instance for injection.
/// </summary>
public interface IStaticDataManager
{
}

public class StaticDataManager : IStaticDataManager
{
}
