// Stand-in for the rate-us plug-in (UniRate): prints its call.

using System;

public class UniRate
{
    public static UniRate Instance { get; } = new UniRate();

    public void RateIfNetworkAvailable() => Console.WriteLine("[rate] RateIfNetworkAvailable()");
}
