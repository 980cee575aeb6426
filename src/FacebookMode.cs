/*
 * Five Facebook states: NA, online, offline, disabled and processing.
 */
using UnityEngine;

public enum FacebookMode {
    NA,
    Online,
    Offline,
    Disabled,
    Processing
}
