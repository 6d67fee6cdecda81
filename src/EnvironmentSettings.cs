/*
 * Serializable struct grouping four scene colors: sky, ambient equator, ground, fog.
 */
using System;
using UnityEngine;

[Serializable]
public struct EnvironmentSettings
{
    public Color skyColor;
    public Color ambientEquatorColor;
    public Color groundColor;
    public Color fogColor;
}
