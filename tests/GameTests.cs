/*
 * Drives the whole game end to end by passing text commands to Game.Run, such as clicks, presses,
 * waits, trigger enters and exits, tilt and gizmos. It then checks the loaded scene, stored
 * PlayerPrefs values, UI state, physics values and the lines the game writes to the console. Every
 * test starts from Game.Start through Play, and Ride builds on Play to reach the riding scene. The
 * helpers find objects by name in Host.Objects. Internet fakes connectivity by pointing the
 * default HTTP proxy at a local listener that either refuses connections or answers one request.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit builds a fresh instance for each test, so every test starts with an empty buffer, and
    /// Console.SetOut in Play points the global console at it.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    /// <summary>
    /// Output is redirected before Game.Start so that startup lines are captured; the Ads test
    /// expects the first top-banner line to be in the buffer.
    /// </summary>
    void Play(params string[] commands)
    {
        Console.SetOut(log);
        Game.Start();
        Run(commands);
    }

    /// <summary>
    /// The first Play_Click goes from the menu to ChooseBike, and the second starts Bike0, which
    /// the first-run values mark as unlocked. Loading takes two seconds (50% at 1 s, PlayArea at
    /// 2.0 s), so waiting 2.1 s lands in PlayArea with a small margin.
    /// </summary>
    void Ride(params string[] commands)
    {
        Play("click Play_Click", "click Play_Click", "wait 2.1");
        Run(commands);
    }

    static void Run(params string[] commands)
    {
        foreach (string c in commands)
            Game.Run(c);
    }

    /// <summary>
    /// Returns everything written since the last call and empties the buffer, so each assertion
    /// sees only the output of the commands run in between.
    /// </summary>
    string Log()
    {
        string s = log.ToString();
        log.GetStringBuilder().Clear();
        return s;
    }

    /// <summary>
    /// Matches the exact name. First throws InvalidOperationException when no object has that name,
    /// so the test fails at the lookup.
    /// </summary>
    static GameObject Obj(string name) { return Host.Objects.First(o => o.name == name); }
    static T Get<T>(string name) { return Obj(name).GetComponent<T>(); }
    static string Text(string name) { return Get<Text>(name).text; }
    static bool Shown(string name) { return Get<Canvas>(name).enabled; }
    static bool Playing(string name) { return Get<AudioSource>(name).isPlaying; }
    /// <summary>
    /// Only root objects (parent null) count, so child objects whose names start with Bike are
    /// ignored. The result is the bikes currently shown.
    /// </summary>
    static string[] ActiveBikes() { return Host.Objects.Where(o => o.name.StartsWith("Bike") && o.transform.parent == null && o.activeSelf).Select(o => o.name).ToArray(); }

    /// <summary>
    /// Binding to port 0 lets the OS pick a free port, and the proxy then uses that port. Offline,
    /// the listener stops at once, so connections through the proxy are refused. Online, a
    /// background task accepts exactly one connection, answers it with 200 and an empty body, then
    /// stops listening, so each online request needs its own Internet(true) call.
    /// </summary>
    static void Internet(bool online)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        if (!online)
        {
            listener.Stop();
            return;
        }
        Task.Run(() =>
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                NetworkStream s = client.GetStream();
                // Blocks until at least one request byte arrives so that the reply follows the
                // request; the request itself is never parsed.
                s.ReadAtLeast(new byte[4096], 1);
                s.Write("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"u8);
            }
            listener.Stop();
        });
    }

    [Fact]
    public void MainMenu_FirstRunValues_Music_Controller_Play()
    {
        Play("click Controller_Click 1");
        string[] keys = { "0UnLock", "1price", "2price", "3price", "4price", "5price", "GetCoins", "OneTimeSound", "Controllerset" };
        // First-run defaults: bike 0 unlocked, prices rising from 500 for bike 1 to 5000 for bike
        // 5, 250 free coins, and OneTimeSound and Controllerset at 1.
        Assert.Equal(new[] { 1, 500, 1000, 2000, 3500, 5000, 250, 1, 1 }, keys.Select(PlayerPrefs.GetInt));
        Assert.True(Playing("BackGroundSound"));
        Run("click Play_Click");
        Assert.Equal("ChooseBike", Application.loadedLevelName);
    }

    [Fact]
    public void MainMenu_LaterVisits_KeepStoredValues_MusicOncePerVisit_UnlessOff()
    {
        Play("click Play_Click");
        PlayerPrefs.SetInt("1price", 7);
        // Stopping the music by hand shows that returning to the menu through Back_Click does not
        // start it again during the same visit.
        Get<AudioSource>("BackGroundSound").Stop();
        Run("click Back_Click");
        Assert.Equal(7, PlayerPrefs.GetInt("1price"));
        Assert.False(Playing("BackGroundSound"));
        // Clearing OneTimeSound would allow a restart, but soundImage 1 means music off, so the
        // menu stays silent while OneTimeSound is still set back to 1.
        PlayerPrefs.SetInt("OneTimeSound", 0);
        PlayerPrefs.SetInt("soundImage", 1);
        Run("click Play_Click", "click Back_Click");
        Assert.False(Playing("BackGroundSound"));
        Assert.Equal(1, PlayerPrefs.GetInt("OneTimeSound"));
    }

    [Fact]
    public void BrowseBikes_WrapsBothWays_ShowsStatsLockAndPrice()
    {
        Play("click Play_Click");
        PlayerPrefs.SetInt("Total_Coin", 42);
        // From Bike0, Backword wraps to the last bike, Bike5, and Forword from there wraps back to
        // Bike0.
        Run("click Backword");
        Assert.Equal(new[] { "Bike5" }, ActiveBikes());
        // Stat bars are image fill amounts in the range 0 to 1. Bike5 shows its lock and the 5000
        // price, and CoinBox mirrors Total_Coin.
        Assert.Equal(new[] { 0.85f, 0.9f, 0.95f, 0.82f }, new[] { "SpeedFill", "AcceFill", "HandleFill", "NitroFill" }.Select(n => Get<Image>(n).fillAmount));
        Assert.True(Shown("LockC") && Obj("BuyButton").activeSelf);
        Assert.Equal("5000", Text("BuyT"));
        Assert.Equal("42", Text("CoinBox"));
        Run("click Forword");
        Assert.Equal(new[] { "Bike0" }, ActiveBikes());
        Assert.Equal(0.16f, Get<Image>("SpeedFill").fillAmount);
        Assert.False(Shown("LockC") || Obj("BuyButton").activeSelf);
    }

    [Fact]
    public void BuyBike_EnoughCoinsOwnsIt_TooFewSaysNoMore()
    {
        // Forword selects Bike1, whose default price is 500.
        Play("click Play_Click", "click Forword", "click BuyButton_Click");
        Assert.True(Shown("BuyCanvas"));
        Run("click No_Buy");
        Assert.False(Shown("BuyCanvas"));
        PlayerPrefs.SetInt("Total_Coin", 600);
        // With 600 coins the purchase succeeds: 600 - 500 leaves 100, and 1UnLock becomes 1.
        Run("click BuyButton_Click", "click Buy_Click");
        Assert.False(Shown("BuyCanvas") || Shown("LockC"));
        Assert.Equal(100, PlayerPrefs.GetInt("Total_Coin"));
        Assert.Equal(1, PlayerPrefs.GetInt("1UnLock"));
        // Bike2 costs 1000, more than the 100 left, so Buy_Click shows NoMore, keeps the lock and
        // leaves the coins unchanged.
        Run("click Forword", "click Buy_Click");
        Assert.True(Shown("NoMore") && Shown("LockC"));
        Assert.Equal(100, PlayerPrefs.GetInt("Total_Coin"));
        Run("click NoMore_Click");
        Assert.False(Shown("NoMore"));
    }

    [Fact]
    public void Play_LockedBikeStays_OwnedBikeLoads_BackGoesToMenu()
    {
        // Bike1 is still locked, so Play_Click keeps the ChooseBike scene.
        Play("click Play_Click", "click Forword", "click Play_Click");
        Assert.Equal("ChooseBike", Application.loadedLevelName);
        Run("click Back_Click");
        Assert.Equal("Splash", Application.loadedLevelName);
        Run("click Play_Click", "click Play_Click");
        Assert.Equal("Loding...", Application.loadedLevelName);
    }

    [Fact]
    public void FreeCoins_OfflineSaysNoInternet_OnlineVideoPays()
    {
        // Offline, the proxy refuses connections, so Watch_Click shows NoInternet and pays
        // nothing.
        Internet(false);
        Play("click Play_Click", "click Free_Click");
        Assert.True(Shown("FreeCoinCanvas"));
        Assert.Equal("250", Text("FreeCoin_Text"));
        Run("click No_Thanx");
        Assert.False(Shown("FreeCoinCanvas"));
        Run("click Watch_Click");
        Assert.True(Shown("NoInternet"));
        Run("click OkNointer");
        Assert.False(Shown("NoInternet"));
        Assert.Equal(0, PlayerPrefs.GetInt("Total_Coin"));
        Internet(true);
        // The proxy answers this one request, so the video pays 250 and Free_Button stays disabled
        // until another 10 s pass.
        Run("wait 10", "click Free_Click", "click Watch_Click");
        Assert.False(Shown("FreeCoinCanvas"));
        Assert.Equal(250, PlayerPrefs.GetInt("Total_Coin"));
        Assert.False(Get<Button>("Free_Button").interactable);
        Run("wait 10");
        Assert.True(Get<Button>("Free_Button").interactable);
    }

    [Fact]
    public void Loading_CountsToHundred_RestartsTimeAndSound_HidesBanners_ThenRides()
    {
        // Pausing first sets time scale and volume to zero, so the test can see Restart_Click put
        // both back to 1.
        Ride("click Puase_Click");
        Log();
        // Log is emptied first so that the comparison holds only the banner lines written by the
        // restart.
        Run("click Restart_Click", "wait 1");
        Assert.Equal("ad: Top banner hidden\nad: Bottom banner hidden\n", Log());
        Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
        // Halfway through the two-second load, the counter reads 50% and the bar is half full. At
        // 1.98 s the loading scene is still active, and at 2.0 s PlayArea loads.
        Assert.Equal("50%", Text("countertxt"));
        Assert.Equal(0.5f, Get<Image>("LevelSCR").fillAmount);
        Run("wait 0.98");
        Assert.Equal("Loding...", Application.loadedLevelName);
        Run("wait 0.02");
        Assert.Equal("PlayArea", Application.loadedLevelName);
    }

    [Fact]
    public void RideStart_ChosenBikeOnly_CameraBehind_TouchArrows_Music_Banner_Coins()
    {
        Play("click Play_Click");
        PlayerPrefs.SetInt("1UnLock", 1);
        PlayerPrefs.SetInt("Total_Coin", 30);
        // Bike1 is unlocked and chosen here so the check shows that only the chosen bike is
        // active, not Bike0.
        Run("click Forword", "click Play_Click", "wait 2.1");
        Assert.Equal(new[] { "Bike1" }, ActiveBikes());
        Vector3 cam = Obj("Main Camera").transform.position, bike = Obj("Bike1").transform.position;
        // A camera behind the bike has a smaller z than the bike, and a camera above it has a
        // larger y.
        Assert.True(cam.z < bike.z && cam.y > bike.y);
        Assert.True(Obj("LeftA").activeSelf && Obj("RightA").activeSelf);
        RMCRealisticMotorcycleController c = Get<RMCRealisticMotorcycleController>("Bike1");
        // Touch arrows are the default mode, so steering does not use the accelerometer.
        Assert.True(c.mobilecontroller && !c.useAccelerometerForSteer);
        Assert.True(Playing("playarea1") && !Playing("BackGroundSound"));
        Assert.Contains("ad: Bottom banner shown", log.ToString());
        Assert.Equal("30", Text("CoinBox"));
    }

    [Fact]
    public void Fuel_RunsOutAtZero_RefuelAndDoubleFuelByVideo()
    {
        Ride();
        // The fuel timer starts at 99 s, shown as mm:ss. At 98 s fuel remains; by 99.5 s it shows
        // 00:00, the fuel canvas opens and time stops.
        Assert.Equal("01:39", Text("Timer"));
        Run("wait 98");
        Assert.False(Shown("FuelCanvas"));
        Run("wait 1.5");
        Assert.Equal("00:00", Text("Timer"));
        Assert.True(Shown("FuelCanvas"));
        Assert.Equal(0, Time.timeScale);
        // Refuel sets 149 s (02:29) and resumes time; Dubol_Fuel then sets 299 s (04:59).
        Run("click Refuel");
        Assert.Equal("02:29", Text("Timer"));
        Assert.False(Shown("FuelCanvas"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, PlayerPrefs.GetInt("DubolFuel"));
        Run("click Dubol_Fuel");
        Assert.Equal("04:59", Text("Timer"));
    }

    [Fact]
    public void Pause_Resume_MoreGames_Home()
    {
        Ride("click Puase_Click");
        Assert.True(Shown("puase"));
        // Pause stops time and sound together, and Resume restores both to 1.
        Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
        Run("click Resume");
        Assert.False(Shown("puase"));
        Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
        Run("click More_Game");
        // More_Game writes the store URL it opens to the console.
        Assert.Contains("open market://search?q=pub:Publisher\n", Log());
        Run("click Home_Click");
        Assert.Equal("Splash", Application.loadedLevelName);
        // Going home shows an interstitial and swaps the ride music for the menu music.
        Assert.Contains("ad: interstitial shown\n", Log());
        Assert.True(Playing("BackGroundSound") && !Playing("playarea1"));
    }

    [Fact]
    public void Stunts_PlayInTurn_NoRestartWhilePlaying_WrapToFirst()
    {
        // The second click comes while stunt 1 is still playing and is ignored, so stunt 1 keeps
        // playing.
        Ride("click Stunt_Click", "click Stunt_Click");
        Animation rider = Get<Animation>("Rider");
        Assert.True(rider.IsPlaying("1"));
        Run("wait 2.1", "click Stunt_Click");
        Assert.True(rider.IsPlaying("2"));
        // Setting the index to 6 makes the next click wrap round to stunt 1.
        Get<Play_Area>("Main Camera").CurrentAnim = 6;
        Run("wait 2.1", "click Stunt_Click");
        Assert.True(rider.IsPlaying("1"));
    }

    [Fact]
    public void Nitro_BoostsFiveSeconds_NitroBackTenSecondsLater_SpeedInKmh()
    {
        Ride("click Boost_Click");
        RMCRealisticMotorcycleController bike = Get<RMCRealisticMotorcycleController>("Bike0");
        Button gas = Get<Button>("Gas"), brake = Get<Button>("Break"), nitro = Get<Button>("Nitro");
        Assert.True(bike.Booster.activeSelf);
        // The boost raises torque from 1500 to 8000 and disables the gas, brake and nitro buttons;
        // SpeedText shows km/h.
        Assert.Equal(8000, bike.EngineTorque);
        Assert.Equal("79", Text("SpeedText"));
        Assert.False(gas.interactable || brake.interactable || nitro.interactable);
        // After 5 s the boost ends and gas and brake return, while nitro stays disabled for 10 s
        // more.
        Run("wait 5");
        Assert.False(bike.Booster.activeSelf);
        Assert.Equal(1500, bike.EngineTorque);
        Assert.True(gas.interactable && brake.interactable && !nitro.interactable);
        Run("wait 10");
        Assert.True(nitro.interactable);
    }

    [Fact]
    public void Water_EndsTheRide_OfflineSaysNoInternet_OnlineVideoPutsTheBikeBack()
    {
        Internet(false);
        Ride("enter Bike0 Water");
        Assert.True(Shown("GameOver"));
        Assert.Equal(0, Time.timeScale);
        Run("click watch_Video");
        Assert.True(Shown("NoInternet") && Shown("GameOver"));
        Run("click OkNointer");
        Assert.False(Shown("NoInternet"));
        Internet(true);
        // The bike is moved away first so the check shows that the video returns it to the origin,
        // resumes time and clears the GameOver pref.
        Obj("Bike0").transform.position = new Vector3(5, 0, 50);
        Run("click watch_Video");
        Assert.False(Shown("GameOver"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(Vector3.zero, Obj("Bike0").transform.position);
        Assert.Equal(0, PlayerPrefs.GetInt("GameOver"));
    }

    [Fact]
    public void Coins_Spin_PayTenOnce_ComeBackFiftySecondsLater()
    {
        Ride();
        Transform coin = Obj("Coin1").transform;
        float spin = coin.eulerAngles.z;
        // The repeated enter on a coin already taken pays nothing, so a single pickup adds 10.
        // Over the 1 s wait the coin spins 50 degrees around z.
        Run("enter Bike0 Coin1", "enter Bike0 Coin1", "wait 1");
        Assert.Equal(50, coin.eulerAngles.z - spin, 0.01);
        Assert.Equal(10, PlayerPrefs.GetInt("Total_Coin"));
        Assert.True(Playing("Coin"));
        Assert.False(Get<BoxCollider>("Coin1").enabled || Get<MeshRenderer>("Coin1").enabled);
        // The coin returns 50 s after pickup: the 1 s already waited plus 49.1 s here.
        Run("wait 49.1");
        Assert.True(Get<BoxCollider>("Coin1").enabled && Get<MeshRenderer>("Coin1").enabled);
    }

    [Fact]
    public void MusicSwitch_OffAndOn_NextRideStartsAsStored()
    {
        // soundImage stores the switch, with 1 meaning off and 0 meaning on. Three clicks leave it
        // off, and the restarted ride starts silent.
        Ride("click musicOnOff");
        Assert.False(Playing("playarea1"));
        Assert.Equal(1, PlayerPrefs.GetInt("soundImage"));
        Run("click musicOnOff");
        Assert.True(Playing("playarea1"));
        Assert.Equal(0, PlayerPrefs.GetInt("soundImage"));
        Run("click musicOnOff", "click Restart_Click", "wait 2.1");
        Assert.Equal("PlayArea", Application.loadedLevelName);
        Assert.False(Playing("playarea1"));
    }

    [Fact]
    public void CameraViews_FarOwnNear_ButtonSoundUnlessOff()
    {
        Ride("click CameraClick");
        RMCSmoothCamera cam = Get<RMCSmoothCamera>("Main Camera");
        Camera own = Get<Camera>("BikeCamera");
        // CameraClick cycles through the far view (height 3.2, distance 5), the bike's own camera,
        // then the near view (1.5, 3.2). The button sound plays unless sound2 is 1.
        Assert.Equal((3.2f, 5f), (cam.height, cam.distance));
        Assert.False(own.enabled);
        Assert.True(Playing("BTSound"));
        Run("click CameraClick");
        Assert.True(own.enabled);
        Get<AudioSource>("BTSound").Stop();
        PlayerPrefs.SetInt("sound2", 1);
        Run("click CameraClick");
        Assert.Equal((1.5f, 3.2f), (cam.height, cam.distance));
        Assert.False(own.enabled || Playing("BTSound"));
    }

    [Fact]
    public void Traffic_SteersToTheRouteChildrenInOrder_Loops_DrawsTheRoute()
    {
        Ride();
        AI_Car car = Get<AI_Car>("AI_Car");
        Assert.True(car.WheelColliders[0].steerAngle < 0);
        // Once placed at (-20, 0, 38), the car advances from route child 0 to 1 and its steer
        // changes sign.
        car.transform.position = new Vector3(-20, 0, 38);
        Run("wait 0.04");
        Assert.Equal(1, car.curentObj);
        Assert.True(car.WheelColliders[1].steerAngle > 0);
        // From the last index, 3, reaching the point near z 79 wraps the index back to 0.
        car.curentObj = 3;
        car.transform.position = new Vector3(-20, 0, 79);
        Run("wait 0.02");
        Assert.Equal(0, car.curentObj);
        Log();
        Run("gizmos");
        // The first gizmo line drawn for the route runs from (-20, 0, 40) to (20, 0, 40).
        Assert.StartsWith("gizmo line (-20.0, 0.0, 40.0) (20.0, 0.0, 40.0)\n", Log());
    }

    [Fact]
    public void Traffic_FullTorqueUnderTheCap_BrakesOverIt_TurnSpeedNearAWaypoint_BreakCar()
    {
        Ride();
        AI_Car car = Get<AI_Car>("AI_Car");
        WheelCollider wheel = car.WheelColliders[3];
        Assert.Equal((20f, 0f), (wheel.motorTorque, wheel.brakeTorque));
        // Below the speed cap the wheel gets motor 20 and no brake. At 8 along z it switches to
        // brake 500, and at 3 it goes back to motor.
        car.MyCarRB.velocity = new Vector3(0, 0, 8);
        Run("wait 0.02");
        Assert.Equal((0f, 500f), (wheel.motorTorque, wheel.brakeTorque));
        car.MyCarRB.velocity = new Vector3(0, 0, 3);
        Run("wait 0.02");
        Assert.Equal((20f, 0f), (wheel.motorTorque, wheel.brakeTorque));
        // Near a waypoint the car brakes even at low speed.
        car.transform.position = new Vector3(-20, 0, 36);
        Run("wait 0.02");
        Assert.Equal((0f, 500f), (wheel.motorTorque, wheel.brakeTorque));
        // BreakCar cuts the motor and applies the full 90000 brake.
        car.BreakCar();
        Assert.Equal((0f, 90000f), (wheel.motorTorque, wheel.brakeTorque));
    }

    [Fact]
    public void Traffic_UnmovedTenSeconds_BackToTheStart_UnlessResetIsOff()
    {
        Ride();
        AI_Car car = Get<AI_Car>("AI_Car");
        // A car left at (5, 0, 25) is still there after 10 s, but after 20 s it is back at (0, 0,
        // 20) with index 0. With Reset off it stays where it is.
        car.transform.position = new Vector3(5, 0, 25);
        car.curentObj = 2;
        Run("wait 10");
        Assert.Equal(5, car.transform.position.x);
        Run("wait 10");
        Assert.Equal(new Vector3(0, 0, 20), car.transform.position);
        Assert.Equal(0, car.curentObj);
        car.Reset = false;
        car.transform.position = new Vector3(5, 0, 25);
        Run("wait 20");
        Assert.Equal(5, car.transform.position.x);
    }

    [Fact]
    public void Accident_BikeOrCarInTheTrigger_StopsTheCar_LeavingLetsItRun()
    {
        Ride();
        AI_Car car = Get<AI_Car>("AI_Car");
        car.MyCarRB.velocity = new Vector3(0, 0, 3);
        // The bike entering Acci_Check stops the car: IsRunnable turns false, velocity is zeroed
        // and the full brake is applied. Leaving the trigger restores motor 20, and the car itself
        // entering counts as well.
        Run("enter Bike0 Acci_Check", "wait 0.1");
        Assert.False(car.IsRunnable);
        Assert.Equal(Vector3.zero, car.MyCarRB.velocity);
        Assert.Equal((0f, 90000f), (car.WheelColliders[0].motorTorque, car.WheelColliders[0].brakeTorque));
        Run("exit Bike0 Acci_Check", "wait 0.02");
        Assert.True(car.IsRunnable);
        Assert.Equal((20f, 0f), (car.WheelColliders[0].motorTorque, car.WheelColliders[0].brakeTorque));
        Run("enter AI_Car Acci_Check");
        Assert.False(car.IsRunnable);
    }

    [Fact]
    public void TouchButtons_RiseAndFallAtSensitivity_DriveTheWheels()
    {
        Ride("press Gas", "press LeftA", "wait 0.2");
        RCCUIController gas = Get<RCCUIController>("Gas");
        WheelCollider front = Get<WheelCollider>("FrontWheel"), rear = Get<WheelCollider>("RearWheel");
        // Touch input rises at 3 per second: 0.6 after 0.2 s and full after 0.5 s, which gives
        // motor 1500 and a left steer of -40 degrees.
        Assert.Equal(0.6, gas.input, 0.001);
        Run("wait 0.3");
        Assert.Equal((1500f, -40f), (rear.motorTorque, front.steerAngle));
        Run("release Gas", "press Break", "wait 0.1");
        // After release, Gas input falls at the same rate, 1 - 0.1 × 3 = 0.7, and reaches 0 by 0.5
        // s while Break applies brake 3000.
        Assert.Equal(0.7, gas.input, 0.001);
        Run("wait 0.4");
        Assert.Equal((0f, 3000f), (rear.motorTorque, rear.brakeTorque));
    }

    [Fact]
    public void TiltMode_HidesTheArrows_TiltSteers()
    {
        // Controller_Click 1 selects tilt steering, which hides the arrows. Tilt 0.5 gives a 20
        // degree steer, half of the 40 reached with the arrow.
        Play("click Controller_Click 1", "click Play_Click", "click Play_Click", "wait 2.1", "tilt 0.5", "wait 0.02");
        Assert.False(Obj("LeftA").activeSelf || Obj("RightA").activeSelf);
        Assert.Equal(20f, Get<WheelCollider>("FrontWheel").steerAngle);
    }

    [Fact]
    public void Wheels_TurnWithTheSteerAngle_SpinAtRpmTimesSix()
    {
        Ride();
        WheelAlignment wheel = Get<WheelAlignment>("FrontLeft");
        // Wheel yaw follows the collider steer angle. Since eulerAngles reports 0 to 360, the
        // expected value adds 360 to the steer angle.
        Assert.Equal(360 + wheel.correspondingCollider.steerAngle, wheel.transform.eulerAngles.y, 0.01);
        wheel.correspondingCollider.rpm = 100;
        // At 100 rpm for 1 s the wheel turns 100 × 360 / 60 = 600 degrees, which is rpm × 6 per
        // second.
        Run("wait 1");
        Assert.Equal(600, wheel.rotationValue, 0.01);
    }

    [Fact]
    public void ButtonSizes_FollowTheSmallerScreenRatio()
    {
        Ride();
        // Gas is 180 wide on the default canvas and 120 high after the canvas is resized to 1032 ×
        // 1200.
        Assert.Equal(180f, Get<RectTransform>("Gas").sizeDelta.x);
        Get<RectTransform>("Canvas").sizeDelta = new Vector2(1032, 1200);
        Run("wait 0.02");
        Assert.Equal(120f, Get<RectTransform>("Gas").sizeDelta.y);
    }

    [Fact]
    public void Showroom_SpinsFifteenDegreesASecond()
    {
        Play("click Play_Click");
        Transform bike = Obj("Bike0").transform;
        float spin = bike.eulerAngles.y;
        Run("wait 1");
        // In the chooser, the displayed bike turns 15 degrees per second around y.
        Assert.Equal(15, bike.eulerAngles.y - spin, 0.01);
    }

    [Fact]
    public void Sound_OneInstanceLivesThroughSceneLoads()
    {
        Play();
        BGSound first = Get<BGSound>("forSound");
        Run("click Play_Click", "click Back_Click");
        Assert.Equal("Splash", Application.loadedLevelName);
        // After ChooseBike and back, the sound holder is the same instance and the ad holder has
        // not been duplicated.
        Assert.Same(first, Assert.Single(Host.Objects, o => o.name == "forSound").GetComponent<BGSound>());
        Assert.Single(Host.Objects, o => o.name == "Mobile_AD");
    }

    [Fact]
    public void Ads_BannersFollowTheScreens_InterstitialOnHome()
    {
        Play();
        // Each Log call holds only that step's lines. The menu shows the top banner, the chooser
        // hides the bottom one, loading hides both, the ride shows the bottom one and Home shows
        // an interstitial.
        Assert.Equal("ad: Top banner shown\n", Log());
        Run("click Play_Click");
        Assert.Equal("ad: Bottom banner hidden\n", Log());
        Run("click Play_Click");
        Assert.Equal("ad: Top banner hidden\nad: Bottom banner hidden\n", Log());
        Run("wait 2.1");
        Assert.Equal("ad: Top banner hidden\nad: Bottom banner shown\n", Log());
        Run("click Home_Click");
        Assert.Equal("ad: interstitial shown\n", Log());
    }
}
