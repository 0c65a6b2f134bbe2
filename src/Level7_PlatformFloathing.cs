/*
 * Bobs the object between its start height and Ylocation from it, 3 seconds per leg, forever,
 * after delay seconds.
 */
using UnityEngine;

public class Level7_PlatformFloathing : MonoBehaviour
{
    public float delay;
    public float Ylocation;
    void Start()
    {
        LeanTween.moveLocalY(gameObject, gameObject.transform.localPosition.y + Ylocation, 3f).setLoopPingPong().setDelay(delay);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
