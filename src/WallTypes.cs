/*
 * Four wall categories, valued 0 to 3 in declared order.
 */
using Adic;
using Framework.Managers.Levels;
using UnityEngine;

public enum WallTypes
{
    EASY,
    MIDDLE,
    HARD,
    IMPOSSIBLE
}
