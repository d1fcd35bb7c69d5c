/*
 * Logs the active scene's build index once when the object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class checkscene : MonoBehaviour
{
    void Start()
    {
        Debug.Log(SceneManager.GetActiveScene().buildIndex);
    }
    void Update()
    {
        
    }
}
