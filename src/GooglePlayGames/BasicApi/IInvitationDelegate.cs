/*
 * Declares callback signatures for a received invitation and for a turn-based match, each paired
 * with an auto-accept or auto-launch flag.
 */
namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(
        GooglePlayGames.BasicApi.Multiplayer.Invitation invitation,
        bool shouldAutoAccept);
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public delegate void MatchDelegate(
        GooglePlayGames.BasicApi.Multiplayer.TurnBasedMatch match,
        bool shouldAutoLaunch);
}
