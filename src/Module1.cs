/// <summary>
/// SERT returns the given text unchanged; the key is not used.
/// </summary>
public static class Module1
{
    public static string SERT(string text, int key)
    {
        return text;
    }
}
