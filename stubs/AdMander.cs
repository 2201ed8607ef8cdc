// Stand-in for the ad service's AdMander, which cannot be had here and is not rebuilt: no ad is shown.
// An interstitial is only told to the host (ad: place); a rewarded ad counts as watched and calls its
// reward at once.
using System;
using System.Linq;
using UnityEngine;

public class AdMander
{
    public static readonly AdMander Instance = new AdMander();

    public void BtnClick(string place) => Engine.Output("ad: " + place);

    // Calls method on the component of the type named component on target, with arg when one is given.
    public void ShowReward(string method, string component, GameObject target, object arg)
    {
        Engine.Output("ad: reward " + method);
        var receiver = target.components.OfType<MonoBehaviour>().First(m => m.GetType().Name == component);
        receiver.Send(method, arg == null ? Array.Empty<object>() : new[] { arg });
    }
}
