/*
 * A destroyable object that can also be made to explode.
 */
using UnityEngine;

public interface IBomb : IDestroyable
{
	void Explode();
}
