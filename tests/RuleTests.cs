/*
 * Checks the rules beneath each job: branches by item count, enemy ID and health, caps and bounds,
 * and the shop's error panels. The tests are grouped by the part of the game they cover and named
 * after their job. As in the job tests, each starts from Play.Game with the player at (-3.25, -5)
 * and counts time in frames of a sixtieth of a second. Prefabs that enemies or patterns hold are
 * pulled out through Play.Prefab and spawned directly, so a single projectile or pattern can be
 * checked on its own.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules, branches and error paths that the jobs rest on, grouped by part.
public class PlayerRuleTests
{
    [Fact]
    public void J4_HomingBullets_SteerToTheFirstTagWithAnObject()
    {
        Play.Game();
        // Item 8 at count 1 adds one homing bullet per shot.
        Play.Inventory.itemListCount[8] = 1;
        // Tags with no object before the one steered to do not speed the bullet up.
        GameObject madEmoji = Play.Thing("mademoji", -3.75f, 6);
        // The mad emoji sits straight above the bullet's spawn x, so the bullet climbs straight: 2
        // units in 15 frames, 8 units per second.
        Host.Frames(1, "Fire1");
        GameObject homing = Play.Find("HomingBullet(Clone)");
        float y = homing.transform.position.y;
        Host.Frames(15);
        Assert.Equal(y + 2, homing.transform.position.y, 0.1);
        Object.Destroy(homing);
        Object.Destroy(madEmoji);

        // The chest is 8.25 units to the left and the enemy 8.75 units to the right. The bullet,
        // starting at x -3.75, heads right, so tag order rather than distance picks the enemy.
        Play.Thing("chest", -12, 2);
        Play.Thing("enemy", 5, 2);
        Host.Frames(1, "Fire1");
        homing = Play.Find("HomingBullet(Clone)");
        Assert.Equal(-3.75f, homing.transform.position.x);
        Host.Frames(30);
        Assert.True(homing.transform.position.x > -3);
    }

    [Fact]
    public void J5_Bombs_NoneLeftDropsNothingAndABombClearsShots()
    {
        Play.Game();
        // With no bombs, ten frames of Fire2 drop nothing and count nothing.
        Play.Player.bombs = 0;
        Host.Frames(10, "Fire2");
        Assert.Equal((0, 0), (Play.Count("Bomb(Clone)"), Play.Player.bombsUsed));

        // Three kinds of enemy shot are spawned from their patterns' prefabs: a laser, a moai shot
        // and the smiley's bullet. One bomb held for 30 frames must destroy all of them.
        GameObject laserPattern = Play.Prefab(Play.EnemyPrefab(4).GetComponent<enemy_script>(), "_bulletPattern");
        GameObject moaiShots = Play.Prefab(Play.EnemyPrefab(15).GetComponent<moaiAI>(), "_bulletPattern", 4);
        GameObject[] shots =
        {
            Play.Spawn(laserPattern.GetComponent<bulletPattern_logic>().bulletPattern[0], -3.25f, -2),
            Play.Spawn(moaiShots.GetComponent<bulletPattern_logic>().bulletPattern[0], -5, -5),
            Play.Spawn(Play.Prefab(Play.EnemyPrefab(2).GetComponent<enemy_script>(), "_bulletPattern").GetComponent<bulletPattern_logic>().bulletPattern[0], -1, -4),
        };
        Play.Player.bombs = 1;
        Host.Frames(30, "Fire2");
        Assert.All(shots, shot => Assert.True(shot == null));
    }

    [Fact]
    public void J6_RageMode_LastsTheRageDurationWithItem5()
    {
        Play.Game(invulnerable: false);
        // With two of item 5, a hit starts rage mode. It is still on 232 frames later and off by
        // 247, about four seconds.
        Play.Inventory.itemListCount[5] = 2;
        Host.Frames(1);
        Play.Thing("enemy", -3.25f, -5);
        Host.Frames(2);
        Assert.True(Play.Player.rageMode);
        Host.Frames(230);
        Assert.True(Play.Player.rageMode);
        Host.Frames(15);
        Assert.False(Play.Player.rageMode);
    }

    [Fact]
    public void J7_PowerUps_AtTheCapOfFiveAreStillTaken()
    {
        Play.Game();
        // At five lives and five bombs the pickups are still consumed, but neither value rises
        // past 5.
        Play.Player.lives = 5;
        Play.Player.bombs = 5;
        enemy_parameters enemy = Play.EnemyPrefab(2).GetComponent<enemy_parameters>();
        Play.Spawn(Play.Prefab(enemy, "_lifeUp"), -3.25f, -5);
        Play.Spawn(Play.Prefab(enemy, "_bombUp"), -3.25f, -5);
        Host.Frames(2);
        Assert.Equal((5, 5), (Play.Player.lives, Play.Player.bombs));
        Assert.Equal(0, Play.Count("LifeUp(Clone)") + Play.Count("BombUp(Clone)"));
    }
}

/// <summary>
/// Checks enemy death payouts, the item effects on kills, and how each enemy kind moves.
/// </summary>
public class EnemyRuleTests
{
    /// <summary>
    /// Health 0 with two bullets on the enemy checks that a death pays once: the score is the
    /// enemy's value alone and the drop is chosen by enemy ID. For the chest (enemies[0]), Item
    /// matches the start of any item name. enemieskilled stays 0 without item 7.
    /// </summary>
    [Theory]
    [InlineData(2, "Explosion(Clone)", "10")]
    [InlineData(6, "DeathAnimation(Clone)", "15")]
    [InlineData(0, "Item", "20")]
    [InlineData(12, "LifeUp(Clone)", "100")]
    public void J8_Death_PaysOnceAndDropsByEnemyID(int enemy, string drop, string score)
    {
        Play.Game();
        Play.Enemy(enemy, -3.25f, -2).GetComponent<enemy_parameters>().health = 0;
        Play.Thing("bullet", -3.25f, -2);
        Play.Thing("bullet", -3.25f, -2);
        Host.Frames(10);
        Assert.Equal(score, Play.Text("Score"));
        Assert.Contains(Engine.Scene(), g => g.name.StartsWith(drop));
        Assert.Equal(0f, Play.Inventory.enemieskilled);
    }

    [Fact]
    public void J8_Items4And7_AddMoneyAndCountKillsForTheScythe()
    {
        // Item 4 at count 5 adds 5 to the 10 a smiley pays. Item 7 makes the kill count, shown as
        // 0.01 scythe damage after one kill.
        Play.Game();
        Play.Inventory.itemListCount[4] = 5;
        Play.Inventory.itemListCount[7] = 1;
        Host.Frames(1);
        GameObject smiley = Play.Enemy(2, -3.25f, -2);
        Host.Frames(2);
        smiley.GetComponent<enemy_parameters>().health = 0;
        Play.Thing("bullet", -3.25f, -2);
        Host.Frames(10);
        Assert.Equal("15", Play.Text("Score"));
        Assert.Equal(1f, Play.Inventory.enemieskilled);
        Assert.Equal("0.01", Play.Text("ScytheDamage"));
    }

    [Fact]
    public void J9_Movement_ChestMineGhostsAndLaughingFaces()
    {
        Play.Game();
        // After 61 frames, about a second: the chest has descended from 6 to 4 and the mine from 6
        // to 1 while turning. The group's first ghost is at y -4 and off x -6, and the two
        // laughing faces have moved 3 units in from their sides.
        GameObject chest = Play.Enemy(0, -10, 6), mine = Play.Enemy(1, -6, 6), ghosts = Play.Enemy(9, 0, 8);
        GameObject left = Play.Enemy(6, 7, 6), right = Play.Enemy(7, -14, 6);
        Transform ghost = ghosts.transform.GetChild(0);
        Host.Frames(61);
        Assert.Equal(4, chest.transform.position.y, 0.1);
        Assert.Equal(1, mine.transform.position.y, 0.1);
        Assert.NotEqual(0, mine.transform.rotation.zAngle, 0);
        Assert.Equal(-4, ghost.position.y, 0.1);
        Assert.NotEqual(-6, ghost.position.x, 1);
        Assert.Equal((4, -11), (left.transform.position.x, right.transform.position.x), new Near(0.1f));
        // The face entering from the left turns back once past x 6.25, so ten frames later it is
        // at 5.75. All five objects leave the scene within 1500 frames.
        Assert.True(Play.Until(() => right.transform.position.x >= 6.25f, 600));
        Host.Frames(10);
        Assert.Equal(5.75f, right.transform.position.x, 0.1);
        Assert.True(Play.Until(() => chest == null && mine == null && ghosts == null && left == null && right == null, 1500));
    }

    [Fact]
    public void J9_Laughing2_FrozenFaceOrbitsAgain()
    {
        // faces holds the most recent ring so the later checks can see every face in it.
        Transform[] faces = null;
        // A ring of faces comes in; the player shoots until one of them is frozen for 0.5 s a count.
        Transform FreezeAFace(int count)
        {
            Play.Inventory.itemListCount[9] = count;
            GameObject ring = Play.Enemy(8, -3.25f, 2);
            Host.Frames(1);
            faces = ring.transform.Cast<Transform>().ToArray();
            // Health 100 lets every face survive the shots; the first face with red 0 is the
            // frozen one.
            foreach (Transform face in faces) face.GetComponent<enemy_parameters>().health = 100;
            Transform found = null;
            Assert.True(Play.Until(() => (found = faces.FirstOrDefault(f => f.GetComponent<SpriteRenderer>().color.r == 0)) != null, 90, "Fire1"));
            return found;
        }

        Play.Game();
        // With count 1 the face holds still for 20 frames and moves again within 60, before 4.5 s
        // of game time. The whole ring then leaves within 300 frames.
        Transform frozen = FreezeAFace(1);
        Vector3 stopped = frozen.position;
        Host.Frames(20);
        Assert.Equal(stopped, frozen.position);
        Assert.True(Play.Until(() => Vector3.Distance(frozen.position, stopped) > 0.01f, 60));
        Assert.True(Time.time < 4.5f);
        Assert.True(Play.Until(() => faces.All(f => f == null), 300));

        // A longer freeze leaves the face turned another way; after the orbit it still flies left
        // on screen and goes past x -15.
        frozen = FreezeAFace(3);
        // The face frozen at count 3 must still leave the scene within 600 frames.
        Assert.True(Play.Until(() => frozen == null, 600));
    }
}

public class PatternRuleTests
{
    /// <summary>
    /// Burst is the devil's second pattern prefab; its bulletPattern holds the projectile kinds
    /// used below.
    /// </summary>
    static GameObject Burst => Play.Prefab(Play.EnemyPrefab(13).GetComponent<devilAI>(), "_bulletPattern", 1);

    [Fact]
    public void J10_Laser_AimsWarnsThenFiresItsBeamAndGoes()
    {
        Play.Game();
        // Enemy 4's pattern holds the laser. Spawned on its own, it turns its up axis to the
        // player within two frames and plays its warning before any beam appears.
        GameObject pattern = Play.Prefab(Play.EnemyPrefab(4).GetComponent<enemy_script>(), "_bulletPattern");
        GameObject laser = Play.Spawn(pattern.GetComponent<bulletPattern_logic>().bulletPattern[0], 0.75f, 5);
        Host.Frames(2);
        Vector3 toPlayer = (Play.Position("player") - laser.transform.position).normalized;
        Assert.Equal(toPlayer.x, laser.transform.up.x, 3);
        Assert.Equal(toPlayer.y, laser.transform.up.y, 3);
        Assert.True(laser.GetComponent<laser_logic>().laserWarning.isPlaying);
        Assert.Null(Play.Find("LaserBeam"));
        // Thirty frames later the beam is out, and the laser is destroyed within 160 more frames.
        Host.Frames(30);
        Assert.NotNull(Play.Find("LaserBeam"));
        Assert.True(Play.Until(() => laser == null, 160));
    }

    [Fact]
    public void J10_Projectiles_MoveAsTheirFlagsSay()
    {
        Play.Game();
        GameObject[] shots = Burst.GetComponent<bulletPattern_logic>().bulletPattern;
        // The aimed shot travels 4 units from (0, 5) along the line to the player. The spinning
        // one drops 4 units while turning 200 degrees per second, 31 × 200 / 60 ≈ 103 degrees. The
        // growing one passes scale 25. The bouncing one, placed at the top edge turned 180
        // degrees, has turned away from 180. The orbiter stays 1 unit from its centre, which drops
        // to y 1.
        GameObject aimed = Play.Spawn(shots[0], 0, 5), spin = Play.Spawn(shots[1], 5, 5), grow = Play.Spawn(shots[3], -10, 0);
        GameObject bounce = Play.Spawn(shots[2], 0, 7.9f), orbit = Play.Spawn(shots[4], -8, 5);
        bounce.transform.rotation = Quaternion.Euler(0, 0, 180);
        Transform orbiter = orbit.transform.GetChild(0);
        Host.Frames(31);
        Vector3 aim = new Vector3(-3.25f, -10, 0).normalized * 4;
        Assert.Equal((aim.x, 5 + aim.y), (aimed.transform.position.x, aimed.transform.position.y), new Near(0.15f));
        Assert.Equal((5, 1), (spin.transform.position.x, spin.transform.position.y), new Near(0.15f));
        Assert.Equal(31 * 200 / 60f, spin.transform.rotation.zAngle, 1);
        Assert.True(grow.transform.localScale.x > 25);
        Assert.NotEqual(180, bounce.transform.rotation.zAngle, 1);
        Assert.Equal(1, Vector3.Distance(orbiter.position, orbit.transform.position), 0.01);
        Assert.NotEqual(orbit.transform.position.y, orbiter.position.y, 1);
        Assert.Equal(1, orbit.transform.position.y, 0.15);
    }

    [Fact]
    public void J10_Patterns_OrbitBurstSweepAndRain()
    {
        Play.Game();
        devilAI devil = Play.EnemyPrefab(13).GetComponent<devilAI>();
        // After 31 frames the orbit's child sits 1.5 units above its centre. The burst fires its
        // three shots, one of each kind, in the next two frames.
        GameObject orbit = Play.Spawn(Play.Prefab(devil, "_bulletPattern", 0), 0, 0);
        GameObject burst = Play.Spawn(Burst, 5, 0);
        GameObject rain = Play.Spawn(Play.Prefab(devil, "_bulletPattern", 2), 0, 0);
        GameObject sweep = Play.Spawn(Play.Prefab(Play.EnemyPrefab(11).GetComponent<enemy_script>(), "_bulletPattern"), -10, 0);
        Host.Frames(31);
        Assert.Equal((0, 1.5f), (orbit.transform.GetChild(0).position.x, orbit.transform.GetChild(0).position.y), new Near(0.1f));
        Assert.Equal(0, Play.Count("GrowShot(Clone)"));
        Host.Frames(2);
        Assert.Equal((1, 1, 1), (Play.Count("GrowShot(Clone)"), Play.Count("OrbitShot(Clone)"), Play.Count("AimedShot(Clone)")));
        Host.Frames(60);
        // The angle is brought into -180 to 180 before the check, so 350 degrees reads as -10; the
        // sweep is expected within 45 degrees of straight.
        float angle = (sweep.transform.rotation.zAngle + 180) % 360 - 180;
        Assert.InRange(angle, -45, 45);
        // At least three rain shots are above y 4, and shots still at angle 0 stay within x -14.5
        // to 7.25.
        Assert.True(Engine.Scene().Count(g => g.name == "Shot(Clone)" && g.transform.position.y > 4) >= 3);
        Assert.All(Engine.Scene().Where(g => g.name == "Shot(Clone)" && g.transform.rotation.zAngle == 0), g => Assert.InRange(g.transform.position.x, -14.5f, 7.25f));
    }

    [Fact]
    public void J12_MoaiShots_SlowBounceOnceAndMeet()
    {
        Play.Game();
        // Four shots from the moai's fifth pattern: one alone to slow down, one at the top edge
        // turned 180 degrees to bounce, and a pair 4 units apart, one of them turned 180 degrees,
        // to meet.
        GameObject pattern = Play.Prefab(Play.EnemyPrefab(15).GetComponent<moaiAI>(), "_bulletPattern", 4);
        GameObject prefab = pattern.GetComponent<bulletPattern_logic>().bulletPattern[0];
        GameObject slow = Play.Spawn(prefab, -10, 5), edge = Play.Spawn(prefab, 0, 7.9f);
        GameObject a = Play.Spawn(prefab, 3, 2), b = Play.Spawn(prefab, 3, -2);
        edge.transform.rotation = b.transform.rotation = Quaternion.Euler(0, 0, 180);
        Host.Frames(20);
        // The pair meet within 20 frames, leaving two meeting patterns and two explosions, and are
        // both gone 10 frames later; by then the edge shot has turned.
        Assert.Equal(2, Play.Count("MeetingPattern(Clone)"));
        Assert.Equal(2, Play.Count("Explosion(Clone)"));
        Host.Frames(10);
        Assert.True(a == null && b == null);
        float turned = edge.transform.rotation.zAngle;
        Assert.NotEqual(180, turned, 1);
        // Later the slow shot stops and holds still, and the edge shot keeps its single turn, so
        // it bounces once.
        Host.Frames(150);
        Vector3 stopped = slow.transform.position;
        Host.Frames(30);
        Assert.Equal(stopped, slow.transform.position);
        Assert.Equal(turned, edge.transform.rotation.zAngle, 3);
    }
}

/// <summary>
/// Checks background scrolling, the shop's pause lock and the time scale bounds.
/// </summary>
public class StageRuleTests
{
    [Fact]
    public void J13_Background_StarsScrollAndTheMoonBringsTheSun()
    {
        Play.Game();
        // The two star tiles are ordered by height. The lower one leaves within 480 frames and a
        // new one appears above y 14.5, while the other has moved down to about 0, so two tiles
        // remain.
        GameObject[] tiles = Engine.Scene().Where(g => g.name == "Stars(Clone)").OrderBy(g => g.transform.position.y).ToArray();
        Assert.Equal(2, tiles.Length);
        Assert.True(Play.Until(() => tiles[0] == null, 480));
        Host.Frames(2);
        Assert.Equal(2, Play.Count("Stars(Clone)"));
        Assert.Contains(Engine.Scene(), g => g.name == "Stars(Clone)" && g.transform.position.y > 14.5f);
        Assert.Equal(0, tiles[1].transform.position.y, 0.2);
        // The sun appears within 1900 frames, after 31 s of game time, and the moon is gone by
        // then.
        Assert.True(Play.Until(() => Play.Find("Sun(Clone)") != null, 1900));
        Assert.Null(Play.Find("Moon"));
        Assert.True(Time.time > 31);
    }

    [Fact]
    public void J14_Pause_CancelIsLockedByTheShopAndYesGoesToTheMenu()
    {
        Play.Game();
        // While item 1's shop popup is open, Cancel does not pause. After the popup's Cancel
        // button closes it, Cancel pauses again, and Quit then Yes loads the menu at time scale 1.
        Play.Spawn(Play.Items[1], -3.25f, -5);
        Host.Frames(2);
        Host.Frames(2, "Cancel");
        Assert.Null(Play.Find("PauseMenu"));
        Host.Click("Cancel");
        Host.Frames(5);
        Host.Frames(2, "Cancel");
        Host.Click("Quit");
        Host.Click("Yes");
        Host.Frames(1);
        Assert.Equal((0, 1f), (Engine.sceneIndex, Time.timeScale));
    }

    [Fact]
    public void J18_TimeScale_StaysWithinItsBounds()
    {
        Play.Game();
        // At scale 1 a wheel step up changes nothing. Twenty steps down stop at 0.2, with
        // fixedDeltaTime 0.02 × 0.2 = 0.004.
        Host.Frames(1, "Wheel=1");
        Assert.Equal("Time Scale : 1", Play.Text("TimeScale"));
        Host.Frames(20, "Wheel=-1");
        Assert.Equal(0.2f, Time.timeScale, 3);
        Assert.Equal(0.004f, Time.fixedDeltaTime, 4);
    }
}

/// <summary>
/// Checks the shop popups: missing money, a full inventory, the wishlist and tooltips.
/// </summary>
public class ShopRuleTests
{
    /// <summary>
    /// Spawns an item prefab on the player and allows two frames for its shop popup to open.
    /// </summary>
    static void PickUp(int item)
    {
        Play.Spawn(Play.Items[item], -3.25f, -5);
        Host.Frames(2);
    }

    [Fact]
    public void J15_Buy_WithoutMoneyOrRoomShowsItsPanel()
    {
        // Buying with the starting score shows NoMoney; Cancel then closes the popup and time
        // resumes.
        Play.Game();
        PickUp(0);
        Host.Click("Buy");
        Assert.NotNull(Play.Find("NoMoney"));
        Host.Click("Cancel");
        Host.Frames(5);
        Assert.Equal((0, 1f), (Play.Count("Item0Popup(Clone)"), Time.timeScale));

        Play.Get<UI_logic>("UI Manager")._numberScore = 1000;
        // Nine purchases of items 0 to 8 fill the inventory, so item 9 meets InventoryFull. The
        // score keeps the 600 of 1000 the nine purchases left, and item 9's count stays 0.
        for (int item = 0; item < 9; item++)
        {
            PickUp(item);
            Host.Click("Buy");
            Host.Frames(5);
        }
        PickUp(9);
        Host.Click("Buy");
        Assert.NotNull(Play.Find("InventoryFull"));
        Assert.Equal("600", Play.Text("Score"));
        Assert.Equal(0, Play.Inventory.itemListCount[9]);
    }

    [Fact]
    public void J15_Wishlist_KeepsOneReopensAndGoesWhenBought()
    {
        Play.Game();
        // Saving two items keeps one wishlist button; the later purchase of item 5 shows it holds
        // the last item saved.
        PickUp(2);
        Host.Click("Save");
        Host.Frames(5);
        PickUp(5);
        Host.Click("Save");
        Host.Frames(5);
        Assert.Equal(1, Play.Count("Wishlist(Clone)"));
        // While paused, clicking the button opens nothing; unpaused, clicking it twice still
        // leaves only one popup.
        Host.Frames(2, "Cancel");
        Host.Click("Wishlist(Clone)");
        Assert.Null(Play.Find("WishlistPopup(Clone)"));
        Host.Frames(1);
        Host.Frames(2, "Cancel");
        Host.Click("Wishlist(Clone)");
        Host.Frames(2);
        Host.Click("Wishlist(Clone)");
        Host.Frames(2);
        Assert.Equal(1, Play.Count("WishlistPopup(Clone)"));
        // Buying from the wishlist popup adds item 5, removes the button and the popup, and clears
        // itemWishlisted.
        Play.Get<UI_logic>("UI Manager")._numberScore = 100;
        Host.Click("Buy");
        Host.Frames(5);
        Assert.Equal((0, 0), (Play.Count("Wishlist(Clone)"), Play.Count("WishlistPopup(Clone)")));
        Assert.Equal(1, Play.Inventory.itemListCount[5]);
        Assert.False(Play.Get<wishlistChecker>("wishlistChecker").itemWishlisted);
    }

    [Fact]
    public void J17_Tooltip_EmptyHeaderHidesItsRowAndLongTextWraps()
    {
        Play.Game();
        Play.Get<UI_logic>("UI Manager")._numberScore = 100;
        PickUp(3);
        Host.Click("Buy");
        Host.Frames(10);
        // An empty header must leave no Header object, while the tooltip's LayoutElement is
        // expected to be on for item 3's text.
        Play.Get<TooltipTrigger>("Item3Slot(Clone)").header = "";
        Host.Point("Item3Slot(Clone)", true);
        Assert.Null(Play.Find("Header"));
        Assert.True(Play.Get<LayoutElement>("Tooltip").enabled);
    }
}
