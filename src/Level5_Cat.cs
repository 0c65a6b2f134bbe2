using UnityEngine;

public class Level5_Cat : MonoBehaviour 
{
    bool b_Left = true;
    bool b_Pause;
    Vector3 InitialPosition;

    public UIReset reset;
    public GameObject Key;
    // Awake runs on the first activation, also the one in Reset, before Reset moves the cat.
    void Awake()
    {
        InitialPosition = transform.localPosition;
    }

	// Use this for initialization
	void Start () 
    {
        reset.b_Tranform = true;
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Past x = -82 the key is released with gravity; this repeats every frame past that point.
        if (transform.localPosition.x < -82)
        {
            reset.b_Tranform = true;
            Key.GetComponent<Rigidbody>().useGravity = true;
            Key.transform.parent = null;
        }

        // Past x = -100 the cat is hidden; Reset shows it again at its start.
        if (transform.localPosition.x < -100)
        {
            gameObject.SetActive(false);
        }
		// Moves 5 units per second along its local forward axis.
		this.transform.Translate(Vector3.forward * Time.deltaTime * 5f);
	}

    public void Reset()
    {
        gameObject.SetActive(true);
        transform.localPosition = InitialPosition;
    }
}
