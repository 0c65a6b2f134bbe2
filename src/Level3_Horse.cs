/*
 * Horse pulling the opening cart. StartAnimation moves it forward at 10 units per second until its
 * local x reaches 29, then destroys it. Update latches two position triggers. Past x -50 it zooms
 * the camera, with a 2.5 offset only for "4:3". Past x -9.8 it drops the cart, detaches it, and
 * after three seconds saves "Level3" step 1 and activates Uri.
 */
using UnityEngine;
using System.Collections;

public class Level3_Horse : MonoBehaviour
{
    bool B_ZoomIn;
    bool B_FallOff;
    public Level3_CameraAnimation Camera;
    public GameObject Cart;
    public AudioSource AS;
    public GameObject Player;
    string ScreenSize;

    void Awake()
    {
        // ScreenSize is read in Awake so it is set before the first Update checks it.
        ScreenSize = PlayerPrefs.GetString("ScreenSize");
    }

    IEnumerator MoveForward()
    {
        while (this.transform.localPosition.x < 29)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * 10);
            yield return null;
        }
        Destroy(this.gameObject);
    }

    public void StartAnimation()
    {
        StartCoroutine(MoveForward());
        AS.Play();
    }


    void Update()
    {
        if (!B_ZoomIn)
        {
            if (transform.localPosition.x >= -50)
            {
                B_ZoomIn = true;
                Camera.Scene1Camera1();
                if (ScreenSize == "IphoneX")
                {
                    Camera.MoveNextSceneHardcode(0, 2);
                }else if(ScreenSize == "16:9"){
                    Camera.MoveNextSceneHardcode(0, 2);
                }else if(ScreenSize == "4:3"){
					Camera.MoveNextSceneHardcode(2.5f, 2);
				}
            }
        }

        // Latched by B_FallOff: the cart falls and the player is freed once, past x -9.8.
        if (!B_FallOff && transform.localPosition.x >= -9.8)
        {
            B_FallOff = true;
            Cart.GetComponent<Animator>().SetTrigger("FallOff");
            // Detaching keeps the cart in the scene when the horse destroys itself, since
            // destroying a GameObject destroys its children.
            Cart.transform.parent = null;
            StartCoroutine(ActivePlayer());
        }
    }

    IEnumerator ActivePlayer()
    {
        yield return new WaitForSeconds(3);
        // Step 1 is saved only once Uri is active and moving again.
        PlayerPrefs.SetInt("Level3", 1);
        Player.SetActive(true);
        Player.GetComponent<UriMovement>().UnPauseMovement(1);
    }
}
