/*
 * Keeps one scene-persistent instance that stores an interstitial-ad flag and passes it to
 * Interstitial subscribers whenever it is set.
 */
using UnityEngine;
using GoogleMobileAds.Api;



public class AdmobWP : MonoBehaviour {

    public event System.Action<bool> Interstitial;

    private static AdmobWP mInstance = null;
    public static AdmobWP InStance
    {
        get
        {
            return mInstance;
        }
    }
    bool enableAdInter;

    void Awake()
    {
        if (mInstance == null)
        {
            mInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A later copy, such as one from a reloaded scene, removes itself so InStance keeps
            // the first.
            Destroy(gameObject);
        }
    }
    public void setAdmodInter(bool _enableAdInter)
    {
        enableAdInter = _enableAdInter;
        if (Interstitial != null)
            Interstitial.Invoke(enableAdInter);
    }
}
