// Stand-in for the UniClipboard plugin (the device's clipboard): it keeps the text copied.
public static class UniClipboard
{
    public static void SetText(string text)
    {
        throw new System.NotImplementedException("GAP #7");
    }
}
