/*
 * Loads a scene by name; the host's "scene" command calls it.
 */
using RalneDex.Common;
using UnityEngine.SceneManagement;

public class ChangeScene : Singleton<ChangeScene>
{
    public void ChangeSceneByName(string name)
    {
        SceneManager.LoadScene(name);
    }
}
