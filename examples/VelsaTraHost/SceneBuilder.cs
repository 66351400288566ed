// The host's part for VelsaTra: builds in code the scene that Unity would load, with every object,
// material, texture, UI element and reference that Manager, GetVersion, vs_lights and the own classes use.
using System;
using System.Collections.Generic;
using System.IO;
using LineCut.GifEncoder;
using RalreZaTools;
using UniGif;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using VelsaTra;
using VRCapture;

namespace VelsaTraHost
{
    public class SceneBuilder
    {
        /// <summary>
        /// Roots made by the last Build, including the capture rig outside Root; the next Build
        /// destroys them so that two scenes never run side by side.
        /// </summary>
        static readonly List<GameObject> previousRoots = new List<GameObject>();
        public GameObject Root;
        public Manager Manager;
        public vs_lights Lights;
        public Text VersionLabel;
        /// <summary>
        /// Keyed by object name; Program's toggle and click commands look names up here.
        /// </summary>
        public readonly Dictionary<string, Toggle> Toggles = new Dictionary<string, Toggle>();
        public readonly Dictionary<string, ClickableAd> Ads = new Dictionary<string, ClickableAd>();
        /// <summary>
        /// The panels, texts and materials registered here are what Program.Show reports.
        /// </summary>
        public readonly List<GameObject> Panels = new List<GameObject>();
        public readonly List<Text> Texts = new List<Text>();
        public readonly List<Material> Materials = new List<Material>();

        /// <summary>
        /// Creates a UI object with a RectTransform under parent, or under Root when parent is
        /// null, and sets its active flag.
        /// </summary>
        GameObject Ui(string name, GameObject parent = null, bool active = true)
        {
            var g = new GameObject(name, typeof(RectTransform));
            g.transform.SetParent((parent ?? Root).transform);
            g.SetActive(active);
            return g;
        }

        /// <summary>
        /// A Ui object recorded in Panels so that Show lists it.
        /// </summary>
        GameObject Panel(string name, bool active = true, GameObject parent = null)
        {
            GameObject g = Ui(name, parent, active);
            Panels.Add(g);
            return g;
        }

        /// <summary>
        /// A Text recorded in Texts so that Show prints it while it is on screen.
        /// </summary>
        Text Label(string name, string text = "", GameObject parent = null)
        {
            Text t = Ui(name, parent).AddComponent<Text>();
            t.text = text;
            Texts.Add(t);
            return t;
        }

        /// <summary>
        /// A material recorded in Materials so that Show prints its colour and texture.
        /// </summary>
        Material Mat(string name)
        {
            var m = new Material(name);
            Materials.Add(m);
            return m;
        }

        /// <summary>
        /// A 4 x 4 texture wrapped in a sprite; the texture's name is what Invoke prints for a
        /// returned Sprite.
        /// </summary>
        static Sprite Blank(string name)
        {
            var texture = new Texture2D(4, 4) { name = name };
            return Sprite.Create(texture, new Rect(0, 0, 4, 4), Vector2.zero);
        }

        /// <summary>
        /// Adds the toggle under its group's object; a later toggle with the same name replaces the
        /// earlier one in Toggles.
        /// </summary>
        Toggle Toggle(string name, ToggleGroup group, bool on)
        {
            Toggle t = Ui(name, group.gameObject).AddComponent<Toggle>();
            t.group = group;
            t.isOn = on;
            Toggles[name] = t;
            return t;
        }

        /// <summary>
        /// Builds an ad object: RawImage and UniGifImage for the picture, ClickableAd for the
        /// address, and a Button whose click calls ClickableAd.OnClick.
        /// </summary>
        RawImage Ad(string name, GameObject parent)
        {
            GameObject g = Ui(name, parent);
            g.AddComponent<RawImage>();
            g.AddComponent<UniGifImage>();
            ClickableAd ad = g.AddComponent<ClickableAd>();
            g.AddComponent<Button>().onClick.AddListener(ad.OnClick);
            Ads[name] = ad;
            return g.GetComponent<RawImage>();
        }

        // Builds the scene inactive, wires it, then wakes it as Unity does on load.
        public static SceneBuilder Build()
        {
            foreach (GameObject old in previousRoots) UnityEngine.Object.Destroy(old);
            previousRoots.Clear();
            // Freeze is static and may still be set by a drag in the scene being replaced.
            Manager.Freeze = false;
            var s = new SceneBuilder();
            s.Root = new GameObject("Scene");
            // Components added to an inactive object are not woken, so Awake and OnEnable wait
            // until every reference below is assigned.
            s.Root.SetActive(false);
            previousRoots.Add(s.Root);
            s.Wire();
            // Activating Root wakes every component under it.
            s.Root.SetActive(true);
            return s;
        }

        void Wire()
        {
            // The canvas is a plain UI object under Root.
            GameObject canvas = Ui("Canvas");
            GameObject services = Ui("Services");
            var ads = services.AddComponent<AdsInformation>();
            var control = services.AddComponent<vs_Control>();

            // The MainCamera tag lets Camera.main find this camera.
            var cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
            cameraObject.transform.SetParent(Root.transform);
            cameraObject.transform.position = new Vector3(0, 1, -10);
            Camera camera = cameraObject.AddComponent<Camera>();

            // After Services in the hierarchy, so the own classes are awake before Manager.OnEnable.
            Manager m = Manager = Ui("Manager").AddComponent<Manager>();
            // A file URI of the WebHost folder beside the program. The trailing slash makes
            // BuyManager's hostUrl + "buy.png" give .../WebHost/buy.png.
            m.hostUrl = new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebHost") + "/").AbsoluteUri;
            m.Camera_Recorder_ScrenTaker = camera;

            // Products: ITEM_COLLECTION 0 to 66, each with its ObjectRotator; 4, 7 and 9 play a video.
            GameObject products = Ui("Products");
            m.ITEM_COLLECTION = new List<GameObject>();
            // 67 items, so ITEM_COLLECTION[i] is item i.
            for (int i = 0; i <= 66; i++)
            {
                var item = new GameObject("Item " + i);
                item.transform.SetParent(products.transform);
                // Item 41 turns about X, item 21 about Z, and every other item about Y.
                item.AddComponent<ObjectRotator>().rotaionAxis = i == 41 ? ObjectRotator.RotaionAxis.X : i == 21 ? ObjectRotator.RotaionAxis.Z : ObjectRotator.RotaionAxis.Y;
                if (i == 4 || i == 7 || i == 9)
                {
                    var video = new GameObject("Video");
                    video.transform.SetParent(item.transform);
                    video.AddComponent<VideoPlayer>();
                }
                m.ITEM_COLLECTION.Add(item);
            }
            var rotate = services.AddComponent<MouseRotate>();

            // Materials and textures.
            m.cupMaterial = Mat("cup");
            m.cupSideMaterial = Mat("cupSide");
            m.capBody = Mat("capBody");
            m.capMesh = Mat("capMesh");
            m.movieMaterial = Mat("movie");
            m.last = Mat("last");
            m.mug8 = Mat("mug8");
            m.cooler = Mat("cooler");
            m.TshirtMaterial1 = Mat("tshirt1");
            m.TshirtMaterial2 = Mat("tshirt2");
            m.Tsirt2Material = Mat("tshirtBack");
            m.vs_Pillow_Material = Mat("pillow");
            m.vs_Pillow_back_Material = Mat("pillowBack");
            m.vs_MousePad_Material = Mat("mousePad");
            m.vs_BackGroundImage_Material = Mat("background");
            m.LeftSideMaterial = Mat("poloLeft");
            m.RightSideMaterial = Mat("poloRight");
            // visible and invisible are not made with Mat, so Show leaves them out; invisible is
            // fully transparent.
            m.visibleMaterial = new Material("visible");
            m.InvisibleMaterial = new Material("invisible") { color = Color.clear };
            // The sock materials go to ItemLauncher as item 51's front and back.
            Material sockFront = Mat("sockFront"), sockBack = Mat("sockBack");
            m.vs_All_Materials = new List<Material> { Mat("customFront") };
            m.Vs_All_Materials_Back = new List<Material> { Mat("customBack") };
            m.Vs_Coller_affected_materials = new List<Material> { Mat("customColour") };
            m.vs_Pillow_linen_Texture = new Texture2D(8, 8) { name = "linen" };
            m.FullBlack = new Texture2D(8, 8) { name = "FullBlack" };
            // Both work textures match the editor's Canvas_Size_Orignal of 2048 x 860.
            m.texture2D = new Texture2D(2048, 860, TextureFormat.RGBA32, false) { name = "front" };
            m._BackTex2d = new Texture2D(2048, 860, TextureFormat.RGBA32, false) { name = "back" };
            // Three square render textures, 512, 1024 and 2048 pixels wide.
            m.MyRenderes = new[] { new RenderTexture(512, 512, 24), new RenderTexture(1024, 1024, 24), new RenderTexture(2048, 2048, 24) };

            // Panels.
            m.optionsPanel = Panel("Options", true, canvas);
            m.progressPanel = Panel("Progress", true, canvas);
            m.progressBar = Label("ProgressBar", "", m.progressPanel);
            m.qualityPanel = Panel("GifQuality", true, canvas);
            m.diffVersionPanel = Panel("NewVersion", true, canvas);
            m.cup2ColorPanel = Panel("Colours", true, canvas);
            m.vs_Pillow_Panel = Panel("Pillow", true, canvas);
            m.vs_ui_MosePadSelection_Panel = Panel("MousePad", true, canvas);
            m.PoloSelection = Panel("PoloSide", true, canvas);
            m.Shoes_Panel = Panel("Shoes", true, canvas);
            m.Tag_Panel = Panel("Tag", true, canvas);
            m.Mug_Wine_Choose_Panel = Panel("WineMug", true, canvas);
            // Mp4, BuyPro, ExitBox, Quick and Workspace start hidden; the other panels start
            // shown.
            m.Mp4Panel = Panel("Mp4", false, canvas);
            m.BuyPro = Panel("BuyPro", false, canvas);
            m.ExitBox = Panel("ExitBox", false, canvas);
            m.quickPanel = Panel("Quick", false, canvas);
            m.withoutTshirt = Panel("OneSide", true, canvas);
            m.withTshirt = Panel("TwoSides", true, canvas);
            m.Camera_Canvas_Box_Collider = Panel("Workspace", false, canvas);
            m.splashPanel = Panel("Splash", true, canvas);
            m.sideAdPanel = Panel("SideAd", true, canvas);
            // These three sit under Root rather than the canvas, as scene objects.
            m.vs_Wallpaper_object = Panel("Wallpaper", false, Root);
            m.vs_MousePad_3mm = Panel("MousePad3mm", true, Root);
            m.vs_MousePad_5mm = Panel("MousePad5mm", false, Root);
            m.continueButton = Ui("Continue", m.splashPanel, false);
            // The ad names match the words the click command takes.
            m.sideAd = Ad("sideAd", m.sideAdPanel);
            m.mainAd = Ad("mainAd", m.splashPanel);
            m.bannerad = Ad("bannerad", m.optionsPanel);
            m.adText = Label("AdText", "", m.splashPanel);
            m.coutDown = Label("CountDown", "", m.splashPanel);
            m.skip = Ui("Skip", m.splashPanel).AddComponent<Button>();
            // Skip closes the ads through Manager.CloseAds.
            m.skip.onClick.AddListener(m.CloseAds);
            m.playButton = Ui("Play", m.optionsPanel).AddComponent<Button>();
            m.playButton.image = m.playButton.gameObject.AddComponent<Image>();
            // Both sprites are blank and are told apart only by their texture names.
            m.playSprite = Blank("play");
            m.stopSprite = Blank("stop");
            m.speedSlider = Ui("Speed", m.optionsPanel).AddComponent<Slider>();
            // The slider clamps its value to 1 to 360, so speed 0 gives 1 and speed 500 gives 360.
            m.speedSlider.minValue = 1;
            m.speedSlider.maxValue = 360;
            m.speedSlider.value = 45;

            // Language.
            m.ImageText = Label("ImageText", "Image", m.optionsPanel);
            m.ResetText = Label("ResetText", "Reset", m.optionsPanel);
            m.ResetText1 = Label("ResetText1", "Reset", m.optionsPanel);
            // Each entry holds a Text and its English and German wording.
            m.LangData = new List<Manager.vs_Lang>
            {
                new Manager.vs_Lang { DataHolder = Label("SaveGifText", "", m.optionsPanel), English = "Save GIF", German = "GIF speichern" },
                new Manager.vs_Lang { DataHolder = Label("BackgroundText", "", m.optionsPanel), English = "Background", German = "Hintergrund" },
            };
            m.LangImage = Ui("LangImage", canvas).AddComponent<Image>();
            // Indexed by the dropdown value: 0 is English, 1 is German.
            m.langSprite = new[] { Blank("en"), Blank("de") };
            m.langDropDown = Ui("Language", canvas).AddComponent<Dropdown>();
            // A Dropdown raises onValueChanged only when its value changes, so language 0 on an
            // English scene calls nothing.
            m.langDropDown.onValueChanged.AddListener(m.ChangeLanguage);

            // Still and MP4 options.
            ToggleGroup shotType = Ui("ShotType", m.optionsPanel).AddComponent<ToggleGroup>();
            // Single starts on; Multi is reachable only through Toggles.
            m.Toggles_Shot_type_Single = Toggle("Single", shotType, true);
            Toggle("Multi", shotType, false);
            ToggleGroup background = Ui("BackgroundType", m.optionsPanel).AddComponent<ToggleGroup>();
            // The array order is Normal, Transparent, White, and Normal starts on.
            m.Toggles_Bg_Type = new[] { Toggle("Normal", background, true), Toggle("Transparent", background, false), Toggle("White", background, false) };
            // The video quality group, with Low on at start.
            m.VidQuality = Ui("VideoQuality", m.Mp4Panel).AddComponent<ToggleGroup>();
            Toggle("Low", m.VidQuality, true);
            Toggle("Medium", m.VidQuality, false);
            Toggle("High", m.VidQuality, false);

            // The capture rig that smr instantiates: a camera with VRCapture and VRCaptureVideo.
            m.MCapture = new GameObject("MCapture");
            // The rig is not under Root, so it goes into previousRoots to be destroyed separately;
            // it is active from the start.
            previousRoots.Add(m.MCapture);
            var rig = new GameObject("CaptureCamera");
            rig.transform.SetParent(m.MCapture.transform);
            rig.AddComponent<Camera>();
            // The rig's single VRCaptureVideo is the capture's only video.
            m.MCapture.AddComponent<VRCapture.VRCapture>().CaptureVideos = new[] { rig.AddComponent<VRCaptureVideo>() };

            // Work benches 1 (front) and 2 (back).
            m.workbench = Ui("Workbench1", canvas);
            m.workbench.AddComponent<Image>();
            m.workBench2 = Ui("Workbench2", canvas);
            m.workBench2.AddComponent<Image>();
            // Work bench ID 1 is the front and ID 2 the back.
            m.MyWorkBenchs = new Manager.WorkBench();
            m.MyWorkBenchs.mydata.Add(new Manager.WorkBenchData { Workbench = m.workbench, WorkbenchID = 1 });
            m.MyWorkBenchs.mydata.Add(new Manager.WorkBenchData { Workbench = m.workBench2, WorkbenchID = 2 });

            // The artwork editor.
            var editor = services.AddComponent<Vs_Editor>();
            // Half of the 2048 x 860 work texture in each direction.
            editor.Front_RT = new RenderTexture(1024, 430, 24);
            editor.Back_RT = new RenderTexture(1024, 430, 24);
            editor.Can_Editor_Panel = Panel("Editor", false, canvas);
            ((RectTransform)editor.Can_Editor_Panel.transform).sizeDelta = new Vector2(1200, 600);
            editor.Preview_Image_Parent = m.workbench;
            ((RectTransform)m.workbench.transform).sizeDelta = new Vector2(1024, 430);
            editor.Canvas_Size_Orignal = new Vector2(2048, 860);
            // FrontImage sits in work bench 1, where AddImageLayer also places its copies.
            editor.FrontImage = Ui("FrontImage", m.workbench).AddComponent<Image>();
            editor.FrontImage.gameObject.AddComponent<ResizableImage>();
            editor.BackImage = Ui("BackImage", m.workBench2).AddComponent<Image>();
            // Hidden until EnableDisableOBJS(true) shows the back work area's objects.
            editor.BackSideObjects.Add(Panel("BackSide", false, canvas));

            // Items with their own panels, colour panel, second work area or variants.
            var launcher = services.AddComponent<ItemLauncher>();
            launcher.Mug_52_Sock_Extra_Mats = new[] { sockFront, sockBack };
            // Item 51 has the colour panel, the second work area and the Socks panel, which stays
            // hidden until Panels(51) shows it.
            launcher.Items.Add(new ItemLauncher.Item { Index = 51, ColorPanel = true, TwoSided = true, Panels = { Panel("Socks", false, canvas) } });
            // Item 66's variants are Wine, shown, and WineGlass, hidden; ChangeVarient(66, 1)
            // swaps them.
            launcher.Items.Add(new ItemLauncher.Item { Index = 66, Varients = { Ui("Wine", m.ITEM_COLLECTION[66]), Ui("WineGlass", m.ITEM_COLLECTION[66], false) } });

            var buy = services.AddComponent<BuyManager>();
            buy.manager = m;
            buy.BuyImage = Ui("BuyImage", m.BuyPro).AddComponent<Image>();
            control.BuyButton = Ui("BuyButton", canvas);
            // Opens the buy dialog.
            control.BuyButton.AddComponent<Button>().onClick.AddListener(() => m.BuyPro.SetActive(true));

            // Stills come from two 1024-pixel square render textures; GIFs come from the main
            // camera.
            var recorder = m.recorder = services.AddComponent<GifRecorder>();
            recorder.mainCamera = camera;
            recorder.ScreenshotcameraRenderTexture = new RenderTexture(1024, 1024, 24);
            recorder.TshirtScreenShotTexture = new RenderTexture(1024, 1024, 24);
            // Manager reads the ads from AdsInformation's Ads.
            m.addsInfo = ads.Ads;

            VersionLabel = Label("Version", "", canvas);
            // GetVersion is attached to the version label's object.
            VersionLabel.gameObject.AddComponent<GetVersion>();
            Lights = Ui("Lights").AddComponent<vs_lights>();
            // Two lighting presets: a bright one with Command true and a dim one with Command
            // false.
            Lights.LightSettings.Add(new vs_lights.LSettings { Command = true, Color1 = Color.white, Color2 = new Color(0.8f, 0.8f, 0.8f), Color3 = new Color(0.5f, 0.5f, 0.5f), Intensity = 1, Intensity_bounce = 2 });
            Lights.LightSettings.Add(new vs_lights.LSettings { Command = false, Color1 = new Color(0.2f, 0.2f, 0.3f), Color2 = new Color(0.1f, 0.1f, 0.1f), Color3 = Color.black, Intensity = 0.3f, Intensity_bounce = 1 });
            // Lights holds one light object.
            Lights.Lights.Add(Ui("Light"));
        }
    }
}
