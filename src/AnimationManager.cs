/*
 * Base class for animated objects that finds the Animation component on its own transform and
 * plays named clips forward or backward, optionally frozen or jumped to the end. PlayAnimation
 * records the direction in PlayReverse, which PlayAndStopAm and the Init/Finished callbacks read,
 * so it must run before them. AnimationTime reports a clip's length so other effects can match it.
 */
using UnityEngine;

public class AnimationManager : ExtendedMonoBehaviour {
	protected bool PlayReverse = false;

	protected Animation Am;

	public float DefaultAnimationSpeed = 1f;


	void Awake()
	{
        CheckAmData();
	}

    void CheckAmData()
    {
        // The lazy lookup lets callers use PlayAnimation or AnimationTime on an inactive object
        // whose Awake has not run yet.
        if (null == Am)
        {
            Am = transform.GetComponent<Animation>();
        }
    }

    public bool AnimationisPlaying
    {
        get
        {
            return Am.isPlaying;
        }
    }

	protected void PlayAnimation( string mAnimationName, bool mPlayReverse, bool mSkip = false, bool mPlay = true )
	{
        CheckAmData();

		if( mPlayReverse == false )
		{
			if( mPlay )
			{
				Am[mAnimationName].speed = DefaultAnimationSpeed;
			}
			else
			{
				Am[mAnimationName].speed = 0f;
			}

			if( mSkip == false )
			{
				Am [mAnimationName].time = 0f;
			}
			else
			{
				Am [mAnimationName].time = Am [mAnimationName].length;
			}
		}
		else
		{
			if( mPlay )
			{
				Am[mAnimationName].speed = DefaultAnimationSpeed * -1f;
			}
			else
			{
				Am[mAnimationName].speed = 0f;
			}

			// In reverse the clip starts at its end and runs toward 0, while skipping starts it at
			// 0 so it appears already finished.
			if( mSkip == false )
			{
				Am [mAnimationName].time = Am [mAnimationName].length;
			}
			else
			{
				Am [mAnimationName].time = 0f;
			}
		}

		PlayReverse = mPlayReverse;

		Am.Play (mAnimationName);
	}

	protected void PlayAndStopAm( string mAnimationName, bool mPlay = true )
	{
		if( mPlay == false ) 
		{
			Am [mAnimationName].speed = 0f;
			return;
		}

		if( PlayReverse == false )
		{
			Am [mAnimationName].speed = DefaultAnimationSpeed;
		}
		else
		{
			Am [mAnimationName].speed = DefaultAnimationSpeed * -1f;
		}
	}

	protected float AnimationTime( string mAnimationName , float Scale = 1f )
	{
        CheckAmData();

		return Am [mAnimationName].length * Scale;
	}

	public virtual void Animation_Init()
	{
		// A reverse run ends at time 0, so RayBlock is released here only when PlayReverse is set,
		// and Animation_Finished covers the forward case.
		if (PlayReverse == true)
		{
			RayBlock.instance.RayBlockActive(false);
		}
	}

	public virtual void Animation_Finished()
	{
		if (PlayReverse == false)
		{
			RayBlock.instance.RayBlockActive( false );
		}
	}

	public virtual void Call_SendMessage( GameObject mTarget , string mstrFuncName )
	{
		if (null != mTarget && 0 != mstrFuncName.Length)
		{
			mTarget.SendMessage (mstrFuncName, SendMessageOptions.RequireReceiver);
		}
	}
}
