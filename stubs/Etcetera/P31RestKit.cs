// Stand-in for Prime31's P31RestKit library, the base the Prime31 plugins (Etcetera) share: the game names its
// namespace (using P31RestKit) and calls nothing in it.
namespace P31RestKit
{
}
