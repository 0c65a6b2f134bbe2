/*
 * Trigger zone that passes a thug's arrival on to Level5_Thug5_6's Event1 to Event4, chosen by
 * which flags are set. When one zone has several flags set, the events fire in order 1 to 4.
 */
using UnityEngine;

public class Level5_ThugEvent : MonoBehaviour
{
    public bool Event1;
    public bool Event2;
    public bool Event3;
    public bool Event4;

    public AchievementBaseclass achievement;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Thug")
        {
            if (Event1)
            {
                other.gameObject.GetComponent<Level5_Thug5_6>().Event1();
            }
            if (Event2)
            {
                other.gameObject.GetComponent<Level5_Thug5_6>().Event2();
            }
            if (Event3)
            {
                other.gameObject.GetComponent<Level5_Thug5_6>().Event3();
            }
            if (Event4)
            {
                other.gameObject.GetComponent<Level5_Thug5_6>().Event4();
                // Reporting the achievement is tied to the Event4 trip.
                achievement.Report();
            }
        }
    }
}
