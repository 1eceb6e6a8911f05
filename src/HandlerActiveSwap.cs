/*
 * Toggles a swap object on click and closes it whenever a Disable_Swap event arrives; a click also
 * advances the tutorial while its background is shown.
 */
using ObserverPattern;
using UnityEngine;

public class HandlerActiveSwap : MonoBehaviour
{
    public bool isActiveSwap;
    public GameObject Swap;
    private void Awake()
    {
        isActiveSwap = false;
    }

    // Use this for initialization
    private void Start()
    {
        this.RegisterListener(EventID.Disable_Swap, (param) => DisableSwap());
    }

    private void OnMouseDown()
    {
        SoundManager.PlaySound("CLICK", true);

        if (GamePlayManagers.Instance.Tutorial.activeSelf && GamePlayManagers.Instance.Tutorial.GetComponent<Tutorial>().Bg.activeSelf)
        {
            GamePlayManagers.Instance.Tutorial.GetComponent<Tutorial>().HandlerTutorial();
        }

        if (isActiveSwap)
        {
            Swap.SetActive(false);
        }
        else
        {
            // Posted before this swap opens, so listeners react before it appears.
            this.PostEvent(EventID.Choose_Swap);
            Swap.SetActive(true);
        }

        // Flipped after either branch, keeping the flag in step with Swap's active state.
        isActiveSwap = !isActiveSwap;
    }

    private void DisableSwap()
    {
        if (Swap.activeSelf)
        {
            Swap.SetActive(false);
            isActiveSwap = false;
        }
    }
}
