// Stand-in for the licence server, which can't be had here: it refuses every licence, always.
public static class LicenceServer
{
    public static bool Check(string licenceKey, string macAddress)
    {
        return false;
    }
}
