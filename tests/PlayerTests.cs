using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PlayerTests : Play
{
    [Fact]
    public void AxesMoveThePlayerWhileItRuns()
    {
        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Vertical", 1);
        Frames(11);
        // With both axes at 1 each coordinate ends at 1/√2, so diagonal input is normalized and
        // the player covers one unit in total.
        Assert.Equal(1 / MathF.Sqrt(2), player.transform.position.x, 3);
        Assert.Equal(1 / MathF.Sqrt(2), player.transform.position.y, 3);
        var animator = player.GetComponent<Animator>();
        Assert.True(animator.GetBool("isRunning"));
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Frames(1);
        Assert.False(animator.GetBool("isRunning"));
    }

    [Fact]
    public void CharacterTurnsTowardTheMouseExceptWhilePaused()
    {
        Input.mousePosition = new Vector3(400, 600, 0);
        Frames(1);
        Assert.Equal(90f, player.character.rotation.eulerAngles.z, 2);
        Input.PressKey(KeyCode.Escape);
        Input.mousePosition = new Vector3(400, 0, 0);
        // While the game is paused, moving the mouse below the player leaves the rotation at 90
        // degrees.
        Frames(2);
        Assert.Equal(90f, player.character.rotation.eulerAngles.z, 2);
    }

    [Fact]
    public void ClickFiresABulletAlongItsRightUntilItsLifeTimeEnds()
    {
        Input.PressMouseButton(0);
        Frames(1);
        var bullet = Object.FindObjectOfType<BulletPlayer>();
        Frames(50);
        // Fifty frames carry the bullet six units along +x, and its y stays 0.
        Assert.Equal(6f, bullet.transform.position.x, 3);
        Assert.Equal(0f, bullet.transform.position.y, 3);
        Frames(150);
        // Its lifetime runs out within the next 150 frames.
        Assert.True(bullet == null);
    }

    [Fact]
    public void NoShotWhilePausedNorFasterThanFireRate()
    {
        Input.PressMouseButton(0);
        Frames(1);
        // A second click ten frames after the first falls inside the fire-rate wait and fires
        // nothing.
        Input.PressMouseButton(0);
        Frames(10);
        Input.PressKey(KeyCode.Escape);
        Frames(1);
        // A click while paused fires nothing either.
        Input.PressMouseButton(0);
        Frames(1);
        Assert.Equal(1, Count<BulletPlayer>());
        Input.PressKey(KeyCode.Escape);
        Frames(12);
        // After unpausing and twelve more frames, the wait is over and this click fires.
        Input.PressMouseButton(0);
        Frames(1);
        Assert.Equal(2, Count<BulletPlayer>());
    }

    [Fact]
    public void SpaceDashesWithTheTrailThenWaitsForTheCooldown()
    {
        var trail = player.GetComponent<TrailRenderer>();
        Input.SetAxis("Horizontal", 1);
        Input.PressKey(KeyCode.Space);
        Frames(11);
        Assert.True(trail.emitting);
        // The dash covers three units with the trail on; the trail stops once the dash ends.
        Assert.Equal(3f, player.transform.position.x, 3);
        Frames(20);
        Assert.False(trail.emitting);
        // A second dash during the cooldown does nothing; after 50 more frames it works again.
        Input.PressKey(KeyCode.Space);
        Frames(1);
        Assert.False(trail.emitting);
        Frames(50);
        Input.PressKey(KeyCode.Space);
        Frames(1);
        Assert.True(trail.emitting);
    }

    [Fact]
    public void HitsLowerLifeAndTheBarUntilTheLosePanelStopsTime()
    {
        // Hit takes effect at once, with no frame needed: 40 damage leaves 60, and the bar shows
        // life over the maximum of 100.
        player.Hit(40);
        Assert.Equal(60f, player.currentLife);
        Assert.Equal(0.6f, player.healthImage.fillAmount, 3);
        // Reaching zero shows the lose panel, stops time and logs the death line.
        player.Hit(60);
        Assert.True(Find("LosePanel").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("EL JUGADOR MURIO", output.ToString());
    }

    [Fact]
    public void BulletsPassPotionsAndDamageEachKindOfEnemy()
    {
        // The potion sits between the player and each enemy, so every bullet must pass through it.
        Put(Find("Potion").transform, 2, 0);
        var turret = Object.FindObjectOfType<TurretShooting>();
        var ranged = Find("Shooter").GetComponent<DistanceEnemy>();
        var zombie = Object.FindObjectOfType<Enemy>();
        foreach (var enemy in new Component[] { turret, ranged, zombie })
        {
            // Each enemy in turn is put in the line of fire, shot once, then moved far off so that
            // later bullets miss it.
            Put(enemy, 3, 0);
            Input.PressMouseButton(0);
            Frames(20);
            Put(enemy, 0, -40);
        }
        Assert.Equal(40f, turret.life);
        Assert.Equal(80f, ranged.life);
        Assert.Equal(80, Get<int>(zombie, "life"));
        // No player bullet remains, so each one ended when it reached its target.
        Assert.Equal(0, Count<BulletPlayer>());
    }
}
