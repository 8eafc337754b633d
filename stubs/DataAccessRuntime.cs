// Stand-in for the protector's constructor calls in the program: each stands where the base
// constructor's call was, which C# already makes, so they do nothing.
namespace DataProcessing
{
	internal partial class TextProcessor
	{
		internal static void InitializeInstance(object instance) { }
	}
}

namespace LanguageConfig
{
	internal partial class LanguageLoader
	{
		internal static void InitializeInstance(object instance) { }
	}
}
