using UnityEngine;
using UnityEngine.SceneManagement;

public class chceckscene : MonoBehaviour
{
    void Start()
    {
        Debug.Log(SceneManager.GetActiveScene().buildIndex);
    }
    void Update()
    {
        
    }
}
