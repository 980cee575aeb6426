/*
 * Tints a life heart by comparing its number with the user's lives: hearts numbered above the life
 * count turn translucent and the rest opaque white. With 3 lives, hearts 1 to 3 are full.
 */
using UnityEngine;
using UnityEngine.UI;
using Yurowm.GameCore;

public class LFHeart : MonoBehaviour {

    public int number = 0;
    public Sprite FullHeart;
    public Sprite brokenHeart;

    private void OnEnable () {

        int life = CurrentUser.main[ItemID.life];

        if (number - 1 == life) {
            gameObject.GetComponent<Image>().color = new Color(0.654902f, 0.21568628f, 0.08627451f, 0.25882354f);
        }else if (number > life) {
            gameObject.GetComponent<Image>().color = new Color(0.654902f, 0.21568628f, 0.08627451f, 0.25882354f);
        }else {
            gameObject.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
    }
}
