// Stand-in for the Google Play Games plugin: the multiplayer types that the plugin's delegates take; nothing else uses them.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }
	public class TurnBasedMatch { }
}
