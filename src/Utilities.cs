/*
 * Reports whether Unity sees any network, either carrier data or a local network, as reachable.
 */
using UnityEngine;

public static class Utilities
{
    /// <summary>
    /// Checks the internet reachaibility
    /// </summary>
    public static bool CheckIfInternetConnection()
    {
        return ((Application.internetReachability == NetworkReachability.NotReachable) ? false : true);
    }
}
