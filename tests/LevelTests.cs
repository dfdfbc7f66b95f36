/*
 * Exercises level behaviour end to end through the inherited Level fixture and the Host driver:
 * which magic buttons a world and level show, the first-run tutorial, shooting, jumping, damage
 * and game over, coins, and choosing, paying for and timing magics. Each test works on the fields
 * the fixture exposes (player, score, dialog, magic and others) and checks results only after
 * Frame or Host.Run has let updates happen. Animation events are fired by hand with the Send
 * methods, so a test must call them in the same order the clips would.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Because the class derives from Level and xUnit builds a new instance for every test, each test
/// starts on its own default level; tests that need another world or level build an extra Level and
/// read that object's fields instead of the inherited ones.
/// </summary>
public class LevelTests : Level
{
    /// <summary>
    /// Each row gives a world, a level, the space-separated magic buttons expected in the scene,
    /// and the coin target text; for example world 3 level 2 must show only the electric and ice
    /// buttons and want "+100".
    /// </summary>
    [Theory]
    [InlineData(1, 1, "", "+20")]
    [InlineData(1, 3, "ElectricMagicButton", "+20")]
    [InlineData(1, 5, "ElectricMagicButton", "+20")]
    [InlineData(3, 2, "ElectricMagicButton IceMagicButton", "+100")]
    [InlineData(4, 1, "ElectricMagicButton IceMagicButton TornadoMagicButton", "+120")]
    [InlineData(2, 1, "ElectricMagicButton IceMagicButton TornadoMagicButton BubbleShootMagicButton", "+150")]
    [InlineData(2, 5, "ElectricMagicButton IceMagicButton TornadoMagicButton JetPackMagicButton BubbleShootMagicButton", "+150")]
    [InlineData(5, 3, "ElectricMagicButton IceMagicButton TornadoMagicButton JetPackMagicButton BubbleShootMagicButton", "+150")]
    public void Job15_LevelStart(int world, int levelNumber, string magicButtons, string coinTarget)
    {
        Level level = new Level(world, levelNumber);
        // Only buttons that GameObject.Find locates are counted, so a hidden or missing button is
        // simply absent from the list.
        string[] shown = new[] { "ElectricMagicButton", "IceMagicButton", "TornadoMagicButton", "JetPackMagicButton", "BubbleShootMagicButton" }
            .Where(name => GameObject.Find(name) != null).ToArray();
        // Split on an empty string yields one empty entry, which the Where drops, so the first row
        // expects no buttons at all; both sides are sorted so order in the data does not matter.
        Assert.Equal(magicButtons.Split(' ').Where(name => name != "").OrderBy(n => n), shown.OrderBy(n => n));
        Assert.Null(GameObject.Find("ObeliskBloodBarPanel"));
        Assert.Equal(coinTarget, level.dialog.scoreWantText.text);
        Assert.Same(level.player, GameManagerScript.playerScript);
        Assert.Same(level.obelisk, GameManagerScript.obeliskScript);
    }

    [Fact]
    public void Job15_TutorialShowsOncePausingTheGame()
    {
        // Clearing the flag for tutorial 1 makes it due again; the two runs bracket its appearance
        // between 1.4 and 1.6 seconds.
        PlayerPrefsManager.SetIsTutorialDisplayed(1, false);
        Host.Run(1.4f);
        Assert.False(tutorial.tutorialGameObjects[0].activeSelf);
        Host.Run(0.2f);
        Assert.True(tutorial.tutorialGameObjects[0].activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(GameManagerScript.gameIsPause);

        // Continue must undo all three effects of the tutorial at once: time scale back to 1,
        // pause flag off, panel hidden.
        Host.Click(tutorial.continueButton);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GameManagerScript.gameIsPause);
        Assert.False(tutorial.tutorialGameObjects[0].activeSelf);

        // The continue click above has marked the tutorial as shown, so a replay of world 1 level
        // 1 must not show it again.
        Level again = new Level(1, 1);
        Host.Run(2f);
        Assert.False(again.tutorial.tutorialGameObjects[0].activeSelf);
        // Level 1-2 is built before the flags for tutorials 1 to 4 are cleared, and the test
        // expects none of its tutorial objects to become active.
        Level other = new Level(1, 2);
        for (int tutorialNumber = 1; tutorialNumber <= 4; tutorialNumber++)
            PlayerPrefsManager.SetIsTutorialDisplayed(tutorialNumber, false);
        Host.Run(2f);
        Assert.DoesNotContain(other.tutorial.tutorialGameObjects, t => t.activeSelf);
    }

    /// <summary>
    /// Taps the enemy, checks the Attack trigger, then clears it and releases the bullet with the
    /// animation event directly; clearing the trigger lets the next call's GetBool check see a
    /// fresh tap. The 0.3 second run gives the bullet time to reach the target.
    /// </summary>
    GameObject Shoot(GameObject enemy)
    {
        Host.Tap(enemy);
        Frame();
        Assert.True(playerSprite.GetBool("Attack"));
        playerSprite.ResetTrigger("Attack");
        player.spriteAnimator.GetComponent<PlayerSpriteAnimationEvents>().SendShootMessage();
        Host.Run(0.3f);
        return enemy;
    }

    [Fact]
    public void Job16_Shooting()
    {
        // The enemy must survive the first shot and die on the second: score stays 0 after one hit
        // and becomes 1 after two, with a single coin, a single smoke effect and no bullet left
        // over.
        GameObject enemy = Copy(EnemyPrefab<ObamaScript>(2), 2f, -2f);
        Frame();
        Shoot(enemy);
        Assert.Same(enemy, GameManagerScript.targetGameObject);
        Assert.Equal(0, score.curScore);
        Assert.True(enemy);
        Shoot(enemy);
        Host.Run(0.1f);
        Assert.False(enemy);
        Assert.Equal(1, score.curScore);
        Assert.Single(Object.FindObjectsOfType<CoinScript>());
        Assert.Single(Object.FindObjectsOfType<DestroySmokeParticleScript>());
        Assert.Empty(Object.FindObjectsOfType<BulletScript>());
    }

    [Fact]
    public void Job16_StrayBulletExpiresAfterFiveSeconds()
    {
        // A bullet fired at nothing must still exist after 4 seconds and be gone by 5.1, so its
        // lifetime falls in that window.
        player.Shoot();
        Host.Run(4f);
        Assert.NotNull(Object.FindObjectOfType<BulletScript>());
        Host.Run(1.1f);
        Assert.Null(Object.FindObjectOfType<BulletScript>());
    }

    [Fact]
    public void Job16_DyingEnemyGivesOnePoint()
    {
        // Two bullet hits and an electric hit together must award one point and one coin, not one
        // per hit.
        GameObject enemy = Copy(EnemyPrefab<WitchScript>(1), 2f, -2f);
        Frame();
        enemy.SendMessage("HitToBullet");
        enemy.SendMessage("HitToBullet");
        enemy.SendMessage("HitToElectricMagic");
        Host.Run(1f);
        Assert.Equal(1, score.curScore);
        Assert.Single(Object.FindObjectsOfType<CoinScript>());
    }

    [Fact]
    public void Job17_Jumping()
    {
        // The first Space moves the player to the top ground and the second brings it back down,
        // each with its own animator flag.
        Host.Press(KeyCode.Space);
        Frame();
        Assert.True(player.isOnTopGround);
        Assert.True(player.GetComponent<Animator>().GetBool("JumpUp"));
        Host.Press(KeyCode.Space);
        Frame();
        Assert.False(player.isOnTopGround);
        Assert.True(player.GetComponent<Animator>().GetBool("JumpDown"));

        // With isOnObeliskLevel set, Space must not move the player up.
        player.isOnObeliskLevel = true;
        Host.Press(KeyCode.Space);
        Frame();
        Assert.False(player.isOnTopGround);

        // On Android the jump comes from the joystick button; a later Space press must leave the
        // player where it is, so keyboard input is ignored there.
        Level android = new Level(1, 5, RuntimePlatform.Android);
        Host.Click(android.player.jumpJoystickButton);
        Assert.True(android.player.isOnTopGround);
        Host.Press(KeyCode.Space);
        Frame();
        Assert.True(android.player.isOnTopGround);
    }

    [Fact]
    public void Job18_DamageAndGameOver()
    {
        // An EndOfScene collider at x = -12 with an enemy placed at -11.5 lets the enemy reach the
        // edge within one second, which costs one health.
        GameObject endOfScene = new GameObject("EndOfScene") { tag = "EndOfScene" };
        endOfScene.AddComponent<BoxCollider2D>().size = new Vector2(1f, 20f);
        endOfScene.AddComponent<EndOfSceneScript>();
        endOfScene.transform.position = new Vector3(-12f, 0f);
        float fullBar = player.healthBarGameObject.transform.localScale.x;
        GameObject enemy = Copy(EnemyPrefab<ObamaScript>(), -11.5f, 0f);
        Host.Run(1f);
        Assert.False(enemy);
        Assert.Equal(5, score.curHealth);
        // The bar scales with health out of 6: with a full bar of 1.2, losing one point leaves 1.2
        // / 6 * 5 = 1.0, checked to 4 decimals.
        Assert.Equal(fullBar / 6 * 5, player.healthBarGameObject.transform.localScale.x, 4);

        // At 1 health the next escaped enemy ends the game: the dialog opens, time stops, the
        // close button is hidden and the game-over icon shows; Next must restore time scale and
        // reload Level1-1.
        score.curHealth = 1;
        Copy(EnemyPrefab<ObamaScript>(), -11.5f, 0f);
        Host.Run(1f);
        Assert.True(dialog.innerPanelGameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(dialog.closeDialogButton.gameObject.activeSelf);
        Assert.Same(dialog.gameOverIconSpritePrefab, dialog.pauseLogoImage.sprite);
        Host.Click(dialog.nextButton);
        Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(dialog);
        Assert.Equal("Level1-1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job19_Coins()
    {
        // The coin used here is the one the enemy prefab drops, so its value and lifetime match
        // real drops.
        GameObject coinPrefab = EnemyPrefab<ObamaScript>().GetComponent<ObamaScript>().coinGameObjectPrefab;
        GameObject tapped = Copy(coinPrefab), untouched = Copy(coinPrefab, 3f, 0f);
        Frame();
        Host.Tap(tapped);
        // Tapping plays the pickup sound right away; after a second the coin is gone and 20 coins
        // are counted both in the text and in GetCurrentCoin.
        Assert.True(tapped.GetComponent<AudioSource>().isPlaying);
        Host.Run(1f);
        Assert.False(tapped);
        Assert.Equal("20", score.coinText.text);
        Assert.Equal(20, score.GetCurrentCoin());

        // By about 4 seconds the untouched coin blinks; 30 frames of alpha samples must hold both
        // 0 and 1. Two seconds later it is gone and the count stays 20, so an expired coin pays
        // nothing.
        Host.Run(3f);
        float[] alphas = Enumerable.Range(0, 30).Select(i => { Frame(); return untouched.GetComponent<SpriteRenderer>().color.a; }).ToArray();
        Assert.Contains(0f, alphas);
        Assert.Contains(1f, alphas);
        Host.Run(2f);
        Assert.False(untouched);
        Assert.Equal(20, score.GetCurrentCoin());

        GameObject caught = Copy(coinPrefab);
        // Setting isJobForObelisk makes a lying coin get collected without a tap, raising the
        // total from 20 to 40.
        player.isJobForObelisk = true;
        Host.Run(1f);
        Assert.False(caught);
        Assert.Equal(40, score.GetCurrentCoin());
    }

    [Fact]
    public void Job20_MagicChoiceAndReload()
    {
        Level level = new Level(1, 3);
        // Lowering the electric price to 10 lets a 10-coin gift afford exactly one use.
        level.magic.electricMagicWantScore = 10;
        AudioSource ready = level.magic.GetComponents<AudioSource>()[0];
        // After 5.1 seconds the reload is done and the ready sound plays, yet with 0 coins the
        // button stays disabled and a click selects nothing.
        Host.Run(5.1f);
        Assert.True(ready.isPlaying);
        Assert.False(level.ui.electricMagicButton.interactable);
        Host.Click(level.ui.electricMagicButton);
        Assert.Equal(MagicSystem.MagicsEnum.Noting, level.magic.GetActiveCurMagic());

        // The sound is stopped and one frame run so that the later isPlaying check proves the
        // ready sound does not replay just because coins arrived.
        level.score.AddCoin(10);
        ready.Stop();
        Frame();
        Assert.False(ready.isPlaying);
        Assert.True(level.ui.electricMagicButton.interactable);
        // Choosing the magic must take all 10 coins, reset its reload to 0 and copy the button
        // icon to the selection display.
        Host.Click(level.ui.electricMagicButton);
        Assert.Equal(MagicSystem.MagicsEnum.Electric, level.magic.GetActiveCurMagic());
        Assert.Equal(0, level.score.GetCurrentCoin());
        Assert.Equal(0f, level.magic.curElectricMagicReloadAmount);
        Assert.Same(level.ui.electricMagicButton.image.sprite, level.ui.magicSelectDisplayerSpriteRenderer.sprite);
        // The magic must still be active at 4.9 seconds and ended by 5.1, after which the ready
        // sound plays again.
        Host.Run(4.9f);
        Assert.Equal(MagicSystem.MagicsEnum.Electric, level.magic.GetActiveCurMagic());
        Host.Run(0.2f);
        Assert.Equal(MagicSystem.MagicsEnum.Noting, level.magic.GetActiveCurMagic());
        Assert.True(ready.isPlaying);
    }

    [Fact]
    public void Job20_NoChoiceWhilePausedOrAfterTheWave()
    {
        Host.Run(5.1f);
        // Selection is switched on and the button shown by hand so that only the pause flag can be
        // what blocks the click.
        ui.SetCanSelectMagics(true);
        GameManagerScript.gameIsPause = true;
        ui.electricMagicButton.gameObject.SetActive(true);
        Host.Click(ui.electricMagicButton);
        Assert.Equal(MagicSystem.MagicsEnum.Noting, magic.GetActiveCurMagic());

        GameManagerScript.gameIsPause = false;
        // Adding 5 to the score ends the wave; after that neither the button nor a direct
        // SetActiveCurMagic call may start a magic.
        score.AddScore(5);
        Host.Click(ui.electricMagicButton);
        Assert.Equal(MagicSystem.MagicsEnum.Noting, magic.GetActiveCurMagic());
        magic.SetActiveCurMagic(MagicSystem.MagicsEnum.Ice);
        Assert.Equal(MagicSystem.MagicsEnum.Noting, magic.GetActiveCurMagic());
    }

    [Fact]
    public void Job20_MagicAffordability()
    {
        // With ice priced at 10, 9 coins are not enough and 10 are; TimeBomb must still report
        // unaffordable with the same 10 coins.
        magic.iceMagicWantScore = 10;
        score.AddCoin(9);
        Assert.False(magic.CheckHasScoreForMagic(MagicSystem.MagicsEnum.Ice));
        score.AddCoin(1);
        Assert.True(magic.CheckHasScoreForMagic(MagicSystem.MagicsEnum.Ice));
        Assert.False(magic.CheckHasScoreForMagic(MagicSystem.MagicsEnum.TimeBomb));
        magic.SetActiveCurMagic(MagicSystem.MagicsEnum.Ice);
        // Tornado chosen 3 seconds into Ice replaces it and gets its own full window: still active
        // 4.9 seconds later and gone by 5.1.
        Host.Run(3f);
        magic.SetActiveCurMagic(MagicSystem.MagicsEnum.Tornado);
        Assert.Equal(MagicSystem.MagicsEnum.Tornado, magic.GetActiveCurMagic());
        Assert.Equal(0, score.GetCurrentCoin());
        Host.Run(4.9f);
        Assert.Equal(MagicSystem.MagicsEnum.Tornado, magic.GetActiveCurMagic());
        Host.Run(0.2f);
        Assert.Equal(MagicSystem.MagicsEnum.Noting, magic.GetActiveCurMagic());
    }

    [Fact]
    public void Job21_ElectricMagic()
    {
        // The enemy is built with 5, and the test expects the electric hit to swap its sprite,
        // push it within 0.2 seconds and kill it by 0.7, scoring one point but dropping no coin.
        Level level = new Level(1, 3);
        GameObject enemyPrefab = EnemyPrefab<TeoScript>(5);
        GameObject enemy = Copy(enemyPrefab, 2f, -2f);
        level.magic.SetActiveCurMagic(MagicSystem.MagicsEnum.Electric);
        Frame();
        Host.Tap(enemy);
        Frame();
        Assert.True(level.playerSprite.GetBool("ElectricMagic"));
        // The electric animation event is fired by hand, then two frames let the hit reach the
        // enemy before its sprite is read.
        level.playerSprite.GetComponent<PlayerSpriteAnimationEvents>().SendElectricMagicMessage();
        Frame();
        Frame();
        Assert.Same(enemyPrefab.GetComponent<TeoScript>().electricStateSpritePrefab, enemy.GetComponent<SpriteRenderer>().sprite);
        Vector3 stoodAt = enemy.transform.position;
        Host.Run(0.2f);
        Assert.NotEqual(stoodAt, enemy.transform.position);
        Assert.Equal(0, level.score.curScore);
        Host.Run(0.5f);
        Assert.False(enemy);
        Assert.Equal(1, level.score.curScore);
        Assert.Empty(Object.FindObjectsOfType<CoinScript>());
    }
}
