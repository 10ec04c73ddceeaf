// The four scenes of the build, made in code as the editor's scenes would hold them, with the
// scripts of src/ wired as the inspector would wire them. Art is a blank placeholder.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Scenes
{
    /// <summary>
    /// Index i-1 of these names, with the 1-based i that Each passes, links each car object, its
    /// specs, its price and its prefab.
    /// </summary>
    static readonly string[] carNames = { "Falcon", "Viper", "Thunder" };
    /// <summary>
    /// Distance along z from the start to every finish trigger.
    /// </summary>
    const float trackLength = 200;

    internal static void Add()
    {
        // The order fixes the build indexes: Splash 0, MainMenu 1, Main 2, GameOver 3.
        SceneManager.Add("Splash", Splash);
        SceneManager.Add("MainMenu", MainMenu);
        SceneManager.Add("Main", Race);
        SceneManager.Add("GameOver", GameOver);
    }

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // The parent is set before activity, and giving an object a parent takes it off the
        // scene's roots, so only parentless objects stay roots.
        go.transform.parent = parent;
        // While a scene is building, SetActive wakes nothing; the scene wakes its active roots
        // once the build ends.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new() => Obj(name, parent, active).AddComponent<T>();

    static Text Label(string name, Transform parent, string text = "", bool active = true)
    {
        var label = Add<Text>(name, parent, active);
        label.text = text;
        return label;
    }

    static Button Locked(string name, Transform parent)
    {
        var button = Add<Button>(name, parent);
        button.interactable = false;
        return button;
    }

    /// <summary>
    /// Passes 1 to count to make, so Each(3, f) gives f(1), f(2), f(3).
    /// </summary>
    static T[] Each<T>(int count, Func<int, T> make) => Enumerable.Range(1, count).Select(make).ToArray();

    static void Splash()
    {
        var splash = Add<Splash>("Splash");
        splash.timeToLoad = 2;
        splash.sceneName = "MainMenu";
    }

    static void MainMenu()
    {
        var canvas = Obj("Canvas").transform;
        var menu = canvas.gameObject.AddComponent<MainMenu>();
        // Speed Meter is a root of its own, outside the canvas.
        canvas.gameObject.AddComponent<Here>().KmhMetter = Obj("Speed Meter");
        menu.mainMenuPanel = Obj("Main Menu Panel", canvas);
        menu.exitDialog = Obj("Exit Dialog", canvas, false);
        menu.Loading = Obj("Loading", canvas, false);
        menu.InHouse = Obj("In House Ad", canvas, false);

        var panel = Obj("Vehicle Selection", canvas, false).transform;
        var levels = Add<LevelSelection>("Level Selection", canvas, false);
        // Shares the main menu's Loading object rather than making a second one.
        levels.loading = menu.Loading;
        // Chained assignment: the level selection and the main menu point at the one vehicle panel
        // object.
        levels.vehicleSelectionPanel = menu.vehicleSelction = panel.gameObject;
        // All twelve buttons start locked, as children of the level selection.
        levels.levelButttons = Each(12, i => Locked("Level " + i, levels.transform));

        var vehicles = panel.gameObject.AddComponent<VehicleSelection>();
        vehicles.mainMenuPanel = menu.mainMenuPanel;
        vehicles.levelSelectionPanel = levels.gameObject;
        vehicles.earningText = Label("Earning", panel);
        vehicles.priceText = Label("Price", panel);
        vehicles.carNameText = Label("Car Name", panel, carNames[0]);
        vehicles.buyButton = Obj("Buy", panel);
        vehicles.locked = Obj("Locked", panel);
        vehicles.lockedDialog = Obj("Locked Dialog", panel, false);
        vehicles.refl = Add<ReflectionProbe>("Reflection Probe", panel);
        vehicles.carNames = carNames;
        // Prices line up with carNames: Falcon 0, Viper 500, Thunder 1000.
        vehicles.carPrices = new[] { 0, 500, 1000 };
        // Only the first car and its specs start active (i == 1).
        vehicles.cars = Each(3, i => Obj(carNames[i - 1], panel, i == 1));
        vehicles.specs = Each(3, i => Obj(carNames[i - 1] + " Specs", panel, i == 1));

        var upgrade = panel.gameObject.AddComponent<VehicleUpGradeController>();
        // One tyre renderer under each car, in the same order as cars, so tyres[k] belongs to
        // cars[k].
        upgrade.tyres = vehicles.cars.Select(car => Add<MeshRenderer>("Tyres", car.transform)).ToArray();
        // Texture names carry the 1-based option number, which the tyre test reads back.
        upgrade.carTextures = Each(3, i => new Texture { name = "Tyre Texture " + i });
        upgrade.carNormals = Each(3, i => new Texture { name = "Tyre Normal " + i });
    }

    static void Race()
    {
        var manager = Add<GameManager>("Game Manager");
        var gears = manager.gameObject.AddComponent<GearController>();
        var ui = Obj("Canvas").transform;
        manager.KmhMetter = Obj("Speed Meter", ui, false);
        manager.timeText = Label("Race Time", ui);
        manager.rivalName = Label("Rival Name", ui);
        manager.CountDownText = Label("Count Down", ui);
        manager.playerSlider = Add<Slider>("Player Progress", ui);
        manager.enemySlider = Add<Slider>("Rival Progress", ui);
        // Index 0 is Gear Up and index 1 is Gear Down; both start locked.
        manager.gearButton = new[] { Locked("Gear Up", ui), Locked("Gear Down", ui) };
        gears.shiftText = Label("Shift", ui);
        gears.shiftResultText = Label("Shift Result", ui, "", false);
        manager.readyButton = Obj("Ready", ui, false);
        manager.pausepanel = Obj("Pause Panel", ui, false);
        manager.loading = Obj("Loading", ui, false);

        // The result labels are active themselves but hidden while their parent Results stays
        // inactive.
        var results = Obj("Results", ui, false).transform;
        manager.levelCompleteScreen = results.gameObject;
        manager.gameOverText = Label("Result", results);
        manager.gameOverWinnerName = Label("Winner", results);
        manager.gameOverLoserName = Label("Loser", results);
        manager.gameOverperfectShifText = Label("Perfect Shift Points", results);
        manager.gameOverBonusText = Label("Bonus", results);
        manager.nextbutton = Obj("Next", results);

        manager.rivalNames = new[] { "Rex", "Nina", "Duke", "Mara" };
        // Five camera sets, all inactive roots; in each, the follow camera's Camera starts
        // disabled, and of its children only the start camera is active.
        manager.levelCamerasParent = Each(5, i =>
        {
            var set = Obj("Cameras " + i, null, false).transform;
            var follow = Add<Camera>("Follow Camera", set);
            follow.enabled = false;
            follow.gameObject.AddComponent<RCC_Camera>();
            Obj("Start Camera", set);
            Obj("Ready Camera", set, false);
            Obj("Count Down Camera", set, false);
            return set.gameObject;
        });
        manager.SpawnPoints = Each(5, i =>
        {
            var set = Obj("Spawn " + i, null, false).transform;
            // Set after parenting, so the starts are stored as offsets from their spawn set, at x
            // -2 and 2.
            Obj("Player Start", set).transform.position = new Vector3(-2, 0, 0);
            Obj("Rival Start", set).transform.position = new Vector3(2, 0, 0);
            return set;
        });
        manager.levelInfo = Each(12, i =>
        {
            // Each finish starts as an inactive root, so it touches nothing until it is activated.
            var finish = Add<Collider>("Finish " + i, null, false);
            finish.gameObject.AddComponent<RaceFinishController>();
            finish.transform.position = new Vector3(0, 0, trackLength);
            finish.isTrigger = true;
            // With the car body's depth of 4, Overlaps needs |dz| * 2 < 4 + 4, so a car at x 0
            // triggers once its z passes 196 (200 - 4).
            finish.size = new Vector3(20, 10, 4);
            return new LevelInfo { finalPosition = finish.transform };
        });
        // Torque 250 + 50 i gives 300, 350 and 400 for the three player cars.
        manager.playercars = Each(3, i => Car(carNames[i - 1], "Player", 250 + 50 * i));
        // Rivals get 300 and 350.
        manager.enemyCars = Each(2, i => Car("Rival Car " + i, "Rival", 250 + 50 * i));
    }

    // A car prefab: an asset, not an object of the scene.
    static GameObject Car(string name, string tag, float torque)
    {
        var car = Obj(name);
        // Off the roots, the prefab is never updated or woken; Instantiate adds each copy to the
        // roots and wakes it.
        SceneManager.roots.Remove(car);
        car.tag = tag;
        car.AddComponent<RCC_CarControllerV3>().engineTorque = torque;
        car.AddComponent<Rigidbody>();
        var body = Add<Collider>("Body", car.transform);
        body.size = new Vector3(2, 1, 4);
        body.gameObject.AddComponent<AudioSource>();
        return car;
    }

    static void GameOver()
    {
        var gameOver = Add<GameOverScript>("Game Over");
        var dialog = Obj("Level Complete Dialog", gameOver.transform, false).transform;
        // Bonus Star sits inactive under an active Stars object inside the dialog.
        Obj("Bonus Star", Obj("Stars", dialog).transform, false);
        gameOver.levelCompleteDialog = dialog.gameObject;
        gameOver.timeText = Label("Time", dialog);
        gameOver.earningText = Label("Earning", dialog);
        // The three dialogs all start inactive under the Game Over object.
        gameOver.levelFailedDialog = Obj("Level Failed Dialog", gameOver.transform, false);
        gameOver.TimesUpDialog = Obj("Times Up Dialog", gameOver.transform, false);
    }
}
