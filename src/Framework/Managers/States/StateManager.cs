/*
 * Loads a scene by name by passing it straight to SceneManager.
 */
using UnityEngine.SceneManagement;

namespace Framework.Managers.States
{
    public class StateManager
    {
        public void LoadScene(string sceneName)
        {
            SceneManager.LoadScene(sceneName);
        }
    }
}
