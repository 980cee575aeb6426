/*
 * Drives the menu character's Animator through its WillyCount integer: the Start methods set it to
 * -1, IdelEnd alternates it between 1 and 2, and the other End methods set it to 0.
 */
using UnityEngine;

public class WillyCharAnimMenu : MonoBehaviour {
    Animator anim;
    int animID;

    private void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public void IdleStart() {
        anim.SetInteger("WillyCount", -1);
    }

    public void HappyJumpStart() {
        anim.SetInteger("WillyCount", -1);
    }

    public void BalleBalleStart() {
        anim.SetInteger("WillyCount", -1);
    }

    public void IdelEnd() {
        // animID starts at 0, so successive calls give 1, 2, 1 and so on.
        animID = animID == 1 ? 2 : 1;
        anim.SetInteger("WillyCount", animID);
    }

    public void HappyJumpEnd() {
        anim.SetInteger("WillyCount", 0);
    }

    public void BalleBalleEnd() {
        anim.SetInteger("WillyCount", 0);
    }
}
