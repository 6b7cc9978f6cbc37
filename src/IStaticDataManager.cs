public interface IStaticDataManager
{
}
