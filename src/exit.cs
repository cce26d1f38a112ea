using UnityEngine;

/// <summary>
/// Quits the application. controller.Quit finds it in the scene.
/// </summary>
public class exit : MonoBehaviour {
    public void Exit()
    {
        Application.Quit();
    }
}
