/*
 * Three preview kinds: target, complete and current.
 */
using UnityEngine;

public enum PreviewType {
    Target,
    Complete,
    Current
}
