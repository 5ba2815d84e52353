/*
 * Drives a legacy Animation component for an AI character: Start sets clip wrap modes and layers
 * and stops playback, then SetSpeed picks between idle and run from a speed value.
 */
using System;
using UnityEngine;

[Serializable]
public class AIAnimation : MonoBehaviour
{
    public float minimumRunSpeed;

    public AIAnimation()
    {
        this.minimumRunSpeed = 1f;
    }

    public void Start()
    {
        base.animation.wrapMode = WrapMode.Loop;
        // Every clip loops except shoot, which plays once.
        base.animation["shoot"].wrapMode = WrapMode.Once;
        base.animation["idle"].layer = -1;
        base.animation["walk"].layer = -1;
        base.animation["run"].layer = -1;
        base.animation.Stop();
        return;
    }

    public void SetSpeed(float speed)
    {
        // The threshold is inclusive. With the default 1, a speed of exactly 1 stays idle and 1.5
        // crossfades to run.
        if (speed <= this.minimumRunSpeed)
        {
            base.animation.CrossFade("idle");
        }
        else
        {
            base.animation.CrossFade("run");
        }
        return;
    }

    public void Main()
    {
        return;
    }
}
