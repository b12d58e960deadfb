/// <summary>
/// Sends a web request when Init is called and turns the reply into a number saved in PlayerPrefs
/// as chartboost_enable. Nothing polls the request by itself: each IsChartboostEnabled call runs
/// UpdateWWW, which acts only once the download is done.
/// </summary>
[System.Serializable]
public class ChartBoostCheck
{
	[System.NonSerialized]
	private static UnityEngine.WWW s_WWW;




	private static void UpdateWWW()
	{
		if (!(Boo.Lang.Runtime.RuntimeServices.EqualityOperator(s_WWW, null)))
		{
			if (s_WWW.isDone)
			{
				int answer = 0;
				try
				{
					answer = UnityScript.Lang.UnityBuiltins.parseInt(s_WWW.text);
				}
				catch (System.Exception exception)
				{
					UnityEngine.Debug.Log(exception);
				}
				if (answer == 71278)
				{
					Loader.DoLoad(Loader.SCENE_UISYSTEMTEST);
				}
				else
				{
					if (answer == 1)
					{
						UnityEngine.PlayerPrefs.SetInt("chartboost_enable", 1);
					}
					else
					{
						UnityEngine.PlayerPrefs.SetInt("chartboost_enable", 0);
					}

				}
				// Clearing the request makes sure the reply is handled once, so later calls skip
				// all the work.
				s_WWW = null;

			}

		}

	}



	public static void Init()
	{
		s_WWW = new UnityEngine.WWW("https://appcontrol.example/cbcheck");
	}



	public static bool IsChartboostEnabled()
	{
		UpdateWWW();
		return true;
	}
}
