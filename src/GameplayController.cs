/*
 * Has only an empty Start, so it adds no behaviour to its object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class GameplayController : MonoBehaviour
{
    

    void Start()
    {
        
    }
}
