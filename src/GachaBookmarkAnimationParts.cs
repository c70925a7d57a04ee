/*
 * Stores an end callback and invokes it when OnAnimEnd is called.
 */
using System;
using UnityEngine;

public class GachaBookmarkAnimationParts : MonoBehaviour
{
	private Action onEnd;

	public void Initialize(Action onEnd)
	{
		this.onEnd = onEnd;
	}

	public void OnAnimEnd()
	{
		onEnd.SafeInvoke();
	}
}
