/*
 * End-to-end race tests that drive the game through Play: each starts a fresh run, reaches vehicle
 * selection, sets UnlockedLevel, picks a level, then advances simulated time with "wait" and
 * presses buttons with "click". Assertions read shown objects, text labels, GameManager and
 * car-controller fields, and PlayerPrefs. Race is the shared setup, Finish puts a car on the
 * finish line, and Controller fetches a car's RCC controller.
 */
using UnityEngine;
using Xunit;

public class RaceTests
{
    /// <summary>
    /// Sets UnlockedLevel only after Play.New, which clears PlayerPrefs, so the value survives into
    /// level selection; the returned manager belongs to a race whose cars already have control.
    /// </summary>
    static GameManager Race(int level, int unlocked = 1)
    {
        Play.New(Play.ToVehicles);
        PlayerPrefs.SetInt("UnlockedLevel", unlocked);
        Play.Run(Play.ToRace(level));
        return GameManager.instance;
    }

    // Puts a car on its level's finish; the race ends there at a fifth of normal speed.
    static void Finish(GameObject car)
    {
        // Keeps x, the starting offset (-2 for the player, 2 for the rival), and only moves the
        // car forward to z = 200.
        car.transform.position = new Vector3(car.transform.position.x, 0, 200);
        Play.Run("wait 0.1");
    }

    static RCC_CarControllerV3 Controller(GameObject car) => car.GetComponent<RCC_CarControllerV3>();

    [Fact]
    public void Race_start_places_the_cars_counts_down_and_hands_over_control()
    {
        Play.New(Play.ToVehicles);
        PlayerPrefs.SetInt("UnlockedLevel", 4);
        // 3.9 seconds is just short of the 4.1 that ToRace waits, so Ready must still be hidden
        // here; the 0.2 below crosses that point.
        Play.Run("click VehicleSelection NextButton", "click LevelSelection ButtonClick 4", "wait 3.9");
        Assert.True(Play.Shown("Cameras 2") && Play.Shown("Spawn 2") && Play.Shown("Finish 4"));
        Assert.False(Play.Shown("Ready"));
        var manager = GameManager.instance;
        Assert.Equal(("Player", -2f), (manager.player.tag, manager.player.transform.position.x));
        Assert.Equal(("Rival", 2f), (manager.rival.tag, manager.rival.transform.position.x));
        Assert.Contains(Play.Text("Rival Name"), manager.rivalNames);
        Play.Run("wait 0.2");
        Assert.True(Play.Shown("Ready"));

        // Read before the countdown so the +400 boost given at handover can be checked exactly.
        var torque = Controller(manager.rival).engineTorque;
        Play.Run("click GameManager ReadyButton");
        foreach (var count in new[] { "3", "2", "1", "Go" })
        {
            Play.Run("wait 1");
            Assert.Equal(count, Play.Text("Count Down"));
        }
        // After "Go" the cars are still held; control arrives only with the next second.
        Assert.False(manager.gearButton[0].interactable || Controller(manager.player).canControl);
        // Progress is sampled while the cars are held, then compared after a second of driving.
        var progress = (manager.playerSlider.value, manager.enemySlider.value);
        Play.Run("wait 1");
        Assert.True(manager.gearButton.All(b => b.interactable) && Controller(manager.player).canControl && Controller(manager.rival).canControl);
        Assert.Equal(torque + 400, Controller(manager.rival).engineTorque);
        Assert.DoesNotContain("Exception", Play.Run("wait 1"));
        Assert.True(manager.playerSlider.value > progress.Item1 && manager.enemySlider.value > progress.Item2);
        // Two seconds have passed since "Go", yet the expected time is 1.00, counting only the
        // second since control was handed over.
        Assert.Equal("1.00", Play.Text("Race Time"));
    }

    [Fact]
    public void Level_12_uses_the_last_sets_hides_next_and_unlocks_nothing()
    {
        // Level 12 with 12 unlocked selects the fifth camera and spawn sets.
        var manager = Race(12, 12);
        Assert.True(Play.Shown("Cameras 5") && Play.Shown("Spawn 5") && Play.Shown("Finish 12"));
        Finish(manager.player);
        Play.Run("wait 5");
        Assert.Equal("You Win", Play.Text("Result"));
        Assert.False(Play.Shown("Next"));
        // Stays at 12 because no level exists past it.
        Assert.Equal(12, PlayerPrefs.GetInt("UnlockedLevel"));
        // Next on the last level reloads level 12 instead of advancing.
        Play.Run("click GameManager pauseButtonClick", "click GameManager NextButton", "wait 0.1");
        Assert.Equal(12, LevelSelection.levelnum);
        Assert.True(Play.Shown("Finish 12"));
    }

    [Fact]
    public void Gear_shifts_are_rated_and_staying_over_the_limit_wrecks_the_car()
    {
        var manager = Race(1);
        var car = Controller(manager.player);
        // 2.4 seconds in first gear brings the engine into the shift window.
        Play.Run("wait 2.4");
        Assert.Equal("Shift Now", Play.Text("Shift"));
        Play.Run("click GearController ShifGear 1");
        Assert.Equal(("Perfect Shift", 1f, 1), (Play.Text("Shift Result"), manager.perfectShift, car.currentGear));
        // 0.1 seconds after the upshift the RPM is back below the window, so this shift rates
        // early.
        Play.Run("wait 0.1", "click GearController ShifGear 1");
        Assert.Equal(("Early Shift", 2), (Play.Text("Shift Result"), car.currentGear));
        // Three downshifts from gear 2 go 2 → 1 → 0 → 0: the gear never drops below 0.
        Play.Run("click GearController ShifGear -1", "click GearController ShifGear -1", "click GearController ShifGear -1");
        Assert.Equal(0, car.currentGear);

        // In gear 0 the RPM keeps rising: after 2.5 seconds no hint is shown, and 0.2 seconds
        // later the car is wrecked.
        Play.Run("wait 2.5");
        Assert.Equal("", Play.Text("Shift"));
        Play.Run("wait 0.2");
        Assert.Equal("Wrecked", Play.Text("Shift"));
        Play.Run("wait 5");
        Assert.Equal(("You Lose", "You"), (Play.Text("Result"), Play.Text("Loser")));
        Assert.False(Play.Shown("Next"));
        // The wreck ends the race once: a pause afterwards holds.
        Play.Run("click GameManager pauseButtonClick", "wait 0.1");
        // Time stays stopped, so the ended race did not end again and undo the pause.
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void Shift_rating_bounds()
    {
        var manager = Race(1);
        var car = Controller(manager.player);
        // Alternating +1 and -1 moves the gear up and back down, so each rating comes only from
        // the RPM set just before it.
        var shift = 1;
        // Boundaries: below 6700 is early, 6700 to 6979 perfect, 6980 and above late; two perfects
        // are expected.
        foreach (var (rpm, rating) in new[] { (6699f, "Early Shift"), (6700f, "Perfect Shift"), (6979f, "Perfect Shift"), (6980f, "Late Shift") })
        {
            car.engineRPM = rpm;
            Play.Run("click GearController ShifGear " + shift);
            shift = -shift;
            Assert.Equal(rating, Play.Text("Shift Result"));
        }
        Assert.Equal(2, manager.perfectShift);
    }

    [Fact]
    public void First_car_through_the_finish_decides_and_a_win_pays_and_unlocks()
    {
        var manager = Race(1);
        // One perfect shift, later paid as 10 points.
        Play.Run("wait 2.4", "click GearController ShifGear 1", "wait 0.1");
        // Over the maximum at the finish: the stopped car must not be wrecked and paid again later.
        Controller(manager.player).engineRPM = 7400;
        Finish(manager.player);
        Finish(manager.rival);
        // The results panel appears only after a delay, not the moment the cars cross.
        Assert.False(Play.Shown("Results"));
        Play.Run("wait 18");
        Assert.Equal(("You Win", "You", Play.Text("Rival Name")), (Play.Text("Result"), Play.Text("Winner"), Play.Text("Loser")));
        var bonus = int.Parse(Play.Text("Bonus"));
        Assert.InRange(bonus, 80, 99);
        // The total adds both parts, for example 10 + 85 = 95.
        Assert.Equal(("10", 10 + bonus), (Play.Text("Perfect Shift Points"), PlayerPrefs.GetInt("TotalEarning")));
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.True(Play.Shown("Next"));
    }

    [Fact]
    public void Only_a_win_on_the_highest_unlocked_level_unlocks_and_a_loss_pays_nothing()
    {
        // Level 1 won with 3 unlocked: UnlockedLevel stays 3 and only the bonus is paid.
        var manager = Race(1, 3);
        Finish(manager.player);
        Play.Run("wait 5");
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevel"));
        var earning = PlayerPrefs.GetInt("TotalEarning");
        Assert.InRange(earning, 80, 99);

        // Next after the win goes to level 2; the countdown is run by hand because Race is not
        // used here.
        Play.Run("click GameManager NextButton", "wait 4.1", "click GameManager ReadyButton", "wait 5");
        // The rival crosses first, so the player loses, and neither the level nor the earnings
        // change.
        Finish(GameManager.instance.rival);
        Finish(GameManager.instance.player);
        Play.Run("wait 5");
        Assert.Equal(("You Lose", 3, earning), (Play.Text("Result"), PlayerPrefs.GetInt("UnlockedLevel"), PlayerPrefs.GetInt("TotalEarning")));
    }

    [Fact]
    public void Pause_stops_time_and_sound_and_its_buttons_resume_restart_advance_and_leave()
    {
        var manager = Race(1);
        Play.Run("wait 1", "click GameManager pauseButtonClick");
        Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
        // With time stopped, neither the race time nor the car's position changes during the next
        // wait.
        var (time, position) = (Play.Text("Race Time"), manager.player.transform.position.z);
        Play.Run("wait 1");
        Assert.Equal((time, position), (Play.Text("Race Time"), manager.player.transform.position.z));
        Assert.True(Play.Shown("Pause Panel"));
        Play.Run("click GameManager Resume");
        Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
        Assert.False(Play.Shown("Pause Panel"));

        // Restart must keep the same rival, both its displayed name and its object name.
        var rival = (Play.Text("Rival Name"), manager.rival.name);
        Play.Run("click GameManager Restart", "wait 0.1");
        Assert.NotSame(manager, GameManager.instance);
        Assert.Equal(rival, (Play.Text("Rival Name"), GameManager.instance.rival.name));

        // Cleared first so the assertion proves that NextButton sets it.
        GameManager.isNewLevel = false;
        Play.Run("click GameManager pauseButtonClick", "click GameManager NextButton");
        Assert.True(GameManager.isNewLevel);
        Play.Run("wait 0.1");
        Assert.Equal((2, 1f), (LevelSelection.levelnum, Time.timeScale));
        Assert.True(Play.Shown("Finish 2"));

        // Leaving for the menu restores both time scale and volume to 1.
        Play.Run("click GameManager pauseButtonClick", "click GameManager Menu", "wait 0.1");
        Assert.Equal(("MainMenu", 1f, 1f), (Play.Scene, Time.timeScale, AudioListener.volume));
    }
}
