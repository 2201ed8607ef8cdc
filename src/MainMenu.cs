using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class MainMenu : MonoBehaviour
{
    
    void Start()
    {
        Invoke("NextScene",2);
    }
    void NextScene()
    {
        
        // Loads the saved level after a 2 second splash; past the last scene it picks a random
        // index from 1 up to the second to last.
        if (PlayerPrefs.GetInt("level1",1) > SceneManager.sceneCountInBuildSettings-1)
        {
        SceneManager.LoadScene(Random.Range(1,SceneManager.sceneCountInBuildSettings-1));
        }
        else
        {
        SceneManager.LoadScene(PlayerPrefs.GetInt("level1",1));
        }
        
    }
     public void PrivacyPolicy()
    {
        
    }
}
