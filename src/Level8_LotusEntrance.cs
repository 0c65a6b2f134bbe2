/*
 * Spins an entrance lotus. Move tweens it to StartPosition[Scene] over 3 seconds and then bobs it
 * by half a unit. Scene 7 destroys it after 2 seconds, before the move completes.
 */
using UnityEngine;


public class Level8_LotusEntrance : MonoBehaviour
{
    public Vector3[] StartPosition;

    void Update() {

        transform.Rotate(Vector3.back, Time.deltaTime * 10);
    }

    public void Move(int Scene) {
        LeanTween.cancel(gameObject);
        LeanTween.moveLocal(gameObject,StartPosition[Scene],3).setOnComplete(CompleteMove);

        if (Scene == 7) {
            Destroy(gameObject,2);
        }

    }

    public void CompleteMove() {

       LeanTween.moveLocalY(gameObject,gameObject.transform.localPosition.y + 0.5f,1).setLoopPingPong();
    }
}
