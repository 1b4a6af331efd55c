/*
 * A static wrapper that reports network connectivity through AMNetwork.IsConnected.
 */
using AMUtils;
using UnityEngine;

public class InternetCon : MonoBehaviour
{
    public static bool IsConnect()
    {
        return AMNetwork.IsConnected();
    }

}
