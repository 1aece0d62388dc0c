// Stand-in for UniRate (onevcat): opens the game's store page to rate it.
using UnityEngine;

public class UniRate : MonoBehaviour
{
    public static string RateUrl = "https://play.google.com/store/apps/details?id=com.samplestudio.catfish";

    private static UniRate instance;

    public static UniRate Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("UniRate").AddComponent<UniRate>();
            }
            return instance;
        }
    }

    public void OpenRatePage()
    {
        Application.OpenURL(RateUrl);
    }
}
