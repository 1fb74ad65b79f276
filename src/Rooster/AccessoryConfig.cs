using UnityEngine;

namespace Rooster
{
	public enum ScreenType{
		Landscape,
		Potrait
	}
}

namespace tk2dRuntime
{
	/// <summary>
	/// Implementers can be filtered by sprite collection before rebuilding, so only affected
	/// objects are force-built.
	/// </summary>
	public interface ISpriteCollectionForceBuild
	{
		// Filter to determine whether tilemap uses this sprite collection
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		/// <summary>
		/// Rebuilds unconditionally; callers check UsesSpriteCollection first to limit rebuilds.
		/// </summary>
		void ForceBuild();
	}
}

namespace Rooster{
	public enum ShowType{
		ShowNumber,
		ShowTimer
	}
}
namespace Rooster{
	public enum DisplayTypeAd{
		Small,
		Big
	}
}
