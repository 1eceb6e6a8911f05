/*
 * On Start, picks the background sprite and three planet sprites for the current world, using
 * Common.CurrentWorldClickToOpenLevelChoose as the index into each sprite array.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour {
    public Sprite[] LstBg;
    public Sprite[] LstPlanet1;
    public Sprite[] LstPlanet2;
    public Sprite[] LstPlanet3;
    public SpriteRenderer Bg;
    public SpriteRenderer Planet1;
    public SpriteRenderer Planet2;
    public SpriteRenderer Planet3;
    

    // Use this for initialization
    void Start () {
        // The world number is used directly as the index, so each array needs an element at that
        // index.
        Bg.sprite = LstBg[Common.CurrentWorldClickToOpenLevelChoose];
        Planet1.sprite = LstPlanet1[Common.CurrentWorldClickToOpenLevelChoose];
        Planet2.sprite = LstPlanet2[Common.CurrentWorldClickToOpenLevelChoose];
        Planet3.sprite = LstPlanet3[Common.CurrentWorldClickToOpenLevelChoose];
    }
}
