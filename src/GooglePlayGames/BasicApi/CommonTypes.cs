/*
 * Declares shared Play Games API types: a data-source choice, an invitation callback delegate, and
 * leaderboard collection, start and time-span enums with explicit numeric values.
 */
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork = 0,
        ReadNetworkOnly = 1
    }

    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2
    }

    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2
    }

    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }
}
