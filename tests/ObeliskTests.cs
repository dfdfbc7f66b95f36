/*
 * Tests what follows a wave: moving to the obelisk, puzzle parts, breaking the obelisk in stages
 * against a clock, the Mofti enemy, star scores, the result and pause dialogs, and enemy
 * information panels. The wave ends through score.AddScore(5), and the jump-out, zoom and jump-in
 * animation events are fired by hand in their natural order. Saved progress lives in
 * PlayerPrefsManager, so tests set flags first and read stored stars or part flags after.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ObeliskTests : Level
{
    [Fact]
    public void Job27_WaveEndAndObelisk()
    {
        // The parts are placed before the wave ends, so they are there once the player reaches the
        // obelisk.
        PuzzlePartScript[] parts = PuzzleParts();
        GameObject enemy = Copy(EnemyPrefab<ObamaScript>(), 5f, -2f);
        magic.SetActiveCurMagic(MagicSystem.MagicsEnum.Bubble);
        Frame();

        // Scoring 5 ends the wave at once: the spawner stops, the active bubble is cancelled, the
        // player jumps out and is marked for the obelisk job.
        score.AddScore(5);
        Frame();
        Assert.False(score.enemySpawner.activeSelf);
        Assert.Equal(MagicSystem.MagicsEnum.Noting, magic.GetActiveCurMagic());
        Assert.True(playerSprite.GetBool("JumpOut"));
        Assert.True(player.isJobForObelisk);
        // One more frame clears the remaining enemy without dropping a coin.
        Frame();
        Assert.False(enemy);
        Assert.Empty(Object.FindObjectsOfType<CoinScript>());
        // The transition events are called in the clip order: leaving the level starts the zoom,
        // the zoom's completion puts the player on the obelisk level, and jumping in then shows
        // the clock hand and the obelisk health bar.
        player.IsOutOfLevel();
        Assert.True(score.forwardGroundAnimator.GetBool("ZoomIn"));
        forwardGround.SendZoomInComplateMessage();
        Assert.True(player.isOnObeliskLevel);
        player.JumpInComplate();
        Frame();
        Assert.True(clock.handGameObject.activeSelf);
        Assert.True(ui.obeliskBloodBarPanelGameObject.activeSelf);

        // Each tapped part is saved under world, level and part number, and the UI counter shows
        // one part found, then two.
        Host.Tap(parts[0].gameObject);
        Frame();
        Assert.True(PlayerPrefsManager.GetIsPuzzlePartCatched(1, 1, 1));
        Image counter = Object.FindObjectOfType<PuzzleFindedInUIPartScript>().GetComponent<Image>();
        Assert.Equal("finded1PartSpritePrefab", counter.sprite.name);
        Host.Tap(parts[1].gameObject);
        Frame();
        Assert.Equal("finded2PartSpritePrefab", counter.sprite.name);

        Host.Tap(obelisk.gameObject);
        Frame();
        Assert.True(playerSprite.GetBool("Attack"));
        playerSprite.GetComponent<PlayerSpriteAnimationEvents>().SendShootMessage();
        Host.Run(0.6f);
        // One shot takes the obelisk to 9, and four more hits to 5, halfway, where it shows the
        // small break sprite, advances curObeliskStep to 1 and hides the clock hand.
        Assert.Equal(9, obelisk.curHealth);
        for (int hit = 0; hit < 4; hit++)
            obelisk.HitToBullet();
        Assert.Same(obelisk.obeliskSmallBreakedSprite, obelisk.obeliskSpriteGameObject.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(1, score.curObeliskStep);
        Assert.False(clock.handGameObject.activeSelf);

        // The return trip must restart the spawner; on the second visit five more hits break it
        // fully, the UFO removes the villain, and the result dialog opens only at
        // ExitedAnimationEvent, saving 2 stars.
        BackToMainLevel();
        Assert.True(score.enemySpawner.activeSelf);
        Assert.False(player.isOnObeliskLevel);
        GoToObelisk();
        Assert.True(ui.obeliskBloodBarPanelGameObject.activeSelf);
        for (int hit = 0; hit < 5; hit++)
            obelisk.HitToBullet();
        Assert.Same(obelisk.obeliskFullBreakedSprite, obelisk.obeliskSpriteGameObject.GetComponent<SpriteRenderer>().sprite);
        Assert.True(ufo.GetComponent<Animator>().GetBool("StartRemovingEvil"));
        ufo.GetComponent<UFOScript>().RemoveEvilAnimationEvent();
        Assert.False(evil.gameObject.activeSelf);
        Assert.False(dialog.innerPanelGameObject.activeSelf);
        ufo.GetComponent<UFOScript>().ExitedAnimationEvent();
        Assert.True(dialog.innerPanelGameObject.activeSelf);
        Assert.Equal(2, PlayerPrefsManager.GetLevelStartNumber(1, 1));
    }

    [Fact]
    public void Job27_World3SwitchesTheVillainOff()
    {
        // Both parts are already found here; in world 3 the final hit turns the villain off at
        // once without the UFO animation and opens the dialog with 2 stars saved.
        Level level = new Level(3, 1);
        PlayerPrefsManager.SetIsPuzzlePartCatched(3, 1, 1, true);
        PlayerPrefsManager.SetIsPuzzlePartCatched(3, 1, 2, true);
        level.GoToObelisk();
        level.obelisk.curHealth = 1;
        level.obelisk.HitToBullet();
        Assert.False(level.evil.gameObject.activeSelf);
        Assert.False(level.ufo.GetComponent<Animator>().GetBool("StartRemovingEvil"));
        Assert.True(level.dialog.innerPanelGameObject.activeSelf);
        Assert.Equal(2, PlayerPrefsManager.GetLevelStartNumber(3, 1));
    }

    [Fact]
    public void Job27_ObeliskBreaksAndClock()
    {
        // Without the parts, reaching half health shows the small break sprite but leaves
        // curObeliskStep at 0; a further hit is ignored (health stays 5, no sound) until the clock
        // runs out at about 10.6 seconds and the step becomes 1.
        GoToObelisk();
        for (int hit = 0; hit < 5; hit++)
            obelisk.HitToBullet();
        Assert.Same(obelisk.obeliskSmallBreakedSprite, obelisk.obeliskSpriteGameObject.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(0, score.curObeliskStep);
        obelisk.GetComponent<AudioSource>().Stop();
        obelisk.HitToBullet();
        Assert.Equal(5, obelisk.curHealth);
        Assert.False(obelisk.GetComponent<AudioSource>().isPlaying);
        Host.Run(10.6f);
        Assert.Equal(1, score.curObeliskStep);
        Assert.False(clock.handGameObject.activeSelf);

        // When the clock runs out without reaching halfway, the first 11 clock parts are lit by 10
        // seconds; by 10.6 the obelisk is back to full health, the score 7 resets to 0 and the
        // player jumps out to replay the wave.
        Level again = new Level(1, 1);
        again.GoToObelisk();
        again.score.curScore = 7;
        again.obelisk.HitToBullet();
        Host.Run(10f);
        Assert.True(again.clock.timeGameObjects.Take(11).All(part => part.activeSelf));
        Host.Run(0.6f);
        Assert.Equal(again.obelisk.maxHealth, again.obelisk.curHealth);
        Assert.Equal(0, again.score.curScore);
        Assert.False(again.clock.handGameObject.activeSelf);
        Assert.True(again.playerSprite.GetBool("JumpOut"));
    }

    [Fact]
    public void Job27_TouchHandShowsWhileTheObeliskCanBeShot()
    {
        // The hand must be fully visible while the obelisk can be shot and fade out by step 2; two
        // frames let the fade reach 0.
        SpriteRenderer hand = Make<TouchHandOnObeliskScript>("TouchHand", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
        GoToObelisk();
        Assert.Equal(1f, hand.color.a);
        score.curObeliskStep = 2;
        Frame();
        Frame();
        Assert.Equal(0f, hand.color.a);
    }

    /// <summary>
    /// In the second stage, letting the clock run out leaves the score at 5 and the health at half;
    /// after returning, another 5 points end the wave again and stop the spawner.
    /// </summary>
    [Fact]
    public void Job27_UntouchedObeliskInTheSecondStageReplaysTheWave()
    {
        GoToObelisk();
        for (int hit = 0; hit < 5; hit++)
            obelisk.HitToBullet();
        Host.Run(10.6f);
        BackToMainLevel();
        GoToObelisk();
        Host.Run(10.6f);
        Assert.Equal(5, score.curScore);
        Assert.Equal(obelisk.maxHealth / 2, obelisk.curHealth);
        BackToMainLevel();
        score.AddScore(5);
        Assert.False(score.enemySpawner.activeSelf);
    }

    /// <summary>
    /// Builds a Mofti whose sprite child carries the animation events, makes it spawn a dog-tagged
    /// copy of an enemy prefab, and links the level's score to its animators so the wave end can
    /// drive it.
    /// </summary>
    MoftiScript Mofti(Level level)
    {
        GameObject moftiGameObject = WithChild("Mofti", typeof(Animator), typeof(SpriteRenderer), typeof(MoftiSpriteAnimationEvents));
        moftiGameObject.tag = "Mofti";
        moftiGameObject.transform.position = new Vector3(2f, -2f);
        moftiGameObject.AddComponent<BoxCollider2D>();
        Animator moftiAnimator = moftiGameObject.AddComponent<Animator>();
        MoftiScript mofti = moftiGameObject.AddComponent<MoftiScript>();
        mofti.dogGameObject = EnemyPrefab<ObamaScript>();
        mofti.dogGameObject.tag = "DogEnemy";
        mofti.targetGameObject = Host.Prefab("Target");
        mofti.scoreManager = level.score;
        Fill(mofti);
        level.score.moftiAnimator = moftiAnimator;
        level.score.moftiSpriteAnimator = moftiGameObject.transform.GetChild(0).GetComponent<Animator>();
        Frame();
        return mofti;
    }

    [Fact]
    public void Job28_Mofti()
    {
        Level level = new Level(2, 1);
        MoftiScript mofti = Mofti(level);
        mofti.GetComponent<Animator>().Play("ReadyAnimation");
        // After seven seconds the sprite animator has fired Attack; the spawn event then must
        // create one enemy tagged DogEnemy.
        Host.Run(7f);
        Assert.True(level.score.moftiSpriteAnimator.GetBool("Attack"));
        mofti.transform.GetChild(0).GetComponent<MoftiSpriteAnimationEvents>().SendSpawnEvent();
        Frame();
        Assert.Equal("DogEnemy", Assert.Single(Object.FindObjectsOfType<ObamaScript>()).tag);

        // Tapping Mofti parents the shared target marker to it and starts a player shot.
        Host.Tap(mofti.gameObject);
        Frame();
        Assert.Same(mofti.transform, GameManagerScript.targetGameObject.transform.parent);
        Assert.True(level.playerSprite.GetBool("Attack"));
        level.playerSprite.GetComponent<PlayerSpriteAnimationEvents>().SendShootMessage();
        Host.Run(0.3f);
        // One shot removes a twentieth of the bar, so scaling the current width by 20/19 gives the
        // full width; for example 0.95 * 20 / 19 = 1.0.
        float fullBar = mofti.healthBar.transform.localScale.x * 20 / 19;
        Assert.True(mofti.healthBar.transform.localScale.x < fullBar);

        // With canKillMofti false, 19 more hits leave Mofti alive; allowing kills, the twentieth
        // hit destroys it and clears the target.
        level.score.canKillMofti = false;
        for (int hit = 0; hit < 19; hit++)
            mofti.HitToBullet();
        Host.Run(0.1f);
        Assert.True(mofti);
        level.score.canKillMofti = true;
        mofti.HitToBullet();
        Host.Run(0.1f);
        Assert.False(mofti);
        Assert.True(GameManagerScript.targetGameObject == null);
        level.playerSprite.ResetTrigger("JumpOut");
        // Adding 5 minus the current score brings it to exactly 5, which must still make the
        // player jump out after Mofti is gone.
        level.score.AddScore(5 - level.score.curScore);
        Assert.True(level.playerSprite.GetBool("JumpOut"));
    }

    [Fact]
    public void Job28_MoftiLeavesAtTheFirstWaveAndDiesAtTheSecond()
    {
        Level level = new Level(2, 1);
        MoftiScript mofti = Mofti(level);
        GameObject tornado = Host.Prefab("Tornado");
        tornado.AddComponent<AudioSource>();
        tornado.AddComponent<BoxCollider2D>();
        tornado.AddComponent<TornadoScript>();
        // A tornado placed next to Mofti takes 7 of 20 points: the bar is at 13/20 of its full
        // width, so scale / 13 * 20 comes to 1 within 3 decimals.
        Copy(tornado, 1.5f, -2f);
        Frame();
        Assert.Equal(1f, mofti.healthBar.transform.localScale.x / 13 * 20, 3);

        // At the first wave end Mofti only leaves; the player waits until IsOutOfScene before
        // jumping out.
        level.score.AddScore(5);
        Assert.True(mofti.GetComponent<Animator>().GetBool("Exit"));
        Assert.False(level.playerSprite.GetBool("JumpOut"));
        mofti.IsOutOfScene();
        Assert.True(level.playerSprite.GetBool("JumpOut"));

        // With curObeliskStep at 1, the next wave end destroys Mofti instead.
        level.score.curObeliskStep = 1;
        level.score.AddScore(5);
        Host.Run(0.1f);
        Assert.False(mofti);

        Level beamLevel = new Level(2, 1);
        MoftiScript electrified = Mofti(beamLevel);
        beamLevel.magic.SetActiveCurMagic(MagicSystem.MagicsEnum.Electric);
        Host.Tap(electrified.gameObject);
        Frame();
        beamLevel.playerSprite.GetComponent<PlayerSpriteAnimationEvents>().SendElectricMagicMessage();
        Frame();
        Frame();
        // The electric sprite goes on the child renderer; Mofti survives 0.5 seconds and is gone
        // by 0.7.
        Assert.Same(electrified.electricStateSpritePrefab, electrified.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite);
        Host.Run(0.5f);
        Assert.True(electrified);
        Host.Run(0.2f);
        Assert.False(electrified);
    }

    /// <summary>
    /// Stars come from health, coins and both puzzle parts: 6 health, 20 coins and both parts give
    /// 3, each missing condition takes one away, and 1 health with 0 coins and one part gives 0.
    /// </summary>
    [Theory]
    [InlineData(6, 20, true, 3)]
    [InlineData(5, 20, true, 2)]
    [InlineData(6, 19, true, 2)]
    [InlineData(6, 20, false, 2)]
    [InlineData(1, 0, false, 0)]
    public void Job29_StarRules(int health, int coins, bool bothPuzzleParts, int stars)
    {
        PlayerPrefsManager.SetIsPuzzlePartCatched(1, 1, 1, true);
        PlayerPrefsManager.SetIsPuzzlePartCatched(1, 1, 2, bothPuzzleParts);
        score.curHealth = health;
        score.AddCoin(coins);
        gameManager.DisplayScoreDialog();
        Assert.Equal(stars, PlayerPrefsManager.GetLevelStartNumber(1, 1));
        // Within 2.2 seconds exactly as many star animators as stars saved must be inserting.
        Host.Run(2.2f);
        Assert.Equal(stars, dialog.scoreAnimators.Count(star => star.GetBool("StartInserting")));
    }

    [Fact]
    public void Job29_LevelResult()
    {
        // The win tune replaces the music and does not loop.
        AudioSource music = Object.FindObjectOfType<AllLevelBackgroundSoundScript>().GetComponent<AudioSource>();
        gameManager.DisplayScoreDialog();
        Assert.Equal("winBackgroundSoundClip", music.clip.name);
        Assert.False(music.loop);
        // After level 1-1, Next first shows hero information entry 9 and only its OK button leads
        // to LevelSelectLevel.
        Host.Click(dialog.nextButton);
        Assert.True(heroInformation.innerPanelGameObject.activeSelf);
        Assert.Same(heroInformation.informations[9].iconSprite, heroInformation.iconImage.sprite);
        Host.Click(heroInformation.okButton);
        Frame();
        Assert.Equal("LevelSelectLevel", SceneManager.GetActiveScene().name);

        // Next goes to LevelSelectLevel after level 2 and to WorldSelectLevel after level 5, the
        // last level here.
        foreach ((int levelNumber, string next) in new[] { (2, "LevelSelectLevel"), (5, "WorldSelectLevel") })
        {
            Level level = new Level(1, levelNumber);
            level.gameManager.DisplayScoreDialog();
            Host.Click(level.dialog.nextButton);
            Frame();
            Assert.Equal(next, SceneManager.GetActiveScene().name);
        }

        Level asked = new Level(1, 2);
        asked.gameManager.DisplayScoreDialog();
        // Retry and menu both ask first; No only closes the question, Yes after menu leads to
        // WorldSelectLevel.
        Host.Click(asked.dialog.retryButton);
        Assert.True(asked.question.innerPanelGameObject.activeSelf);
        Host.Click(asked.question.noButton);
        Assert.False(asked.question.innerPanelGameObject.activeSelf);
        Host.Click(asked.dialog.menuButton);
        Host.Click(asked.question.yesButton);
        Frame();
        Assert.Equal("WorldSelectLevel", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job30_Pause()
    {
        // Pausing stops time and sets the shared flag; closing restores both.
        Host.Click(ui.pauseButton);
        Assert.True(dialog.innerPanelGameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(GameManagerScript.gameIsPause);
        Host.Click(dialog.closeDialogButton);
        Assert.False(dialog.innerPanelGameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GameManagerScript.gameIsPause);

        // Next from the pause dialog asks first and disables closing until the question is
        // answered; Yes restores time scale before Level1-1 reloads.
        Host.Click(ui.pauseButton);
        Host.Click(dialog.nextButton);
        Assert.True(question.innerPanelGameObject.activeSelf);
        Assert.False(dialog.closeDialogButton.interactable);
        Host.Click(question.noButton);
        Assert.True(dialog.closeDialogButton.interactable);
        Host.Click(dialog.nextButton);
        Host.Click(question.yesButton);
        Frame();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("Level1-1", SceneManager.GetActiveScene().name);
        Assert.False(dialog);
    }

    [Fact]
    public void Job31_EnemyInformationInALevel()
    {
        // In world 2 level 1, the obelisk shows enemy information entry 11 after about a second,
        // stopping time and hiding the pause button until OK.
        Level level = new Level(2, 1);
        level.GoToObelisk();
        Host.Run(1.1f);
        Assert.True(level.enemyInformation.innerPanelGameObject.activeSelf);
        Assert.Same(level.enemyInformation.informations[11].iconSprite, level.enemyInformation.iconImage.sprite);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(level.ui.pauseButton.gameObject.activeSelf);
        Host.Click(level.enemyInformation.okButton);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(level.ui.pauseButton.gameObject.activeSelf);

        // Once entry 11 is marked displayed the panel stays closed; level 1-2 shows entry 7
        // instead.
        level = new Level(2, 1);
        PlayerPrefsManager.SetInformationDisplayed(11, true);
        level.GoToObelisk();
        Host.Run(1.1f);
        Assert.False(level.enemyInformation.innerPanelGameObject.activeSelf);

        level = new Level(1, 2);
        level.GoToObelisk();
        Host.Run(1.1f);
        Assert.Same(level.enemyInformation.informations[7].iconSprite, level.enemyInformation.iconImage.sprite);
    }
}
