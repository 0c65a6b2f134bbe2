// Stand-in for the KTPlay community SDK's overlay: nothing to show here, so opening it only logs.
using UnityEngine;

public static class KTPlay
{
    public static void Show() => Debug.Log("KTPlay community overlay opened");
}
