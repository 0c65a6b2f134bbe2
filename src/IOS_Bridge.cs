/*
 * Calls a natively linked iOS rate routine through a static C# wrapper.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class IOS_Bridge   {
	
    [DllImport("__Internal")]
    
    private static extern void _RateUs();

    // Wrapper
    public static void RateUS()
    {
        _RateUs();
    }
}
