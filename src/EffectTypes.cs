/*
 * Declares a single effect kind, RAGE, with underlying value 0.
 */
using UnityEngine;

public enum EffectTypes
{
    RAGE
}
