/*
 * Every TimeRandom seconds, endlessly, calls Spawn with this transform on one LstStarEffect entry,
 * chosen by the current world during gameplay and at random otherwise.
 */
using System.Collections;
using UnityEngine;

public class StarEffect : MonoBehaviour
{
	public GameObject[] LstStarEffect;

	int random;

	[SerializeField]
	float TimeRandom;

	[SerializeField]
	bool IsGamePlay;

    void Start()
    {
		StartCoroutine(RandomStarEffect());
    }
	IEnumerator RandomStarEffect()
	{
		while (true)
		{
			yield return new WaitForSeconds(TimeRandom);

			if(IsGamePlay)
			{
                LstStarEffect[Common.CurrentWorldClickToOpenLevelChoose].Spawn(transform);
            }
			else
			{
                // The int overload excludes the upper bound, so the index runs from 0 to Length -
                // 1.
                random = Random.Range(0, LstStarEffect.Length);
                LstStarEffect[random].Spawn(transform);
            }			
		}
	}
}
