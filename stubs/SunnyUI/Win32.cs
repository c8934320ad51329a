// Stand-in for Sunny.UI.Win32 (SunnyUI is not served here): FrmWelreTra imports the namespace and uses none of it.
namespace Sunny.UI.Win32
{
    public static class Win32
    {
    }
}
