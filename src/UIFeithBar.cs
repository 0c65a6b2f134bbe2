/*
 * Faith bar that shows one instantiated page object per remaining page and drags the reset button
 * along with it. PageList holds the page objects, while CurrentPages is a separate counter that
 * sets the collider width and that UIController reads. Spawn refills both to TotalPages and
 * AddPage grows both. RemovePage shrinks only the list, AfterRemovePage only the counter, and
 * RemoveAllPage both.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIFeithBar : UIBaseClass {

	//prefan to instantial
	public GameObject Page;

	//reset button
	public GameObject ResetButton;

	//store the page instantial
	//save current page number
	List<GameObject> PageList;
	public int TotalPages;
	private int CurrentPages;

	//initial function
	protected override void Start ()
	{
		PageList = new List<GameObject>();
		base.Start ();
	}

	/// <summary>
	/// Clamp limits depend on layout: y stays in [-10.5, 12] for 16:9, in [-14.5, 16] for Level7,
	/// and in [-13.5, 15] otherwise. For example, a drag to y 13 in 16:9 snaps back to 12. Level7
	/// is checked only when ScreenSize is not "16:9".
	/// </summary>
	protected override void OnDragging()
	{
		float TargetY = transform.localPosition.y;

		if (ScreenSize == "16:9")
		{
			if(TargetY > 12)
			{
				TargetY = 12;
				transform.localPosition = new Vector3(transform.localPosition.x, 12, transform.localPosition.z);
			}
			
			else if(TargetY < -10.5f)
			{
				TargetY = -10.5f;
				transform.localPosition = new Vector3(transform.localPosition.x, -10.5f, transform.localPosition.z);
			}
			// Keeps the reset button 1 unit right of and 1.5 units below the bar while dragging.
			ResetButton.transform.localPosition = new Vector3(transform.localPosition.x + 1.0f, transform.localPosition.y - 1.5f, transform.localPosition.z);

		}
		else if(!Level7)
		{
			if(TargetY > 15f)
			{
				TargetY = 15f;
				transform.localPosition = new Vector3(transform.localPosition.x, 15f, transform.localPosition.z);
			}
			
			else if(TargetY < -13.5f)
			{
				TargetY = -13.5f;
				transform.localPosition = new Vector3(transform.localPosition.x, -13.5f, transform.localPosition.z);
			}
			ResetButton.transform.localPosition = new Vector3(transform.localPosition.x + 1.0f, transform.localPosition.y - 1.5f, transform.localPosition.z);
		}
		else
		{
			if(TargetY > 16)
			{
				TargetY = 16;
				transform.localPosition = new Vector3(transform.localPosition.x, 16, transform.localPosition.z);
			}
			
			else if(TargetY < -14.5f)
			{
				TargetY = -14.5f;
				transform.localPosition = new Vector3(transform.localPosition.x, -14.5f, transform.localPosition.z);
			}
			ResetButton.transform.localPosition = new Vector3(transform.localPosition.x + 1.0f, transform.localPosition.y - 1.5f, transform.localPosition.z);
		}
		
		// The reset button enters its drag state with its collider off while the two move
		// together.
		ResetButton.GetComponent<UIReset> ().OnDrag_C ();
		ResetButton.GetComponent<UIReset> ().DisableCollider ();
		ResetButton.GetComponent<UIReset> ().OnDrag ();

		OnDragPage();


		base.OnDragging ();
	}

	protected override void OffDragging()
	{
		ResetButton.GetComponent<UIReset> ().OffDrag_C ();
		ResetButton.GetComponent<UIReset> ().EnableCollider ();
		ResetButton.GetComponent<UIReset> ().OffDrag ();

		OffDragPage();


		base.OffDragging ();
	}

	/// <summary>
	/// Unlike OnDragPage, this also disables the bar's own colliders; OffDrag turns them back on.
	/// </summary>
	public void OnDrag()
	{
		foreach (GameObject Pages in PageList)
		{
			Pages.GetComponent<UIPage>().OnDrag();
		}

		foreach(BoxCollider AllBox in AllBoxCollider)
		{
			AllBox.enabled = false;
		}

	}

	public void OffDrag()
	{

		foreach (GameObject Pages in PageList)
		{
			Pages.GetComponent<UIPage>().OffDrag();
		}

		foreach(BoxCollider AllBox in AllBoxCollider)
		{
			AllBox.enabled = true;
		}
	}
	
	protected override void Update () 
	{
		base.Update ();
	}

	public void OnDragPage()
	{
		foreach (GameObject Pages in PageList)
		{
			Pages.GetComponent<UIPage>().OnDrag();
		}
	}

	public void OffDragPage()
	{
		foreach (GameObject Pages in PageList)
		{
			Pages.GetComponent<UIPage>().OffDrag();
		}
	}

	/// <summary>
	/// Width equals CurrentPages, and the center x uses integer division, so 5 pages give 5/2 - 0.8
	/// = 1.2 and 4 pages also give 1.2.
	/// </summary>
	protected void CalculateCollider()
	{
		
		foreach(BoxCollider AllBox in AllBoxCollider)
		{
			Vector3 size = AllBox.GetComponent<BoxCollider>().size;
			AllBox.GetComponent<BoxCollider>().size = new Vector3(CurrentPages,size.y, size.z);
			Vector3 Center = AllBox.GetComponent<BoxCollider>().center;
			AllBox.GetComponent<BoxCollider>().center= new Vector3(CurrentPages / 2 -0.8f, Center.y, Center.z);
		}
	}

	//public function
	public int AddPage(int chargenumber)
	{
		// PlayGotPage fires only when the list holds 0 or 1 pages.
		if(PageList.Count > 1)
		{
		}
		else
		{
			UICont.PlayGotPage();
		}

		for (int i = 0; i < chargenumber; ++i)
		{
			// Setup is applied to the prefab before Instantiate, so each copy carries it. Indices
			// continue from CurrentPages, and only the last page is flagged; for example,
			// CurrentPages 2 with chargenumber 3 sets up 2, 3 and 4, and only 4 is flagged.
			if(i + 1 != chargenumber)
			{
				Page.GetComponent<UIPage>().Setup(CurrentPages + i, false, B_Dragable);
			}
			else
			{
				Page.GetComponent<UIPage>().Setup(CurrentPages + i, true, B_Dragable);
			}

			GameObject SinglePage = Instantiate (Page, transform.position, transform.rotation);
			SinglePage.transform.parent = transform; 
			PageList.Add(SinglePage);

		}
		CurrentPages = CurrentPages + chargenumber;
		CalculateCollider ();

		AllUISprite.Initialize ();
		AllUISprite = GetComponentsInChildren<SpriteRenderer> ();
		// Returns TotalPages, not the new page count.
		return TotalPages;
	}

	public void RemovePage()
	{
		// Takes off only the last page object and resizes the colliders from the unchanged
		// counter; an empty list does nothing.
		if (PageList.Count > 0)
		{
			PageList[PageList.Count - 1].GetComponent<UIPage>().Remove();
			PageList.RemoveAt(PageList.Count - 1);
			CalculateCollider ();
		}
	}

	/// <summary>
	/// Only the counter drops here; RemovePage took the page object out of PageList when the drag
	/// began, so ReturnPageNumber and GetCurrentPages differ during a drag.
	/// </summary>
	public void AfterRemovePage()
	{
		CurrentPages--;
	}


	//public function
	public int RemoveAllPage()
	{
		// Works from the end, lowering CurrentPages once per removed object and returning the
		// number removed.
		int RemovePageNumber = 0;
		for (int i = PageList.Count - 1; i >= 0; i--)
		{

			RemovePageNumber ++;
			PageList[i].GetComponent<UIPage>().RemoveReset();
			PageList.RemoveAt(i);
			CurrentPages--;
			CalculateCollider ();

		}
		return RemovePageNumber;
	}

	public int ReturnPageNumber()
	{
		return PageList.Count;
	}


	//public function
	public int Spawn()
	{
		// The counter is set to TotalPages before the loop, and pages are created only while the
		// list is short. For example, with 2 pages present and TotalPages 5, three pages are
		// created with indices 0, 1 and 2.
		CurrentPages = TotalPages;
		CalculateCollider ();

		for (int i = 0; i < TotalPages; ++i)
		{
			if(PageList.Count < TotalPages)
			{
				if(i + 1 != TotalPages)
				{
					Page.GetComponent<UIPage>().Setup(i, false, B_Dragable);
				}
				else
				{
					Page.GetComponent<UIPage>().Setup(i, true, B_Dragable);
				}

				GameObject SinglePage = Instantiate (Page, transform.position, transform.rotation);
				SinglePage.transform.parent = transform; 
				PageList.Add(SinglePage);
			}
			
		}
		
		AllUISprite.Initialize ();
		AllUISprite = GetComponentsInChildren<SpriteRenderer> ();

		return TotalPages;
	}

	//public function
	public void ResetPageAnimation()
	{

		for (int i = PageList.Count - 1; i >= 0; i--)
		{
			PageList[i].GetComponent<UIPage>().MoveUp();
		}
	}


	//getter and setter functions
	public int GetCurrentPages()
	{
		return CurrentPages;
	}

	public int GetTotalPages()
	{
		return TotalPages;
	}

	public void SetTotalPages(int newTotalPages)
	{
		TotalPages = newTotalPages;
	}

	public void PlayAnimation()
	{
		foreach (GameObject Pages in PageList)
		{
			Pages.GetComponent<UIPage>().OnDrag();
			Pages.GetComponent<UIPage>().ChangeSprite();
		}
	}


	/// <summary>
	/// Also clears the reset button's flag, since the two are dragged as a pair.
	/// </summary>
	public void DisableDragable()
	{
		B_Dragable = false;
		ResetButton.GetComponent<UIReset> ().B_Dragable = false;
	}

	public void EnableDragble()
	{
		B_Dragable = true;
		ResetButton.GetComponent<UIReset> ().B_Dragable = true;
	}

}
