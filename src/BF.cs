using Facebook;

namespace RenbeDor
{
	/// <summary>
	/// Facebook invite for extra lives: logs in first when needed, then sends the app invite. A
	/// cancelled or failed answer changes nothing.
	/// </summary>
	public class BF
	{
		public static void InviteFB()
		{
			if (GameUtils.GetFBLogin())
			{
				Invite();
				return;
			}

			FB.Login("public_profile", result =>
			{
				if (result.Cancelled || result.Error != null)
					return;

				GameUtils.SetLoginSuccess();
				Invite();
			});
		}

		private static void Invite()
		{
			FB.AppRequest("Come and play with me!", result =>
			{
				if (result.Cancelled || result.Error != null)
					return;

				PopupBuyHeart.GetInstance.InviteSuccess();
			});
		}
	}
}
