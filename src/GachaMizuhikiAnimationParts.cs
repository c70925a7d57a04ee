/*
 * Activates its object, plays the animator's Start state from time zero, and forwards OnAnimEnd to
 * the stored callback.
 */
using System;
using UnityEngine;

public class GachaMizuhikiAnimationParts : MonoBehaviour
{
	[SerializeField]
	private Animator mizuhikiAnim;

	private Action onEnd;

	public void Initialize(Action onEnd)
	{
		this.onEnd = onEnd;
	}

	public void Play()
	{
		base.gameObject.SetActive(value: true);
		mizuhikiAnim.Play("Start", 0, 0f);
	}

	public void OnAnimEnd()
	{
		onEnd.SafeInvoke();
	}
}
