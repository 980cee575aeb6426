using UnityEngine;

/// <summary>A level rule prefab.</summary>
public class LevelRule : MonoBehaviour
{
}
