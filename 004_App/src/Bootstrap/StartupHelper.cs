using EmbeddedAssemblyLoading;

namespace Bootstrap
{
    /// <summary>
    /// The one-time start-up step the program's objects call before their own work: it hooks the
    /// loader for embedded assemblies (AssemblyResolver guards against a second hook).
    /// </summary>
    internal static class StartupHelper
    {
        internal static void Initialize()
        {
            AssemblyResolver.Initialize();
        }
    }
}
