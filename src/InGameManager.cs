/*
 * Holds race state through a static instance: whether the race has started and how many opponents
 * have crossed the finish. The start button calls BtnStartClick, which runs StartGame once.
 * StartGame switches the UI and sets the player and every opponent moving. Opponents raise
 * animalPosition at the finish, and the player reads it to decide win or fail.
 */
using UnityEngine;

public class InGameManager : MonoBehaviour
{
    public static InGameManager instance;
    public int animalPosition;
    public State state;
    public bool gameStarted=false;
    public enum State
    {
        LAND,
        WATER
    }

     void Start()
    {
        if (!instance)
        {
            instance = this;
        }

    }

    void Update()
    {

    }

    public void BtnStartClick()
    {
        if(!gameStarted)
        {
          
            StartGame();
            gameStarted=true;
        }
        
    }
    

    public void StartGame()
    {
        UIManager.instance.StartGameUIHandle();
        AnimalsController.instance.InitialAnimalMove();
        var opponents = GameObject.FindGameObjectsWithTag("opponentParent");
        foreach (var animal in FindObjectsOfType<OpponentAnimalController>())
        {
            animal.InitialOpponentMove();
        }
    }

    public void SetAnimalPosition()
    {
        animalPosition++;
    }

    public int GetAnimalPosition()
    {
        return animalPosition;
    }



}
