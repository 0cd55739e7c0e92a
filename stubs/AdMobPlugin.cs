// Stand-in for the ad plug-in that shows the bottom banner. No ad service is reached from here: it
// only keeps whether the banner shows.
using UnityEngine;

public class AdMobPlugin : MonoBehaviour
{
    public bool shown;

    public void Show()
    {
        shown = true;
    }

    public void Hide()
    {
        shown = false;
    }
}
