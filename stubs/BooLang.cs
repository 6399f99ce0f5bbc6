// Stand-in for the Boo.Lang library (not the library itself): GameOverScript imports the namespace
// and uses nothing from it, so it only has to exist.
namespace Boo.Lang
{
	public static class BooLangStandIn { }
}
