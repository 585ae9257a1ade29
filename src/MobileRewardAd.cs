using UnityEngine;

/// <summary>
/// Holds the video ad: asks for one at start, and a paid-out ad gives the reward through
/// ControlAds.hien.
/// </summary>
public class MobileRewardAd : MonoBehaviour
{
    public static MobileRewardAd instance;
    public RewardBasedVideoAd rewardBasedVideoAd;

    void Awake()
    {
        instance = this;
        rewardBasedVideoAd = new RewardBasedVideoAd();
        rewardBasedVideoAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
    }
    void Start()
    {
        rewardBasedVideoAd.LoadAd();
    }
    void HandleRewardBasedVideoRewarded(object sender, System.EventArgs args)
    {
        ControlAds.instance.hien();
    }
}
