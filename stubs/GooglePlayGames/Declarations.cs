// Stand-in of the Play Games plug-in: empty declarations of the types that the plug-in files copied
// into src/ name. Nothing in the game uses them.
namespace GooglePlayGames { public class TokenClient { } }
namespace GooglePlayGames.Native.PInvoke { public class PlatformConfiguration { } }
namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes { }
    public class PlayerStats { }
    public enum ResponseStatus { }
}
namespace GooglePlayGames.BasicApi.Events { public interface IEvent { } }
namespace GooglePlayGames.BasicApi.Nearby { public struct EndpointDetails { } }
namespace GooglePlayGames.BasicApi.SavedGame { public struct SavedGameMetadataUpdate { } }
namespace GooglePlayGames.BasicApi.Video
{
    public class VideoCapabilities { }
    public class VideoCaptureState { }
}
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
    public class TurnBasedMatch { }
}
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
    public class PendingResult<R> { }
    public class GoogleApiClient { }
}
namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
    public class PlayerStats { }
}
