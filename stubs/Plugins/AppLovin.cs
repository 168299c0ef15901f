// Stand-in for the AppLovin ads SDK: initialising it does nothing.
public static class AppLovin
{
    public static void InitializeSdk() { }
}
