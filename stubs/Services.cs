// Stand-ins for the outside services the game calls (not their code): the Spine runtime's
// SkeletonAnimation (keeps its animation name, draws nothing) and the ad services (there is no ad
// server here: an interstitial shows nothing, and a video ad is never loaded unless a test's own call
// loads one).
using System;

namespace Spine.Unity
{
    public class SkeletonAnimation : UnityEngine.MonoBehaviour
    {
        public string AnimationName;
    }
}

public static class MyAdvertisement
{
    public static int calls;
    public static void ShowFullNormal()
    {
        calls++;
        UnityEngine.Debug.Log("ad: interstitial requested (no ad server)");
    }
}

public class RewardBasedVideoAd
{
    bool loaded;
    public event EventHandler OnAdRewarded;
    public void LoadAd() { }
    public void LoadForTest() { loaded = true; }
    public bool IsLoaded() { return loaded; }
    public void Show()
    {
        if (!loaded) return;
        loaded = false;
        if (OnAdRewarded != null) OnAdRewarded(this, EventArgs.Empty);
    }
}
