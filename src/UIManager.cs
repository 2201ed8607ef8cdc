/*
 * Holds the canvas panels and the level label and switches between them. The start panel gives way
 * to the form buttons when the race starts, and the complete or failed panel appears at the end.
 * Start sets the static instance when none is live and writes the label from the saved
 * levelnumber.
 */
using UnityEngine;
using TMPro;

public class UIManager : MonoBehaviour
{
    public static UIManager instance;
    public GameObject startPanel;
    public GameObject animalButtons;
    public GameObject levelCompletePanel;
    public GameObject levelFailedPanel;
    public TextMeshProUGUI levelText;

    /// <summary>
    /// The label shows the display number that LevelManager keeps in levelnumber.
    /// </summary>
    void Start()
    {
        if (!instance)
        {
            instance = this;
        }
        // With nothing saved, the label reads Level 1.
        levelText.text = "Level " + PlayerPrefs.GetInt("levelnumber", 1);
    }

    public void StartGameUIHandle()
    {
        startPanel.SetActive(false);
        animalButtons.SetActive(true);
    }

    public void ShowLevelCompleteUI()
    {
        levelCompletePanel.SetActive(true);
    }

    public void ShowLevelFailedUI()
    {
        levelFailedPanel.SetActive(true);
    }
}
