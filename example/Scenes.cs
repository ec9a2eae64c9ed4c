// The host's part: builds the game's scenes out of the real scripts, their fields set as the inspector would set them.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // Clearing first keeps the indices fixed if Register runs twice: Menu at 0, while 1 and 2
        // both build the same Level.
        SceneManager.buildSettings.Clear();
        SceneManager.buildSettings.AddRange(new System.Action[] { Menu, Level, Level });
    }

    static void Menu()
    {
        var menu = new GameObject("Menu").AddComponent<MenuManager>();
        menu.mainPanel = Child(menu.gameObject, "MainPanel", 0, 0);
        menu.creditsPanel = Child(menu.gameObject, "CreditsPanel", 0, 0);
        menu.selectLvlPanel = Child(menu.gameObject, "LevelSelectPanel", 0, 0);
    }

    static void Level()
    {
        var canvas = new GameObject("Canvas").AddComponent<GameplayCanvasManager>();
        canvas.hudPanel = Child(canvas.gameObject, "HudPanel", 0, 0);
        canvas.losePanel = Child(canvas.gameObject, "LosePanel", 0, 0);
        canvas.pausePanel = Child(canvas.gameObject, "PausePanel", 0, 0);
        canvas.victoryPanel = Child(canvas.gameObject, "VictoryPanel", 0, 0);
        canvas.musicSFX = Sound(canvas.gameObject, "music");
        // Music starts while the scene is built, so loading a level prints its sound line at once.
        canvas.musicSFX.Play();

        var player = Body(new GameObject("Player"), 0, 0, 0.5f, false);
        player.tag = "Player";
        player.layer = 7;
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<TrailRenderer>();
        Sound(player, null);
        var movement = player.AddComponent<PhysicsMovement>();
        movement.dashSpeed = 15f;
        movement.offset = 180f;
        // Objects from CreatePrefab are left out of Engine.Live, so this bullet gets no messages
        // or contacts until it is instantiated.
        movement.bulletPrefab = Body(GameObject.CreatePrefab("BulletPlayer"), 0, 0, 0.1f, false).AddComponent<BulletPlayer>();
        // Child positions are local, so this point sits one unit along the player's facing: with
        // the player turned 90 degrees, it is at (0, 1) from the player.
        movement.spawnPoint = Child(player, "SpawnPoint", 1, 0).transform;
        movement.character = player.transform;
        movement.gpManager = canvas;
        // Parented to the HUD panel, the health bar drops out of the engine's live objects
        // whenever that panel is inactive.
        movement.healthImage = Child(canvas.hudPanel, "HealthBar", 0, 0).AddComponent<Image>();
        movement.hurtPlayer = new AudioClip("hurt");
        movement.deathPlayer = new AudioClip("death");
        movement.shootPlayer = new AudioClip("shoot");
        movement.healPlayer = new AudioClip("heal");
        movement.dashPlayer = new AudioClip("dash");

        var camera = new GameObject("Main Camera");
        // With orthographicSize 5 the 600-pixel-high screen spans 10 units, 1/60 unit a pixel;
        // mouse (460, 300) maps to one unit right of the camera.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<CameraFollow>();
        // target and lerpSpeed are non-public fields, so Set writes them by reflection.
        Set(follow, "target", player.transform);
        Set(follow, "lerpSpeed", 0.1f);

        var potion = Body(GameObject.CreatePrefab("Potion"), 0, 0, 0.5f, true);
        potion.layer = 11;
        potion.AddComponent<HealPotion>();
        // The zombie prefab is built before the ranged enemy and the spawner, which keep
        // references to it.
        var zombie = EnemyBody(GameObject.CreatePrefab("Zombie"), 0, 0).AddComponent<Enemy>();
        zombie.chasing = new AudioClip("chasing");
        Set(zombie, "speed", 1.5f);

        var ranged = EnemyBody(GameObject.CreatePrefab("Ranged"), 0, 0).AddComponent<DistanceEnemy>();
        ranged.speed = 2f;
        ranged.stoppingDistance = 5f;
        ranged.retreatDistance = 3f;
        ranged.startTimeShots = 1.5f;
        ranged.bullet = Body(GameObject.CreatePrefab("EnemyBullet"), 0, 0, 0.1f, false);
        ranged.bullet.AddComponent<EnemyBullet>().speed = 4f;
        ranged.spawnPoint = Child(ranged.gameObject, "SpawnPoint", 1, 0).transform;
        ranged.potionPreFab = potion;
        ranged.enemyPreFab = zombie.gameObject;
        ranged.hurtEnemy = new AudioClip("hurt");
        ranged.shootEnemy = new AudioClip("shoot");

        var turret = EnemyBody(new GameObject("Turret"), 8, 4).AddComponent<TurretShooting>();
        turret.bulletPrefab = Body(GameObject.CreatePrefab("BulletTurret"), 0, 0, 0.1f, false);
        // Body adds no Rigidbody2D, and the engine moves only objects that have one by their
        // velocity.
        turret.bulletPrefab.AddComponent<Rigidbody2D>();
        var turretBullet = turret.bulletPrefab.AddComponent<BulletTurret>();
        turretBullet.bulletSpeed = 8f;
        turretBullet.damageBullet = 10;
        turret.bulletPosition = Child(turret.gameObject, "BulletPosition", 1, 0).transform;
        turret.life = 60f;
        turret.potionPreFab = potion;
        turret.distanceToShoot = 6f;
        turret.timeBtwShoots = 1f;
        turret.audioSource = turret.GetComponent<AudioSource>();
        turret.hurtEnemy = new AudioClip("hurt");
        turret.shootEnemy = new AudioClip("shoot");

        // The zone trigger has radius 4 at (18, 0); with the player's 0.5, contact begins once
        // their centres are under 4.5 apart, as with the player at (13.6, 0).
        var zone = Body(new GameObject("Zone"), 18, 0, 4f, true).AddComponent<EnemiesZone>();
        var patrol = Body(new GameObject("Patrol"), 16, 3, 0.5f, true).AddComponent<EnemyMove>();
        Set(patrol, "wayPoints", new[] { Place(new GameObject("WaypointA"), 16, 3).transform, Place(new GameObject("WaypointB"), 20, 3).transform });
        Set(patrol, "player", movement);
        // Instantiate copies the ranged prefab with its SpawnPoint child and repoints spawnPoint
        // to the copy's own child, while potionPreFab and enemyPreFab, outside the copied
        // hierarchy, still point at the prefabs.
        var shooter = Object.Instantiate(ranged, new Vector3(20, -2, 0), Quaternion.identity);
        // The rename replaces the Ranged(Clone) name that Instantiate gave.
        shooter.gameObject.name = "Shooter";
        Set(zone, "enemies", new List<EnemyMove> { patrol });
        Set(zone, "enemiesDistance", new List<DistanceEnemy> { shooter });

        Object.Instantiate(potion, new Vector3(26, 0, 0), Quaternion.identity).name = "Potion";

        var spawner = new GameObject("Spawner").AddComponent<EnemySpawner>();
        Set(spawner, "enemyPrefab", zombie);
        Set(spawner, "enemyPrefab2", ranged);
        Set(spawner, "spawnPoints", new[] { Place(new GameObject("SpawnA"), 30, 6).transform, Place(new GameObject("SpawnB"), 34, 6).transform });

        var door = Body(new GameObject("Door"), 36, 0, 1f, true).AddComponent<Door>();
        door.DoorPreFab = GameObject.CreatePrefab("Gate");
        door.spawnPoint = Place(new GameObject("GateSpawn"), 33, 0).transform;

        var fire = Body(new GameObject("Fire"), 40, 0, 1.5f, true);
        // Unlike the music, the fire's clip is not played while the scene is built.
        Sound(fire, "fire");
        fire.AddComponent<FireSound>();

        Body(new GameObject("Finish"), 46, 0, 1f, true).AddComponent<Finish>().gameManager = canvas;
    }

    static GameObject Place(GameObject gameObject, float x, float y)
    {
        gameObject.transform.position = new Vector3(x, y, 0);
        return gameObject;
    }

    /// <summary>
    /// The child is parented before localPosition is set, so x and y are measured from the parent
    /// and turn with it.
    /// </summary>
    static GameObject Child(GameObject parent, string name, float x, float y)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = new Vector3(x, y, 0);
        return child;
    }

    /// <summary>
    /// When either collider of a touching pair is a trigger, the engine sends both sides OnTrigger
    /// messages; only two solid ones get OnCollision.
    /// </summary>
    static GameObject Body(GameObject gameObject, float x, float y, float radius, bool trigger)
    {
        var collider = Place(gameObject, x, y).AddComponent<CircleCollider2D>();
        collider.radius = radius;
        collider.isTrigger = trigger;
        return gameObject;
    }

    /// <summary>
    /// Every enemy is a solid 0.5 circle with a Rigidbody2D, an Animator and an AudioSource.
    /// </summary>
    static GameObject EnemyBody(GameObject gameObject, float x, float y)
    {
        Body(gameObject, x, y, 0.5f, false).AddComponent<Rigidbody2D>();
        gameObject.AddComponent<Animator>();
        gameObject.AddComponent<AudioSource>();
        return gameObject;
    }

    static AudioSource Sound(GameObject gameObject, string clip)
    {
        var source = gameObject.AddComponent<AudioSource>();
        // A null clip leaves the source without one, as for the player.
        source.clip = clip == null ? null : new AudioClip(clip);
        return source;
    }

    static void Set(object target, string field, object value)
    {
        // Only non-public instance fields are looked up, and a base class's private ones are not
        // found; an unknown name leaves GetField with null and throws NullReferenceException, and
        // a value of the wrong type makes SetValue throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
