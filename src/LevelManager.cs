/*
 * Loads scenes for retry, next level and skipping. It keeps two PlayerPrefs counters: level1
 * decides which scene comes next, and levelnumber rises on every advance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;
    void Start()
    {
        if (!instance)
        {
            instance = this;
        }
    }
    public void RetryLevel()
    {
        AdMander.Instance.BtnClick("Retry");
        SoundManager.instance.bgAudioSource.enabled=false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void NextLevel()
    {
        AdMander.Instance.BtnClick("Next");
        SoundManager.instance.bgAudioSource.enabled=false;
        // level1 defaults to 1. With 5 scenes in the build, a level1 of 4 or more loads a random
        // index from 1 to 3, because Random.Range with ints excludes its upper bound. Otherwise
        // the next build index loads.
        if (PlayerPrefs.GetInt("level1",1) >= SceneManager.sceneCountInBuildSettings-1)
        {
        SceneManager.LoadScene(UnityEngine.Random.Range(1,SceneManager.sceneCountInBuildSettings-1));
        // LoadScene does not end this method, so both counters still rise before the new scene
        // appears.
        PlayerPrefs.SetInt("level1",PlayerPrefs.GetInt("level1",1)+1);
        }
        else
        {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        PlayerPrefs.SetInt("level1",PlayerPrefs.GetInt("level1",1)+1);
        }
        
        PlayerPrefs.SetInt("levelnumber",PlayerPrefs.GetInt("levelnumber",1)+1);
        
    }

    
    public void OnSkipButtonPress()
    {
        print("VDSkip  跳过关卡");
        // Passes the method name SkipLevel and this object to AdMander.Instance.ShowReward.
        AdMander.Instance.ShowReward("SkipLevel", "LevelManager", gameObject, null);
    }
                // 执行实际跳过关卡
    public void SkipLevel()
    {
        // Makes the same scene choice and counter updates as NextLevel, without the AdMander
        // button call.
        SoundManager.instance.bgAudioSource.enabled=false;
         if (PlayerPrefs.GetInt("level1", 1) >= SceneManager.sceneCountInBuildSettings-1)
        {
        SceneManager.LoadScene(Random.Range(1,SceneManager.sceneCountInBuildSettings-1));
        PlayerPrefs.SetInt("level1",PlayerPrefs.GetInt("level1",1)+1);
        }
        else
        {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        PlayerPrefs.SetInt("level1",PlayerPrefs.GetInt("level1",1)+1);
        }
        PlayerPrefs.SetInt("levelnumber",PlayerPrefs.GetInt("levelnumber",1)+1);
    }

    public int  GetCurrentScene()
    {
        return SceneManager.GetActiveScene().buildIndex;
    }
}
