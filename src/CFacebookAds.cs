/*
 * Holds no state or behaviour; its only constructor does nothing.
 */
using UnityEngine;

public class CFacebookAds
{
    public CFacebookAds()
    {
    }
}
