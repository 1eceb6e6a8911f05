using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StartGameBtnEffect : MonoBehaviour
{
	public Image EffectOrange;
	bool flag;

    void Start()
    {
		flag = false;

		AnimationBtn();
    }

	void AnimationBtn()
	{
		flag = !flag;

		EffectOrange.DOFade((flag) ? 0 : 1, 0.5f).OnComplete(() => {
			AnimationBtn();
		});
	}
}
