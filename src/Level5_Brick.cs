/*
 * A brick that hangs still until dropped. StartDropBrick makes its rigidbody non-kinematic with
 * gravity, and DelayDropBrick does the same after 10 seconds. Reset makes it kinematic again and
 * restores the local position and rotation recorded in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Level5_Brick : MonoBehaviour {

    Vector3 InitialPosition;
    Vector3 InitialRotation;

	// Use this for initialization
	void Start () 
    {
        InitialPosition = transform.localPosition;
        // The rotation is kept as Euler angles and rebuilt with Quaternion.Euler in Reset.
        InitialRotation = transform.localRotation.eulerAngles;
	}

    public IEnumerator DelayDropBrick()
    {
        yield return new WaitForSeconds(10);
        StartDropBrick();
    }

    public void StartDropBrick()
    {
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().useGravity = true;
    }

    public void Reset()
    {
        GetComponent<Rigidbody>().isKinematic = true;
        GetComponent<Rigidbody>().useGravity = false;
        transform.localPosition = InitialPosition;
        transform.localRotation = Quaternion.Euler(InitialRotation);
    }
}
