/*
 * Destroying runs as an enumerator; destroyReward and destroying are read-only properties.
 */
using UnityEngine;
using System.Collections;

public interface IDestroyable  
{
    IEnumerator Destroying();
    int destroyReward { get; }
    bool destroying { get; }
}
