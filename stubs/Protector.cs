// Stand-in for the string protector's runtime, which is not part of this project and can't be had.
// The protector hides the program's strings; by the owner's rule this stand-in decodes nothing and
// holds no text: each lookup answers a marker made from its key alone, so a job that needs a hidden
// string stops there, with the key in its error.
namespace Resources
{
	internal static class ResourceLookup
	{
		internal static string GetString(int key) => "#" + key;
	}
}

namespace Protector
{
	// The protector's start hook: nothing to set up here beyond noting that it has run.
	internal static class StartupInitializer
	{
		internal static bool HasRun { get; private set; }

		internal static void Initialize() => HasRun = true;
	}
}
