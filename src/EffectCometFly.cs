/*
 * Flies a UI comet sprite: each activation picks a random start point, either along a top band or
 * near the right side of the anchored area, plus a random speed. Every frame it then drifts down
 * and to the left until a 2D trigger contact hands it to Recycle. isSetup blocks movement while a
 * position is being rolled and after the object is recycled.
 */
using UnityEngine;
using DG.Tweening;
using Random = UnityEngine.Random;
public class EffectCometFly : MonoBehaviour
{
    private float posX;
    private float posY; private bool isSetup;
    private RectTransform rect;
    private float speed;
    private int ranPos;
    /// <summary>
    /// Start and OnEnable roll the same way; on first activation OnEnable runs before Start, so the
    /// values from Start are the ones kept.
    /// </summary>
    private void Start()
    {
        isSetup = false;
        rect = GetComponent<RectTransform>();
        rect.localScale = Vector3.one;
        // The int overload of Random.Range excludes its max, so ranPos is 0 or 1.
        ranPos = Random.Range(0, 2);
        if (ranPos == 0)
        {
            // Branch 0 spreads x across the width and puts y in the top band, 432 to 520.
            posX = Random.Range(-335, 920);
            if (posX < 921)
            {
                posY = Random.Range(432, 521);
            }
            else
            {
                posY = Random.Range(-184, 521);
            }
        }

        else
        {
            posY = Random.Range(-184, 521);
            // Branch 1 rolls y first; below 370 the comet starts near the right edge, x 877 to
            // 920, otherwise anywhere along the width.
            if (posY < 370)
            {
                posX = Random.Range(877, 921);
            }
            else
            {
                posX = Random.Range(-335, 921);
            }
        }
        speed = Random.Range(0.5f, 1.5f);
        rect.anchoredPosition = new Vector2(posX, posY);

        isSetup = true;
    }

    void OnEnable()
    {
        isSetup = false;
        rect = GetComponent<RectTransform>();
        rect.localScale = Vector3.one;
        ranPos = Random.Range(0, 2);
        if (ranPos == 0)
        {
            posX = Random.Range(-335, 920);
            if (posX < 921)
            {
                posY = Random.Range(432, 521);
            }
            else
            {
                posY = Random.Range(-184, 521);
            }
        }

        else
        {
            posY = Random.Range(-184, 521);
            if (posY < 370)
            {
                posX = Random.Range(877, 921);
            }
            else
            {
                posX = Random.Range(-335, 921);
            }
        }
        speed = Random.Range(0.5f, 1.5f);
        rect.anchoredPosition = new Vector2(posX, posY);

        isSetup = true;
    }

    void Update()
    {
        if (!isSetup)
            return;

        // Example: at speed 1 this moves about 2 units left and 1.1 down per second; speed ranges
        // from 0.5 to 1.5.
        rect.Translate(new Vector3(-2f, -1.1f) * Time.deltaTime * speed);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Clearing the flag stops Update from moving the object after Recycle, and OnEnable sets
        // it again on reuse.
        isSetup = false;
        gameObject.Recycle();
    }
}
