/*
 * Applies per-language textures to the book's page renderers from the language index saved in
 * PlayerPrefs, and forwards page-turn calls to LevelSelectorNew. Start reads the index once into
 * Languague. ChangeSettingPage, InitialPrvTexture and ChangeNextNumberPage reuse that cached
 * value, so a new language shows only after Start runs again, for example on a scene reload.
 * GetPrvTexture must come before SetPrvTexture: the first stores a texture, and the second applies
 * it to both shader slots of PrvPage and then clears it. TurnColor starts a delayed fade of the
 * _Blend float on renderer.
 */
using System.Collections;
using UnityEngine;

public class LevelBook : MonoBehaviour {
    /// <summary>
    /// Target of the six forwarding methods below; calling any of them while this is unassigned
    /// throws.
    /// </summary>
    public LevelSelectorNew LS;

    /// <summary>
    /// Renderer whose material's _Blend float is driven by TurnColor and ChangeColor.
    /// </summary>
    public Renderer renderer;
    /// <summary>
    /// Start null-checks PrvPage, CurPage and NextPage, so a book may leave them unassigned.
    /// NextNumber is written without a check, by Start through ChangeNextNumberPage.
    /// </summary>
    public Renderer PrvPage, CurPage, NextPage, NextNumber;
    /// <summary>
    /// Each texture group has one entry per language index 1 to 6, in the order En, Sc, Tc, Jp,
    /// Idn, Thai. Every switch below maps the index to a suffix in that order.
    /// </summary>
    public Texture PrvPage_En, PrvPage_Sc, PrvPage_Tc, PrvPage_Jp, PrvPage_Idn, PrvPage_Thai;
    public Texture CurPageBlank_En, CurPageColor_En, NextPageBlank_En;
    public Texture CurPageBlank_Sc, CurPageColor_Sc, NextPageBlank_Sc;
    public Texture CurPageBlank_Tc, CurPageColor_Tc, NextPageBlank_Tc;
    public Texture CurPageBlank_Jp, CurPageColor_Jp, NextPageBlank_Jp;
    public Texture CurPageBlank_Idn, CurPageColor_Idn, NextPageBlank_Idn;
    public Texture CurPageBlank_Thai, CurPageColor_Thai, NextPageBlank_Thai;
    public Texture SettingPage_En, SettingPage_Sc, SettingPage_Tc, SettingPage_Jp, SettingPage_Idn, SettingPage_Thai;
    public Texture NextPageNumber_En, NextPageNumber_Sc, NextPageNumber_Tc, NextPageNumber_Jp, NextPageNumber_Idn, NextPageNumber_Thai;   
    /// <summary>
    /// Cached copy of the "Languague" key. It is 0 when the key was never set, which matches no
    /// case, so every switch then leaves the textures assigned in the editor.
    /// </summary>
    private int Languague;

    /// <summary>
    /// Settings-book flag: selects the left-page texture in Start and, for index 2 only, the
    /// alternate button layout.
    /// </summary>
    public bool B_Setting;
    public Renderer CurPageLeft;
    public Texture CurPageLeft_En, CurPageLeft_Sc, CurPageLeft_Tc, CurPageLeft_Jp, CurPageLeft_Idn, CurPageLeft_Thai;
    /// <summary>
    /// Active states change in Start only for index 2; under every other index they stay as the
    /// scene sets them.
    /// </summary>
    public GameObject FB, TW, INS, Wechat;
    public GameObject Credit, Reset, Achivement;

    /// <summary>
    /// Credits-book flag: only selects the left-page texture. If both flags are set, the same
    /// texture is assigned twice.
    /// </summary>
    public bool B_Credit; 
    // Use this for initialization
    void Start()
    {
        // Must be read before ChangeNextNumberPage, because that method switches on this field.
        Languague = PlayerPrefs.GetInt("Languague");
        ChangeNextNumberPage();
        switch (Languague){
            case 1:
                // CurPageLeft is dereferenced only under B_Setting or B_Credit, so a book with
                // neither flag may leave it unassigned.
                if (B_Setting)
                {
                    CurPageLeft.material.mainTexture = CurPageLeft_En;
                }
                if (B_Credit)
                {
                    CurPageLeft.material.mainTexture = CurPageLeft_En;
                }
                if (PrvPage != null)
                {                    
                    // Both shader slots get the same previous-page texture, so this page holds one
                    // image in each slot.
                    PrvPage.material.SetTexture("_MainTex",PrvPage_En);
                    PrvPage.material.SetTexture("_Texture2",PrvPage_En);
                }
                if (CurPage != null)
                {
                    // Unlike PrvPage, the current page gets two different textures: the blank
                    // version in _MainTex and the colored version in _Texture2.
                    CurPage.material.SetTexture("_MainTex", CurPageBlank_En);
                    CurPage.material.SetTexture("_Texture2", CurPageColor_En);
                }                
                if (NextPage != null)
                {
                    // NextPage sets only the material's main texture; no second slot is written.
                    NextPage.material.mainTexture = NextPageBlank_En;
                }
                break;
            case 2:
                if (B_Setting)
                {
                    CurPageLeft.material.mainTexture = CurPageLeft_Sc;
                    // Index 2 is the only case that swaps the social buttons, hiding three of them
                    // and showing Wechat.
                    FB.SetActive(false);
                    TW.SetActive(false);
                    INS.SetActive(false);
                    Wechat.SetActive(true);
                    // These are local positions relative to each object's parent. Only index 2
                    // moves the three buttons; other languages keep the scene layout.
                    Achivement.transform.localPosition = new Vector3(0.1f, 0.022f, 0.048f);
                    Credit.transform.localPosition = new Vector3(0.1f, 0.015f, 0.155f);
                    Reset.transform.localPosition = new Vector3(0.1f, 0.03f, 0.27f);
                }
                if (B_Credit)
                {
                    CurPageLeft.material.mainTexture = CurPageLeft_Sc;
                }
                if (PrvPage != null)
                {
                    PrvPage.material.SetTexture("_MainTex", PrvPage_Sc);                    
                    PrvPage.material.SetTexture("_Texture2", PrvPage_Sc);
                }
                if (CurPage != null)
                {
                    CurPage.material.SetTexture("_MainTex", CurPageBlank_Sc);
                    CurPage.material.SetTexture("_Texture2", CurPageColor_Sc);
                }
                if (NextPage != null)
                {
                    NextPage.material.mainTexture = NextPageBlank_Sc;
                }
                break;
            case 3:
                if (B_Setting)
                {
                    CurPageLeft.material.mainTexture = CurPageLeft_Tc;
                }
                if (B_Credit)
                {
                    CurPageLeft.material.mainTexture = CurPageLeft_Tc;
                }
                if (PrvPage != null)
                {
                    PrvPage.material.SetTexture("_MainTex", PrvPage_Tc);
                    PrvPage.material.SetTexture("_Texture2", PrvPage_Tc);
                }
                if (CurPage != null)
                {
                    CurPage.material.SetTexture("_MainTex", CurPageBlank_Tc);
                    CurPage.material.SetTexture("_Texture2", CurPageColor_Tc);
                }
                if (NextPage != null)
                {
                    NextPage.material.mainTexture = NextPageBlank_Tc;
                }
                break;
            case 4:
                if (B_Setting)
                {
                    CurPageLeft.material.mainTexture = CurPageLeft_Jp;
                }
                if (B_Credit)
                {
                    CurPageLeft.material.mainTexture = CurPageLeft_Jp;
                }
                if (PrvPage != null)
                {
                    PrvPage.material.SetTexture("_MainTex", PrvPage_Jp);
                    PrvPage.material.SetTexture("_Texture2", PrvPage_Jp);
                }
                if (CurPage != null)
                {
                    CurPage.material.SetTexture("_MainTex", CurPageBlank_Jp);
                    CurPage.material.SetTexture("_Texture2", CurPageColor_Jp);
                }
                if (NextPage != null)
                {
                    NextPage.material.mainTexture = NextPageBlank_Jp;
                }
                break;
            case 5:
                if (B_Setting)
                {
                    CurPageLeft.material.mainTexture = CurPageLeft_Idn;
                }
                if (B_Credit)
                {
                    CurPageLeft.material.mainTexture = CurPageLeft_Idn;
                }
                if (PrvPage != null)
                {
                    PrvPage.material.SetTexture("_MainTex", PrvPage_Idn);
                    PrvPage.material.SetTexture("_Texture2", PrvPage_Idn);
                }
                if (CurPage != null)
                {
                    CurPage.material.SetTexture("_MainTex", CurPageBlank_Idn);
                    CurPage.material.SetTexture("_Texture2", CurPageColor_Idn);
                }
                if (NextPage != null)
                {
                    NextPage.material.mainTexture = NextPageBlank_Idn;
                }
                break;
            case 6:
                if (B_Setting)
                {
                    CurPageLeft.material.mainTexture = CurPageLeft_Thai;
                }
                if (B_Credit)
                {
                    CurPageLeft.material.mainTexture = CurPageLeft_Thai;
                }
                if (PrvPage != null)
                {
                    PrvPage.material.SetTexture("_MainTex", PrvPage_Thai);
                    PrvPage.material.SetTexture("_Texture2", PrvPage_Thai);
                }
                if (CurPage != null)
                {
                    CurPage.material.SetTexture("_MainTex", CurPageBlank_Thai);
                    CurPage.material.SetTexture("_Texture2", CurPageColor_Thai);
                }
                if (NextPage != null)
                {
                    NextPage.material.mainTexture = NextPageBlank_Thai;
                }
                break;
        }
	}
	/// <summary>
	/// Writes to NextNumber, the same renderer ChangeNextNumberPage uses, so whichever of the two
	/// runs last decides what it shows.
	/// </summary>
	public void ChangeSettingPage(){
		switch (Languague){
            case 1:
                NextNumber.material.mainTexture = SettingPage_En;
                break;
            case 2:
                NextNumber.material.mainTexture = SettingPage_Sc;
                break;
            case 3:
                NextNumber.material.mainTexture = SettingPage_Tc;
                break;
            case 4:
                NextNumber.material.mainTexture = SettingPage_Jp;
                break;
            case 5:
                NextNumber.material.mainTexture = SettingPage_Idn;
                break;
            case 6:
                NextNumber.material.mainTexture = SettingPage_Thai;
                break;
        }
	}
	/// <summary>
	/// Holds a texture between GetPrvTexture and SetPrvTexture, and is null after SetPrvTexture.
	/// </summary>
	Texture _PrvTexture;
	/// <summary>
	/// Only stores the texture; nothing changes on screen until SetPrvTexture.
	/// </summary>
	public void GetPrvTexture(Texture PrvTexture){
		_PrvTexture = PrvTexture;
	}
	/// <summary>
	/// Requires PrvPage to be assigned. Because the field is cleared afterwards, a second call
	/// without a new GetPrvTexture writes null to both slots.
	/// </summary>
	public void SetPrvTexture(){
		PrvPage.material.SetTexture("_MainTex",_PrvTexture);
        PrvPage.material.SetTexture("_Texture2",_PrvTexture);
		_PrvTexture =null;
	}

    /// <summary>
    /// Puts back the default previous-page texture for the language using the same mapping as
    /// Start, for example after SetPrvTexture showed another one.
    /// </summary>
    public void InitialPrvTexture()
    {
        switch (Languague)
        {
            case 1:
                if (PrvPage != null)
                {
                    PrvPage.material.SetTexture("_MainTex", PrvPage_En);
                    PrvPage.material.SetTexture("_Texture2", PrvPage_En);
                }
                break;
            case 2:
                if (PrvPage != null)
                {
                    PrvPage.material.SetTexture("_MainTex", PrvPage_Sc);
                    PrvPage.material.SetTexture("_Texture2", PrvPage_Sc);
                }
                break;
            case 3:
                if (PrvPage != null)
                {
                    PrvPage.material.SetTexture("_MainTex", PrvPage_Tc);
                    PrvPage.material.SetTexture("_Texture2", PrvPage_Tc);
                }
                break;
            case 4:
                if (PrvPage != null)
                {
                    PrvPage.material.SetTexture("_MainTex", PrvPage_Jp);
                    PrvPage.material.SetTexture("_Texture2", PrvPage_Jp);
                }
                break;
            case 5:
                if (PrvPage != null)
                {
                    PrvPage.material.SetTexture("_MainTex", PrvPage_Idn);
                    PrvPage.material.SetTexture("_Texture2", PrvPage_Idn);
                }
                break;
            case 6:
                if (PrvPage != null)
                {
                    PrvPage.material.SetTexture("_MainTex", PrvPage_Thai);
                    PrvPage.material.SetTexture("_Texture2", PrvPage_Thai);
                }
                break;
        }
    }

    /// <summary>
    /// Called from Start, and can be called again to restore the page-number texture after
    /// ChangeSettingPage replaced it.
    /// </summary>
    public void ChangeNextNumberPage()
    {
        switch (Languague)
        {
            case 1:
                NextNumber.material.mainTexture = NextPageNumber_En;
                break;
            case 2:
                NextNumber.material.mainTexture = NextPageNumber_Sc;
                break;
            case 3:
                NextNumber.material.mainTexture = NextPageNumber_Tc;
                break;
            case 4:
                NextNumber.material.mainTexture = NextPageNumber_Jp;
                break;
            case 5:
                NextNumber.material.mainTexture = NextPageNumber_Idn;
                break;
            case 6:
                NextNumber.material.mainTexture = NextPageNumber_Thai;
                break;
        }
    }

    /// <summary>
    /// Each of these six methods only forwards to LS and keeps no state here: NextDisableSetting to
    /// SettingEnable, NextDoneSetting to SettingEnableDone, NextDisable to NextPageEnable, NextDone
    /// to NextPageDone, PrvDisable to PrevPageEnable, and PrvDone to PrevPageDone.
    /// </summary>
    public void NextDisableSetting()
    {
        LS.SettingEnable();
    }
    public void NextDoneSetting()
    {
        LS.SettingEnableDone();
    }
    public void NextDisable(){
		LS.NextPageEnable();
	}
	public void NextDone(){
		LS.NextPageDone();
	}
	public void PrvDisable(){
		LS.PrevPageEnable();
	}
	public void PrvDone(){
		LS.PrevPageDone();
	}
	/// <summary>
	/// Returns at once; the blend begins only after the coroutine's 4 second wait.
	/// </summary>
	public void TurnColor(){
		StartCoroutine(I_TurnColor ());
	}
	/// <summary>
	/// Jumps _Blend straight to 1. If I_TurnColor is still running, its next frame overwrites this
	/// with its own smaller value.
	/// </summary>
	public void ChangeColor(){
		renderer.material.SetFloat("_Blend",1f);
	}
	IEnumerator I_TurnColor(){
        yield return new WaitForSeconds(4.0f);
        float blending = 0f;
		// Adds 0.015 per frame, so the loop takes about 67 frames (67 × 0.015 = 1.005). The last
		// value written is slightly above 1, and the duration depends on frame rate, for example
		// about 1.1 s at 60 fps.
		while (blending<1f) {
			blending+=0.015f;
			renderer.material.SetFloat("_Blend", blending); 
			yield return null;
		}
	}
}
