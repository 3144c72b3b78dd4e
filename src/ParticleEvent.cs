/*
 * Lists particle event kinds; None is the zero default value.
 */
using UnityEngine;

public enum ParticleEvent
{
    None,
    Attack, UI
}
