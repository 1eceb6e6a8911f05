/*
 * Fades the orange image out and back in over 0.5 seconds each way, forever; each finished tween
 * flips isFadingOut and starts the next.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StartGameBtnEffect : MonoBehaviour
{
	public Image EffectOrange;
	bool isFadingOut;

    void Start()
    {
		isFadingOut = false;

		AnimationBtn();
    }

	void AnimationBtn()
	{
		isFadingOut = !isFadingOut;

		EffectOrange.DOFade((isFadingOut) ? 0 : 1, 0.5f).OnComplete(() => {
			AnimationBtn();
		});
	}
}
