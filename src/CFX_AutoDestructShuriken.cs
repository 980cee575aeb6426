/*
 * Checks every half second whether the particle system, children included, has finished, then
 * deactivates or destroys its object; re-enabling a deactivated object restarts the check.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour {

    public bool OnlyDeactivate;

    void OnEnable() {
        StartCoroutine(CheckIfAlive());
    }

    IEnumerator CheckIfAlive() {

        while (true) {

            yield return new WaitForSeconds(0.5f);
            if (!GetComponent<ParticleSystem>().IsAlive(true)) {
                if (OnlyDeactivate) {
                    gameObject.SetActive(false);
                } else {
                    Destroy(this.gameObject);
                }

                break;
            }
        }
    }
}
