// Stand-in for the Click4Offer offer tracker: events are remembered for the host, never sent.
using UnityEngine;

public static class Click4OfferEventTracker
{
    public static void SendEvent(string name)
    {
        UnityHost.Remember("event", name);
    }
}
