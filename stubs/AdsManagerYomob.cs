// Stand-in for the ad network's manager: a rewarded video plays to its end at once and its reward is posted.

using System;

public class AdsManagerYomob
{
    public static AdsManagerYomob GetInstance { get; } = new AdsManagerYomob();

    public void ShowIncentivized(string placement)
    {
        Console.WriteLine($"[ads] ShowIncentivized({placement})");
        if (placement == "Grant-gems")
            NotificationCenter.defaultCenter.postNotification(new Notification(NotificationTypes.ongrantgems));
        else if (placement == "Grant-coins")
            NotificationCenter.defaultCenter.postNotification(new Notification(NotificationTypes.ongrantcoins));
    }
}
