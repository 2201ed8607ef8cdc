/*
 * Plays the built game through the helpers of Race and checks what a player would see. The tests
 * cover the splash's timed jump to the saved level, the label, the start, form changes, breaking
 * the obstacle, climbing the wall, the rival's own race, both finish outcomes, the Next, Retry and
 * Skip buttons, and an object pool. Each test taps buttons by name or calls a handler, advances
 * game time, then reads component fields, PlayerPrefs and the collected output lines.
 */
using UnityEngine;
using Xunit;

public class JobTests : Race
{
    [Fact]
    public void SplashLoadsTheSavedLevelAfterTwoSeconds()
    {
        // level1 holds the build index to load, and 3 is the CART level in Setup's order. The jump
        // must land between 1.9 and 2.1 seconds.
        PlayerPrefs.SetInt("level1", 3);
        Run(1.9f);
        Assert.Equal(0, Scene);
        Run(0.2f);
        Assert.Equal(3, Scene);
    }

    [Fact]
    public void LevelLabelShowsTheDisplayNumber()
    {
        // The label reads levelnumber, not level1.
        PlayerPrefs.SetInt("levelnumber", 7);
        StartLevel(1);
        Assert.Equal("Level 7", UIManager.instance.levelText.text);
    }

    [Fact]
    public void StartTapStartsTheRaceOnce()
    {
        StartLevel(1);
        Assert.False(UIManager.instance.startPanel.activeSelf);
        Assert.True(UIManager.instance.animalButtons.activeSelf);
        // Starting speeds are 6 for the player's tiger and 5 for the rival.
        Assert.Equal(6, Player.speed);
        Assert.Equal(5, Rival.speed);
        Assert.True(SoundManager.instance.bgAudioSource.enabled);
        Game.Tap("Start");
        // With the start panel hidden, its button cannot be tapped and the miss is reported.
        Assert.Contains("no button 'Start' on screen", said);
        Game.Tap("Elephant");
        // A second start, called past the buttons, leaves the elephant's speed of 0.5 as it is.
        InGameManager.instance.BtnStartClick();
        Assert.Equal(0.5f, Player.speed);
        Run(0.5f);
        // The camera starts at z −6 and has moved forward with the running player.
        Assert.InRange(Object.FindObjectOfType<CameraFollow>().transform.position.z, -5.9f, -3);
    }

    [Fact]
    public void FormButtonSwitchesTheFormHighlightsItsButtonAndShakesTheCamera()
    {
        StartLevel(1);
        Game.Tap("Elephant");
        Game.Tap("Moose");
        Assert.Equal("Moose", Form(Player));
        Assert.True(EffectsController.instance.changefx.isPlaying);
        var buttons = UIManager.instance.animalButtons.transform;
        // Button children follow the forms order, so child 1 is Elephant, back at 150, and child 7
        // is Moose, now at 190.
        Assert.Equal(150, buttons.GetChild(1).GetComponent<RectTransform>().sizeDelta.x);
        Assert.Equal(190, buttons.GetChild(7).GetComponent<RectTransform>().sizeDelta.x);
        Run(0.1f);
        Assert.NotEqual(0, Object.FindObjectOfType<CameraFollow>().transform.position.x);
    }

    [Fact]
    public void ElephantBreaksTheObstacleAndGoesOn()
    {
        StartLevel(1);
        RunUntil(() => Player.speed == 0);
        // The 0.4-deep front meets the obstacle's box, which spans z 5.9 to 6.1, once the player's
        // centre passes 5.7.
        Assert.InRange(Player.transform.position.z, 5, 6);
        Game.Tap("Elephant");
        Run(0.1f);
        Assert.Equal(1.5f, Player.speed);
        Assert.Equal(3, said.FindAll(s => s == "sound: stone").Count);
        var obstacle = Object.FindObjectOfType<ObstacleScript>().transform;
        // Child 0 is the first piece, pushed forward along z.
        Assert.True(obstacle.GetChild(0).GetComponent<Rigidbody>().velocity.z > 0);
        Run(2.1f);
        Assert.Equal(0, obstacle.GetChild(2).localScale.x);
        Assert.True(Player.transform.position.z > 8);
    }

    [Fact]
    public void ManClimbsTheWallAndGoesOnOverTheTop()
    {
        StartLevel(1);
        ToTheWall();
        // The wall begins at z 29.5, and the 0.4-deep front reaches it once the player's centre
        // passes 29.3.
        Assert.InRange(Player.transform.position.z, 29, 29.5f);
        Game.Tap("Man");
        Assert.Equal(3, Player.speed);
        Run(0.1f);
        // Child 6 is the Man form: form index 5 plus the front at child 0.
        var man = Player.transform.GetChild(6).GetComponent<Animator>();
        Assert.True(man.GetBool("climb"));
        Assert.Equal(2, Player.speed);
        RunUntil(() => Player.direction.z == 1);
        // Climbing ends at the top of the wall, y 4.
        Assert.InRange(Player.transform.position.y, 4, 4.1f);
        Assert.True(man.GetBool("run"));
        Run(0.5f);
        Assert.True(Player.transform.position.z > 30);
        Game.Tap("Tiger");
        Assert.Equal(6, Player.speed);
    }

    [Fact]
    public void RivalBreaksItsObstacleTakesTheZoneFormClimbsAndFinishesAhead()
    {
        StartLevel(1);
        RunUntil(() => Rival.speed == 0);
        float stopped = Engine.time;
        RunUntil(() => Form(Rival) == "Elephant");
        Assert.InRange(Engine.time - stopped, 0.5f, 2.6f);
        Assert.Equal(0.5f, Rival.speed);
        RunUntil(() => Rival.speed == 5);
        Assert.Equal("Tiger", Form(Rival));
        // Past z 16 the rival is inside the water, which spans z 12 to 20.
        RunUntil(() => Rival.transform.position.z > 16);
        Assert.Equal("Shark", Form(Rival));
        // At z 20.2 the rival's 0.4-deep box has just cleared the water's far edge at 20.
        RunUntil(() => Rival.transform.position.z > 20.2f);
        float left = Engine.time;
        RunUntil(() => Form(Rival) == "Tiger");
        Assert.InRange(Engine.time - left, 0.5f, 1.1f);
        Assert.Equal(5, Rival.speed);
        RunUntil(() => Rival.transform.position.y > 0);
        Assert.Equal("Man", Form(Rival));
        // The finish line spans z 32.9 to 33.1.
        RunUntil(() => Rival.speed == 0 && Rival.transform.position.z > 32);
        Assert.Equal(1, InGameManager.instance.GetAnimalPosition());
    }

    [Fact]
    public void FinishingFirstCelebratesThenShowsLevelComplete()
    {
        StartLevel(1);
        ToTheFinish();
        Assert.Equal(0, Player.speed);
        Assert.False(SoundManager.instance.bgAudioSource.enabled);
        Assert.True(Player.transform.GetChild(6).GetComponent<Animator>().GetBool("isIdle"));
        Assert.True(EffectsController.instance.celebrationEffect.isPlaying);
        Assert.Contains("sound: victory", said);
        Run(2.4f);
        Assert.False(UIManager.instance.levelCompletePanel.activeSelf);
        Run(0.2f);
        Assert.True(UIManager.instance.levelCompletePanel.activeSelf);
        var camera = Object.FindObjectOfType<CameraFollow>().transform;
        // The camera ends near the course centre at x 1.5, facing back along z.
        Assert.InRange(camera.position.x, 1.5f, 2);
        Assert.True(camera.forward.z < 0);
    }

    [Fact]
    public void FinishingBehindTheRivalShowsLevelFailedAtOnce()
    {
        StartLevel(1);
        ToTheFinish(waitForRival: true);
        Assert.True(UIManager.instance.levelFailedPanel.activeSelf);
        Assert.Contains("sound: lose", said);
        Assert.False(EffectsController.instance.celebrationEffect.isPlaying);
    }

    [Fact]
    public void NextLoadsTheNextLevelAndCountsUp()
    {
        StartLevel(1);
        ToTheFinish();
        // Waiting 2.6 seconds lets the complete panel appear, so Next is on screen.
        Run(2.6f);
        Game.Tap("Next");
        Assert.Contains("ad: Next", said);
        Run(0.1f);
        // Scene 2, the TRUNK level, is built at the start of the frame after the tap.
        Assert.Equal(2, Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("level1", 1));
        Assert.Equal("Level 2", UIManager.instance.levelText.text);
    }

    [Fact]
    public void RetryReloadsTheSameLevel()
    {
        StartLevel(2);
        ToTheFinish(waitForRival: true);
        Game.Tap("Retry");
        Assert.Contains("ad: Retry", said);
        Run(0.1f);
        Assert.Equal(2, Scene);
        Assert.True(UIManager.instance.startPanel.activeSelf);
        // Retry writes no progress, so level1 still reads 1.
        Assert.Equal(1, PlayerPrefs.GetInt("level1", 1));
    }

    [Fact]
    public void SkipTakesTheRewardedAdAndSkipsWithoutTheNextAd()
    {
        StartLevel(1);
        ToTheFinish(waitForRival: true);
        Game.Tap("Skip");
        // The rewarded ad's call runs at once, giving the same result as Next without the
        // interstitial.
        Assert.Contains("ad: reward SkipLevel", said);
        Assert.DoesNotContain("ad: Next", said);
        Run(0.1f);
        Assert.Equal(2, Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("level1", 1));
        Assert.Equal("Level 2", UIManager.instance.levelText.text);
    }

    [Fact]
    public void PoolHandsOutInactiveCopiesThatFlyUpAndShrink()
    {
        Run(0.1f);
        var arrow = new GameObject("Arrow");
        arrow.AddComponent<ArrowMovement>().moveSpeed = 10;
        arrow.AddComponent<ScaleDown>();
        var pool = new GameObject("Pool").AddComponent<ObjectPooler>();
        pool.objectToPool = arrow;
        pool.amountToPool = 2;
        // The template is deactivated before the next frame, so the copies the pool makes are
        // inactive.
        arrow.SetActive(false);
        Run(0.02f);
        Assert.Equal(2, pool.pooledObjects.Count);
        var first = pool.GetPooledObject();
        // The first inactive copy is handed out; once both copies are active, there is none.
        Assert.Same(pool.pooledObjects[0], first);
        first.SetActive(true);
        Assert.Same(pool.pooledObjects[1], pool.GetPooledObject());
        pool.pooledObjects[1].SetActive(true);
        Assert.Null(pool.GetPooledObject());
        Run(1.02f);
        // At a speed of 10 for about one second, the copy rises close to 10 units.
        Assert.InRange(first.transform.position.y, 9.8f, 10.4f);
        Assert.Equal(0, first.transform.localScale.x);
    }
}
