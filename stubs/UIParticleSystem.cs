// Stands in for UIParticleSystem, a third-party Unity piece that draws particles in the UI; no
// registry serves it, and there is nothing to draw here.
using UnityEngine;

public class UIParticleSystem : MonoBehaviour
{
}
