// Stand-in for the string protector's runtime in the component: the same things as the program's
// (Protector.cs) under other names, which forward to them. No decoding and no text.
namespace Diagnostics
{
	internal static class NetworkSetup
	{
		internal static void Initialize() => Protector.StartupInitializer.Initialize();
	}
}

namespace EmailVerifyComponent
{
	internal static class StringTable
	{
		/// <summary>
		/// Whether the start hook has run.
		/// </summary>
		internal static bool IsLoaded(int key) => Protector.StartupInitializer.HasRun;

		internal static string GetString(int key) => Resources.ResourceLookup.GetString(key);
	}

	public partial class EmailVerifier
	{
		// Stands where the base constructor's call was, which C# already makes.
		internal static void Initialize(object instance) { }
	}
}
