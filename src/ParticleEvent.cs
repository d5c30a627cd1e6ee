/*
 * Kinds of particle event, with None as the zero default.
 */
using UnityEngine;

public enum ParticleEvent {
    None,
    Attack,
    UI,
}
