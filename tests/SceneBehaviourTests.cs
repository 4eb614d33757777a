/*
 * Drives single scene components through the test engine: the screenshot key and camera, the XML
 * remote config read from a TextAsset or over a loopback HTTP server, a scene of animated
 * behaviours checked after simulated time, cube texture rescaling, trigger limits and the minimize
 * button. Objects are built with SceneKit's Obj, time advances with Wait, and results are read
 * back through Find and Shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using static SceneKit;
using Object = UnityEngine.Object;

public class SceneBehaviourTests : GameTest
{
    [Fact]
    public void TheScreenshotKeyWritesAPng()
    {
        // Pointing dataPath at the test directory puts the screenshots folder under dataDir, where
        // the file is looked up.
        Application.dataPath = dataDir;
        StartFirstLevel();
        Commands.Key("k");
        // Single fails if the key wrote no file or more than one.
        string shot = Directory.GetFiles(Path.Combine(dataDir, "screenshots")).Single();
        Assert.Matches(@"screen_1920x1080_\d{4}-\d\d-\d\d_\d\d-\d\d-\d\d\.png$", shot);
        // After capture the main camera is expected to render to the screen again, not to a
        // texture.
        Assert.Null(Camera.main.targetTexture);
    }

    [Fact]
    public void CameraScreenshotHidesTheGuiAndTheFpsCounter()
    {
        StartFirstLevel();
        // The counter is created so there is one for the screenshot component to hide.
        Obj("FPSCounter");
        Find("MainCamera").AddComponent<CameraScreenshot>();
        Wait(0.1f);
        Assert.False(Shown("GameGUICanvas"));
        Assert.False(Shown("FPSCounter"));
        Assert.Empty(Engine.errors);
    }

    /// <summary>
    /// Android uses "1" rather than "true", so AssertConfig also checks that the numeric form reads
    /// as enabled.
    /// </summary>
    const string Config = "<Data version=\"1.5\"><Config><UnityAds enabled=\"true\"><IOS enabled=\"false\" /><Android enabled=\"1\" /></UnityAds></Config></Data>";

    static XMLServerData ServerData(Action<XMLServerData> setup)
    {
        // The object starts inactive so setup can assign url or the local file before
        // SetActive(true) runs the component's Awake and OnEnable.
        GameObject go = new GameObject("XMLServerData");
        go.SetActive(false);
        XMLServerData data = go.AddComponent<XMLServerData>();
        setup(data);
        go.SetActive(true);
        return data;
    }

    static void AssertConfig(XMLServerData.Data data)
    {
        Assert.Equal(1.5f, data.version);
        Assert.True(data.Config.UnityAds.Enabled);
        Assert.False(data.Config.UnityAds.IOS.Enabled);
        Assert.True(data.Config.UnityAds.Android.Enabled);
    }

    [Fact]
    public void RemoteConfigReadsItsLocalTestFile()
    {
        XMLServerData server = ServerData(d => d.xmlLocalTestFile = new TextAsset(Config));
        AssertConfig(server.data);
    }

    [Fact]
    public void RemoteConfigDownloadsFromAUrl()
    {
        // Binding to port 0 lets the OS pick a free port; the probe is stopped at once so
        // HttpListener can take that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        using (HttpListener http = new HttpListener())
        {
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            // Answers exactly one request with the Config XML, whatever path is asked for.
            Task serve = http.GetContextAsync().ContinueWith(t =>
            {
                byte[] body = Encoding.UTF8.GetBytes(Config);
                t.Result.Response.OutputStream.Write(body, 0, body.Length);
                t.Result.Response.Close();
            });
            XMLServerData server = ServerData(d => d.url = "http://127.0.0.1:" + port + "/config.xml");
            // Polls for at most 500 frames with 10 ms sleeps, about 5 seconds, until the download
            // fills server.data.
            for (int i = 0; i < 500 && server.data == null; i++) { Engine.Frame(); System.Threading.Thread.Sleep(10); }
            AssertConfig(server.data);
        }
    }

    static void BuildBehaviours()
    {
        // A material with a null shader is enough to carry the texture offset the test later
        // reads.
        Material detail = new Material((Shader)null);
        GameObject grass = Obj("Grass");
        grass.tag = "Foliage";
        // The Foliage tag and a child mesh are set up before the scene starts.
        grass.AddComponent<Grass>().mesh = Obj("Mesh", grass.transform);
        Obj("NightRain").AddComponent<EnvironmentNightRain>();
        // The firefly starts at (5, 1, 5), so the test can check that it has moved and stays
        // between heights 1 and 3.
        Obj("Firefly", null, 5, 1, 5).AddComponent<Firefly>();
        Obj("Skyline").AddComponent<Skyline>();
        Obj("AutoRotate").AddComponent<MC_AutoRotate>().rotation = new Vector3(0, 90, 0);
        Obj("OneWay").AddComponent<BlocksOneDirection>().material = detail;
        Obj("Logo").AddComponent<Logo>();
        Obj("MainCamTMP").AddComponent<MainCamTMP>();
        GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
        cube.name = "ScaledCube";
        cube.GetComponent<Renderer>().sharedMaterial = new Material((Shader)null) { mainTexture = new Texture2D(4, 4) };
        cube.AddComponent<ReCalcCubeTexture>();
        GameObject cannon = Obj("Cannon");
        // The cannon faces 90 degrees; its base is expected to end up at 270.
        cannon.transform.eulerAngles = new Vector3(0, 90, 0);
        Obj("CannonBase").AddComponent<LaserCannonBase>().cannon = cannon;
        EntityEditorRotation editor = Obj("EditorRotation").AddComponent<EntityEditorRotation>();
        editor.target = Obj("Rotated");
        editor.rotationY = 30;
    }

    [Fact]
    public void SceneBehavioursAnimateTheirObjects()
    {
        Engine.RegisterScene("Behaviours", BuildBehaviours);
        Engine.LoadScene("Behaviours");
        Wait(0.05f);
        // Scale is 1.1 after 0.05 s and back near 1.0 after 1.55 s of simulated time in all.
        Assert.Equal(1.1f, Find("Logo").transform.localScale.x, 2);
        Wait(1.5f);
        Vector3 grass = Find("Grass").transform.localEulerAngles;
        // Euler x is stored between 0 and 360, so a backward lean shows as a value between 180 and
        // 350.
        Assert.True(grass.x > 180 && grass.x < 350, "strong wind leans the grass: " + grass);
        Assert.InRange(Find("Firefly").transform.position.y, 1f, 3f);
        Assert.NotEqual(new Vector3(5, 1, 5), Find("Firefly").transform.position);
        Assert.Equal(1.0f, Find("Logo").transform.localScale.x, 1);
        Assert.InRange(Find("MainCamTMP").transform.localPosition.y, -15f, -0.1f);
        // With rotation (0, 90, 0), a y between 130 and 140 after about 1.55 s fits roughly 90
        // degrees a second (1.55 × 90 = 139.5).
        Assert.InRange(Find("AutoRotate").transform.eulerAngles.y, 130f, 140f);
        Assert.InRange(Find("OneWay").GetComponent<BlocksOneDirection>().material.GetTextureOffset("_DetailAlbedoMap").y, 0.7f, 0.8f);
        Assert.InRange(Find("Skyline").transform.localEulerAngles.y, 188f, 193f);
        Assert.Equal(270f, Find("CannonBase").transform.eulerAngles.y, 2);
        Assert.Equal(30f, Find("Rotated").transform.eulerAngles.y, 2);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void KeyPRescalesTheCubeAndItsTexture()
    {
        Engine.RegisterScene("Behaviours", BuildBehaviours);
        Engine.LoadScene("Behaviours");
        Wait(0.1f);
        GameObject cube = Find("ScaledCube");
        Commands.Key("p");
        Vector3 scale = cube.transform.localScale;
        Vector2[] uv = cube.GetComponent<MeshFilter>().sharedMesh.uv;
        // Each of these UV entries is expected to equal a pair of scale axes (x/y, z/y, x/z), so a
        // cube scaled to 3 gets UV 3 and the texture tiles three times along that side.
        Assert.Equal(new Vector2(scale.x, scale.y), uv[3]);
        Assert.Equal(new Vector2(scale.z, scale.y), uv[17]);
        Assert.Equal(new Vector2(scale.x, scale.z), uv[5]);
        // Repeat wrapping lets UVs above 1 tile instead of clamping.
        Assert.Equal(TextureWrapMode.Repeat, cube.GetComponent<Renderer>().sharedMaterial.mainTexture.wrapMode);
        // Calling reCalcCubeTexture directly after resetting to unit scale should bring the UVs
        // back to (1, 1).
        cube.transform.localScale = Vector3.one;
        cube.GetComponent<ReCalcCubeTexture>().reCalcCubeTexture();
        Assert.Equal(new Vector2(1, 1), cube.GetComponent<MeshFilter>().sharedMesh.uv[3]);
    }

    public class Receiver : MonoBehaviour
    {
        public List<TriggerInfo> received = new List<TriggerInfo>();
        /// <summary>
        /// Records every TriggerInfo it receives, in order, so the test can check type, activator
        /// and counts.
        /// </summary>
        void RecievedTrigger(TriggerInfo info) { received.Add(info); }
    }

    [Fact]
    public void ATriggerNotifiesItsReceiversUpToItsLimit()
    {
        Receiver receiver = Obj("Receiver").AddComponent<Receiver>();
        GameObject zone = Obj("Trigger");
        BoxCollider box = zone.AddComponent<BoxCollider>();
        Trigger trigger = zone.AddComponent<Trigger>();
        trigger.receivers.Add(receiver.gameObject);
        trigger.TriggerLimit = 2;
        Collider ball = Obj("Ball").AddComponent<BoxCollider>();

        // The messages go straight to the zone instead of through physics. With a limit of 2, the
        // first Enter reports triggersLeft 1, the Exit is reported, the second Enter reports
        // triggerCount 2 and triggersLeft 0, and the third Enter and the last Exit give nothing,
        // for three entries in all.
        zone.SendMessage("OnTriggerEnter", ball);
        zone.SendMessage("OnTriggerExit", ball);
        zone.SendMessage("OnTriggerEnter", ball);
        zone.SendMessage("OnTriggerEnter", ball);
        zone.SendMessage("OnTriggerExit", ball);

        Assert.Equal(3, receiver.received.Count);
        Assert.Equal(TriggerInfo.Type.Enter, receiver.received[0].type);
        Assert.Equal(ball.gameObject, receiver.received[0].activator);
        Assert.Equal(1, receiver.received[0].triggersLeft);
        Assert.Equal(TriggerInfo.Type.Exit, receiver.received[1].type);
        Assert.Equal(ball.gameObject, receiver.received[1].activator);
        Assert.Equal(2, receiver.received[2].triggerCount);
        Assert.Equal(0, receiver.received[2].triggersLeft);
    }

    [Fact]
    public void TheMinimizeButtonSendsTheAppToTheBackground()
    {
        Boot();
        // Minimizing is expected to log moveTaskToBack; the button hides once a game starts and
        // returns after 5 s, when pause is pressed.
        Press("ButtonMinimize");
        Assert.Contains(Engine.log, l => l.Contains("moveTaskToBack"));
        Press("NewButton");
        Assert.False(Shown("ButtonMinimize"));
        Wait(5);
        Press("ButtonPause");
        Assert.True(Shown("ButtonMinimize"));
    }
}
