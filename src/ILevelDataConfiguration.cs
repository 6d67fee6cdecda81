/*
 * Contract that returns the LevelDataConfig for a given level number.
 */
using Adic;
using Framework.Managers.Levels;

using UnityEngine;
using UnityEngine.SceneManagement;

public interface ILevelDataConfiguration
{
    LevelDataConfig GetLevelData(int _currentLevel);
}
