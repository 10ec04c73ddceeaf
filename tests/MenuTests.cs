/*
 * Plays the Splash and MainMenu scenes through the text commands and checks what shows: the splash
 * timing, the play button's delay, the link and exit dialog, buying cars against stored earnings,
 * the tyre option and which levels open. Each test starts afresh with Play.New and goes on with
 * Play.Run, and progress is set straight into PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void Splash_opens_the_menu_after_two_seconds()
    {
        // Splash waits two seconds: 1.9 s, or 114 frames, falls short of that, and 0.2 s more
        // crosses it.
        Play.New("wait 1.9");
        Assert.Equal("Splash", Play.Scene);
        Play.Run("wait 0.2");
        Assert.Equal("MainMenu", Play.Scene);
    }

    [Fact]
    public void Main_menu_plays_links_and_quits_on_escape_yes()
    {
        Play.New("wait 2.1", "click MainMenu playButtonClick");
        Assert.True(Play.Shown("Loading"));
        Assert.False(Play.Shown("Speed Meter"));
        // Vehicle Selection appears only after more than 0.9 and at most 1.1 seconds from the
        // click on play.
        Play.Run("wait 0.9");
        Assert.False(Play.Shown("Vehicle Selection"));
        Play.Run("wait 0.2");
        Assert.True(Play.Shown("Vehicle Selection"));
        Assert.False(Play.Shown("Main Menu Panel"));

        var output = Play.New("wait 2.1", "click MainMenu linkClick", "key Escape", "wait 0.1", "show", "click MainMenu exitDialogYesButton", "show");
        // The link first shows an ad and then opens the store page, in that order.
        Assert.Contains("Ad: ShowAd\nOpen URL: https://play.google.com/", output);
        Assert.Contains("Exit Dialog", output);
        // The show after Yes never runs: the program has ended.
        Assert.Single(output.Split('\n'), line => line == "Scene MainMenu");
    }

    [Fact]
    public void Vehicle_selection_buys_only_with_enough_earnings_and_moves_on_only_when_owned()
    {
        Play.New(Play.ToVehicles);
        Play.Run("click VehicleSelection BackButton", "wait 0.1");
        Assert.True(Play.Shown("Main Menu Panel"));
        Assert.False(Play.Shown("Vehicle Selection"));

        Play.Run(Play.ToVehicles[1..]);
        Play.Run("click VehicleSelection VehicleSelctionButtonClick 2", "click VehicleSelection BuyButton");
        // Choosing car 2 without buying shows its price of 500 against earnings of 0, and Next
        // refuses with a message.
        Assert.Equal(("Viper", "500", "0"), (Play.Text("Car Name"), Play.Text("Price"), Play.Text("Earning")));
        Assert.True(Play.Shown("Viper") && Play.Shown("Viper Specs") && Play.Shown("Buy"));
        Assert.False(Play.Shown("Falcon") || Play.Shown("Falcon Specs"));
        Assert.Contains("Please Buy the Vehicle", Play.Run("click VehicleSelection NextButton"));
        Assert.False(Play.Shown("Level Selection"));

        PlayerPrefs.SetInt("TotalEarning", 600);
        // With 600 earned, the first Buy spends 500 and leaves 100; the second finds the car owned
        // and charges nothing.
        Play.Run("click VehicleSelection BuyButton", "click VehicleSelection BuyButton");
        Assert.Equal(("Owned", "100", 100), (Play.Text("Price"), Play.Text("Earning"), PlayerPrefs.GetInt("TotalEarning")));
        Assert.False(Play.Shown("Buy"));
        Play.Run("click VehicleSelection NextButton");
        Assert.True(Play.Shown("Level Selection"));
        Play.Run("click LevelSelection BackButtonClick");
        // Going back from the level selection resets the choice to car 1, Falcon.
        Assert.Equal((1, "Falcon"), (VehicleSelection.vehicleNumber, Play.Text("Car Name")));
        Assert.True(Play.Shown("Falcon") && !Play.Shown("Viper"));
    }

    [Fact]
    public void Tyre_option_dresses_only_the_selected_car()
    {
        Play.New(Play.ToVehicles);
        Play.Run("click VehicleSelection VehicleSelctionButtonClick 2", "click VehicleUpGradeController OnButtonClick 2");
        var tyres = Play.Find<VehicleUpGradeController>().tyres.Select(t => t.material.textures).ToArray();
        Assert.Equal("Tyre Texture 2", tyres[1]["_MainTex"].name);
        Assert.Equal("Tyre Normal 2", tyres[1]["_BumpMap"].name);
        // Only the tyre renderer of car 2 gets the textures; the other two stay bare.
        Assert.Empty(tyres[0]);
        Assert.Empty(tyres[2]);
    }

    [Fact]
    public void Level_selection_unlocks_level_one_and_loads_only_unlocked_levels()
    {
        Play.New(Play.ToVehicles);
        Play.Run("click VehicleSelection NextButton");
        // With no unlock stored, level 1 is open and level 2 is locked.
        Assert.Equal(new[] { true, false }, Play.Find<LevelSelection>().levelButttons[..2].Select(b => b.interactable));

        PlayerPrefs.SetInt("UnlockedLevel", 3);
        Play.Run("click LevelSelection BackButtonClick");
        Assert.True(Play.Shown("Vehicle Selection"));
        Assert.Equal(1, VehicleSelection.vehicleNumber);
        Play.Run("click VehicleSelection NextButton");
        Assert.Equal(3, Play.Find<LevelSelection>().levelButttons.Count(b => b.interactable));

        // Level 4 lies past the three unlocked levels, so it is refused with a message and the
        // menu stays; level 3 loads Main and activates its own finish.
        Assert.Contains("Plaease Play the Privious level", Play.Run("click LevelSelection ButtonClick 4", "wait 0.1"));
        Assert.Equal("MainMenu", Play.Scene);
        Play.Run("click LevelSelection ButtonClick 3", "wait 0.1");
        Assert.Equal(("Main", 3), (Play.Scene, LevelSelection.levelnum));
        Assert.True(Play.Shown("Finish 3"));
    }
}
