using UnityEngine;
using Xunit;

public class JobTests : Race
{
    [Fact]
    public void StartTapStartsTheRaceOnce()
    {
        StartLevel(1);
        Assert.False(UIManager.instance.startPanel.activeSelf);
        Assert.True(UIManager.instance.animalButtons.activeSelf);
        Assert.Equal(6, Player.speed);
        Assert.Equal(5, Rival.speed);
        Assert.True(SoundManager.instance.bgAudioSource.enabled);
        Game.Tap("Start");
        Assert.Contains("no button 'Start' on screen", said);
        Game.Tap("Elephant");
        InGameManager.instance.BtnStartClick();
        Assert.Equal(0.5f, Player.speed);
        Run(0.5f);
        Assert.InRange(Object.FindObjectOfType<CameraFollow>().transform.position.z, -5.9f, -3);
    }

    [Fact]
    public void RivalIsASharkInsideTheWaterAndATigerSoonAfter()
    {
        StartLevel(1);
        RunUntil(() => Rival.transform.position.z > 16);
        Assert.Equal("Shark", Form(Rival));
        RunUntil(() => Rival.transform.position.z > 20.2f);
        float left = Engine.time;
        RunUntil(() => Form(Rival) == "Tiger");
        Assert.InRange(Engine.time - left, 0.5f, 1.1f);
        Assert.Equal(5, Rival.speed);
    }
}
