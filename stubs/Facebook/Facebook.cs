// Stand-in for the Facebook SDK: PlayerControl imports the Facebook.Unity namespace and uses nothing from it;
// sign-in goes through the game's own Fbcontrol. The namespace needs one type to exist.
namespace Facebook.Unity
{
    internal static class FacebookSdk
    {
    }
}
