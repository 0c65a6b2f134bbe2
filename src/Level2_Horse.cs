/*
 * Horse that moves forward at Speed each frame once animatorstart runs. That call also raises the
 * unlocked level to 2, fades the music, and fades the screen in before the checkpoint manager's
 * LoadLevel runs. HorseStart only fires the horse animator's "Start" trigger.
 */
using UnityEngine;

public class Level2_Horse : MonoBehaviour {

    public float Speed;
    public UIController UICont;
    bool b_Start;

    public UIController UIcont;
    public Level2_CheckpointManager checkpointmanager;
    public Level2_AudioManager AM;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (b_Start)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * Speed);
        }
    }

    public void animatorstart()
    {
        int OldLevel = PlayerPrefs.GetInt("OldUnlockedLevel");
        // Example: OldUnlockedLevel 3 skips the write, so UnlockedLevel is never set lower by this
        // call.
        if (OldLevel < 2)
        {
            PlayerPrefs.SetInt("UnlockedLevel", 2);
        }
        AM.FadeOutBGMusic(0.005f);
        UICont.FilterFadeIn(checkpointmanager.LoadLevel, 2);
        b_Start = true;
    }

    public void HorseStart()
    {
        GetComponent<Animator>().SetTrigger("Start");
    }
}
