namespace AppName
{
    /// <summary>
    /// Where a deep link that opened the app came from.
    /// </summary>
    public enum DeepLinkOrigin
    {
        NotApply,
    }
}
