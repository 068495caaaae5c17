namespace Bootstrap
{
	/// <summary>
	/// Start-up work that the program's classes ask for before they first run.
	/// </summary>
	internal static class StartupHelper
	{
		/// <summary>
		/// Lets assemblies embedded in the program load (once; later calls do nothing).
		/// </summary>
		internal static void Initialize()
		{
			EmbeddedAssemblyLoading.AssemblyResolver.Initialize();
		}
	}
}
