/*
 * Picks the sprite for one renderer from the saved language number, using one of two sprite sets
 * depending on a flag; this runs once, in Start.
 */
using UnityEngine;

public class Localization : MonoBehaviour
{
	public SpriteRenderer SpriteRenderer;
	public Sprite SpriteEn;
	public Sprite SpriteSC;
	public Sprite SpriteTC;
	public Sprite SpriteJP;
	public Sprite SprtiteIndo;
	public Sprite SpriteThai;
    public Sprite SpriteEn_Android;
    public Sprite SpriteSC_Android;
    public Sprite SpriteTC_Android;
    public Sprite SpriteJP_Android;
    public Sprite SpriteIndo_Android;
    public Sprite SpriteThai_Android;
    /// <summary>
    /// When true, the sprites with the _Android suffix are used instead of the plain set.
    /// </summary>
    public bool DifferentPlatform;
    private int Languague;
	void Start ()
	{
		// Read only in Start, so changing the saved language later does not affect this sprite.
		Languague = PlayerPrefs.GetInt("Languague");
        if (!DifferentPlatform)
        {
            // Values 1 to 6 pick SpriteEn, SpriteSC, SpriteTC, SpriteJP, SprtiteIndo and
            // SpriteThai in that order, the same order ChapterTitle uses. Any other value, such as
            // an unset key that reads as 0, leaves the sprite assigned in the scene.
            switch (Languague)
            {
                case 1:
                    SpriteRenderer.sprite = SpriteEn;
                    break;

                case 2:
                    SpriteRenderer.sprite = SpriteSC;
                    break;
                case 3:
                    SpriteRenderer.sprite = SpriteTC;
                    break;
                case 4:
                    SpriteRenderer.sprite = SpriteJP;
                    break;
                case 5:
                    SpriteRenderer.sprite = SprtiteIndo;
                    break;
                case 6:
                    SpriteRenderer.sprite = SpriteThai;
                    break;
            }
        }
        else
        {
         // Same 1 to 6 order, over the _Android set.
         switch (Languague)
            {
                case 1:
                    SpriteRenderer.sprite = SpriteEn_Android;
                    break;

                case 2:
                    SpriteRenderer.sprite = SpriteSC_Android;
                    break;
                case 3:
                    SpriteRenderer.sprite = SpriteTC_Android;
                    break;
                case 4:
                    SpriteRenderer.sprite = SpriteJP_Android;
                    break;
                case 5:
                    SpriteRenderer.sprite = SpriteIndo_Android;
                    break;
                case 6:
                    SpriteRenderer.sprite = SpriteThai_Android;
                    break;
            }
        }
	}
}
