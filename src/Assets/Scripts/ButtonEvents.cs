using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonEvents : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Called from UI buttons with a scene name or path. Loads in single mode, replacing the open
    /// scenes.
    /// </summary>
    public void LoadScene(string scene)
    {
        SceneManager.LoadScene(scene);
    }
}
