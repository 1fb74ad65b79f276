using Facebook;

/// <summary>
/// Starts the Facebook SDK once; the instance lives across scene loads.
/// </summary>
public class RenbeDorMain : Rooster.Singleton<RenbeDorMain>
{
	private bool isInit;

	public void Init()
	{
		if (isInit)
			return;

		isInit = true;
		FB.Init(() => { });
	}
}
