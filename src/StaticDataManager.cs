public class StaticDataManager : IStaticDataManager
{
}
