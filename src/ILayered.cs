/*
 * Layered objects expose a layer count, a settable layer, a change callback and a per-layer
 * reward.
 */
using UnityEngine;

public interface ILayered
{
    int GetLayerCount();

    int layer { get; set; }

    void OnChangeLayer(int layer);

    int destroyLayerReward { get; }
}
