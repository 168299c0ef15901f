// Stand-in for the UniClipboard plugin (the device's clipboard): it keeps the text copied.
public static class UniClipboard
{
    static string text = string.Empty;

    public static void SetText(string text)
    {
        UniClipboard.text = text;
    }
}
