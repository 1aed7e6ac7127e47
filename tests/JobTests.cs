/*
 * Runs one xUnit test per player-facing job of the shmup example. Each test starts the menu or the
 * game through Play, then drives it with Host: clicks, inputs held for a number of frames, and
 * loops that wait for a condition. Play.Game leaves the player at (-3.25, -5) a second into the
 * stage, so shots and pickups placed there touch the player at once. A frame is a sixtieth of a
 * second, and the expected distances and timings below are worked out from that. The tests share
 * static engine state and one prefs file, which is why the assembly runs them one at a time.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each job of shared/JOBS.md, through the example's scenes.
public class JobTests
{
    [Fact]
    public void J1_MainMenu_PlayLoadsTheGameAndQuitEndsTheLoop()
    {
        Play.Menu();
        var output = new StringWriter();
        Host.Run(new StringReader("click Play\n1\n"), output);
        // The output ends with a newline, so the last piece of the split is empty and [^2] is the
        // last line written; after Play it must report scene 1.
        Assert.StartsWith("scene 1", output.ToString().Split('\n')[^2]);
        output = new StringWriter();
        Host.Run(new StringReader("click Quit\n60\n60\n"), output);
        // Trim drops the final newline, so Split counts only the lines written. The three input
        // lines after the click must give just two output lines, and Engine.quit must be set.
        Assert.Equal(2, output.ToString().Trim().Split('\n').Length);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void J2_Settings_ShowSaveAndComeBackOnTheNextRun()
    {
        Play.Menu();
        Host.Click("Options");
        Host.Frames(1);
        // With a fresh prefs file every control starts at its zero value. The resolution dropdown
        // lists one entry per Screen.resolutions item, with the current screen size selected.
        Assert.Equal(0, Play.Get<Slider>("Volume").value);
        Assert.Equal(0, Play.Get<TMP_Dropdown>("Graphics").value);
        Assert.False(Play.Get<Toggle>("Fullscreen").isOn);
        TMP_Dropdown resolutions = Play.Get<TMP_Dropdown>("Resolution");
        Assert.Equal(Screen.resolutions.Length, resolutions.options.Count);
        Assert.Equal(Screen.width + "x" + Screen.height, resolutions.options[resolutions.value].text);

        // Each control must reach the engine at once. Volume 0.1 reads as -20 dB on the mixer,
        // which is 20·log10(0.1). Graphics index 2 becomes the quality level, and resolution entry
        // 0 is expected to be 1280x720 in full screen.
        Host.Set("Volume", "0.1");
        Host.Set("Graphics", "2");
        Host.Set("Fullscreen", "1");
        Host.Set("Resolution", "0");
        Play.Get<settings_logic>("OptionsMenu").audioMixer.GetFloat("Volume", out float decibels);
        Assert.Equal(-20, decibels, 3);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.True(Screen.fullScreen);
        Assert.Equal((1280, 720), (Screen.width, Screen.height));

        // Restarting without deleting the prefs file checks that the three saved values come back;
        // resolution is not checked on this pass.
        Play.Menu(freshPrefs: false);
        Host.Click("Options");
        Host.Frames(1);
        Assert.Equal(0.1f, Play.Get<Slider>("Volume").value);
        Assert.Equal(2, Play.Get<TMP_Dropdown>("Graphics").value);
        Assert.True(Play.Get<Toggle>("Fullscreen").isOn);

        // From the pause menu, Options then Back must close the options panel with time scale back
        // at 1. Options then Main Menu must load scene 0, also at scale 1.
        Host.Click("Back");
        Host.Click("Play");
        Host.Frames(1);
        Host.Frames(1, "Cancel");
        Host.Click("Options");
        Host.Click("Back");
        Assert.Null(Play.Find("OptionsMenu"));
        Assert.Equal(1, Time.timeScale);
        Host.Frames(1);
        Host.Frames(1, "Cancel");
        Host.Click("Options");
        Host.Click("Main Menu");
        Host.Frames(1);
        Assert.Equal((0, 1f), (Engine.sceneIndex, Time.timeScale));
    }

    [Fact]
    public void J3_MoveAndFocus_SpeedDiagonalsClampAndHitbox()
    {
        Play.Game();
        // Speed 15 over 30 frames of a sixtieth of a second covers 7.5 units, taking x from -3.25
        // to 4.25.
        Host.Frames(30, "Horizontal=1");
        Assert.Equal(4.25f, Play.Position("player").x, 2);
        // Held diagonally, the same 7.5 units are split over both axes at 7.5/√2 ≈ 5.30 each, so
        // diagonal input is normalised rather than faster.
        Host.Frames(30, "Horizontal=-1", "Vertical=1");
        Assert.Equal(4.25f - 7.5f / System.MathF.Sqrt(2), Play.Position("player").x, 2);
        Assert.Equal(-5 + 7.5f / System.MathF.Sqrt(2), Play.Position("player").y, 2);
        // After 120 more frames up and left, the player stops at the field edge, (-13.5, 7.25),
        // however long the input is held.
        Host.Frames(120, "Horizontal=-1", "Vertical=1");
        Assert.Equal((-13.5f, 7.25f), (Play.Position("player").x, Play.Position("player").y));
        // Fire3 is focus: the hitbox sprite shows. The expected y says the first frame still moves
        // at full speed (15/60 = 0.25) and the other 59 at half speed, 7.5/60 each, so focus takes
        // hold one frame late.
        Host.Frames(60, "Fire3", "Vertical=-1");
        Assert.True(Play.Get<SpriteRenderer>("hitbox").enabled);
        Assert.Equal(7.25f - 0.25f - 59 * 7.5f / 60, Play.Position("player").y, 2);
        // One frame after Fire3 is released the hitbox hides and speed reads 15 again.
        Host.Frames(1);
        Assert.False(Play.Get<SpriteRenderer>("hitbox").enabled);
        Assert.Equal(15, Play.Player.speed);
    }

    [Fact]
    public void J4_Shoot_FireRateContainerFlightAndDamage()
    {
        Play.Game();
        // Sixty frames of Fire1 yield 9 to 11 SplitShot clones, about one every six frames. Each
        // clone is parented under Container, and every bullet_logic starts at damage 1.
        Host.Frames(60, "Fire1");
        int shots = Play.Count("SplitShot(Clone)");
        Assert.InRange(shots, 9, 11);
        Assert.Equal(shots, Play.Find("Container").transform.Cast<Transform>().Count(t => t.name == "SplitShot(Clone)"));
        Assert.All(Engine.Scene().SelectMany(g => g.GetComponents<bullet_logic>()), b => Assert.Equal(1, b.totalDamage));
        // Setting rageMode must scale the damage of bullets already in flight to 1.2 within one
        // frame.
        Play.Player.rageMode = true;
        Host.Frames(1);
        Assert.All(Engine.Scene().SelectMany(g => g.GetComponents<bullet_logic>()), b => Assert.Equal(1.2f, b.totalDamage, 4));
        // Waiting up to 400 frames for the TripleBullet clones to go, then finding no object
        // tagged bullet, shows that shots expire on their own.
        Assert.True(Play.Until(() => Play.Count("TripleBullet(Clone)") == 0, 400));
        Assert.DoesNotContain(Engine.Scene(), g => g.tag == "bullet");

        // Item 8's count sets how many homing bullets one shot adds: two here.
        Play.Inventory.itemListCount[8] = 2;
        Host.Frames(1, "Fire1");
        Assert.Equal(2, Play.Count("HomingBullet(Clone)"));
        // Holding Cancel for two frames pauses the game, so thirty frames of Fire1 must then add
        // only one SplitShot over the first count.
        Host.Frames(2, "Cancel");
        Host.Frames(30, "Fire1");
        Assert.Equal(shots + 1, Play.Count("SplitShot(Clone)"));
    }

    [Fact]
    public void J5_Bombs_DropCooldownDamageAndLifetime()
    {
        Play.Game();
        // The smiley (enemies[2]) is placed away from the player at (2, 0), so only the bomb can
        // reach it.
        GameObject smiley = Play.Enemy(2, 0, -1);
        // One frame of Fire2 drops a bomb: bombs go from 2 to 1 and bombsUsed counts it.
        Host.Frames(1, "Fire2");
        Assert.Equal((1, 1, true), (Play.Player.bombs, Play.Player.bombsUsed, Play.Player.damaged));
        Assert.Equal(1, Play.Count("Bomb(Clone)"));
        // Holding Fire2 until the smiley dies, up to 60 frames, must not drop a second bomb while
        // the first is active. The kill pays 10 to the score.
        Assert.True(Play.Until(() => smiley == null, 60, "Fire2"));
        Assert.Equal(1, Play.Player.bombs);
        Assert.Equal("10", Play.Text("Score"));
        // 180 frames later the bomb is gone and damaged is cleared.
        Host.Frames(180);
        Assert.Equal(0, Play.Count("Bomb(Clone)"));
        Assert.False(Play.Player.damaged);
        // After that cooldown a second bomb is allowed. The 200 held frames use up the last bomb,
        // leave bombs at 0 and outlast the bomb's lifetime, so none remains.
        Host.Frames(1, "Fire2");
        Host.Frames(200, "Fire2");
        Assert.Equal((0, 2), (Play.Player.bombs, Play.Player.bombsUsed));
        Assert.Equal(0, Play.Count("Bomb(Clone)"));
    }

    [Fact]
    public void J6_Hits_CostALifeThenInvulnerableAndTheLastEndsTheGame()
    {
        // Hits need the player vulnerable, so damaged is left false; the tagged objects are placed
        // on the player's spot.
        Play.Game(invulnerable: false);
        GameObject shot = Play.Thing("projectile", -3.25f, -5);
        Host.Frames(2);
        // A projectile costs a life (3 to 2) and is destroyed; rage mode stays off because there
        // is no item 5.
        Assert.Equal(2, Play.Player.lives);
        Assert.True(shot == null);
        Assert.False(Play.Player.rageMode);
        // An enemy touching during the following invulnerability costs nothing. The test expects
        // damaged still true 62 frames after the hit and cleared by 192.
        Play.Thing("enemy", -3.25f, -5);
        Host.Frames(60);
        Assert.Equal(2, Play.Player.lives);
        Assert.True(Play.Player.damaged);
        Host.Frames(130);
        Assert.False(Play.Player.damaged);

        // With lives forced to 1, a mine sets the death animation flag; 60 frames on the player is
        // gone, GameOver shows and time stops. LivesLost reads 2, counting the two hits: lives was
        // set by hand, so it is not 3 minus 0.
        Play.Player.lives = 1;
        Play.Thing("mine", -3.25f, -5);
        Host.Frames(2);
        Assert.True(Play.Get<Animator>("player").GetBool("death"));
        Host.Frames(60);
        Assert.Null(Play.Find("player"));
        Assert.NotNull(Play.Find("GameOver"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(("0", "0", "2"), (Play.Text("FinalScore"), Play.Text("BombsUsed"), Play.Text("LivesLost")));
    }

    [Fact]
    public void J7_PowerUps_RiseFallAndAddALifeOrABomb()
    {
        Play.Game();
        // Power-up prefabs come from the smiley's enemy_parameters fields. Both, spawned on the
        // player, are taken at once (lives 3 to 4, bombs 2 to 3) and leave no clone behind.
        enemy_parameters enemy = Play.EnemyPrefab(2).GetComponent<enemy_parameters>();
        Play.Spawn(Play.Prefab(enemy, "_lifeUp"), -3.25f, -5);
        Play.Spawn(Play.Prefab(enemy, "_bombUp"), -3.25f, -5);
        Host.Frames(2);
        Assert.Equal((4, 3), (Play.Player.lives, Play.Player.bombs));
        Assert.Equal(0, Play.Count("LifeUp(Clone)") + Play.Count("BombUp(Clone)"));

        // One spawned away from the player at (5, 0) rises above y 2 within 60 frames, then falls
        // below 0. It is destroyed within 400 more frames and adds nothing.
        GameObject bombUp = Play.Spawn(Play.Prefab(enemy, "_bombUp"), 5, 0);
        Host.Frames(60);
        Assert.True(bombUp.transform.position.y > 2);
        Assert.True(Play.Until(() => bombUp.transform.position.y < 0, 300));
        Assert.True(Play.Until(() => bombUp == null, 400));
        Assert.Equal(3, Play.Player.bombs);
    }

    [Fact]
    public void J8_EnemyDamage_HitsKillOnceAndPayOut()
    {
        // Seed 3 fixes Random so that the kill below gives exactly one power-up drop.
        Play.Game(seed: 3);
        GameObject smiley = Play.Enemy(2, -3.25f, -2);
        enemy_parameters enemy = smiley.GetComponent<enemy_parameters>();
        // Firing until the first hit lands takes health from 3 to 2, one damage per bullet, and
        // turns the sprite red for the flash.
        Assert.True(Play.Until(() => enemy.health < 3, 60, "Fire1"));
        Assert.Equal(2, enemy.health);
        Assert.Equal((1f, 0f), (smiley.GetComponent<SpriteRenderer>().color.r, smiley.GetComponent<SpriteRenderer>().color.g));
        // The health bar updates a frame later to health over 3.
        Host.Frames(1);
        Assert.Equal(enemy.health / 3, smiley.GetComponentInChildren<Slider>().value, 3);
        // Further fire kills it; the score and the single Explosion show the death paid out once.
        Assert.True(Play.Until(() => smiley == null, 120, "Fire1"));
        Assert.Equal("10", Play.Text("Score"));
        Assert.Equal(1, Play.Count("Explosion(Clone)"));
        Assert.Equal(1, Play.Count("BombUp(Clone)") + Play.Count("LifeUp(Clone)"));
    }

    [Fact]
    public void J9_EnemyMovement_SmileyDescendsWaitsLeavesAndFreezes()
    {
        Play.Game();
        // With item 9 at count 1, hits freeze: the sprite turns blue (red 0, blue 1). Health 100
        // keeps the smiley alive through the shots.
        Play.Inventory.itemListCount[9] = 1;
        GameObject smiley = Play.Enemy(2, -3.25f, 4);
        smiley.GetComponent<enemy_parameters>().health = 100;
        SpriteRenderer sprite = smiley.GetComponent<SpriteRenderer>();
        Assert.True(Play.Until(() => sprite.color.r == 0 && sprite.color.b == 1, 120, "Fire1"));
        // Frozen, it holds its y for 20 frames, then resumes descending within 200 frames and its
        // colour returns.
        float y = smiley.transform.position.y;
        Host.Frames(20);
        Assert.Equal(y, smiley.transform.position.y);
        Assert.True(Play.Until(() => smiley.transform.position.y < y, 200));
        Assert.Equal(1, sprite.color.r);

        // A fresh smiley from y 8 descends 3 units in about a second and waits at 5 for at least
        // 100 frames. It has dropped one unit more 80 frames later.
        smiley = Play.Enemy(2, 3, 8);
        Host.Frames(61);
        Assert.Equal(5, smiley.transform.position.y, 0.1);
        Host.Frames(100);
        Assert.Equal(5, smiley.transform.position.y, 0.1);
        Host.Frames(80);
        Assert.Equal(4, smiley.transform.position.y, 0.1);
        // Frozen on its slower second descent, it takes that speed up again afterwards.
        smiley.GetComponent<enemy_parameters>().health = 100;
        sprite = smiley.GetComponent<SpriteRenderer>();
        // Holding Horizontal=1 moves the player right toward the smiley at x 3 so Fire1 can reach
        // it. Once thawed it falls 1 unit in 60 frames, then leaves within 900 frames.
        Assert.True(Play.Until(() => sprite.color.r == 0, 120, "Fire1", "Horizontal=1"));
        Assert.True(Play.Until(() => sprite.color.r == 1, 60));
        y = smiley.transform.position.y;
        Host.Frames(60);
        Assert.Equal(y - 1, smiley.transform.position.y, 0.1);
        Assert.True(Play.Until(() => smiley == null, 900));
    }

    [Fact]
    public void J10_BulletPatterns_FireInOrderMoveAndExpire()
    {
        Play.Game();
        // enemies[3] spawned at y 8 brings out a ClockwisePattern as its own child after 62
        // frames. 60 frames later two shots are out and the pattern has turned 90 degrees; the
        // shots are parented to Container, not the pattern.
        GameObject smiley = Play.Enemy(3, -3.25f, 8);
        Host.Frames(62);
        GameObject pattern = Play.Find("ClockwisePattern(Clone)");
        Assert.Equal(smiley.transform, pattern.transform.parent);
        Host.Frames(60);
        Assert.Equal(2, Play.Count("Shot(Clone)"));
        Assert.Equal(90, pattern.transform.rotation.zAngle, 0);
        GameObject first = Play.Find("Shot(Clone)");
        Assert.Equal(Play.Find("Container").transform, first.transform.parent);
        // Waiting for the pattern to be destroyed, then checking Time.time past 11 s, shows the
        // pattern lasted at least that long into the run.
        Assert.True(Play.Until(() => pattern == null, 600));
        Assert.True(Time.time > 11);
    }

    [Fact]
    public void J11_Devil_DescendsAndChangesPatternAt180And100()
    {
        Play.Game();
        // The devil (enemies[13]) descends from y 9 to about 3 in 70 frames and is invincible
        // then, so a bullet touching it leaves health at 250.
        GameObject devil = Play.Enemy(13, -3.25f, 9);
        enemy_parameters health = devil.GetComponent<enemy_parameters>();
        Host.Frames(70);
        Assert.Equal(3, devil.transform.position.y, 0.15);
        Assert.True(health.invincible);
        Play.Thing("bullet", devil.transform.position.x, devil.transform.position.y);
        Host.Frames(2);
        Assert.Equal(250, health.health);
        Assert.NotNull(Play.Find("OrbitPattern(Clone)"));
        // 60 frames later it can be hit. Forcing health to 180 ends the orbit pattern within 31
        // frames, makes it invincible and moves it to x -6.25. 150 frames after that the burst
        // pattern runs and it is vulnerable again.
        Host.Frames(60);
        Assert.False(health.invincible);
        health.health = 180;
        Host.Frames(31);
        Assert.Null(Play.Find("OrbitPattern(Clone)"));
        Assert.True(health.invincible);
        Assert.Equal(-6.25f, devil.transform.position.x, 1);
        Host.Frames(150);
        Assert.False(health.invincible);
        Assert.NotNull(Play.Find("BurstPattern(Clone)"));
        // At health 100 it moves to about (-5.05, 1.8) within 200 frames and starts the rain
        // pattern.
        health.health = 100;
        Host.Frames(200);
        Assert.Equal((-5.05f, 1.8f), (devil.transform.position.x, devil.transform.position.y), new Near(0.1f));
        Assert.NotNull(Play.Find("Rain(Clone)"));
    }

    [Fact]
    public void J12_Moai_PhasesChangeAtTheirThresholds()
    {
        Play.Game();
        // Each health value set below crosses a threshold of the moai (enemies[15]). 375 brings
        // the dive and then the counter pattern; 275 a move to (-3.25, 5) with falling pieces; 200
        // a move to (-1.25, 4); 125 a warning marker followed by the shot pattern.
        GameObject moai = Play.Enemy(15, -3.25f, 9);
        enemy_parameters health = moai.GetComponent<enemy_parameters>();
        Host.Frames(180);
        Assert.NotNull(Play.Find("ClockwisePattern(Clone)"));
        health.health = 375;
        Assert.True(Play.Until(() => Play.Find("DivePattern(Clone)") != null, 120));
        Host.Frames(120);
        Assert.NotNull(Play.Find("CounterPattern(Clone)"));
        health.health = 275;
        Host.Frames(240);
        Assert.Equal((-3.25f, 5f), (moai.transform.position.x, moai.transform.position.y), new Near(0.05f));
        Assert.NotNull(Play.Find("MoaiPieces(Clone)"));
        health.health = 200;
        Host.Frames(240);
        Assert.Equal((-1.25f, 4f), (moai.transform.position.x, moai.transform.position.y), new Near(0.05f));
        health.health = 125;
        Assert.True(Play.Until(() => Play.Find("WarningMarker(Clone)") != null, 120));
        Assert.True(Play.Until(() => Play.Find("MoaiShotPattern(Clone)") != null, 240));
    }

    [Fact]
    public void J13_Stage_WavesBossesThemesAndTheWin()
    {
        Play.Game();
        // The stage theme plays from the start; the mad emoji arrives within 6000 frames, but not
        // before 88 s of game time.
        var spawner = Play.Get<respawn_script>("SpawnManager");
        Assert.True(spawner.stageTheme.isPlaying);
        Assert.True(Play.Until(() => GameObject.FindGameObjectWithTag("mademoji") != null, 6000));
        Assert.True(Time.time > 88);
        // Once the mad emoji is destroyed, the devil has not come 170 frames later and is expected
        // by 190.
        Object.Destroy(GameObject.FindGameObjectWithTag("mademoji"));
        Host.Frames(170);
        Assert.Null(GameObject.FindGameObjectWithTag("devilemoji"));
        Host.Frames(20);
        Object.Destroy(GameObject.FindGameObjectWithTag("devilemoji"));
        // Spinning smileys follow the devil. When the stage theme stops no enemy is left, and the
        // boss theme plays.
        Assert.True(Play.Until(() => Play.Count("SpinningSmiley(Clone)") > 0, 300));
        Assert.True(Play.Until(() => !spawner.stageTheme.isPlaying, 6000));
        Assert.Null(GameObject.FindGameObjectWithTag("enemy"));
        Assert.True(spawner.bossTheme.isPlaying);
        // The moai appears between 400 and 440 frames after that. Once it is gone, the win screen
        // shows within 3 frames with time stopped.
        Host.Frames(400);
        Assert.Null(Play.Find("moaiEmoji(Clone)"));
        Assert.True(Play.Until(() => Play.Find("moaiEmoji(Clone)") != null, 40));
        Object.Destroy(Play.Find("moaiEmoji(Clone)"));
        Assert.True(Play.Until(() => Play.Find("WinScreen") != null, 3));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void J14_HudAndPause_FollowThePlayerAndCancelToggles()
    {
        Play.Game();
        // The HUD line that Host.Status returns reflects score, lives and bombs a frame after they
        // change.
        Play.Get<UI_logic>("UI Manager")._numberScore = 42;
        Play.Player.lives = 4;
        Play.Player.bombs = 1;
        Host.Frames(1);
        Assert.Contains("score 42  hearts 4  bombs 1", Host.Status());
        // Cancel pauses with time scale 0 and Quit opens a warning on top; one more Cancel closes
        // both and resumes.
        Host.Frames(1, "Cancel");
        Assert.NotNull(Play.Find("PauseMenu"));
        Assert.Equal(0, Time.timeScale);
        Host.Click("Quit");
        Assert.NotNull(Play.Find("QuitWarning"));
        Host.Frames(1);
        Host.Frames(1, "Cancel");
        Assert.Null(Play.Find("PauseMenu"));
        Assert.Null(Play.Find("QuitWarning"));
        Assert.Equal(1, Time.timeScale);

        // With one life and damaged cleared, an enemy on the player ends the game within 70
        // frames. bossKilled is set before Retry to check that the reload clears it, along with
        // lives back to 3 and time scale 1.
        Play.Player.lives = 1;
        Play.Player.damaged = false;
        Play.Thing("enemy", -3.25f, -5);
        Host.Frames(70);
        Play.Get<respawn_script>("SpawnManager").bossKilled = true;
        Host.Click("Retry");
        Host.Frames(1);
        Assert.Equal((1, 3, 1f), (Engine.sceneIndex, Play.Player.lives, Time.timeScale));
        Assert.False(Play.Get<respawn_script>("SpawnManager").bossKilled);
    }

    [Fact]
    public void J15_Shop_PickUpBuyAndClose()
    {
        Play.Game();
        // Touching item 3 opens its shop popup, stops time and sets optionsLock, which keeps
        // Cancel from pausing. An object tagged minibomb is expected while the popup is open.
        Play.Get<UI_logic>("UI Manager")._numberScore = 100;
        Play.Spawn(Play.Items[3], -3.25f, -5);
        Host.Frames(2);
        Assert.NotNull(Play.Find("Item3Popup(Clone)"));
        Assert.NotNull(GameObject.FindGameObjectWithTag("minibomb"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Get<pause_game>("PauseManager").optionsLock);
        // Buying costs 30 of the 100 score and puts the item's slot under Slot0 with count 1. It
        // also closes the popup, restores time and releases the lock.
        Host.Click("Buy");
        Host.Frames(5);
        Assert.Null(Play.Find("Item3Popup(Clone)"));
        Assert.Null(GameObject.FindGameObjectWithTag("minibomb"));
        Assert.Equal("70", Play.Text("Score"));
        Assert.Equal("1", Play.Text("Count"));
        Assert.Equal(Play.Find("Slot0").transform, Play.Find("Item3Slot(Clone)").transform.parent);
        Assert.Equal((1f, false), (Time.timeScale, Play.Get<pause_game>("PauseManager").optionsLock));
    }

    [Fact]
    public void J16_ItemEffects_CountsFeedTheStatsAndTheFedora()
    {
        Play.Game();
        Play.Get<UI_logic>("UI Manager")._numberScore = 1000;
        // Each purchase gets two frames for the popup to open and ten for it to close; a large
        // score covers all three.
        foreach (int id in new[] { 0, 0, 3 })
        {
            Play.Spawn(Play.Items[id], -3.25f, -5);
            Host.Frames(2);
            Host.Click("Buy");
            Host.Frames(10);
        }
        // Counts are kept at the item's index. Two of item 0 give bulletdamage 0.2, and item 3
        // shows the fedora.
        Assert.Equal(new[] { 2, 0, 0, 1 }, Play.Inventory.itemListCount.Take(4));
        Assert.Equal(0.2f, Play.Inventory.bulletdamage, 4);
        Assert.True(Play.Get<SpriteRenderer>("Fedora").enabled);
        // The fedora circles the player at radius 1.5: its offset changes in y over 30 frames
        // while its length stays 1.5.
        Vector3 before = Play.Position("Fedora") - Play.Position("player");
        Host.Frames(30);
        Vector3 after = Play.Position("Fedora") - Play.Position("player");
        Assert.Equal(1.5f, after.magnitude, 2);
        Assert.NotEqual(before.y, after.y, 2);

        // A projectile at the fedora is destroyed and hides it, and a second one then passes. A
        // second later the timer reads 19, counting down from 20. The fedora returns within 1200
        // frames (twenty seconds) with the timer back at 20.
        GameObject shot = Play.Thing("projectile", Play.Position("Fedora").x, Play.Position("Fedora").y);
        Host.Frames(2);
        Assert.True(shot == null);
        Assert.False(Play.Get<SpriteRenderer>("Fedora").enabled);
        shot = Play.Thing("projectile", Play.Position("Fedora").x, Play.Position("Fedora").y);
        Host.Frames(2);
        Assert.True(shot != null);
        Host.Frames(60);
        Assert.Equal("19", Play.Text("FedoraTimer"));
        Assert.True(Play.Until(() => Play.Get<SpriteRenderer>("Fedora").enabled, 1200));
        Host.Frames(1);
        Assert.Equal("20", Play.Text("FedoraTimer"));
    }

    [Fact]
    public void J17_Tooltips_ShowAtTheMouseAndHide()
    {
        Play.Game();
        Play.Get<UI_logic>("UI Manager")._numberScore = 100;
        // After item 9 is bought, pointing at its slot shows the tooltip with its header and
        // content.
        Play.Spawn(Play.Items[9], -3.25f, -5);
        Host.Frames(2);
        Host.Click("Buy");
        Host.Frames(10);
        Host.Point("Item9Slot(Clone)", true);
        // The tooltip sits at the mouse, and its pivot keeps it off the screen edge. Pivot x 1.1
        // near the right puts the box wholly left of the pointer; pivot y -0.1 near the bottom
        // puts it wholly above.
        Host.Frames(1, "mouse=1800,540");
        Assert.Equal(("Frost", "Hits freeze enemies"), (Play.Text("Header"), Play.Text("Content")));
        RectTransform tooltip = Play.Get<RectTransform>("Tooltip");
        Assert.Equal((1.1f, 0.5f), (tooltip.pivot.x, tooltip.pivot.y));
        Assert.Equal((1800f, 540f), (tooltip.position.x, tooltip.position.y));
        Host.Frames(1, "mouse=960,60");
        Assert.Equal((0.5f, -0.1f), (tooltip.pivot.x, tooltip.pivot.y), new Near(0.001f));
        // Pointer exit removes the tooltip object.
        Host.Point("Item9Slot(Clone)", false);
        Assert.Null(Play.Find("Tooltip"));
    }

    [Fact]
    public void J18_TimeScale_WheelStepsTheScaleAndQuittingResetsIt()
    {
        Play.Game();
        // Each wheel step down takes 0.1 off the time scale, so two steps give 0.8. fixedDeltaTime
        // follows as 0.02 times the scale, 0.016.
        Host.Frames(1, "Wheel=-1");
        Host.Frames(1, "Wheel=-1");
        Assert.Equal(0.8f, Time.timeScale, 3);
        Assert.Equal(0.016f, Time.fixedDeltaTime, 4);
        Assert.Equal("Time Scale : 0.8", Play.Text("TimeScale"));
        // One step up gives 0.9 on the label.
        Host.Frames(1, "Wheel=1");
        Assert.Equal("Time Scale : 0.9", Play.Text("TimeScale"));
        // Quitting restores scale 1 and fixedDeltaTime 0.02 and ends the loop.
        Application.Quit();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.02f, Time.fixedDeltaTime);
        Assert.True(Engine.quit);
    }
}
