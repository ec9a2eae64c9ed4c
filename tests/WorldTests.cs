/*
 * Checks the level's world objects and menus: the potion, the door, the finish, the fire sound,
 * the camera, pausing, the lose and victory screens and the buttons that load scenes. Tests put
 * the player on an object and run one frame so its trigger reacts, and they call the button
 * methods directly to see which scene becomes active.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class WorldTests : Play
{
    [Fact]
    public void PotionHealsUpToMaxLifeAndIsUsedUpEvenAtFullLife()
    {
        player.Hit(30);
        // A potion lies at x 26 and heals 20, so 70 life becomes 90 and the bar 0.9, and a heal
        // sound is logged.
        Put(player, 26, 0);
        Frames(1);
        Assert.Equal(90f, player.currentLife);
        Assert.Equal(0.9f, player.healthImage.fillAmount, 3);
        Assert.Contains("[sound] Player plays once heal", output.ToString());
        var potion = Find("Shooter").GetComponent<DistanceEnemy>().potionPreFab;
        // Two new potions: the first heals from 90 only up to 100, and the second is used up at
        // full life without raising it.
        for (int i = 0; i < 2; i++)
        {
            Object.Instantiate(potion, player.transform.position, Quaternion.identity);
            Frames(1);
            Assert.Equal(100f, player.currentLife);
        }
        Assert.Equal(0, Count<HealPotion>());
    }

    [Fact]
    public void DoorSpawnsItsPrefabOnEntryAndEndsWhenThePlayerLeaves()
    {
        // Sends the zombie in and out of the door's spot before the player arrives, so the checks
        // that follow concern the player's entry and exit.
        PassThrough(Object.FindObjectOfType<Enemy>(), 36, 0);
        Put(player, 36, 0);
        Frames(1);
        Assert.Equal(new Vector3(33, 0, 0), Find("Gate(Clone)").transform.position);
        Put(player, 30, 0);
        Frames(1);
        // When the player leaves, the Door component is destroyed while its GameObject stays
        // findable.
        Assert.True(Find("Door").GetComponent<Door>() == null);
    }

    [Fact]
    public void FinishShowsVictoryAndStopsTimeUntilAButton()
    {
        PassThrough(Object.FindObjectOfType<Enemy>(), 46, 0);
        Put(player, 46, 0);
        Frames(1);
        Assert.True(Find("VictoryPanel").activeSelf);
        Assert.False(Find("HudPanel").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // On the victory screen, Escape does not resume time.
        Input.PressKey(KeyCode.Escape);
        Frames(1);
        Assert.True(Find("VictoryPanel").activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    /// <summary>
    /// Enters a spot and then leaves it ten units up and to the right, one frame each, so a trigger
    /// there sees both an entry and an exit.
    /// </summary>
    static void PassThrough(Component thing, float x, float y)
    {
        Put(thing, x, y);
        Frames(1);
        Put(thing, x + 10, y + 10);
        Frames(1);
    }

    [Fact]
    public void FireSoundPlaysWhileThePlayerIsInside()
    {
        var fire = Find("Fire").GetComponent<AudioSource>();
        Put(player, 40, 0);
        Frames(1);
        // The fire sound plays only while the player stands in its area.
        Assert.True(fire.isPlaying);
        Put(player, 30, 0);
        Frames(1);
        Assert.False(fire.isPlaying);
    }

    [Fact]
    public void CameraEasesToItsStartingOffsetFromThePlayer()
    {
        var camera = Find("Main Camera").transform;
        Put(player, -10, 0);
        Frames(1);
        // One frame after the player jumps ten units left, the camera has covered a tenth of the
        // gap, reaching x -1.
        Assert.Equal(-1f, camera.position.x, 3);
        Frames(200);
        // After 200 frames it has reached the player's x and kept its z of -10.
        Assert.Equal(-10f, camera.position.x, 3);
        Assert.Equal(-10f, camera.position.z);
    }

    [Fact]
    public void EscapePausesTimeAndMusicThenResumes()
    {
        var music = Find("Canvas").GetComponent<AudioSource>();
        Input.PressKey(KeyCode.Escape);
        Frames(1);
        Assert.True(Find("PausePanel").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // Pausing stops the canvas music as well as time, and the second Escape restores both.
        Assert.False(music.isPlaying);
        Input.PressKey(KeyCode.Escape);
        Frames(1);
        Assert.False(Find("PausePanel").activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void TryAgainRestartsTheLevelAndTheOtherButtonsLoadTheirScenes()
    {
        Put(player, 5, 0);
        player.Hit(100);
        // Escape after death leaves the lose panel up and time stopped.
        Input.PressKey(KeyCode.Escape);
        Frames(1);
        Assert.True(Find("LosePanel").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // TryAgain reloads build index 1: the player is back at the origin with full life, the
        // lose panel is hidden and time runs again.
        Object.FindObjectOfType<GameplayCanvasManager>().TryAgain();
        Frames(1);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(new Vector3(0, 0, 0), player.transform.position);
        Assert.Equal(100f, player.currentLife);
        Assert.False(Find("LosePanel").activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Object.FindObjectOfType<GameplayCanvasManager>().StartLevel1();
        // LoadScene runs synchronously, so the active index changes without a frame.
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Object.FindObjectOfType<GameplayCanvasManager>().BackToMenu();
        Assert.NotNull(Object.FindObjectOfType<MenuManager>());
    }

    [Fact]
    public void MenuSwitchesPanelsStartsLevelsAndQuits()
    {
        Load(0);
        var menu = Object.FindObjectOfType<MenuManager>();
        Assert.True(Find("MainPanel").activeSelf && !Find("CreditsPanel").activeSelf && !Find("LevelSelectPanel").activeSelf);
        menu.ShowCredits();
        Assert.True(Find("CreditsPanel").activeSelf && !Find("MainPanel").activeSelf);
        menu.ShowLevelSelect();
        Assert.True(Find("LevelSelectPanel").activeSelf && !Find("CreditsPanel").activeSelf);
        bool quit = false;
        Action onQuit = () => quit = true;
        // Application.quitting is static, so the handler is removed before the assert to keep it
        // out of later tests.
        Application.quitting += onQuit;
        menu.CloseGame();
        Application.quitting -= onQuit;
        Assert.True(quit);
        // StartLevelSample loads index 1 and StartLevel1 loads index 2; the menu is loaded again
        // in between because the first call replaced it.
        menu.StartLevelSample();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Load(0);
        Object.FindObjectOfType<MenuManager>().StartLevel1();
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }
}
