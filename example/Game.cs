// Plays Unity's part for the game's scripts: builds each scene's objects as the editor wired them,
// runs the player loop and passes on the player's taps, touches, tilts and trigger contacts.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// All state lives in Host and the engine's statics, so Start must run before Run, and each command
/// acts on whatever scene is loaded at that moment.
/// </summary>
public static class Game
{
    /// <summary>
    /// Seconds per simulated frame. Wait divides by it, so "wait 1" runs 50 frames, and each
    /// successful click is followed by one frame of this length.
    /// </summary>
    const float Step = 0.02f;

    static void Main(string[] args)
    {
        // Start already runs one frame, so the splash scene's scripts have had Awake, Start and a
        // first Update before the first command.
        Start();
        // Each argument is one whole command whose words are split on single spaces, for example
        // "click Controller_Click 1" or "wait 2".
        foreach (string command in args)
            Run(command);
        Console.Write(Screen());
    }

    public static void Start()
    {
        // Reset comes first, so calling Start again begins with no objects, empty prefs, normal
        // time and full volume.
        Host.Reset();
        // Host.Load looks up the builder by the exact string a script passes to
        // Application.LoadLevel, so these keys must match those names.
        Host.Scenes["Splash"] = SplashScene;
        Host.Scenes["ChooseBike"] = ChooseBikeScene;
        Host.Scenes["Loding..."] = LoadingScene;
        Host.Scenes["PlayArea"] = PlayAreaScene;
        Host.Load("Splash");
        Host.Frame(Step);
    }

    public static void Run(string command)
    {
        string[] w = command.Split(' ');
        // Targets are found by name among active objects only; a missing word, or an inactive or
        // unknown name, gives null.
        GameObject a = w.Length > 1 ? GameObject.Find(w[1]) : null;
        GameObject b = w.Length > 2 ? GameObject.Find(w[2]) : null;
        switch (w[0])
        {
            case "click":
                // Every word after the method name is parsed as an int argument, so "click
                // Controller_Click 2" calls Controller_Click(2). A word that is not a number
                // throws, and a method that no script declares falls through to the unknown
                // message.
                if (w.Length > 1 && Click(w[1], w.Skip(2).Select(n => (object)int.Parse(n)).ToArray()))
                    return;
                break;
            case "press":
            case "release":
                // A missing target falls through to the unknown message; otherwise every handler
                // on the object gets a fresh, empty event.
                if (!a)
                    break;
                if (w[0] == "press")
                    foreach (IPointerDownHandler h in a.GetComponents<IPointerDownHandler>())
                        h.OnPointerDown(new PointerEventData());
                else
                    foreach (IPointerUpHandler h in a.GetComponents<IPointerUpHandler>())
                        h.OnPointerUp(new PointerEventData());
                return;
            case "wait":
                // Seconds become whole frames by rounding: "wait 1" gives 50 frames, and a time
                // under half a step gives none.
                for (int i = (int)Math.Round(float.Parse(w[1]) / Step); i > 0; i--)
                    Host.Frame(Step);
                return;
            case "enter":
            case "exit":
                Collider ca = a ? a.GetComponent<Collider>() : null, cb = b ? b.GetComponent<Collider>() : null;
                // Both objects need a collider, taken as their first Collider-derived component,
                // so a WheelCollider counts too.
                if (!ca || !cb)
                    break;
                // With either collider disabled, the command still counts as handled, but nothing
                // is sent.
                if (ca.enabled && cb.enabled)
                {
                    string message = w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
                    // Each side receives the other's collider, so both objects' trigger handlers
                    // run, a's before b's.
                    a.SendMessage(message, cb);
                    b.SendMessage(message, ca);
                }
                return;
            case "tilt":
                // Only the x axis is set; the motorcycle controller reads acceleration.x as
                // steering when it steers by tilt.
                Input.acceleration = new Vector3(float.Parse(w[1]), 0, 0);
                return;
            case "gizmos":
                // The list is copied first so that a handler which creates or destroys objects
                // does not disturb the loop.
                foreach (GameObject o in Host.Objects.Where(o => o.activeInHierarchy).ToArray())
                    o.SendMessage("OnDrawGizmos");
                return;
            case "show":
                Console.Write(Screen());
                return;
        }
        Console.WriteLine("unknown: " + command);
    }

    static bool Click(string method, object[] args)
    {
        // Scripts are tried in the creation order of their objects, and the first one declaring a
        // public method with that name and argument count wins.
        foreach (MonoBehaviour b in Host.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray())
        {
            // DeclaredOnly leaves out inherited methods, so a method declared only by a base class
            // never matches.
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (m != null && m.GetParameters().Length == args.Length)
            {
                // DoNotWrapExceptions lets a script's exception surface as itself rather than
                // wrapped in TargetInvocationException.
                m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
                // The extra frame lets a LoadLevel issued by the method take effect, since
                // Host.Frame loads the next scene at its end.
                Host.Frame(Step);
                return true;
            }
        }
        return false;
    }

    public static string Screen()
    {
        StringBuilder s = new StringBuilder("scene " + Application.loadedLevelName + ", time scale " + Time.timeScale + ", sound volume " + AudioListener.volume + "\n");
        // Only root objects start the walk; Print descends into children, adding two spaces of
        // indent per level.
        foreach (GameObject o in Host.Objects.Where(o => o.transform.parent == null))
            Print(s, o, "");
        // Prefs are listed sorted by key, because Host.Prefs is a SortedDictionary.
        s.Append("PlayerPrefs " + string.Join(" ", Host.Prefs.Select(p => p.Key + "=" + p.Value)) + "\n");
        return s.ToString();
    }

    static void Print(StringBuilder s, GameObject o, string indent)
    {
        // Positions are printed only for objects with a Rigidbody or the smooth camera, the ones
        // that can move here.
        bool moves = o.GetComponent<Rigidbody>() || o.GetComponent<RMCSmoothCamera>();
        s.Append(indent + o.name + (o.activeSelf ? "" : " (inactive)") + (moves ? " at " + o.transform.position : "") + ": ");
        // Skip(1) drops the Transform that the GameObject constructor adds first; every other
        // component prints through its ToString.
        s.Append(string.Join(", ", o.GetComponents<Component>().Skip(1)) + "\n");
        foreach (Transform child in o.transform)
            Print(s, child.gameObject, indent + "  ");
    }

    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject o = new GameObject(name);
        o.tag = tag;
        o.transform.parent = parent ? parent.transform : null;
        return o;
    }

    /// <summary>
    /// Each component gets a new object of its own, named as given and placed under parent when one
    /// is passed.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }

    static Canvas Hidden(string name)
    {
        Canvas c = Add<Canvas>(name);
        // The canvas starts disabled, so Screen lists it as "Canvas hidden" until a script shows
        // it.
        c.enabled = false;
        return c;
    }

    static void SplashScene()
    {
        // Splash finds this object by the name forSound to stop and start the music.
        GameObject sound = Obj("forSound");
        BGSound bg = sound.AddComponent<BGSound>();
        sound.AddComponent<AudioListener>();
        bg.BackGroundSound = Add<AudioSource>("BackGroundSound", sound);
        bg.BTSound = Add<AudioSource>("BTSound", sound);
        bg.playarea1 = Add<AudioSource>("playarea1", sound);
        bg.ManHit = Add<AudioSource>("ManHit", sound);
        bg.GirlHit = Add<AudioSource>("GirlHit", sound);
        bg.Coin = Add<AudioSource>("Coin", sound);
        // This builder runs each time Splash loads; on a second load the new Mobile_AD finds the
        // kept instance in Awake and destroys itself.
        Add<GoogleMobileAdsDemoScript>("Mobile_AD").MoreGamesURL = "market://search?q=pub:Publisher";
        Add<Splash>("Splash");
    }

    static void ChooseBikeScene()
    {
        ChooseBike c = Add<ChooseBike>("ChooseBike");
        c.CoinBox = Add<Text>("CoinBox");
        c.User_Bike = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            c.User_Bike[i] = Add<Rotation_CarChoose>("Bike" + i).gameObject;
            c.User_Bike[i].SetActive(i == 0);
        }
        c.SpeedFill = Add<Image>("SpeedFill");
        c.AcceFill = Add<Image>("AcceFill");
        c.HandleFill = Add<Image>("HandleFill");
        c.NitroFill = Add<Image>("NitroFill");
        c.LockC = Add<Canvas>("LockC");
        c.BuyButton = Add<Button>("BuyButton").gameObject;
        c.BuyT = Add<Text>("BuyT", c.BuyButton);
        c.BuyCanvas = Hidden("BuyCanvas");
        c.NoMore = Hidden("NoMore");
        c.FreeCoinCanvas = Hidden("FreeCoinCanvas");
        c.FreeCoin_Text = Add<Text>("FreeCoin_Text");
        c.Free_Button = Add<Button>("Free_Button");
        c.NoInternet = Hidden("NoInternet");
    }

    static void LoadingScene()
    {
        Loading l = Add<Loading>("Loading");
        l.LevelSCR = Add<Image>("LevelSCR");
        l.countertxt = Add<Text>("countertxt");
    }

    static void PlayAreaScene()
    {
        GameObject[] bikes = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            GameObject bike = bikes[i] = Obj("Bike" + i, null, "Bike");
            bike.AddComponent<Rigidbody>();
            bike.AddComponent<BoxCollider>();
            bike.AddComponent<Bike>();
            RMCRealisticMotorcycleController m = bike.AddComponent<RMCRealisticMotorcycleController>();
            m.FrontWheelCollider = Add<WheelCollider>("FrontWheel", bike);
            m.RearWheelCollider = Add<WheelCollider>("RearWheel", bike);
            m.Booster = Obj("Booster", bike);
            m.Booster.SetActive(false);
            Animation stunts = Add<Animation>("Rider", bike);
            for (int k = 1; k <= 6; k++)
                stunts.clips["" + k] = 2f;
            Add<Camera>("BikeCamera", bike);
        }
        GameObject cam = Obj("Main Camera", null, "MainCamera");
        cam.AddComponent<RMCSmoothCamera>().UserTruck = bikes;
        Play_Area p = cam.AddComponent<Play_Area>();

        RectTransform screen = Add<RectTransform>("Canvas");
        // This size is what each BTScale receives as parentsize.
        screen.sizeDelta = new Vector2(2064, 900);
        RCCMobileButtons mb = screen.gameObject.AddComponent<RCCMobileButtons>();
        p.Gas = (mb.gasButton = TouchButton("Gas", screen, true)).AddComponent<Button>();
        p.Break = (mb.brakeButton = TouchButton("Break", screen, true)).AddComponent<Button>();
        // Nitro is not a pedal: it gets no RCCUIController, and RCCMobileButtons does not hold it.
        p.Nitro = TouchButton("Nitro", screen, false).AddComponent<Button>();
        p.LeftA = mb.leftButton = TouchButton("LeftA", screen, true);
        p.RightA = mb.rightButton = TouchButton("RightA", screen, true);
        p.CoinBox = Add<Text>("CoinBox");
        p.Timer = Add<Text>("Timer");
        p.SpeedText = Add<Text>("SpeedText");
        p.puase = Hidden("puase");
        p.FuelCanvas = Hidden("FuelCanvas");
        p.GameOver = Hidden("GameOver");
        p.NoInternet = Hidden("NoInternet");

        GameObject route = Obj("Route");
        route.AddComponent<Resetpoints>();
        for (int i = 0; i < 4; i++)
            Obj("Waypoint" + i, route).transform.position = new Vector3(i % 3 == 0 ? -20 : 20, 0, i < 2 ? 40 : 80);
        GameObject car = Obj("AI_Car", null, "AI_Car");
        car.transform.position = new Vector3(0, 0, 20);
        car.AddComponent<BoxCollider>();
        AI_Car ai = car.AddComponent<AI_Car>();
        ai.MyCarRB = car.AddComponent<Rigidbody>();
        ai.pathGroup = route.transform;
        ai.distance = 3;
        string[] wheels = { "FrontLeft", "FrontRight", "RearLeft", "RearRight" };
        // The wheel colliders and the WheelAlignment children share one index order, so alignment
        // i follows collider i.
        ai.WheelColliders = wheels.Select(n => Add<WheelCollider>(n + "Collider", car)).ToArray();
        for (int i = 0; i < 4; i++)
            Add<WheelAlignment>(wheels[i], car).correspondingCollider = ai.WheelColliders[i];
        // Acci_Check gets a collider of its own so that enter and exit commands can name it.
        Add<Acci_Check>("Acci_Check", car).gameObject.AddComponent<BoxCollider>();

        for (int i = 1; i <= 3; i++)
        {
            GameObject coin = Obj("Coin" + i, null, "Coin");
            // The coins sit one unit up, at z 10, 20 and 30.
            coin.transform.position = new Vector3(0, 1, 10 * i);
            coin.AddComponent<Rotation_Car>();
            coin.AddComponent<BoxCollider>();
            coin.AddComponent<MeshRenderer>();
        }
        Obj("Water", null, "Water").AddComponent<BoxCollider>();
    }

    static GameObject TouchButton(string name, RectTransform screen, bool pedal)
    {
        // Each button is a child of the canvas, with a RectTransform added beside its Transform.
        // Pedal buttons also get the RCCUIController whose input the motorcycle controller reads.
        BTScale scale = Add<BTScale>(name, screen.gameObject);
        scale.gameObject.AddComponent<RectTransform>();
        scale.parentsize = screen;
        scale.realwidth = 120;
        scale.realheight = 120;
        if (pedal)
            scale.gameObject.AddComponent<RCCUIController>();
        return scale.gameObject;
    }
}
