/*
 * Draws a row of level buttons along the bottom of the screen, one row per chapter chosen by
 * Level, and jumps straight into a stage when one is clicked. Each click stores the button's
 * position in the row under a per-chapter PlayerPrefs key. It then requests that chapter's scene
 * by build index and calls FadeFilter.Clear(). The stored integer and the scene index are the only
 * data handed on, and nothing is read back here. All work happens inside OnGUI, so the buttons are
 * rebuilt on every GUI event and need no setup.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class LevelSelector : MonoBehaviour {

	/// <summary>
	/// Selects which chapter's row OnGUI draws. Values 0 through 6 each have a case; any other
	/// value, including a negative one, draws no buttons at all.
	/// </summary>
	public int Level;

	/// <summary>
	/// Unity may call OnGUI several times per frame, for layout, repaint and input events.
	/// GUI.Button returns true only on the event where the click completes, so each branch body
	/// runs once per click even though the buttons are redrawn on every call.
	/// </summary>
	private void OnGUI() {
		// Each case maps the chapter to one PlayerPrefs key and one scene build index. Case n
		// loads scene n + 2, so 0 loads scene 2 and 6 loads scene 8. The key name follows the
		// chapter in the labels, not the case number.
		switch (Level) {
			case 0:
				// Layout shared by every button: x is width/10 times the slot, y is 100 px above
				// the bottom edge, and the size is a tenth of the screen each way. Integer
				// division rounds down, so on a 1920×1080 screen each button is 192×108 and slot 3
				// starts at x = 576.
				if(GUI.Button(new Rect((Screen.width/10) * 0, Screen.height - 100, (Screen.width/10), Screen.height/10), "1-1")){
					// The value saved is the button's 0-based slot in the row, not the number in
					// its label; here 1-1 is slot 0.
					PlayerPrefs.SetInt("Level1",0);
					// LoadScene in its default mode replaces the current scene, and the switch
					// takes effect on the following frame. That is why the call below still runs
					// in this one, after the stored value has already been written.
					SceneManager.LoadScene(2);
					// Called on FadeFilter as a type, with no instance from this class, after
					// every load request in every case.
					FadeFilter.Clear();
				}

				// Each following button changes only the slot multiplier and the stored value,
				// both by one. The key and the scene stay fixed within a case.
				if(GUI.Button(new Rect((Screen.width/10) * 1, Screen.height - 100, (Screen.width/10), Screen.height/10), "1-2")){
					PlayerPrefs.SetInt("Level1",1);
					SceneManager.LoadScene(2);
					FadeFilter.Clear();
				}

				// Suffixes such as Cinematic are display text only; the code treats those slots
				// exactly like the others.
				if(GUI.Button(new Rect((Screen.width/10) * 2, Screen.height - 100, (Screen.width/10), Screen.height/10), "1-3Cinematic")){
					PlayerPrefs.SetInt("Level1",2);
					SceneManager.LoadScene(2);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/10) * 3, Screen.height - 100, (Screen.width/10), Screen.height/10), "1-4")){
					PlayerPrefs.SetInt("Level1",3);
					SceneManager.LoadScene(2);
					FadeFilter.Clear();
				}
				break;

			// Chapter 2 has five slots (0–4), which together span half the screen width. All of
			// them write Level2 and load scene 3.
			case 1:
				if(GUI.Button(new Rect((Screen.width/10) * 0, Screen.height - 100, (Screen.width/10), Screen.height/10), "2-1Cinematic")){
					PlayerPrefs.SetInt("Level2",0);
					SceneManager.LoadScene(3);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/10) * 1, Screen.height - 100, (Screen.width/10), Screen.height/10), "2-2")){
					PlayerPrefs.SetInt("Level2",1);
					SceneManager.LoadScene(3);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/10) * 2, Screen.height - 100, (Screen.width/10), Screen.height/10), "2-3")){
					PlayerPrefs.SetInt("Level2",2);
					SceneManager.LoadScene(3);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/10) * 3, Screen.height - 100, (Screen.width/10), Screen.height/10), "2-4Cinematic")){
					PlayerPrefs.SetInt("Level2",3);
					SceneManager.LoadScene(3);
					FadeFilter.Clear();
				}
				
				// On a 1920-wide screen slot 4 sits at x = 768 and ends at 960, the horizontal
				// midpoint.
				if(GUI.Button(new Rect((Screen.width/10) * 4, Screen.height - 100, (Screen.width/10), Screen.height/10), "2-5")){
					PlayerPrefs.SetInt("Level2",4);
					SceneManager.LoadScene(3);
					FadeFilter.Clear();
				}
				break;

			// Chapter 3 has six slots, writing Level3 values 0–5 and loading scene 4.
			case 2:
				if(GUI.Button(new Rect((Screen.width/10) * 0, Screen.height - 100, (Screen.width/10), Screen.height/10), "3-1Cinematic")){
					PlayerPrefs.SetInt("Level3",0);
					SceneManager.LoadScene(4);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/10) * 1, Screen.height - 100, (Screen.width/10), Screen.height/10), "3-2")){
					PlayerPrefs.SetInt("Level3",1);
					SceneManager.LoadScene(4);
					FadeFilter.Clear();
				}
				
				if(GUI.Button(new Rect((Screen.width/10) * 2, Screen.height - 100, (Screen.width/10), Screen.height/10), "3-3")){
					PlayerPrefs.SetInt("Level3",2);
					SceneManager.LoadScene(4);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/10) * 3, Screen.height - 100, (Screen.width/10), Screen.height/10), "3-4")){
					PlayerPrefs.SetInt("Level3",3);
					SceneManager.LoadScene(4);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/10) * 4, Screen.height - 100, (Screen.width/10), Screen.height/10), "3-5")){
					PlayerPrefs.SetInt("Level3",4);
					SceneManager.LoadScene(4);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/10) * 5, Screen.height - 100, (Screen.width/10), Screen.height/10), "3-6Cinematic")){
					PlayerPrefs.SetInt("Level3",5);
					SceneManager.LoadScene(4);
					FadeFilter.Clear();
				}
				break;

			// Chapter 4 has six slots, writing Level4 and loading scene 5. Label spellings such as
			// 4-6_Cinematic do not affect the stored value.
			case 3:
				if(GUI.Button(new Rect((Screen.width/10) * 0, Screen.height - 100, (Screen.width/10), Screen.height/10), "4-1")){
					PlayerPrefs.SetInt("Level4",0);
					SceneManager.LoadScene(5);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/10) * 1, Screen.height - 100, (Screen.width/10), Screen.height/10), "4-2")){
					PlayerPrefs.SetInt("Level4",1);
					SceneManager.LoadScene(5);
					FadeFilter.Clear();
				}
				
				if(GUI.Button(new Rect((Screen.width/10) * 2, Screen.height - 100, (Screen.width/10), Screen.height/10), "4-3")){
					PlayerPrefs.SetInt("Level4",2);
					SceneManager.LoadScene(5);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/10) * 3, Screen.height - 100, (Screen.width/10), Screen.height/10), "4-4")){
					PlayerPrefs.SetInt("Level4",3);
					SceneManager.LoadScene(5);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/10) * 4, Screen.height - 100, (Screen.width/10), Screen.height/10), "4-5")){
					PlayerPrefs.SetInt("Level4",4);
					SceneManager.LoadScene(5);
					FadeFilter.Clear();
				}
				
				if(GUI.Button(new Rect((Screen.width/10) * 5, Screen.height - 100, (Screen.width/10), Screen.height/10), "4-6_Cinematic")){
					PlayerPrefs.SetInt("Level4",5);
					SceneManager.LoadScene(5);
					FadeFilter.Clear();
				}
				break;
			
			// Chapter 5 fills nine of the ten width/10 slots, so the last button ends at 9/10 of
			// the width. At 1920 wide that is x = 1536 to 1728.
			case 4:
				if(GUI.Button(new Rect((Screen.width/10) * 0, Screen.height - 100, (Screen.width/10), Screen.height/10), "5-1")){
					PlayerPrefs.SetInt("Level5",0);
					SceneManager.LoadScene(6);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/10) * 1, Screen.height - 100, (Screen.width/10), Screen.height/10), "5-2")){
					PlayerPrefs.SetInt("Level5",1);
					SceneManager.LoadScene(6);
					FadeFilter.Clear();
				}
				
				if(GUI.Button(new Rect((Screen.width/10) * 2, Screen.height - 100, (Screen.width/10), Screen.height/10), "5-3")){
					PlayerPrefs.SetInt("Level5",2);
					SceneManager.LoadScene(6);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/10) * 3, Screen.height - 100, (Screen.width/10), Screen.height/10), "5-4")){
					PlayerPrefs.SetInt("Level5",3);
					SceneManager.LoadScene(6);
					FadeFilter.Clear();
				}
				
				if(GUI.Button(new Rect((Screen.width/10) * 4, Screen.height - 100, (Screen.width/10), Screen.height/10), "5-5_Cinematic")){
					PlayerPrefs.SetInt("Level5",4);
					SceneManager.LoadScene(6);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/10) * 5, Screen.height - 100, (Screen.width/10), Screen.height/10), "5-6")){
					PlayerPrefs.SetInt("Level5",5);
					SceneManager.LoadScene(6);
					FadeFilter.Clear();
				}
			
				if(GUI.Button(new Rect((Screen.width/10) * 6, Screen.height - 100, (Screen.width/10), Screen.height/10), "5-7")){
					PlayerPrefs.SetInt("Level5",6);
					SceneManager.LoadScene(6);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/10) * 7, Screen.height - 100, (Screen.width/10), Screen.height/10), "5-8")){
					PlayerPrefs.SetInt("Level5",7);
					SceneManager.LoadScene(6);
					FadeFilter.Clear();
				}
			
				// Slot 8 writes 8, so Level5 values range over 0–8.
				if(GUI.Button(new Rect((Screen.width/10) * 8, Screen.height - 100, (Screen.width/10), Screen.height/10), "5-9")){
					PlayerPrefs.SetInt("Level5",8);
					SceneManager.LoadScene(6);
					FadeFilter.Clear();
				}
				break;

			// Case 5 is the sixth row, but its labels, key and scene are for chapter 7. It writes
			// Level7 and loads scene 7, which is the case number plus two.
			case 5:
				if(GUI.Button(new Rect((Screen.width/10) * 0, Screen.height - 100, (Screen.width/10), Screen.height/10), "7-1")){
					// Level7 receives values 0–8 across the nine buttons of this case.
					PlayerPrefs.SetInt("Level7",0);
					SceneManager.LoadScene(7);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/10) * 1, Screen.height - 100, (Screen.width/10), Screen.height/10), "7-2_cinematic")){
					PlayerPrefs.SetInt("Level7",1);
					SceneManager.LoadScene(7);
					FadeFilter.Clear();
				}
				
				if(GUI.Button(new Rect((Screen.width/10) * 2, Screen.height - 100, (Screen.width/10), Screen.height/10), "7-3")){
					PlayerPrefs.SetInt("Level7",2);
					SceneManager.LoadScene(7);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/10) * 3, Screen.height - 100, (Screen.width/10), Screen.height/10), "7-4")){
					PlayerPrefs.SetInt("Level7",3);
					SceneManager.LoadScene(7);
					FadeFilter.Clear();
				}
				
				if(GUI.Button(new Rect((Screen.width/10) * 4, Screen.height - 100, (Screen.width/10), Screen.height/10), "7-5")){
					PlayerPrefs.SetInt("Level7",4);
					SceneManager.LoadScene(7);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/10) * 5, Screen.height - 100, (Screen.width/10), Screen.height/10), "7-6")){
					PlayerPrefs.SetInt("Level7",5);
					SceneManager.LoadScene(7);
					FadeFilter.Clear();
				}
			
				if(GUI.Button(new Rect((Screen.width/10) * 6, Screen.height - 100, (Screen.width/10), Screen.height/10), "7-7")){
					PlayerPrefs.SetInt("Level7",6);
					SceneManager.LoadScene(7);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/10) * 7, Screen.height - 100, (Screen.width/10), Screen.height/10), "7-8")){
					PlayerPrefs.SetInt("Level7",7);
					SceneManager.LoadScene(7);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/10) * 8, Screen.height - 100, (Screen.width/10), Screen.height/10), "7-9")){
					PlayerPrefs.SetInt("Level7",8);
					SceneManager.LoadScene(7);
					FadeFilter.Clear();
				}
				break;

			// Chapter 8 has thirteen slots, so this case divides the width by 13 instead of 10 to
			// fit every button on one row. At 1920 wide each button is 147 px (1920/13 rounded
			// down), and slot 12 ends at 1911, leaving the last 9 px empty.
			case 6:
				
				if(GUI.Button(new Rect((Screen.width/13) * 0, Screen.height - 100, (Screen.width/13), Screen.height/10), "8-1")){
					PlayerPrefs.SetInt("Level8",0);
					SceneManager.LoadScene(8);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/13) * 1, Screen.height - 100, (Screen.width/13), Screen.height/10), "8-2")){
					PlayerPrefs.SetInt("Level8",1);
					SceneManager.LoadScene(8);
					FadeFilter.Clear();
				}
				
				if(GUI.Button(new Rect((Screen.width/13) * 2, Screen.height - 100, (Screen.width/13), Screen.height/10), "8-3")){
					PlayerPrefs.SetInt("Level8",2);
					SceneManager.LoadScene(8);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/13) * 3, Screen.height - 100, (Screen.width/13), Screen.height/10), "8-4")){
					PlayerPrefs.SetInt("Level8",3);
					SceneManager.LoadScene(8);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/13) * 4, Screen.height - 100, (Screen.width/13), Screen.height/10), "8-5_C")){
					PlayerPrefs.SetInt("Level8",4);
					SceneManager.LoadScene(8);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/13) * 5, Screen.height - 100, (Screen.width/13), Screen.height/10), "8-6")){
					PlayerPrefs.SetInt("Level8",5);
					SceneManager.LoadScene(8);
					FadeFilter.Clear();
				}
			
				if(GUI.Button(new Rect((Screen.width/13) * 6, Screen.height - 100, (Screen.width/13), Screen.height/10), "8-7Lower")){
					PlayerPrefs.SetInt("Level8",6);
					SceneManager.LoadScene(8);
					FadeFilter.Clear();
				}
				
				if(GUI.Button(new Rect((Screen.width/13) * 7, Screen.height - 100, (Screen.width/13), Screen.height/10), "8-8")){
					PlayerPrefs.SetInt("Level8",7);
					SceneManager.LoadScene(8);
					FadeFilter.Clear();
				}

				// 8-7Lower and 8-7Upper sit at slots 6 and 8 with 8-8 between them. Anything
				// reading Level8 therefore gets the slot, not the label order: 8-8 stores 7 and
				// 8-7Upper stores 8.
				if(GUI.Button(new Rect((Screen.width/13) * 8, Screen.height - 100, (Screen.width/13), Screen.height/10), "8-7Upper")){
					PlayerPrefs.SetInt("Level8",8);
					SceneManager.LoadScene(8);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/13) * 9, Screen.height - 100, (Screen.width/13), Screen.height/10), "8-9")){
					PlayerPrefs.SetInt("Level8",9);
					SceneManager.LoadScene(8);
					FadeFilter.Clear();
				}
			
				if(GUI.Button(new Rect((Screen.width/13) * 10, Screen.height - 100, (Screen.width/13), Screen.height/10), "8-10")){
					PlayerPrefs.SetInt("Level8",10);
					SceneManager.LoadScene(8);
					FadeFilter.Clear();
				}

				if(GUI.Button(new Rect((Screen.width/13) * 11, Screen.height - 100, (Screen.width/13), Screen.height/10), "8-11")){
					PlayerPrefs.SetInt("Level8",11);
					SceneManager.LoadScene(8);
					FadeFilter.Clear();
				}
			
				// Slot 12 is the last button, so Level8 values range over 0–12.
				if(GUI.Button(new Rect((Screen.width/13) * 12, Screen.height - 100, (Screen.width/13), Screen.height/10), "8-12")){
					PlayerPrefs.SetInt("Level8",12);
					SceneManager.LoadScene(8);
					FadeFilter.Clear();
				}
				break;
		}
	}

}
