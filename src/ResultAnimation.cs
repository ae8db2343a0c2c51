/*
 * Restarts the "ResultText" state from time zero on every child Animator whenever this object is
 * enabled or disabled.
 */
using UnityEngine;

public class ResultAnimation : MonoBehaviour {

	void OnEnable()
	{
		SetAnimation(true);
	}
	
	void OnDisable()
	{
		SetAnimation(false);
	}

	public void SetAnimation(bool active)
	{
		Animator[] anims = GetComponentsInChildren<Animator>();
	
		foreach(Animator anim in anims)
		{
			anim.Play("ResultText", -1, 0f);
		}
	}
	
}
