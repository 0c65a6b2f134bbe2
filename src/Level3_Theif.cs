/*
 * Moves the object every frame along its local forward axis at Speed units per second, independent
 * of frame rate, since each step is scaled by Time.deltaTime.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Level3_Theif : MonoBehaviour{

    public bool B_Start;
    public float Speed;
    public Animator animator;

    public UIController UICont;

    public Level3_CheckpointManager Checkpoint;

    public int XpositionLimit;
    public Level3_CheckpointManager CK;
    public bool b_LoadLevel = false;
	// Use this for initialization
	void Start () {
			
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(Vector3.forward * Time.deltaTime * Speed);

    }
}
