// One short test a job of shared/JOBS.md, through the example's levels and the stand-in's frames,
// then the rules that the jobs rest on. The engine's state is static, so tests run one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test drives the game only through Start and Run, then checks printed lines, GUI.drawn,
/// Host.objects or component fields. xUnit builds a new instance for every test, so output starts
/// empty each time.
/// </summary>
public class JobTests {
    /// <summary>
    /// Start points Console output here. Run returns only the text added during its own lines, so
    /// an assertion never sees text from earlier frames.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>Loads the level and runs its first frame; returns what was printed.</summary>
    string Start(int level) {
        // Console output must be redirected before the level loads, so that load messages and the
        // first frame's prints end up in output.
        Console.SetOut(output);
        Levels.Register();
        // playerCount is static, so it would otherwise keep a count from an earlier test. The
        // portal tests expect it to read 0 until a player stands in a portal.
        NextLevelPortal.playerCount = 0;
        Host.Load(level);
        // One frame with no input draws the first screen; for level 0 that is "gui: BG GGJ".
        Program.Step("");
        return output.ToString();
    }

    /// <summary>Runs lines of input as the example reads them; returns what they printed.</summary>
    string Run(params string[] lines) {
        // This is the builder's length before these lines run. If 120 characters were already
        // printed, from is 120 and Substring returns only what these lines added.
        int from = output.GetStringBuilder().Length;
        // Each line goes to one Step call. As UnknownInputWordSkipsTheLine shows, one unknown word
        // makes the whole line do nothing.
        foreach (var line in lines)
            Program.Step(line);
        return output.ToString().Substring(from);
    }

    /// <summary>
    /// Loads the menu level and sets State directly, which skips the splash screens. State 3 is the
    /// state the splash test reaches, where MenuTex is drawn.
    /// </summary>
    MenuScript StartMenu(int state) {
        Start(0);
        var menu = Get<MenuScript>("Menu");
        menu.State = state;
        return menu;
    }

    /// <summary>
    /// First throws when no object has the name. When several objects share a name, the earliest
    /// one is returned.
    /// </summary>
    static GameObject Find(string name) { return Host.objects.First(o => o.name == name); }
    static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
    static GameController Game { get { return GameController.Get; } }
    /// <summary>
    /// Keeps y at 0. The tests place Dark objects at z 0 and Light objects at z 10.
    /// </summary>
    static void Place(string name, float x, float z) { Find(name).transform.position = new Vector3(x, 0, z); }

    [Fact]
    public void SplashScreensStepToTheMenuOnAnyKey() {
        Assert.Contains("gui: BG GGJ", Start(0));
        // Keys, a click and empty frames step through the splash screens until the menu's State is
        // 3.
        string shown = Run("W", "W", "click:5,5", "", "D");
        Assert.Contains("gui: BG Tut_Earphones", shown);
        Assert.Contains("gui: BG Tut_collision", shown);
        Assert.Contains("gui: TitleTex MenuTex [576.6,318,284,165]", shown);
        Assert.Equal(3, Get<MenuScript>("Menu").State);
    }

    [Fact]
    public void PlayLoadsLevel1() {
        StartMenu(3);
        // A click at (700,400) on the menu loads level 1, and Application.loadedLevel records it.
        Assert.Contains("level 1 Level1 loaded", Run("click:700,400"));
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void ControlsScreenShowsUntilAnyKey() {
        var menu = StartMenu(3);
        Assert.Contains("gui: BG Tut_controls", Run("click:700,550", ""));
        Run("S");
        Assert.Equal(3, menu.State);
    }

    [Fact]
    public void QuitShowsTheCreditsAndQuitsFiveSecondsLater() {
        StartMenu(3);
        Assert.Contains("gui: BG Credits", Run("click:700,700", ""));
        Assert.False(Host.quit);
        float shown = Time.time;
        // The 400-frame cap ends the loop even if quitting never happens. The range of 4.9 to 5.1
        // seconds allows for frame-sized error in Time.time.
        for (int i = 0; i < 400 && !Host.quit; i++)
            Run("");
        Assert.True(Host.quit);
        Assert.InRange(Time.time - shown, 4.9f, 5.1f);
    }

    [Fact]
    public void LevelStartJoinsItsPartsAndPlaysTheMusic() {
        string shown = Start(1);
        Assert.Contains("sound: play Music (pan 0)", shown);
        Assert.DoesNotContain("error", shown);
        Assert.Same(Get<CameraController>("Game Controller"), Game.cameraController);
        var sources = Find("Game Controller").components.OfType<AudioSource>().ToList();
        // There are three sources on the controller. The third has pan 0 and panLevel 1, matching
        // the "Music (pan 0)" line.
        Assert.Equal(new float[] { -1, 1, 0 }, sources.Select(s => s.pan));
        Assert.Equal(new float[] { 0, 0, 1 }, sources.Select(s => s.panLevel));
        Assert.Equal(2, Time.timeScale);
    }

    [Fact]
    public void GameControllerLogsAnErrorForEachMissingPart() {
        Start(0);
        // A controller on a bare object has none of its parts, so it logs four errors. No Run
        // follows, so the whole output is checked.
        new GameObject("Game Controller").AddComponent<GameController>();
        Assert.Contains("error: NO CAMERA CONTROLLER ATTACHED", output.ToString());
        Assert.Contains("error: NO PLAYER CONTROLLER ATTACHED", output.ToString());
        Assert.Contains("error: DARK PLAYER NOT ASSIGNED", output.ToString());
        Assert.Contains("error: LIGHT PLAYER NOT ASSIGNED", output.ToString());
    }

    [Fact]
    public void HeartsShowTheHealthCentred() {
        Start(1);
        // At health 2, three hearts are drawn: two full and one empty. The first starts at 835 and
        // the last ends at 1085, and (835+1085)/2 = 960, the middle of the 1920-wide background.
        Game.health = 2;
        Run("");
        var hearts = GUI.drawn.Where(d => d.name.StartsWith("Health")).ToList();
        Assert.Equal(new[] { "Health_full", "Health_full", "Health_empty" }, hearts.Select(h => h.name));
        Assert.Equal(new Rect(835, 504.5f, 80, 71), hearts[0].rect);
        Assert.Equal(1085, hearts[2].rect.x + hearts[2].rect.width);
    }

    [Fact]
    public void HeartbeatBackgroundCoversTheScreen() {
        Start(1);
        Assert.Contains(("HeartBeatBackground", new Rect(0, 0, 1920, 1080)), GUI.drawn);
    }

    [Fact]
    public void CamerasSplitTheScreenAndScrollNearTheEdge() {
        Start(1);
        Camera dark = Get<Camera>("Camera 01"), light = Get<Camera>("Camera 02");
        Assert.Equal(new Rect(0, 0, 1, 0.5f), dark.rect);
        Assert.Equal(new Rect(0, 0.5f, 1, 0.5f), light.rect);
        // After 60 frames of D the dark camera has not moved. After 30 more, both cameras have
        // scrolled.
        Run("60 D");
        Assert.Equal(0, dark.transform.position.x);
        Run("30 D");
        Assert.True(dark.transform.position.x > 0 && light.transform.position.x > 0);
    }

    [Fact]
    public void MoveRefusedBeyondTheCameraDistancePushesBack() {
        Start(1);
        // After 200 frames of LeftArrow, the dark player is held between -20.5 and -19 rather than
        // travelling on.
        Run("200 LeftArrow");
        Assert.InRange(Find("Dark Character").transform.position.x, -20.5f, -19);
    }

    [Fact]
    public void PlayersWalkWithTheirSoundAndSlowWhenReleased() {
        Start(1);
        string moving = Run("30 D LeftArrow");
        var light = Get<Rigidbody>("Light Character");
        // D moves the light player and LeftArrow moves the dark one. The light body's x velocity
        // is 5.5 × 0.8 = 4.4, checked to three decimals.
        Assert.Equal(5.5f * 0.8f, light.velocity.x, 3);
        Assert.True(light.transform.position.x > 3 && Find("Dark Character").transform.position.x < -3);
        Assert.Contains("sound: play Move (pan 1)", moving);
        string resting = Run("30");
        // Thirty frames without keys bring the velocity below 0.1, and both Move sounds stop.
        Assert.InRange(light.velocity.x, 0, 0.1f);
        Assert.Contains("sound: stop Move (pan 1)", resting);
        Assert.Contains("sound: stop Move (pan -1)", resting);
    }

    [Fact]
    public void UnknownInputWordSkipsTheLine() {
        Start(1);
        Assert.Contains("unknown input: jump", Run("30 D jump"));
        // Because the line was skipped, the D in it never moved the light player from x 0.
        Assert.Equal(0, Find("Light Character").transform.position.x);
    }

    [Fact]
    public void JumpGivesOneImpulseWithItsSound() {
        Start(1);
        string jumped = Run("W DownArrow");
        // W and DownArrow each give their player a y velocity of 8 in the same frame.
        Assert.Equal(8, Get<Rigidbody>("Light Character").velocity.y, 3);
        Assert.Equal(8, Get<Rigidbody>("Dark Character").velocity.y, 3);
        Assert.Contains("sound: one-shot Jump (pan -1)", jumped);
        Assert.Contains("sound: one-shot Jump (pan 1)", jumped);
    }

    [Fact]
    public void NoJumpInTheAir() {
        Start(1);
        // After five frames in the air, a second W gives no Jump sound, and the y velocity keeps
        // falling.
        Run("W", "5");
        var body = Get<Rigidbody>("Light Character");
        float rising = body.velocity.y;
        Assert.DoesNotContain("Jump", Run("W"));
        Assert.True(body.velocity.y < rising);
    }

    [Fact]
    public void CrouchShrinksTheColliderThatGrowsBack() {
        Start(1);
        Run("S UpArrow");
        var light = Get<SphereCollider>("Light Character");
        // Crouching sets both radii to 0.125. Ten frames later the light radius has grown but is
        // still below 0.5.
        Assert.Equal(0.125f, light.radius);
        Assert.Equal(0.125f, Get<SphereCollider>("Dark Character").radius);
        Run("10");
        Assert.InRange(light.radius, 0.13f, 0.5f);
    }

    [Fact]
    public void ShotsLeaveAheadAtTheOtherPlayersDepth() {
        Start(1);
        string shot = Run("LeftShift RightShift");
        GameObject light = Find("Light Bullet(Clone)"), dark = Find("Dark Bullet(Clone)");
        // The light shot appears at z 0 on layer 8, and the dark shot at z 10 on layer 9, both at
        // x 2.
        Assert.Equal(new Vector3(2, 0, 0), light.transform.position);
        Assert.Equal(8, light.layer);
        Assert.Equal(new Vector3(2, 0, 10), dark.transform.position);
        Assert.Equal(9, dark.layer);
        Assert.Contains("sound: one-shot Shoot (pan -1)", shot);
        Assert.Contains("sound: one-shot Shoot (pan 1)", shot);
    }

    [Fact]
    public void NoSecondShotUntilReloaded() {
        Start(1);
        // After 80 frames no shot is possible; 10 more frames allow one.
        Run("LeftShift", "80");
        Assert.DoesNotContain("Shoot", Run("LeftShift"));
        Run("10");
        Assert.Contains("Shoot", Run("LeftShift"));
    }

    [Fact]
    public void BulletFliesAlongXAndKillsAnEnemy() {
        Start(1);
        Place("Dark Enemy", 8, 0);
        string flight = Run("LeftShift", "3");
        // After three frames the bullet moves at 3.5 along x only. Within 40 more frames it
        // reaches the Dark Enemy placed at x 8, and health stays at 3.
        Assert.Equal(new Vector3(3.5f, 0, 0), Get<Rigidbody>("Light Bullet(Clone)").velocity);
        flight += Run("40");
        Assert.Contains("sound: one-shot Enemy Death (pan 1)", flight);
        Assert.Contains("sound: one-shot Impact (pan 1)", flight);
        Assert.DoesNotContain(Host.objects, o => o.name == "Light Bullet(Clone)");
        Assert.Equal(3, Game.health);
    }

    [Fact]
    public void BulletIsRemovedAfterItsLifetime() {
        Start(1);
        // The bullet still exists after 140 frames and is gone, with an Impact sound, within 20
        // more.
        Run("LeftShift", "140");
        Assert.Contains(Host.objects, o => o.name == "Light Bullet(Clone)");
        Assert.Contains("sound: one-shot Impact (pan 1)", Run("20"));
        Assert.DoesNotContain(Host.objects, o => o.name == "Light Bullet(Clone)");
    }

    [Fact]
    public void ABulletHitCostsAHeartWithTheHitSound() {
        Start(1);
        // The light player walks 20 frames, then the dark player's shot hits it. Health falls from
        // 3 to 2, with Hit and Impact on pan -1.
        string hit = Run("20 D", "RightShift", "30");
        Assert.Equal(2, Game.health);
        Assert.Contains("sound: one-shot Hit (pan -1)", hit);
        Assert.Contains("sound: one-shot Impact (pan -1)", hit);
    }

    [Fact]
    public void LosingTheLastHeartGoesBackToLevel0() {
        Start(1);
        Game.health = 2;
        // With a Dark Enemy beside the dark player, health goes from 2 to 1 and level 1 stays
        // loaded. A second hit then loads the menu.
        Place("Dark Enemy", 0.5f, 0);
        Run("");
        Assert.Equal(1, Game.health);
        Assert.Equal(1, Application.loadedLevel);
        Place("Light Enemy", 0.5f, 10);
        Assert.Contains("level 0 Menu loaded", Run(""));
    }

    [Fact]
    public void SoundEnemyChasesHurtsItsSideAndIsRemoved() {
        Start(1);
        var enemy = Find("Light Enemy");
        Place("Light Enemy", 5, 10);
        string shown = Run("100");
        // Assert.Single checks that the chase sound plays exactly once in 100 frames. The enemy
        // object still tests true after its death sound and is gone 30 frames later.
        Assert.Single(shown.Split('\n'), line => line == "sound: one-shot Enemy Chase (pan 1)");
        Assert.Equal(2, Game.health);
        Assert.Contains("sound: one-shot Hit (pan -1)", shown);
        Assert.Contains("sound: one-shot Enemy Death (pan -1)", shown);
        Assert.True(enemy);
        Run("30");
        Assert.False(enemy);
    }

    [Fact]
    public void AnEnemyHurtsOnlyThePlayerOfItsLayer() {
        Start(1);
        Place("Light Enemy", 0.5f, 0);
        // A Light Enemy in the dark row at z 0 causes no death and costs no health.
        Assert.DoesNotContain("Death", Run("10"));
        Assert.Equal(3, Game.health);
    }

    [Fact]
    public void HealthPickupAddsOneHeartOnceThenGoes() {
        Start(1);
        var pickup = Find("Health Pickup");
        // The Light Enemy is moved out of the way first, so no enemy hit changes the health
        // checks.
        Place("Light Enemy", -5, 10);
        Run("");
        Assert.Equal(3, Game.health);
        Place("Light Enemy", 30, 10);
        // Thirty frames of A bring the light player to the pickup: health goes from 3 to 4.
        Run("30 A");
        Assert.Equal(4, Game.health);
        // Leaving and re-entering the pickup adds no second heart. Forty frames later the pickup
        // object is gone.
        Place("Light Character", 0, 10);
        Run("");
        Place("Light Character", -5, 10);
        Run("");
        Assert.Equal(4, Game.health);
        Run("40");
        Assert.False(pickup);
    }

    [Fact]
    public void BothPlayersInPortalsLoadTheNextLevel() {
        Start(1);
        // At x 40, one player in a portal makes the count 1. Stepping out brings it back to 0, and
        // both players together load level 2.
        Place("Dark Character", 40, 0);
        Run("");
        Assert.Equal(1, NextLevelPortal.playerCount);
        Place("Dark Character", 0, 0);
        Run("");
        Assert.Equal(0, NextLevelPortal.playerCount);
        Place("Dark Character", 40, 0);
        Place("Light Character", 40, 10);
        Assert.Contains("level 2 Level2 loaded", Run(""));
    }

    [Fact]
    public void PortalIgnoresOtherCollidersAndLevel6WrapsToLevel0() {
        // An enemy in the portal leaves the count at 0. From level 6, both players in portals load
        // level 0.
        Start(6);
        Place("Dark Enemy", 40, 0);
        Run("");
        Assert.Equal(0, NextLevelPortal.playerCount);
        Place("Dark Character", 40, 0);
        Place("Light Character", 40, 10);
        Assert.Contains("level 0 Menu loaded", Run(""));
    }

    [Fact]
    public void MirroredCameraFlipsOncePerCullAndRevertsOnlyWhileItRenders() {
        Start(1);
        Run("");
        Camera dark = Get<Camera>("Camera 01"), light = Get<Camera>("Camera 02");
        // The dark camera's projection has -1 at [1,1] and 1 at [0,0], so only its vertical axis
        // is flipped. The light camera keeps 1 there.
        Assert.Equal(-1, dark.projectionMatrix[1, 1]);
        Assert.Equal(1, dark.projectionMatrix[0, 0]);
        Assert.Equal(1, light.projectionMatrix[1, 1]);
        // Only the dark camera rendered with reverted facing, and GL.revertBackfacing is false
        // again after the frame.
        Assert.True(dark.renderedReverted);
        Assert.False(light.renderedReverted);
        Assert.False(GL.revertBackfacing);
    }

    [Fact]
    public void RotationSpeedSwingsBetweenMinAndMax() {
        Start(1);
        // Over 200 frames, XRotate peaks between 90 and 91 and drops to between 9 and 10. A
        // nonzero y angle shows the rotation was applied.
        var rotation = Get<RotationScript>("Health Pickup");
        var speeds = new List<float>();
        for (int i = 0; i < 200; i++) {
            Run("");
            speeds.Add(rotation.XRotate);
        }
        Assert.InRange(speeds.Max(), 90, 91);
        Assert.InRange(speeds.Min(), 9, 10);
        Assert.NotEqual(0, rotation.transform.localEulerAngles.y);
    }

    [Fact]
    public void MouseTurnsTheCameraWithThePitchKeptWithin60() {
        Start(1);
        var look = Find("Camera 02").transform;
        // mouse:2,1 gives yaw 30 and pitch -15, which is 15 degrees per unit with pitch inverted.
        // Ten frames of mouse:0,1 would reach -165 but stop at -60.
        Run("mouse:2,1");
        Assert.Equal(new Vector3(-15, 30, 0), look.localEulerAngles);
        Run("10 mouse:0,1");
        Assert.Equal(-60, look.localEulerAngles.x);
        Assert.True(Get<Rigidbody>("Camera 02").freezeRotation);
    }

    [Fact]
    public void CursorLockedAtStartAndRelockedByAClick() {
        // Screen.lockCursor is static, so it is cleared first to show that Start is what locks it.
        // Escape unlocks it and a click locks it again.
        Screen.lockCursor = false;
        Start(1);
        Assert.True(Screen.lockCursor);
        Run("Escape");
        Assert.False(Screen.lockCursor);
        Run("click:10,10");
        Assert.True(Screen.lockCursor);
    }
}
