/*
 * Gives the ad server's JSON shapes as plain fields for JsonUtils: GameInfoData holds one GameAd,
 * GameAdData an array of them, and AdConfigData one AdConfig.
 */
namespace Rooster
{
    /// <summary>
    /// The ad server's answers: each wraps its content in "data".
    /// </summary>
    public class GameAd
    {
        /// <summary>
        /// ItemAd sends this id back with view and click reports.
        /// </summary>
        public string _id;
        public string url;
        public string gPlus;
        public GameConfig gameConfig;
    }

    public class GameConfig
    {
        public int version;
        public string message;
        public string url;
        public bool forceUpdate;
    }

    public class AdConfig
    {
        public string displayType;
    }

    public class GameInfoData
    {
        public GameAd data;
    }

    public class AdConfigData
    {
        public AdConfig data;
    }

    public class GameAdData
    {
        public GameAd[] data;
    }
}
