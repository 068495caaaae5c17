namespace AppBootstrap
{
    /// <summary>
    /// Called before a repository reads its names from the hidden-string table. The stand-in table
    /// (stubs/HiddenStrings.cs) needs no start, so there is nothing to prepare.
    /// </summary>
    internal static class Bootstrap
    {
        internal static void EnsureInitialized()
        {
        }
    }
}
