/*
 * Drives the GameOver scene through its three end conditions by setting GameManager's static level
 * time and condition and then loading the scene. It checks the dialog that shows, the earnings,
 * the level unlock and the scene that each button loads.
 */
using UnityEngine;
using Xunit;

public class GameOverTests
{
    [Fact]
    public void Game_over_shows_the_dialog_of_its_condition_and_its_buttons_load_scenes()
    {
        Play.New(Play.ToVehicles);
        Play.Run(Play.ToRace(1));
        GameManager.levelTime = 42.7f;
        GameManager.cond = GameOverCondition.LEVELCOMPLETE;
        Play.Run("load GameOver");
        // The time shows in whole seconds, so 42.7 reads 42 SEC; winning level 1 stores level 2 as
        // unlocked, and Next then loads Main with level 2.
        Assert.Equal("42 SEC", Play.Text("Time"));
        Assert.InRange(int.Parse(Play.Text("Earning")), 70, 99);
        Assert.True(Play.Shown("Bonus Star"));
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
        Play.Run("click GameOverScript NextButton", "wait 0.1");
        Assert.Equal(("Main", 2), (Play.Scene, LevelSelection.levelnum));

        GameManager.cond = GameOverCondition.LEVELFAILED;
        Play.Run("load GameOver");
        Assert.True(Play.Shown("Level Failed Dialog"));
        Assert.False(Play.Shown("Level Complete Dialog") || Play.Shown("Times Up Dialog"));
        Play.Run("click GameOverScript Restart", "wait 0.1");
        Assert.Equal(("Main", 2), (Play.Scene, LevelSelection.levelnum));

        GameManager.cond = GameOverCondition.TIMEUP;
        Play.Run("load GameOver");
        Assert.True(Play.Shown("Times Up Dialog"));
        Assert.False(Play.Shown("Level Failed Dialog"));
        Play.Run("click GameOverScript Menu", "wait 0.1");
        Assert.Equal("MainMenu", Play.Scene);
    }
}
