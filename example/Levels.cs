// The levels as the engine's scenes would hold them: the objects, their components and the fields
// set on them. Textures and clips are blank placeholders with a name.
using UnityEngine;

public static class Levels {
    /// <summary>
    /// Index 0 is the menu and indices 1 to 6 are Level1 to Level6, all built by the same Level
    /// method; clearing first keeps a second call from growing the list past seven.
    /// </summary>
    public static void Register() {
        Host.levels.Clear();
        Host.levels.Add(("Menu", Menu));
        for (int i = 1; i <= 6; i++)
            Host.levels.Add(("Level" + i, Level));
    }

    public static void Menu() {
        var menu = new GameObject("Menu").AddComponent<MenuScript>();
        // Matches the name that Register gives index 1, so a load by this name reaches the first
        // level.
        menu.LevelLoadName = "Level1";
        menu.TitleTex = Texture("TitleTex");
        menu.MenuTex = Texture("MenuTex");
        menu.Tut_Earphones = Texture("Tut_Earphones");
        menu.Tut_collision = Texture("Tut_collision");
        menu.Tut_controls = Texture("Tut_controls");
        menu.BG = Texture("BG");
        menu.GGJ = Texture("GGJ");
        menu.Credits = Texture("Credits");
        menu.buttonOverride = new GUIStyle();
        menu.panel = new GUIStyle();
    }

    /// <summary>Levels 1 to 6: the dark side at z 0, the light side at z 10.</summary>
    public static void Level() {
        var controller = new GameObject("Game Controller");
        var game = controller.AddComponent<GameController>();
        game.music = Clip("Music");
        game.Health_full = Texture("Health_full");
        game.Health_empty = Texture("Health_empty");
        var cameras = controller.AddComponent<CameraController>();
        var players = controller.AddComponent<PlayerController>();
        players.darkBullet = BulletPrefab("Dark Bullet");
        players.lightBullet = BulletPrefab("Light Bullet");
        // This is the only AudioListener the level builds, and it sits on the controller object.
        controller.AddComponent<AudioListener>();
        var hud = controller.AddComponent<HUDController>();
        hud.heartBeat = Texture("HeartBeat");
        hud.heartBeatBackground = Texture("HeartBeatBackground");
        controller.AddComponent<ScreenLock>();

        game.DarkPlayer = AddPlayer("Dark Character", 0);
        game.LightPlayer = AddPlayer("Light Character", 10);
        // Camera 01 is 10 units behind the dark side, at z -10, with reverted backfaces; Camera 02
        // is at z 0 with mouse look.
        cameras.PlayerCamera01 = AddCamera("Camera 01", -10);
        cameras.PlayerCamera01.gameObject.AddComponent<CameraIndividual>().RevertBackfaces = true;
        cameras.PlayerCamera02 = AddCamera("Camera 02", 0);
        cameras.PlayerCamera02.gameObject.AddComponent<CameraIndividual>();
        cameras.PlayerCamera02.gameObject.AddComponent<MouseLook>();
        // The Rigidbody puts Camera 02 under the host's physics step, which pulls it down but
        // holds it at y 0, where it starts.
        cameras.PlayerCamera02.gameObject.AddComponent<Rigidbody>();

        // Enemies stand at x 30, the dark one on layer 8 and the light one on layer 9.
        AddEnemy("Dark Enemy", 0, 8);
        AddEnemy("Light Enemy", 10, 9);
        var pickup = AddSolid("Health Pickup", new Vector3(-5, 0, 10));
        // The particle child built for the pickup is handed to HealthPickup.Particles.
        pickup.AddComponent<HealthPickup>().Particles = AddParticles(pickup);
        var rotation = pickup.AddComponent<RotationScript>();
        rotation.XRotate = 30;
        rotation.XRotateAnim = 1;
        rotation.XMaxSpeed = 90;
        rotation.XMinSpeed = 10;
        AddSolid("Dark Portal", new Vector3(40, 0, 0)).AddComponent<NextLevelPortal>();
        AddSolid("Light Portal", new Vector3(40, 0, 10)).AddComponent<NextLevelPortal>();
    }

    /// <summary>
    /// Each solid gets a sphere of radius 0.5, so two solids touch when their centres are less than
    /// 1 unit apart.
    /// </summary>
    static GameObject AddSolid(string name, Vector3 position) {
        var solid = new GameObject(name);
        solid.transform.position = position;
        solid.AddComponent<SphereCollider>();
        return solid;
    }

    static PlayerModel AddPlayer(string name, float z) {
        var player = AddSolid(name, new Vector3(0, 0, z));
        player.AddComponent<Rigidbody>();
        var model = player.AddComponent<PlayerModel>();
        model.ShootSFX = Clip("Shoot");
        model.MoveSFX = Clip("Move");
        model.JumpSFX = Clip("Jump");
        model.GetHitSFX = Clip("Hit");
        return model;
    }

    static Camera AddCamera(string name, float z) {
        var camera = new GameObject(name);
        camera.transform.position = new Vector3(0, 0, z);
        return camera.AddComponent<Camera>();
    }

    static void AddEnemy(string name, float z, int layer) {
        var enemy = AddSolid(name, new Vector3(30, 0, z));
        enemy.tag = "Enemy";
        enemy.layer = layer;
        var sound = enemy.AddComponent<SoundEnemy>();
        sound.OnDeathSFX = Clip("Enemy Death");
        sound.OnMoveSFX = Clip("Enemy Chase");
        // The particle object is not kept here; it stays reachable as the enemy's child, through
        // GetComponentInChildren.
        AddParticles(enemy);
    }

    static GameObject AddParticles(GameObject parent) {
        // The name follows the parent, as in Dark Enemy Particles; as a child it is removed with
        // its parent and is left out of the status line, which lists only parentless objects.
        var particles = new GameObject(parent.name + " Particles");
        particles.transform.parent = parent.transform;
        particles.transform.position = parent.transform.position;
        particles.AddComponent<ParticleSystem>();
        return particles;
    }

    static GameObject BulletPrefab(string name) {
        // Host.Prefab keeps the bullet out of the scene list, so it is neither stepped nor awoken
        // until Instantiate copies it.
        var bullet = Host.Prefab(name);
        bullet.AddComponent<Bullet>().bulletImpactSFX = Clip("Impact");
        bullet.AddComponent<Rigidbody>();
        // Against a 0.5 sphere, a bullet copy touches a solid when their centres are under 0.75
        // apart.
        bullet.AddComponent<SphereCollider>().radius = 0.25f;
        return bullet;
    }

    /// <summary>
    /// Assets are blank objects with only a name, which the host prints when a texture is drawn or
    /// a clip is played.
    /// </summary>
    static Texture2D Texture(string name) { return new Texture2D { name = name }; }
    static AudioClip Clip(string name) { return new AudioClip { name = name }; }
}
