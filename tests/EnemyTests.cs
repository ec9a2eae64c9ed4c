/*
 * Plays the level against each enemy type: the zombie that chases and bites, the ranged enemy that
 * keeps its distance and shoots, its bullet, the turret, the patrol, the zone that wakes enemies
 * and the spawner. Each test moves the player or an enemy with Put, steps frames, then checks
 * positions, life, animator flags and what is left in the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class EnemyTests : Play
{
    [Fact]
    public void ZombieChasesHurtsOnTouchAndDiesAtZeroLife()
    {
        var zombie = Object.FindObjectOfType<Enemy>();
        var animator = zombie.GetComponent<Animator>();
        // With the player at the origin, the zombie starts three units away; after 20 frames it is
        // expected about 0.6 units closer.
        Put(zombie, 3, 0);
        Frames(20);
        Assert.InRange(zombie.transform.position.x, 2.35f, 2.45f);
        Frames(50);
        // Touch damage: the player's starting 100 life has become 95.
        Assert.Equal(95f, player.currentLife);
        Assert.True(animator.GetBool("isAttack"));
        Put(player, -10, 0);
        Frames(1);
        // Moving the player away clears the attack flag within one frame.
        Assert.False(animator.GetBool("isAttack"));
        zombie.Hit(100);
        Frames(1);
        // Compared with == because a destroyed object reads as null only through the engine's
        // equality operator; Assert.Null would see the C# reference, which still exists.
        Assert.True(zombie == null);
    }

    [Fact]
    public void RangedEnemyComesCloserShootsAndDropsItsLoot()
    {
        var ranged = Find("Shooter").GetComponent<DistanceEnemy>();
        // Puts the player inside the ranged enemy's zone; within 80 frames it closes to five
        // units, turns to 180 degrees and has one bullet out.
        Put(player, 14, -2);
        Frames(80);
        Assert.Equal(5f, Vector2.Distance(ranged.transform.position, player.transform.position), 1);
        Assert.Equal(180f, ranged.transform.rotation.eulerAngles.z, 1);
        Assert.Equal(1, Count<EnemyBullet>());
        ranged.Hit(100);
        Frames(1);
        Assert.True(ranged == null);
        Assert.NotNull(Find("Potion(Clone)"));
        Assert.Equal(2, Count<Enemy>());
        // The dead enemy is taken out of its zone's private list of ranged enemies, which is then
        // empty.
        Assert.Empty(Get<List<DistanceEnemy>>(Object.FindObjectOfType<EnemiesZone>(), "enemiesDistance"));
    }

    [Fact]
    public void RangedEnemyIdlesOutsideItsZoneHoldsAndBacksOffInside()
    {
        var ranged = Find("Shooter").GetComponent<DistanceEnemy>();
        // With the player still at the origin, outside the zone, the enemy stays at x 20.
        Frames(20);
        Assert.Equal(20f, ranged.transform.position.x);
        Put(player, 16, -2);
        Frames(20);
        // At x 16 the player is far enough away that the enemy holds its place.
        Assert.Equal(20f, ranged.transform.position.x);
        Put(player, 18, -2);
        Frames(10);
        // At two units it backs off, 0.4 units in ten frames.
        Assert.Equal(20.4f, ranged.transform.position.x, 3);
    }

    [Fact]
    public void EnemyBulletFliesToWhereThePlayerWasHurtsOnTouchAndEndsThere()
    {
        var prefab = Find("Shooter").GetComponent<DistanceEnemy>().bullet;
        // The bullet starts four units to the right of the player, who is at the origin.
        var bullet = Object.Instantiate(prefab, new Vector3(4, 0, 0), Quaternion.identity);
        Frames(70);
        // One hit costs 20 life and ends the bullet.
        Assert.Equal(80f, player.currentLife);
        Assert.True(bullet == null);
        bullet = Object.Instantiate(prefab, new Vector3(4, 0, 0), Quaternion.identity);
        Frames(2);
        // The player moves after the bullet has aimed; the bullet still flies on to the origin,
        // where the player was, and ends there a frame later without doing damage.
        Put(player, 0, 3);
        Frames(49);
        Assert.Equal(new Vector3(0, 0, 0), bullet.transform.position);
        Frames(1);
        Assert.True(bullet == null);
        Assert.Equal(80f, player.currentLife);
    }

    [Fact]
    public void TurretFacesThePlayerShootsInRangeAndDropsAPotion()
    {
        var turret = Object.FindObjectOfType<TurretShooting>();
        Put(player, 8, 0);
        int frames = 0;
        // Counts frames until the first turret bullet exists, giving up after 100; the expected 49
        // to 52 is the turret's wait before its first shot.
        for (; frames < 100 && Count<BulletTurret>() == 0; frames++)
        {
            Frames(1);
        }
        Assert.InRange(frames, 49, 52);
        Assert.Equal(270f, turret.transform.rotation.eulerAngles.z, 1);
        Assert.True(turret.GetComponent<Animator>().GetBool("isShooting"));
        Frames(20);
        // A turret bullet takes 10 life.
        Assert.Equal(90f, player.currentLife);
        turret.Hit(60);
        Frames(1);
        Assert.True(turret == null);
        Assert.NotNull(Find("Potion(Clone)"));
    }

    [Fact]
    public void PatrolWalksBackAndForthChasesInItsZoneAndHurtsOnTouch()
    {
        // Removes the ranged enemy so that only the patrol reacts in this test.
        Object.Destroy(Find("Shooter"));
        var patrol = Object.FindObjectOfType<EnemyMove>();
        float farthest = 0;
        for (int i = 0; i < 150; i++)
        {
            Frames(1);
            farthest = Math.Max(farthest, patrol.transform.position.x);
        }
        // The walk must pass x 19.9 and then turn back below 18.5.
        Assert.True(farthest > 19.9f && patrol.transform.position.x < 18.5f);
        Put(player, 18, -2);
        Frames(100);
        // While chasing, it stops just under two units from the player.
        Assert.InRange(Vector2.Distance(patrol.transform.position, player.transform.position), 1.9f, 2f);
        // Overlapping the patrol costs the player 10 life in one frame.
        Put(player, patrol.transform.position.x, patrol.transform.position.y);
        Frames(1);
        Assert.Equal(90f, player.currentLife);
    }

    [Fact]
    public void ZoneWakesItsEnemiesWhileThePlayerIsInsideAndGoesWithThem()
    {
        var zone = Object.FindObjectOfType<EnemiesZone>();
        var patrol = Object.FindObjectOfType<EnemyMove>();
        var ranged = Find("Shooter").GetComponent<DistanceEnemy>();
        // Both enemies hold a reference to the same zone.
        Assert.Same(zone, Get<EnemiesZone>(patrol, "myZone"));
        Assert.Same(zone, Get<EnemiesZone>(ranged, "myZone"));
        Put(player, 18, 0);
        Frames(1);
        Assert.True(Get<bool>(patrol, "isPlayerInZone") && Get<bool>(ranged, "isPlayerInZone"));
        Put(player, 0, 0);
        Frames(1);
        Assert.False(Get<bool>(patrol, "isPlayerInZone") || Get<bool>(ranged, "isPlayerInZone"));
        Object.Destroy(patrol.gameObject);
        ranged.Hit(100);
        Frames(2);
        // Once neither of its enemies is left, the zone is destroyed as well.
        Assert.True(zone == null);
    }

    [Fact]
    public void SpawnerPutsAZombieAndARangedEnemyAtOneSpawnPoint()
    {
        var zombie = Object.FindObjectOfType<Enemy>();
        Assert.Equal(1, Count<Enemy>());
        Assert.Equal(2, Count<DistanceEnemy>());
        // The zombie stands on one of the two spawn points and the spawned ranged enemy on that
        // same point; the second DistanceEnemy is the Shooter already in the scene.
        Assert.Contains(zombie.transform.position, new[] { Find("SpawnA").transform.position, Find("SpawnB").transform.position });
        Assert.Equal(zombie.transform.position, Find("Ranged(Clone)").transform.position);
    }
}
