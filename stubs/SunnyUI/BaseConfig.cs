// Stand-in for Sunny.UI's BaseConfig<T> (SunnyUI is not served here): one shared instance of the settings class T.
namespace Sunny.UI
{
    public class BaseConfig<T> where T : BaseConfig<T>, new()
    {
        public static T Current { get; } = new T();
    }
}
