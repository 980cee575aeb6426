/*
 * Selects the in-game character's animation by setting the Animator's WillyCount integer. The
 * Ended methods and SetIdle all return it to 0, and the clip methods set fixed or random values.
 * The instance whose Awake runs last is stored in the static obj.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WillycharAnim : MonoBehaviour
{
    public static WillycharAnim obj;
    Animator anim;
    public bool isFoxLevel;
    int no = 1;
    private void Awake()
    {
        obj = this;
        anim = GetComponent<Animator>();
    }
    void Start()
    {
        // Cleared in Start, so a value set in the Inspector or before Start is overwritten.
        isFoxLevel = false;
    }

    public void IdleStart() {
    }

    public void HappyJumpStart() {
    }

    public void BalleBalleStart() {
    }

    public void IdelEnd() {
    }

    public void ClapEnded() {
        anim.SetInteger("WillyCount", 0);
    }

    public void WatchEnded() {
        anim.SetInteger("WillyCount", 0);
    }

    public void HelloEnded() {
        anim.SetInteger("WillyCount", 0);
    }

    public void MoonWalkEnded() {
        anim.SetInteger("WillyCount", 0);
    }

    public void HintAnimEnded() {
        anim.SetInteger("WillyCount", 0);
    }

    public void JumpAndClapEnded() {
        anim.SetInteger("WillyCount", 0);
    }

    public void BalleBalleEnd() {
        anim.SetInteger("WillyCount", 0);
    }

    public void HappyJumpEnd() {
        anim.SetInteger("WillyCount", 0);
    }


    public void RandomAnim()
    {
        // The integer Range excludes 4, giving 1, 2 or 3; 3 becomes 8, so 1, 2 and 8 each have a
        // one in three chance.
        no = UnityEngine.Random.Range(1, 4);
        if (no >= 3)
        {
            no = 8;
        }
        anim.SetInteger("WillyCount", no);
    }

    public void SetIdle() {
        anim.SetInteger("WillyCount", 0);
    }

    public void HintClip() {
        // Gives 4 or 5; 5 becomes 8, so 4 and 8 are equally likely.
        no = UnityEngine.Random.Range(4, 6);
        if (no >= 5)
        {
            no = 8;
        }
        anim.SetInteger("WillyCount", no);
    }
    public void HelloClip() {
        anim.SetInteger("WillyCount", 8);
    }

    public void MoonWalk() {
        anim.SetInteger("WillyCount", 7);
    }
    public void JumpAndClap() {
        anim.SetInteger("WillyCount", 6);
    }
}
