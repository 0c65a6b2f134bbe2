/*
 * Restores level 7 to a saved stage when the scene starts, then resumes play for that stage once
 * the fade-out ends. Start reads the stage number from the PlayerPrefs key "Level7" into
 * CurrenSceneLevel. By that number it places the camera, Uri and the golem at the matching index
 * of CameraPosition, PlayerPosition and GolemPosition, and may open a door or start cinematics and
 * music. FinishFadeOut switches on the same stored CurrenSceneLevel, so Start must run first; it
 * unpauses Uri, sends the golem walking right, or both. A stage outside 0 to 8 matches no case, so
 * nothing is placed or resumed.
 */
using UnityEngine;

public class Level7_LevelController : LevelController {

    /// <summary>
    /// Golem placements indexed by stage. Index 0 is never read because stage 0 leaves the golem
    /// where it is, but stage 8 needs at least nine entries.
    /// </summary>
    public Vector3[] GolemPosition;

    public Level7_CameraAnimation camere7;
    public Level7_AudioManager AM;
    public Animator GolemAnimator;
    public GameObject Golem;
    /// <summary>
    /// Doors indexed by stage. Stages 3 to 7 each deactivate Door[stage], so the array needs at
    /// least eight entries.
    /// </summary>
    public GameObject[] Door;
    public int _level;

    protected override void Start() {
        base.Start();

        // Runs before the stage switch, whatever the stage. With _level 5 the stored value is 7.
        PlayerPrefs.SetInt("Lastplaylevel", (_level + 2));
        // GetInt returns 0 when the key is absent, so a first visit takes the stage 0 branch.
        CurrenSceneLevel = PlayerPrefs.GetInt("Level7");
        switch (CurrenSceneLevel
        ) {
            case 0:

                AM.PlaySandSound();
                // Stage 0 sets the main camera's size and position directly rather than from
                // CameraPosition. The IphoneX check below then raises its x by 2, from -13.6 to
                // -11.6.
                Maincamera.orthographicSize = 5.5f;
                Maincamera.transform.localPosition = new Vector3(-13.6f, -6.8f, 0);
                Camera.transform.localPosition = CameraPosition[0];
                Uri.transform.localPosition = PlayerPosition[0];

                // ScreenSize is compared as a string, so only the exact value "IphoneX" gets the
                // alternate offset.
                if (ScreenSize == "IphoneX") {

                    Maincamera.transform.localPosition = new Vector3(-11.6f, -6.8f, 0);

                }

                break;

            case 1:

                // Stage 1 sets the golem's Cinematic flag and starts the camera cinematic before
                // positioning. Unlike stages 2 to 8, it starts no background music here.
                GolemAnimator.SetBool("Cinematic", true);
                camere7.StartCinematic();

                Camera.transform.localPosition = CameraPosition[1];
                Uri.transform.localPosition = PlayerPosition[1];
                Golem.transform.localPosition = GolemPosition[1];
                break;

            case 2:

                AM.BGMusicStart();
                Camera.transform.localPosition = CameraPosition[2];
                Uri.transform.localPosition = PlayerPosition[2];
                Golem.transform.localPosition = GolemPosition[2];
                break;

            case 3:
                // Stages 3 to 7 each hide the door whose index equals the stage; stages 2 and 8
                // hide none.
                Door[3].SetActive(false);
                AM.BGMusicStart();
                Camera.transform.localPosition = CameraPosition[3];
                Uri.transform.localPosition = PlayerPosition[3];
                Golem.transform.localPosition = GolemPosition[3];
                break;

            case 4:
                Door[4].SetActive(false);
                AM.BGMusicStart();
                Camera.transform.localPosition = CameraPosition[4];
                Uri.transform.localPosition = PlayerPosition[4];
                Golem.transform.localPosition = GolemPosition[4];
                break;

            case 5:
                Door[5].SetActive(false);
                AM.BGMusicStart();
                Camera.transform.localPosition = CameraPosition[5];
                Uri.transform.localPosition = PlayerPosition[5];
                Golem.transform.localPosition = GolemPosition[5];
                break;

            case 6:
                Door[6].SetActive(false);
                AM.BGMusicStart();
                Camera.transform.localPosition = CameraPosition[6];
                Uri.transform.localPosition = PlayerPosition[6];
                Golem.transform.localPosition = GolemPosition[6];
                break;

            case 7:
                Door[7].SetActive(false);
                AM.BGMusicStart();
                Camera.transform.localPosition = CameraPosition[7];
                Uri.transform.localPosition = PlayerPosition[7];
                Golem.transform.localPosition = GolemPosition[7];
                break;

            case 8:
                AM.BGMusicStart();
                // Stage 8 starts both the music and the camera cinematic.
                camere7.StartCinematic();
                Camera.transform.localPosition = CameraPosition[8];
                Uri.transform.localPosition = PlayerPosition[8];
                Golem.transform.localPosition = GolemPosition[8];
                break;
        }


    }

    protected override void FinishFadeOut() {
        base.FinishFadeOut();

        switch (
           CurrenSceneLevel
       ) {
            case 0:

                // Stage 0 fades the UI in without a reset and starts the camera's opening
                // cinematic before letting Uri move.
                UICont.UIFadeInNoReset();
                camere7.StartingCinematic();
                Uri.GetComponent<UriMovement>().UnPauseMovement();
                break;

            case 1:

                Uri.GetComponent<UriMovement>().UnPauseMovement();
                break;

            case 2:
                // Stages 2 to 7 only send the golem walking right; Uri's movement is not unpaused
                // here, unlike stages 0, 1 and 8.
                Golem.GetComponent<Level7_Golem>().WalkRight();
                break;

            case 3:
                Golem.GetComponent<Level7_Golem>().WalkRight();
                break;

            case 4:
                Golem.GetComponent<Level7_Golem>().WalkRight();
                break;

            case 5:
                Golem.GetComponent<Level7_Golem>().WalkRight();
                break;

            case 6:
                Golem.GetComponent<Level7_Golem>().WalkRight();
                break;

            case 7:
                Golem.GetComponent<Level7_Golem>().WalkRight();
                break;

            case 8:
                Uri.GetComponent<UriMovement>().UnPauseMovement();
                Golem.GetComponent<Level7_Golem>().WalkRight();
                break;
        }
    }
}
