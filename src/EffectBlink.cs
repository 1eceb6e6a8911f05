/*
 * On enable, places the object at a random position within ±PosX and ±PosY and resets its scale to
 * one. It then fades in for 0.5 s, fades out for 0.5 s and calls Recycle on its game object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class EffectBlink : MonoBehaviour {
    float posX;
    float posY;
    RectTransform rect;
    Transform trans;
    public int PosX = 600;
    public int PosY = 380;
    bool isSetup = false;
    void OnEnable () {
        // These are int arguments, so the upper bound is exclusive: PosX 600 gives values from
        // -600 to 599.
        posX = Random.Range(-PosX, PosX);
        posY = Random.Range(-PosY, PosY);
        rect = GetComponent<RectTransform>();
        // UI elements are placed by anchoredPosition in canvas units. Anything else is placed by
        // world position.
        if (rect != null)
        {
            rect.localScale = Vector3.one;
            rect.anchoredPosition = new Vector2(posX, posY);
        }else
        {            
            trans = GetComponent<Transform>();
            trans.localScale = Vector3.one;
            trans.position = new Vector3(posX, posY, 0);
        }

        AnimationBlink();
    }

    void AnimationBlink()
    {
        Image Img = GetComponent<Image>();
        if(Img != null)
        {
            // The fade-out starts only after the fade-in has completed, and recycling happens only
            // after the fade-out.
            Img.DOFade(1, 0.5f).OnComplete(() => {
                Img.DOFade(0f, 0.5f).OnComplete(() =>
                {
                    gameObject.Recycle();
                });
            });
        }
        else
        {
            // Without an Image, the object must have a SpriteRenderer.
            SpriteRenderer Spr = GetComponent<SpriteRenderer>();
            Spr.DOFade(1, 0.5f).OnComplete(() => {
                Spr.DOFade(0f, 0.5f).OnComplete(() =>
                {
                    gameObject.Recycle();
                });
            });
        }
    }
}
