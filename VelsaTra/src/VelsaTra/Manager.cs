/*
 * Runs a product mock-up viewer: one item of ITEM_COLLECTION is shown and spun in Update, and the
 * editor renders user images into front and back render textures. Those images are copied into
 * texture2D and _BackTex2d and pushed onto the current item's materials, and the view is exported
 * as PNG shots, an animated GIF or an MP4 capture. ChangeCup is the hub: it sets cupIndex, which
 * most other methods branch on, and resets colours, panels, workbench states and textures for the
 * new item. Imports run from OpenFile or OpenFile1 through RedrawTexture/RedrawTexture1 and an
 * end-of-frame capture to SetTexturefront/SetTextureBack. Export flows share saveGifFile and
 * bRotate and report completion through switchBack, which Update turns into restoring the option
 * panels, while export allowances live as counters in PlayerPrefs and ads are loaded only while
 * the app is not registered.
 */
using LineCut.GifEncoder;
using MyBox;
using SFB;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using UniGif;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Video;
using RalreZaTools;
using VRCapture;

namespace VelsaTra
{
    public class Manager : MonoBehaviour
    {
        /// <summary>
        /// Axis the current item spins around in Update. ChangeCup copies it from the ObjectRotator
        /// on the selected item, and any value other than X or Z spins the item around Y.
        /// </summary>
        public ObjectRotator.RotaionAxis Rotation_x = ObjectRotator.RotaionAxis.Y;
        /// <summary>
        /// Per-frame rotation step reused by Update: it is zeroed, then one component is set to
        /// slider speed times frame time.
        /// </summary>
        Vector3 Rotation_me = Vector3.zero;
        //::::::::Global variables Start
        //************************************************************************************************************

        public string versionName = "14";
        public string hostUrl = "http://www.mockup-studio.example/MugAnimator30/";
        public float RecordTime = 3;
        // Create an Array to hold the Custom Materials..
        [Serializable]
        public class Mugs
        {
            /// <summary>
            /// One configurable item: its scene object, number, decal material and smoothness, all
            /// filled in through the Inspector.
            /// </summary>
            public GameObject MugObject;
            public int vs_MugNumber;
            public Material vs_DecalMaterial;
            public float smoothness = 0.764f;
        }
        /// <summary>
        /// Pairs a UI Text with its English and German strings; vs_set_Lang writes one of the two
        /// into DataHolder for each entry in LangData.
        /// </summary>
        [Serializable]
        public class vs_Lang
        {
            public Text DataHolder;
            public string English;
            public string German;
        }
        /// <summary>
        /// Daily counters loaded by dayCheck from the PlayerPrefs keys MLT and EDL. SaveGif
        /// re-reads MLT from PlayerPrefs rather than using MockupLimit, so the stored key is the
        /// value that decides.
        /// </summary>
        int MockupLimit;
        public int EditorLimit;

        // Create an List Which can hold the language data..
        public List<vs_Lang> LangData;
        public Material vs_BackGroundImage_Material;



        // Exit Box When Application is about to close..
        public GameObject ExitBox;  // While Quitting
        /// <summary>
        /// Gate read by OnApplicationQuit: while it is false a quit request is cancelled. ExitApp
        /// sets it just before quitting.
        /// </summary>
        public bool AllowQuit;      // While Quitting

        [Header("Pillow")]
        public GameObject vs_Pillow_Panel;
        public Material vs_Pillow_back_Material;
        public Texture vs_Pillow_linen_Texture;
        public Material vs_Pillow_Material;

        [Header("MousePad")]
        public GameObject vs_ui_MosePadSelection_Panel;
        public GameObject vs_MousePad_3mm;
        public GameObject vs_MousePad_5mm;
        public Material vs_MousePad_Material;


        [Header("CustomMaterials")]
        public List<Material> vs_All_Materials;
        public List<Material> Vs_All_Materials_Back;
        /// <summary>
        /// Materials whose _Color follows vs_set_material_color; ChangeCup resets them to white
        /// whenever an item is selected.
        /// </summary>
        public List<Material> Vs_Coller_affected_materials;
        public Texture2D FullBlack;
        public Sprite FullBlack1;


        [Header("Shoes")]
        public GameObject Shoes_Panel;
        public GameObject Tag_Panel;
        /// <summary>
        /// Spin switch shared by Update, the export coroutines and ChangeRotation. Update turns the
        /// item and swaps the play button sprite from it, and the four-angle shot sequences turn it
        /// off so the angles they set hold still.
        /// </summary>
        public bool bRotate = true;
        string m_LastFile = string.Empty;
        public Texture[] vs_Pre_Wallpapers;
        public GameObject vs_Wallpaper_object;
        //:::::::Global variable End

        //******************************************************************************************************

        //
        // Public Variables Here

        [Header("Polo")]
        public GameObject PoloSelection;

        [Header("Mp4 Panel")]
        public ToggleGroup VidQuality;
        public RenderTexture[] MyRenderes;
        public GameObject Mp4Panel;
        public GameObject Mug_Wine_Choose_Panel;
        public Toggle[] Toggles_Bg_Type;

        public Toggle Toggles_Shot_type_Single;
        bool bg_color_black = true;

        /// <summary>
        /// Number of full turns an MP4 capture lasts; WaitForMovieCamera multiplies the one-turn
        /// time by it.
        /// </summary>
        int spin = 1;
        // :::::::::Spinning Camera End...
        public bool ads = true;
        public bool isSavingScreenShot;
        //********************************


        // :::::::::Spinning Camera start...
        Color temp_selected_Bg = Color.black;
        /// <summary>
        /// Whether the wallpaper object was active before a screenshot changed it.
        /// SaveScreenshot(int) and CapureScreenS1 restore it when the save dialog is cancelled.
        /// </summary>
        bool temp_selected_Wallpaper;
        public GameObject BuyPro;


        public Texture2D _BackTex2d;
        public Texture2D texture2D;
        [HideInInspector]
        public float OrignalH;
        [HideInInspector]
        public float OrignalW;
        /// <summary>
        /// When set, Update stops spinning the item even while bRotate is true. It is static, so it
        /// applies to whichever Manager is running.
        /// </summary>
        public static bool Freeze;

        public Camera VrDynac;
        // :::::::::Spinning Camera End...

        // MOV Modification Start and Add's :)
        [Header("MOV")]
        public GameObject MCapture;
        GameObject Mcinstance;
        /// <summary>
        /// Assigned in OnEnable after the first ChangeCup call; DisableAllAds reads the ads flag
        /// through it.
        /// </summary>
        public static Manager myInstance;
        // MOV Modification End and Add's :)

        public GameObject mugObject;
        public Slider speedSlider;
        public Image imagePreview;
        public Material cupMaterial;
        public Material cupSideMaterial;

        public Material capBody;
        public Material capMesh;

        public GameObject optionsPanel;
        public GameObject progressPanel;
        public Text progressBar;
        public GameObject sideAdPanel;
        public RawImage sideAd;
        public RawImage bannerad;

        public GameObject splashPanel;
        public RawImage mainAd;
        public Text adText;
        public AddsInfo addsInfo;


        public GameObject Camera_Canvas_Box_Collider;
        /// <summary>
        /// Index into ITEM_COLLECTION of the shown item. Many methods branch on fixed values of it
        /// (1, 3, 9, 16, 17, 18, 19, 21, 29, 51 and more) to pick materials and panels, so these
        /// numbers must match the order of ITEM_COLLECTION.
        /// </summary>
        public int cupIndex = 0;

        float m_Progress = 0;
        /// <summary>
        /// True while a GIF file is written through the callback path, and Update then shows
        /// m_Progress as a percentage. It is cleared by OnGIFFileSaved, by the exporter coroutine
        /// or by Escape while the progress panel is open.
        /// </summary>
        public bool m_IsSaving = false;
        /// <summary>
        /// Output path shared by every export flow: GIF, single PNG, four-angle PNG and MP4. Each
        /// flow overwrites it, and GifSave reads it when it runs, so the four-angle sequences set
        /// it again before each GifSave they start.
        /// </summary>
        string saveGifFile;
        /// <summary>
        /// One-shot signal consumed by Update: on the next frame the progress panel is hidden and
        /// the options and side ad panels are shown again, then the flag is cleared.
        /// </summary>
        bool switchBack = false;
        public string movieDirectory;
        public string movieFilename;

        public Texture2D myTex;
        public float adjustY = 0f;
        public float TimeWhenAds = 0f;
        /// <summary>
        /// True from the start of smr until WaitForMovieCamera ends or the save dialog is
        /// cancelled.
        /// </summary>
        public bool movieRecord;
        public GameObject continueButton;

        public Sprite playSprite;
        public Sprite stopSprite;
        public Button playButton;
        public GameObject diffVersionPanel;

        public GameObject contactLink;
        public GameObject quickPanel;
        public GameObject cup2ColorPanel;

        public Material movieMaterial;
        public GameObject workbench;

        public GameObject qualityPanel;
        public Image logoImage;
        public GifRecorder recorder;
        public Camera Camera_Recorder_ScrenTaker;
        public Image LangImage;
        public Sprite[] langSprite;
        public Dropdown langDropDown;


        public List<GameObject> ITEM_COLLECTION;


        public Button skip;
        public Text coutDown;
        /// <summary>
        /// Preset used by WaitForGIFMyExporter, set by SaveGifWithQuality; only 1, 2 and 3 start a
        /// recording.
        /// </summary>
        int qualityChosen = 1;


        public Material last;
        public Material mug8;

        /// <summary>
        /// Upper bounds that LoadPNG scales images down to, keeping their aspect ratio.
        /// </summary>
        public int maxSizeW = 2048;
        public int maxSizeH = 870;

        public AdsCell ADS_APPSide;
        public AdsCell ADS_APPSplash;
        public AdsCell ADS_APPBanner;



        public RectTransform workArea;
        //***************************************
        // Variables For TShrit...
        //***************************************

        //
        public Button buyNow;
        public Sprite buyMugSprite;


        public Material Tsirt2Material;
        public Material TshirtMaterial1;
        public Material TshirtMaterial2;


        public GameObject workBench2;
        public Image previewImage2;
        public Texture2D myTex2;

        public GameObject withoutTshirt;
        public GameObject withTshirt;

        public Text ImageText;
        public Text ImageTextFront;
        public Text ImageTextBack;
        public Text ResetText;
        public Text ResetText1;
        public Material cooler;


        /// <summary>
        /// Which export the user last started: SaveScreenshot sets 1 and SaveGif sets 2.
        /// </summary>
        int LastButton = 0;
        public Texture2D LastImage;
        public string LastGIF;



        /// <summary>
        /// Layout entry for one workbench image. Several entries may share a WorkbenchID, and
        /// WorkBench.SetData updates them together.
        /// </summary>
        [Serializable]
        public class WorkBenchData
        {
            public GameObject Workbench;
            public int WorkbenchID;
            public int state;//0 disable,1 visible,2 semi visisble

            public Vector3 Position;
            public Vector2 SizeDelta;
            public bool Active;
            //************************
            public bool CopyFromTemplate;
            public Transform WbTemplate;
            public int mugindex;
        }
        /// <summary>
        /// Holds all workbench entries; ChangeCup sets the states of benches 1 and 2 through
        /// SetData.
        /// </summary>
        [Serializable]
        public class WorkBench
        {
            public List<WorkBenchData> mydata = new List<WorkBenchData>();


            /// <summary>
            /// Applies a visibility state to each entry with the given bench ID. State 0
            /// deactivates the object and any other state activates it. Each Workbench object needs
            /// an Image component, and an ID with no entries changes nothing.
            /// </summary>
            public void SetData(int Bench, int state, int mugid = -1)
            {
                foreach (WorkBenchData data in mydata.Where(d => d.WorkbenchID == Bench))
                {
                    data.state = state;
                    data.Workbench.SetActive(state != 0);
                    // Semi visible shows the bench at half opacity.
                    data.Workbench.GetComponent<Image>().color = new Color(1, 1, 1, state == 2 ? 0.5f : 1);
                }
            }


        }
        public WorkBench MyWorkBenchs;

        //::::::::Global variables End
        //************************************************************************************************************

        void Awake()
        {
            // Runs before OnEnable: it caps the frame rate, turns off automatic physics stepping,
            // disables ads when vs_Control reports a registered state, and loads the daily limits.
            // OnEnable relies on ads being decided here, because it chooses between the splash
            // countdown and hiding the ads.
            Application.targetFrameRate = 28;
            Physics.autoSimulation = false;

            if (vs_Control.My_Instance.RetriveData() == vs_Control.ApplicationState.Registered)
            {
                ads = false;
            }

            dayCheck();
        }

        [Header("ForPolo")]
        public Material LeftSideMaterial;
        public Material RightSideMaterial;
        public Material InvisibleMaterial;
        public Material visibleMaterial;

        bool polo_side_selection = false; // If false = Left, If True = Right;

        /// <summary>
        /// Keeps two daily limits in PlayerPrefs, MLT starting at 15 and EDL starting at 10, plus
        /// PlayDate, the time of the last reset stored as a culture-formatted string. The first
        /// run, a reset after a day, and any failure to read or parse the stored values all write
        /// 15 and 10 back.
        /// </summary>
        public void dayCheck()
        {
            try
            {
                String appOpenDay = PlayerPrefs.GetString("PlayDate", "First"); // Get the data..
                if (appOpenDay == "First") // If First then we will relocate..
                {
                    //Set app launch time.
                    PlayerPrefs.SetInt("MLT", 15);
                    PlayerPrefs.SetInt("EDL", 10);

                    MockupLimit = 15;
                    EditorLimit = 10;

                    PlayerPrefs.SetString("PlayDate", Convert.ToString(System.DateTime.Now));
                }
                else
                {
                    DateTime LastDay = Convert.ToDateTime(appOpenDay);// Convert string to date..
                    DateTime CurrDay = System.DateTime.Now;// Current Day..

                    Debug.Log("LastDay: " + LastDay);
                    Debug.Log("CurrDay: " + CurrDay);

                    // TimeSpan.Days counts whole 24-hour periods, not calendar days. A stored time
                    // of 20:00 and a current time of 10:00 the next day are 14 hours apart, so
                    // days is 0 and nothing resets. PlayDate is only rewritten on a reset, so the
                    // next reset comes 24 hours after the previous one.
                    int days = CurrDay.Subtract(LastDay).Days;
                    // If Next Day comes replace the time and set Up the limit..
                    if (days >= 1 && (CurrDay > LastDay))
                    {
                        PlayerPrefs.SetInt("MLT", 15);
                        PlayerPrefs.SetInt("EDL", 10);

                        string finalString = Convert.ToString(CurrDay);
                        PlayerPrefs.SetString("PlayDate", finalString);
                    }
                    MockupLimit = PlayerPrefs.GetInt("MLT");
                    EditorLimit = PlayerPrefs.GetInt("EDL");
                }

            }
            catch
            {
                PlayerPrefs.SetInt("MLT", 15);
                PlayerPrefs.SetInt("EDL", 10);



                MockupLimit = 15;
                EditorLimit = 10;

                PlayerPrefs.SetString("PlayDate", Convert.ToString(System.DateTime.Now));
                Debug.Log("+++++++++++++Correpted Registry File+++++++++++");
            }

        }

        // here w will make the changes to the Language..
        public void vs_set_Lang(int index)
        {
            // Any index other than 0 selects German, so callers must pass 0 for English.
            foreach (vs_Lang my_lang_data in LangData)
            {
                if (index == 0)
                {
                    my_lang_data.DataHolder.text = my_lang_data.English;
                }
                else
                {
                    my_lang_data.DataHolder.text = my_lang_data.German;
                }
            }
        }

        /// <summary>
        /// The exit box is shown whether or not the quit was cancelled. The Escape key in Update
        /// ends up here as well, since it calls Application.Quit.
        /// </summary>
        void OnApplicationQuit()
        {
            if (!AllowQuit) // if Want To Buy.
            {
                Application.CancelQuit();
            }

            ExitBox.SetActive(true); // Show The Box for Quittting...
        }

        public void ExitApp()
        {
            AllowQuit = true;
            Application.Quit();
        }

        /// <summary>
        /// Index 1 clears the pillow back texture and makes it white. Any other index puts the
        /// linen texture back and leaves the colour as it is.
        /// </summary>
        public void ChangeTexturePillow(int index)
        {
            // if image has been selected.
            if (index == 1)
            {
                // Remove the Texture and the White Front Color Image
                vs_Pillow_back_Material.mainTexture = null;
                vs_Pillow_back_Material.color = Color.white;
            }
            else
            {
                vs_Pillow_back_Material.mainTexture = vs_Pillow_linen_Texture;
            }
        }


        /// <summary>
        /// Sets _MainTex on each material currently in vs_All_Materials; Start calls it with null
        /// to clear the images.
        /// </summary>
        public void vs_set_Texture_CustomMaterials(Texture2D tex)
        {
            foreach (Material my_material in vs_All_Materials)
            {

                my_material.SetTexture("_MainTex", tex);
            }
        }

        public void vs_set_Texture_CustomMaterials_back(Texture2D tex)
        {
            foreach (Material my_material in Vs_All_Materials_Back)
            {

                my_material.SetTexture("_MainTex", tex);
            }
        }
        /// <summary>
        /// Colours the collar-affected materials. For item 51 it also switches the two extra sock
        /// materials. A non-white colour strips their textures and takes them out of the front and
        /// back texture lists, so later image pushes skip them. White restores texture2D and
        /// _BackTex2d and puts them back, and the Contains checks keep each material in a list at
        /// most once.
        /// </summary>
        public void vs_set_material_color(Color color)
        {
            if (color != Color.white && cupIndex == 51)
            {
                ItemLauncher.Instance.Mug_52_Sock_Extra_Mats[1].mainTexture = null;
                ItemLauncher.Instance.Mug_52_Sock_Extra_Mats[0].mainTexture = null;
                if (vs_All_Materials.Contains(ItemLauncher.Instance.Mug_52_Sock_Extra_Mats[0]))
                {
                    vs_All_Materials.Remove(ItemLauncher.Instance.Mug_52_Sock_Extra_Mats[0]);
                }
                if (Vs_All_Materials_Back.Contains(ItemLauncher.Instance.Mug_52_Sock_Extra_Mats[1]))
                {
                    Vs_All_Materials_Back.Remove(ItemLauncher.Instance.Mug_52_Sock_Extra_Mats[1]);
                }
            }
            if (color == Color.white && cupIndex == 51)
            {
                ItemLauncher.Instance.Mug_52_Sock_Extra_Mats[1].mainTexture = _BackTex2d;
                ItemLauncher.Instance.Mug_52_Sock_Extra_Mats[0].mainTexture = texture2D;
                if (!vs_All_Materials.Contains(ItemLauncher.Instance.Mug_52_Sock_Extra_Mats[0]))
                {
                    vs_All_Materials.Add(ItemLauncher.Instance.Mug_52_Sock_Extra_Mats[0]);
                }
                if (!Vs_All_Materials_Back.Contains(ItemLauncher.Instance.Mug_52_Sock_Extra_Mats[1]))
                {
                    Vs_All_Materials_Back.Add(ItemLauncher.Instance.Mug_52_Sock_Extra_Mats[1]);
                }
            }
            foreach (Material my_material in Vs_Coller_affected_materials)
            {
                my_material.SetColor("_Color", color);
            }
        }

        /// <summary>
        /// 1 shows the 3 mm pad and 2 shows the 5 mm pad; any other value leaves both as they are.
        /// </summary>
        public void vs_MousePadChange(int index)
        {
            // 5mm = 2
            // 3mm = 1


            // 3mm
            if (index == 1)
            {
                vs_MousePad_3mm.SetActive(true);
                vs_MousePad_5mm.SetActive(false);
            }

            else if (index == 2)
            {
                vs_MousePad_3mm.SetActive(false);
                vs_MousePad_5mm.SetActive(true);
            }
        }

        //****************************************
        //  Background related code
        //****************************************
        public void vs_Set_BG_Color(bool Data)
        {
            // true selects the white background (case 2) and false the black one (case 3).
            if (Data == true)
            {
                vs_SetBackgroundImage(2); // Set White Color 
            }
            else
            {
                vs_SetBackgroundImage(3); // Set Black Color..
            }

        }

        /// <summary>
        /// Case 1 opens a file dialog and shows the wallpaper object after it returns, whether a
        /// file was picked or not. A cancelled pick keeps the material's previous texture. Cases 2
        /// and 3 clear the wallpaper and set the recording camera's clear colour to white or black.
        /// Any other index, such as 0 from Start, falls back to black.
        /// </summary>
        public void vs_SetBackgroundImage(int index)
        {
            // Custom background image.
            if (index == 1)
            {
                OpenFileForBackground();
                vs_Wallpaper_object.SetActive(true);

            }

            // When White Color
            else if (index == 2)
            {
                vs_BackGroundImage_Material.mainTexture = null;
                vs_Wallpaper_object.SetActive(false);
                Camera_Recorder_ScrenTaker.backgroundColor = Color.white;
            }

            // When Black Color
            else if (index == 3)
            {
                vs_BackGroundImage_Material.mainTexture = null;
                vs_Wallpaper_object.SetActive(false);
                Camera_Recorder_ScrenTaker.backgroundColor = Color.black;
            }

            else
            {
                vs_BackGroundImage_Material.mainTexture = null;
                vs_Wallpaper_object.SetActive(false);
                Camera_Recorder_ScrenTaker.backgroundColor = Color.black;
            }



        }



        /// <summary>
        /// Updates the LangData texts, the flag sprite and three fixed labels, then stores num
        /// under "lang" for OnEnable and LoadTextures. Values other than 0 and 1 skip the sprite
        /// and labels but still reach vs_set_Lang, which treats them as German, and are still
        /// stored.
        /// </summary>
        public void ChangeLanguage(int num)
        {
            vs_set_Lang(num); // Set Up Language..


            if (num == 0) // English..
            {
                LangImage.sprite = langSprite[num];
                ResetText.text = "Reset";
                ResetText1.text = "Reset";
                ImageText.text = "Image";
            }

            else if (num == 1) // German..
            {
                LangImage.sprite = langSprite[num];
                ResetText.text = "Zurücksetzen";
                ResetText1.text = "Zurücksetzen";
                ImageText.text = "Bild";

            }

            PlayerPrefs.SetInt("lang", num);
        }

        public void OpenUpPanel()
        {

            quickPanel.gameObject.SetActive(true);

        }

        /// <summary>
        /// Each call on macOS appends "mac" to versionName again; the URL that is opened comes from
        /// BuyManager.
        /// </summary>
        public void DownloadNewVersion()
        {
            if (Application.platform == RuntimePlatform.OSXPlayer)
            {
                versionName += "mac";
            }

            Application.OpenURL(BuyManager.Instance.GetDownLoadUrl());

        }

        /// <summary>
        /// Downloads an image and shows it as the logo. The texture is created in DXT1 at the
        /// downloaded size, filled by LoadImageIntoTexture, and wrapped in a centre-pivot sprite at
        /// 100 pixels per unit, after which the request is disposed.
        /// </summary>
        IEnumerator isDownloading(string url)
        {
            WWW www = new WWW(url);
            yield return www;
            Texture2D texture = new Texture2D(www.texture.width, www.texture.height, TextureFormat.DXT1, false);
            www.LoadImageIntoTexture(texture);

            Rect rec = new Rect(0, 0, texture.width, texture.height);
            Sprite spriteToUse = Sprite.Create(texture, rec, new Vector2(0.5f, 0.5f), 100);
            logoImage.sprite = spriteToUse;

            www.Dispose();
        }
        void Processjson(string jsonString)
        {

        }

        /// <summary>
        /// Does nothing when ads are disabled, so registered users never fetch ad images.
        /// </summary>
        public void LoadTextureAds()
        {

            if (!ads)
            {
                return;
            }

            StartCoroutine(LoadTextures());
        }

        /// <summary>
        /// Loads the ads for the stored language: 1 picks German and anything else English. GetAds
        /// must return a side and a splash entry, while a null banner entry is skipped. Side and
        /// splash GIFs load one after the other, each only if its image is active, and their click
        /// targets are set. After StartIT the continue button and splash ad are shown and
        /// TimeWhenAds is stamped. The banner GIF loads last and waits until its image is active.
        /// </summary>
        IEnumerator LoadTextures()
        {


            string sideAdURL;
            string sideAdImage = null;
            string bannerAdImage = null;

            string mainAdImage;
            string mainAdURL;
            UniGifImage gifImage;

            if (PlayerPrefs.GetInt("lang", 0) == 1)
            {
                ADS_APPSide = AdsInformation.Instance.GetAds(AdsInformation.adType.Side, AdsInformation.lang.de);
                sideAdImage = ADS_APPSide.ad_image;
                sideAdURL = ADS_APPSide.ad_url;

                ADS_APPSplash = AdsInformation.Instance.GetAds(AdsInformation.adType.Splash, AdsInformation.lang.de);
                mainAdImage = ADS_APPSplash.ad_image;
                mainAdURL = ADS_APPSplash.ad_url;

                ADS_APPBanner = AdsInformation.Instance.GetAds(AdsInformation.adType.Banner, AdsInformation.lang.de);

                if (ADS_APPBanner != null)
                {
                    bannerAdImage = ADS_APPBanner.ad_image;
                }
            }
            else
            {
                ADS_APPSide = AdsInformation.Instance.GetAds(AdsInformation.adType.Side, AdsInformation.lang.en);
                sideAdImage = ADS_APPSide.ad_image;
                sideAdURL = ADS_APPSide.ad_url;

                ADS_APPSplash = AdsInformation.Instance.GetAds(AdsInformation.adType.Splash, AdsInformation.lang.en);
                mainAdImage = ADS_APPSplash.ad_image;
                mainAdURL = ADS_APPSplash.ad_url;

                ADS_APPBanner = AdsInformation.Instance.GetAds(AdsInformation.adType.Banner, AdsInformation.lang.en);

                if (ADS_APPBanner != null)
                {
                    bannerAdImage = ADS_APPBanner.ad_image;
                }
            }

            gifImage = sideAd.gameObject.GetComponent<UniGifImage>();
            if (sideAd.gameObject.activeInHierarchy)
                yield return StartCoroutine(gifImage.SetGifFromUrlCoroutine(sideAdImage, true));

            if (sideAd != null)
            {
                sideAd.gameObject.GetComponent<ClickableAd>().getMeUrl = sideAdURL;
                sideAd.gameObject.GetComponent<ClickableAd>().id = ADS_APPSide.aid;
            }

            gifImage = mainAd.gameObject.GetComponent<UniGifImage>();
            if (mainAd.gameObject.activeInHierarchy)
                yield return StartCoroutine(gifImage.SetGifFromUrlCoroutine(mainAdImage, true));

            if (mainAd != null)
            {
                mainAd.gameObject.GetComponent<ClickableAd>().getMeUrl = mainAdURL;
                mainAd.gameObject.GetComponent<ClickableAd>().id = ADS_APPSplash.aid;
            }

            UniGifImage gifImage3 = bannerad.gameObject.GetComponent<UniGifImage>();
            if (ADS_APPBanner != null)
            {
                bannerad.gameObject.GetComponent<ClickableAd>().getMeUrl = ADS_APPBanner.ad_url;
                bannerad.gameObject.GetComponent<ClickableAd>().id = ADS_APPBanner.aid;
            }
            AdsInformation.Instance.StartIT();


            continueButton.SetActive(true);

            mainAd.gameObject.SetActive(true);

            TimeWhenAds = Time.realtimeSinceStartup;

            if (ADS_APPBanner != null)
            {
                if (bannerad.gameObject.activeInHierarchy)
                    yield return StartCoroutine(gifImage3.SetGifFromUrlCoroutine(bannerAdImage, true));
                else
                {
                    yield return new WaitUntil(() => bannerad.gameObject.activeInHierarchy);
                    yield return StartCoroutine(gifImage3.SetGifFromUrlCoroutine(bannerAdImage, true));
                }

            }
        }

        /// <summary>
        /// Hides the splash panel three seconds after the coroutine is started.
        /// </summary>
        IEnumerator DisappearAd()
        {
            yield return new WaitForSeconds(3f);
            splashPanel.SetActive(false);
        }



        /// <summary>
        /// Stores the number of turns and starts an MP4 capture through smr at once, so choosing a
        /// spin count also starts recording.
        /// </summary>
        public void SetSpin(int Ids)
        {

            spin = Ids;

            smr();
        }



        // Use this for initialization... Also Apply the Start Related Changes To the Code...
        void Start()
        {

            // Start-up state: black background, no wallpaper, and no image on the front or back
            // custom materials.
            vs_SetBackgroundImage(0);
            vs_set_Texture_CustomMaterials(null);
            vs_set_Texture_CustomMaterials_back(null);

        }



        /// <summary>
        /// Hides the splash panel and activates Camera_Canvas_Box_Collider.
        /// </summary>
        public void CloseAds()
        {
            splashPanel.SetActive(false);

            Camera_Canvas_Box_Collider.gameObject.SetActive(true);
        }

        /// <summary>
        /// Asks Vs_Editor to reset its view. Any exception is caught and ignored, so
        /// SetTexturefront can call it even when the editor is not ready.
        /// </summary>
        public void ResetImage()
        {
            Debug.Log("ResetImages");
            try
            {
                Vs_Editor.Instance.ResetView();

            }
            catch { }
        }

        /// <summary>
        /// Shows ITEM_COLLECTION[num] and rebuilds everything that depends on it. cupIndex is set
        /// first because vs_set_material_color, SetTexturefront and the colour methods branch on
        /// it. The method then sets colours, workbench visibility and item panels. It re-applies
        /// the current front and back textures to the new item's materials, refreshes the polo
        /// side, and lets BuyManager and ItemLauncher update. A num outside the collection hides
        /// every item and leaves mugObject unchanged.
        /// </summary>
        public void ChangeCup(int num)
        {
            cupIndex = num;
            cupMaterial.SetColor("_Color", Color.white);
            cup2ColorPanel.gameObject.SetActive(false);
            // Only the matching item stays active. For that item, spinning is paused while
            // MouseRotate is pointed at the new target, and the item's ObjectRotator axis is
            // copied into Rotation_x.
            for (int i = 0; i < ITEM_COLLECTION.Count; i++)
            {
                if (i == num)
                {
                    ITEM_COLLECTION[i].SetActive(true);

                    bRotate = false;
                    MouseRotate.Instance.TargetObject = ITEM_COLLECTION[i];
                    MouseRotate.Instance.rotator = MouseRotate.Instance.TargetObject.GetComponent<ObjectRotator>();
                    Rotation_x = MouseRotate.Instance.rotator.rotaionAxis;
                    bRotate = true;

                    mugObject = ITEM_COLLECTION[i];
                    // Items 3, 1 and 18 start from the same preset colour and show the colour
                    // panel.
                    if (num == 3)
                    {
                        ChangeColorCup2("#249fed");
                        cup2ColorPanel.gameObject.SetActive(true);
                    }
                    if (num == 1 || num == 18)
                    {
                        ChangeColorCup1("#249fed");
                        cup2ColorPanel.gameObject.SetActive(true);
                    }
                    if (num != 1 && num != 3) // when num is defferent from 1 and 3 then material should be set to be white
                    {
                        cupMaterial.color = Color.white;
                    }

                    // T-shirt-like items reset their three shirt materials to white and show the
                    // colour panel. ItemLauncher.Color_Panel adds further item numbers to this
                    // fixed list.
                    if (num == 17 || num == 22 || num == 29 || num == 36 || num == 35 || num == 37 || num == 38 || num == 43 || num == 44 || ItemLauncher.Instance.Color_Panel(num))
                    {
                        TshirtMaterial1.color = Color.white;
                        Tsirt2Material.color = Color.white;
                        TshirtMaterial2.color = Color.white;

                        cup2ColorPanel.gameObject.SetActive(true);
                    }
                    // Runs for the selected item after the colour presets above, so the
                    // collar-affected materials end up white. For item 51 this also restores the
                    // sock materials' textures.
                    vs_set_material_color(Color.white);
                }

                else
                {
                    ITEM_COLLECTION[i].SetActive(false);
                }
            }
            // Item 9 carries a video, which is restarted from its beginning.
            if (num == 9)
            {
                if (mugObject.GetComponentInChildren<VideoPlayer>() != null)
                {
                    mugObject.GetComponentInChildren<VideoPlayer>().Stop();
                    mugObject.GetComponentInChildren<VideoPlayer>().Play();
                }
            }

            // Two-sided items show the front/back editor with both workbenches at half alpha and
            // set the resizable image to its maximum, ignoring a missing ResizableImage. Other
            // items show both workbenches opaque. ItemLauncher.Two_side_Panel extends the fixed
            // list.
            if (num == 17 || num == 22 || num == 29 || num == 36 || num == 35 || num == 37 || num == 38 || num == 39 || num == 41 || num == 42 || num == 43 || num == 44 || ItemLauncher.Instance.Two_side_Panel(num))
            {
                withoutTshirt.SetActive(false);
                withTshirt.SetActive(true);
                MyWorkBenchs.SetData(2, 2);
                MyWorkBenchs.SetData(1, 2);
                Vs_Editor.Instance.EnableDisableOBJS(true);
                try
                {
                    FindObjectOfType<ResizableImage>().SetTomax();
                }
                catch
                { }
            }
            else
            {
                MyWorkBenchs.SetData(2, 1);
                MyWorkBenchs.SetData(1, 1);
                Vs_Editor.Instance.EnableDisableOBJS(false);
                withoutTshirt.SetActive(true);
                withTshirt.SetActive(false);
            }

            // Each item-specific panel (pillow 19, mouse pad 21, polo 29, shoes 39, tag 41, wine
            // choice 66) is shown for its own item and hidden for all others.
            if (num == 19)
            {
                vs_Pillow_Panel.SetActive(true);
            }
            else
            {
                vs_Pillow_Panel.SetActive(false);
            }

            // Mouse Pad Changes

            if (num == 21)
            {
                vs_ui_MosePadSelection_Panel.SetActive(true);
            }
            else
            {
                vs_ui_MosePadSelection_Panel.SetActive(false);
            }

            // Check For Polo


            if (num == 29)
            {
                PoloSelection.SetActive(true);
            }
            else
            {
                PoloSelection.SetActive(false);
            }


            if (num == 39)
            {
                Shoes_Panel.SetActive(true);
            }
            else
            {
                Shoes_Panel.SetActive(false);

            }

            // For Tag
            if (num == 41)
            {
                Tag_Panel.SetActive(true);
            }
            else
            {
                Tag_Panel.SetActive(false);
            }

            if(num ==66)
            {
                Mug_Wine_Choose_Panel.SetActive(true);
            }else
            {
                Mug_Wine_Choose_Panel.SetActive(false);
            }


            // For Autoloading..
            SetTexturefront();
            // Re-applies the current front and back textures so the new item's materials show the
            // image that is already loaded.
            SetTextureBack();

            PoloShirtInit();

            BuyManager.Instance.ImageDownload();
            ItemLauncher.Instance.Panels(num);
        }

        public void OnColorChange(Color color)
        {
            cupSideMaterial.SetColor("_Color", color);
        }

        public void HideQuickPanel()
        {
            quickPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Parses the hex colour and applies it to the current item. Item 3 colours cup body and
        /// side, 17 the three shirt materials, 18 the cap body and mesh, and any other item only
        /// the side material. The collar-affected materials follow in every case.
        /// </summary>
        public void ChangeColorCup2(string hexColor)
        {
            Color tempColor = HelperMethods.Parse(hexColor);
            if (cupIndex == 3)
            {
                cupMaterial.SetColor("_Color", tempColor);
                cupSideMaterial.SetColor("_Color", tempColor);
            }
            else if (cupIndex == 17)
            {
                TshirtMaterial1.SetColor("_Color", tempColor);
                TshirtMaterial2.SetColor("_Color", tempColor);
                Tsirt2Material.SetColor("_Color", tempColor);
            }
            else if (cupIndex == 18)
            {
                capBody.SetColor("_Color", tempColor);
                capMesh.SetColor("_Color", tempColor);
            }
            else
            {
                cupSideMaterial.SetColor("_Color", tempColor);
            }

            vs_set_material_color(tempColor);
        }

        /// <summary>
        /// Colours only the side material; ChangeCup uses it for items 1 and 18.
        /// </summary>
        public void ChangeColorCup1(string hexColor)
        {
            Color tempColor = HelperMethods.Parse(hexColor);
            cupSideMaterial.SetColor("_Color", tempColor);
        }

        /// <summary>
        /// myInstance is assigned only after ChangeCup(0) has run. The dropdown and language come
        /// from the PlayerPrefs key "lang", defaulting to English. The panels are then reset and
        /// the splash is shown. It is hidden again when ads are off; otherwise a five-second skip
        /// countdown holds it while the ads load.
        /// </summary>
        void OnEnable()
        {
            Application.runInBackground = true;
            ChangeCup(0);
            myInstance = this;
            langDropDown.value = PlayerPrefs.GetInt("lang");

            if (!PlayerPrefs.HasKey("lang"))
            {
                ChangeLanguage(0);
            }
            else
            {
                ChangeLanguage(PlayerPrefs.GetInt("lang"));
            }

            cupMaterial.color = Color.white;

            diffVersionPanel.gameObject.SetActive(false);
            progressPanel.gameObject.SetActive(false);
            qualityPanel.gameObject.SetActive(false);
            optionsPanel.gameObject.SetActive(true);
            withTshirt.SetActive(false);

            mainAd.gameObject.SetActive(true);
            MoveCamera(true);

            splashPanel.SetActive(true);

            if (!ads)
            {
                splashPanel.SetActive(false);
                mainAd.gameObject.SetActive(false);
                sideAdPanel.gameObject.SetActive(false);
            }
            else
            {
                skip.interactable = false;
                StartCoroutine(CountDown());
                LoadTextureAds();
            }
        }

        /// <summary>
        /// Counts from 5 down to 1 in one-second steps, then labels the button Skip and makes it
        /// clickable, about five seconds after the start.
        /// </summary>
        IEnumerator CountDown()
        {
            coutDown.text = "5";
            yield return new WaitForSeconds(1);
            coutDown.text = "4";
            yield return new WaitForSeconds(1);
            coutDown.text = "3";
            yield return new WaitForSeconds(1);
            coutDown.text = "2";
            yield return new WaitForSeconds(1);
            coutDown.text = "1";
            yield return new WaitForSeconds(1);
            coutDown.text = "Skip";
            skip.interactable = true;
        }

        /// <summary>
        /// Reads an image file and shrinks it to fit maxSizeW by maxSizeH, keeping its aspect
        /// ratio; it returns null when the file does not exist. LoadImage replaces the 2x2
        /// placeholder with the file's own size. With the defaults, width is fitted first:
        /// 4096x1000 becomes 2048x500 and needs no height step. Height is fitted second: 1000x2000
        /// gives a ratio of 870/2000 = 0.435 and becomes 435x870.
        /// </summary>
        public Texture2D LoadPNG(string filePath)
        {
            Texture2D tex = null;

            if (File.Exists(filePath))
            {
                byte[] data = File.ReadAllBytes(filePath);
                tex = new Texture2D(2, 2, TextureFormat.ARGB32, false);
                tex.LoadImage(data);


                if (tex.width > maxSizeW)
                {
                    float aspectRatio = ((float)maxSizeW / tex.width);
                    int newHeight = (int)(tex.height * aspectRatio);

                    TextureScale.Bilinear(tex, maxSizeW, newHeight);
                    tex.Apply();
                }
                if (tex.height > maxSizeH)
                {
                    float aspectRatio = ((float)maxSizeH / tex.height);
                    int newWidth = (int)(tex.width * aspectRatio);

                    if (newWidth > maxSizeW)
                        newWidth = maxSizeW;
                    TextureScale.Bilinear(tex, newWidth, maxSizeH);
                    tex.Apply();
                }
            }

            return tex;
        }
        /// <summary>
        /// Seconds for one full turn. Update rotates by slider value times frame time, so the value
        /// is degrees per second; at 45 a turn takes 360 / 45 = 8 s.
        /// </summary>
        float getRotationTime()
        {
            var speed = speedSlider.value;
            var fullRotation = 360 / speed;
            Debug.Log("Full rotation in: " + (fullRotation).ToString("0.00"));
            return fullRotation;
        }

        /// <summary>
        /// GIF export flow. It hides the options and shows progress, then restarts any item video
        /// at a speed that follows the slider (1.45 at 45, 2.9 at 90). After one frame it starts
        /// the recorder with the chosen preset and reports time left, then encoding progress, until
        /// the recorder is done. At the end it sets switchBack, so Update restores the panels, and
        /// it resets the item's rotation.
        /// </summary>
        IEnumerator WaitForGIFMyExporter()
        {
            progressBar.text = "Animating...";

            optionsPanel.SetActive(false);
            progressPanel.gameObject.SetActive(true);
            progressBar.gameObject.SetActive(true);

            sideAdPanel.gameObject.SetActive(false);



            bRotate = true;

            if (mugObject.GetComponentInChildren<VideoPlayer>() != null)
            {
                mugObject.GetComponentInChildren<VideoPlayer>().Stop();
                mugObject.GetComponentInChildren<VideoPlayer>().playbackSpeed = (1.45f * (speedSlider.value / 45));
                mugObject.GetComponentInChildren<VideoPlayer>().Play();
            }

            MoveCamera(false);
            bRotate = false;

            yield return new WaitForEndOfFrame();
            bRotate = true;
            if (cupIndex == 16)
            {
                // Item 16 is tilted 8 degrees around X for the recording and again afterwards,
                // because the reset to identity would otherwise drop the tilt.
                mugObject.transform.localRotation = Quaternion.Euler(-8, 0, 0);
            }
            // The duration is the one-turn time cut to whole seconds: at a slider of 50 a turn
            // takes 7.2 s and 7 is passed. The presets differ only in the third and last
            // arguments.
            if (qualityChosen == 1)
            {
                recorder.StartRecording(saveGifFile, (int)getRotationTime(), 6, 574, 574, 20);
            }
            if (qualityChosen == 2)
            {
                recorder.StartRecording(saveGifFile, (int)getRotationTime(), 20, 574, 574, 10);
            }
            if (qualityChosen == 3)
            {
                recorder.StartRecording(saveGifFile, (int)getRotationTime(), 24, 574, 574, 5);
            }

            // Both loops run one frame at a time, first while the recorder captures and then while
            // it encodes.
            while (recorder.isRecording)
            {
                progressBar.text = "Animating (" + (recorder.timeLeftAnimating).ToString("0.00") + " s)";

                yield return null;
            }

            while (recorder.isEncoding)
            {
                progressBar.text = "Processing... " + (recorder.encodingProgressPercent).ToString("0.00") + "%";
                yield return null;
            }







            // m_LastFile keeps the path of the GIF just written.
            m_LastFile = saveGifFile;


            Debug.Log("Saved to: " + saveGifFile);
            switchBack = true;
            m_IsSaving = false;
            if (mugObject.GetComponentInChildren<VideoPlayer>() != null)
            {
                mugObject.GetComponentInChildren<VideoPlayer>().playbackSpeed = 1.45f;
            }
            mugObject.transform.localRotation = Quaternion.identity;
            if (cupIndex == 16)
            {
                mugObject.transform.localRotation = Quaternion.Euler(-8, 0, 0);
            }
        }

        /// <summary>
        /// Shows progress, restarts any item video and waits RecordTime seconds before changing the
        /// label to Processing. It does not set switchBack.
        /// </summary>
        IEnumerator WaitForGIF()
        {
            progressBar.text = "Animating...";

            optionsPanel.SetActive(false);
            progressPanel.gameObject.SetActive(true);
            progressBar.gameObject.SetActive(true);

            sideAdPanel.gameObject.SetActive(false);

            if (mugObject.GetComponentInChildren<VideoPlayer>() != null)
            {
                mugObject.GetComponentInChildren<VideoPlayer>().Stop();
                mugObject.GetComponentInChildren<VideoPlayer>().Play();
            }
            MoveCamera(false);

            yield return new WaitForSeconds(RecordTime);

            progressBar.text = "Processing...";
        }



        public void BeginGif()
        {
            bRotate = true;


        }

        /// <summary>
        /// Save callbacks: this one sets m_IsSaving so Update shows m_Progress. The progress
        /// callback stores its fraction as a percentage, so 0.42 becomes 42. The saved callback
        /// records the file and sets switchBack so that Update restores the panels.
        /// </summary>
        void OnGIFProcessingDone()
        {
            m_IsSaving = true;
        }

        void OnGIFFileSaveProgress(int id, float percent)
        {
            m_Progress = (percent * 100);
        }

        void OnGIFFileSaved(int id, string filepath)
        {
            m_LastFile = filepath;
            Debug.Log("Saved to: " + filepath);
            switchBack = true;
            m_IsSaving = false;
        }

        /// <summary>
        /// Saves one PNG to saveGifFile. The recorder's camera renders into the T-shirt texture for
        /// item 17 and into the screenshot texture for other items. One second passes before
        /// SaveGifScreenshot1 or SaveGifScreenshot is called, and the recorder's last file name is
        /// copied into LastGIF.
        /// </summary>
        IEnumerator GifSave()
        {
            Debug.Log("Gif save");
            progressBar.text = "Processing...";
            progressPanel.gameObject.SetActive(true);
            progressBar.gameObject.SetActive(true);
            if (cupIndex == 17)
            {
                recorder.mainCamera.targetTexture = recorder.TshirtScreenShotTexture;
                yield return new WaitForSeconds(1f);
                recorder.SaveGifScreenshot1(saveGifFile);
            }
            else
            {
                recorder.mainCamera.targetTexture = recorder.ScreenshotcameraRenderTexture;
                yield return new WaitForSeconds(1f);
                recorder.SaveGifScreenshot(saveGifFile);
            }
            LastGIF = recorder.LastGifFile;

            yield return new WaitForSeconds(1f);
            // Restores the background colour that SaveScreenshot(int) stored before forcing clear
            // or white for the shot, once no further shot of a four-angle set is under way.
            if (!recorder.RecordingS)
                Camera_Recorder_ScrenTaker.backgroundColor = temp_selected_Bg;
            progressPanel.gameObject.SetActive(false);


            yield return null;
        }

        /// <summary>
        /// Single-shot entry: it asks for a PNG path and runs GifSave unless the dialog returns an
        /// empty path. SaveScreenshot(int) checks that same empty value to restore the background.
        /// </summary>
        public void SaveScreenshot()
        {
            LastButton = 1;

            saveGifFile = StandaloneFileBrowser.SaveFilePanel("Save File", "", "Mug Animation", "png");

            Debug.Log(saveGifFile);

            if (saveGifFile == string.Empty)
                return;
            StartCoroutine(GifSave());

        }




        /// <summary>
        /// The toggles decide the shot. Background option 0 hides the wallpaper and keeps the
        /// current clear colour. Option 1 hides it and clears to transparent, and option 2 shows
        /// the wallpaper on white. Single mode saves one shot now; multi mode runs the four-angle
        /// sequence in CapureScreenS1.
        /// </summary>
        public void SaveScreenshot(int target)
        {
            // The current background is remembered first; GifSave puts it back after saving, and
            // a cancelled dialog puts it back with the wallpaper.
            temp_selected_Bg = Camera_Recorder_ScrenTaker.backgroundColor;
            temp_selected_Wallpaper = vs_Wallpaper_object.activeSelf;


            if (Toggles_Shot_type_Single.isOn) // When Single
            {
                if (Toggles_Bg_Type[0].isOn)
                {
                    vs_Wallpaper_object.SetActive(false);
                }

                // Transparent
                else if (Toggles_Bg_Type[1].isOn)
                {
                    vs_Wallpaper_object.SetActive(false);
                    Camera_Recorder_ScrenTaker.backgroundColor = Color.clear;
                }

                // White
                else if (Toggles_Bg_Type[2].isOn)
                {
                    vs_Wallpaper_object.SetActive(true);
                    Camera_Recorder_ScrenTaker.backgroundColor = Color.white;
                }

                SaveScreenshot();
                // The dialog ran synchronously inside SaveScreenshot(), so an empty path here
                // means it was cancelled and GifSave never started.
                if (saveGifFile == string.Empty)
                {
                    Camera_Recorder_ScrenTaker.backgroundColor = temp_selected_Bg;
                    vs_Wallpaper_object.SetActive(temp_selected_Wallpaper);
                }
            }

            else // When Multi
            {
                if (Toggles_Bg_Type[0].isOn)
                {
                    vs_Wallpaper_object.SetActive(false);
                }

                // Transparent
                else if (Toggles_Bg_Type[1].isOn)
                {
                    vs_Wallpaper_object.SetActive(false);
                    Camera_Recorder_ScrenTaker.backgroundColor = Color.clear;
                }

                // White
                else if (Toggles_Bg_Type[2].isOn)
                {
                    vs_Wallpaper_object.SetActive(true);
                    Camera_Recorder_ScrenTaker.backgroundColor = Color.white;
                }
                Start4Dcamera_2();

            }
        }

        /// <summary>
        /// Starts the four-angle capture into the app's persistent data folder without a dialog.
        /// </summary>
        public void Start4Dcamera()
        {
            StartCoroutine(CapureScreenS());
        }

        /// <summary>
        /// Starts the four-angle capture into a location the user picks.
        /// </summary>
        public void Start4Dcamera_2()
        {
            StartCoroutine(CapureScreenS1());
        }
        /// <summary>
        /// Takes four shots at Y angles 0, 90, 180 and 270 with spinning off. Each GifSave gets its
        /// own path, and the next angle waits until recorder.RecordingS is false, so the shots
        /// never overlap. The chosen name gets a side suffix: C:/out/Mug.png gives
        /// C:/out/Mug_Front.png, Mug_Right.png, Mug_Back.png and Mug_Left.png. Spinning resumes
        /// afterwards.
        /// </summary>
        public IEnumerator CapureScreenS1()
        {
            saveGifFile = StandaloneFileBrowser.SaveFilePanel("Save File", "", "Mug Animation", "png");
            // A cancelled dialog puts the background back and ends the sequence before any shot
            // is taken.
            if (string.IsNullOrEmpty(saveGifFile))
            {
                Camera_Recorder_ScrenTaker.backgroundColor = temp_selected_Bg;
                vs_Wallpaper_object.SetActive(temp_selected_Wallpaper);
                yield break;
            }
            string UserDirectry = Path.GetDirectoryName(saveGifFile);
            string UserFileName = Path.GetFileNameWithoutExtension(saveGifFile);
            string UserImageFormat = Path.GetExtension(saveGifFile);

            recorder.RecordingS = true;
            bRotate = false;
            mugObject.transform.eulerAngles = Vector3.zero;
            saveGifFile = UserDirectry + "/" + UserFileName + "_Front" + UserImageFormat;
            StartCoroutine(GifSave());
            yield return new WaitUntil(() => recorder.RecordingS == false);

            recorder.RecordingS = true;
            mugObject.transform.eulerAngles = new Vector3(0, 90, 0);
            saveGifFile = UserDirectry + "/" + UserFileName + "_Right" + UserImageFormat;
            StartCoroutine(GifSave());
            yield return new WaitUntil(() => recorder.RecordingS == false);

            recorder.RecordingS = true;
            mugObject.transform.eulerAngles = new Vector3(0, 180, 0);
            saveGifFile = UserDirectry + "/" + UserFileName + "_Back" + UserImageFormat;
            StartCoroutine(GifSave());
            yield return new WaitUntil(() => recorder.RecordingS == false);

            recorder.RecordingS = true;
            mugObject.transform.eulerAngles = new Vector3(0, 270, 0);
            saveGifFile = UserDirectry + "/" + UserFileName + "_Left" + UserImageFormat;
            StartCoroutine(GifSave());
            yield return new WaitUntil(() => recorder.RecordingS == false);

            bRotate = true;
            yield return null;

        }

        /// <summary>
        /// Same four-angle sequence as CapureScreenS1, named S1.png to S4.png in
        /// Application.persistentDataPath. It opens no dialog and does not save or restore the
        /// background.
        /// </summary>
        public IEnumerator CapureScreenS()
        {
            recorder.RecordingS = true;
            bRotate = false;
            mugObject.transform.eulerAngles = Vector3.zero;
            saveGifFile = Application.persistentDataPath + "/S1.png";
            StartCoroutine(GifSave());
            yield return new WaitUntil(() => recorder.RecordingS == false);

            recorder.RecordingS = true;
            mugObject.transform.eulerAngles = new Vector3(0, 90, 0);
            saveGifFile = Application.persistentDataPath + "/S2.png";
            StartCoroutine(GifSave());
            yield return new WaitUntil(() => recorder.RecordingS == false);

            recorder.RecordingS = true;
            mugObject.transform.eulerAngles = new Vector3(0, 180, 0);
            saveGifFile = Application.persistentDataPath + "/S3.png";
            StartCoroutine(GifSave());
            yield return new WaitUntil(() => recorder.RecordingS == false);

            recorder.RecordingS = true;
            mugObject.transform.eulerAngles = new Vector3(0, 270, 0);
            saveGifFile = Application.persistentDataPath + "/S4.png";
            StartCoroutine(GifSave());
            yield return new WaitUntil(() => recorder.RecordingS == false);

            bRotate = true;
            yield return null;

        }
        /// <summary>
        /// Called from the quality panel that SaveGif opens. It stores the preset, asks for a .gif
        /// path and, unless the dialog is cancelled, starts WaitForGIFMyExporter.
        /// </summary>
        public void SaveGifWithQuality(int quality)
        {
            qualityPanel.gameObject.SetActive(false);
            qualityChosen = quality;

            saveGifFile = StandaloneFileBrowser.SaveFilePanel("Save File", "", "Mug Animation", "gif");

            Debug.Log(saveGifFile);

            if (saveGifFile == string.Empty)
                return;
            StartCoroutine(WaitForGIFMyExporter());
        }


        // Handeling the Button Or The First Stuffs..
        public void SaveGif()
        {
            // Spends one daily export from MLT before the quality panel appears. With ads on, a
            // count that drops below 1 shows the purchase panel instead, so a stored 1 becomes 0
            // and blocks. The decremented value is written back in both branches, so registered
            // users count down too but are not blocked.
            LastButton = 2;

            MockupLimit = PlayerPrefs.GetInt("MLT"); // Get the Previous Left Count..
            MockupLimit -= 1;



            if (MockupLimit < 1 && ads == true)
            {
                BuyPro.SetActive(true);
            }
            else
            {
                qualityPanel.gameObject.SetActive(true);
            }


            // When the mocup is over then we will set this...
            PlayerPrefs.SetInt("MLT", MockupLimit);
        }

        public void OpenFirstAd()
        {

        }

        /// <summary>
        /// Resamples by bilinear lookup at normalised coordinates j/width and i/height; for a
        /// target width of 4 the samples sit at 0, 0.25, 0.5 and 0.75 of the source. The result
        /// keeps the source format and is applied before it is returned.
        /// </summary>
        Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
        {
            Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, false);
            for (int i = 0; i < result.height; ++i)
            {
                for (int j = 0; j < result.width; ++j)
                {
                    Color newColor = source.GetPixelBilinear((float)j / result.width, (float)i / result.height);
                    result.SetPixel(j, i, newColor);
                }
            }
            result.Apply();
            return result;
        }
        /// <summary>
        /// Same resampling as ScaleTexture.
        /// </summary>
        Texture2D ScaleTexture1(Texture2D source, int targetWidth, int targetHeight)
        {
            Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, false);
            for (int i = 0; i < result.height; ++i)
            {
                for (int j = 0; j < result.width; ++j)
                {
                    Color newColor = source.GetPixelBilinear((float)j / result.width, (float)i / result.height);
                    result.SetPixel(j, i, newColor);
                }
            }
            result.Apply();
            return result;
        }
        /// <summary>
        /// Refreshes the front image from the editor. With reset, a new blank 2048x860 texture goes
        /// onto the front materials at once, and the capture fills it at the end of the frame.
        /// Without reset only the capture runs, reusing the existing texture2D, which must already
        /// exist.
        /// </summary>
        public void RedrawTexture(float x, float y, bool reset = false)
        {
            if (reset)
            {

                texture2D = new Texture2D(2048, 860, TextureFormat.RGBA32, false);
                StartCoroutine(_CaptureFrontView());
                cupMaterial.SetTexture("_MainTex", texture2D);
                movieMaterial.SetTexture("_MainTex", texture2D);
                last.SetTexture("_MainTex", texture2D);
                mug8.SetTexture("_MainTex", texture2D);
                cooler.SetTexture("_MainTex", texture2D);
                TshirtMaterial1.SetTexture("_MainTex", texture2D);
                vs_set_Texture_CustomMaterials(texture2D);
                return;
            }
            StartCoroutine(_CaptureFrontView());

        }


        /// <summary>
        /// Waits for the end of the frame so the editor's front render texture holds this frame's
        /// image. It then copies that image into texture2D from the origin and pushes texture2D to
        /// the item materials. The active render texture is saved and restored so other rendering
        /// is not redirected.
        /// </summary>
        public IEnumerator _CaptureFrontView()
        {
            yield return new WaitForEndOfFrame();
            RenderTexture tmp = RenderTexture.active;

            RenderTexture.active = Vs_Editor.Instance.Front_RT;
            texture2D.ReadPixels(new Rect(0, 0, Vs_Editor.Instance.Front_RT.width, Vs_Editor.Instance.Front_RT.height), 0, 0);
            texture2D.Apply();

            SetTexturefront();
            RenderTexture.active = tmp;
        }

        /// <summary>
        /// Back-side twin of _CaptureFrontView: it copies the editor's back render texture into
        /// _BackTex2d and hands it to SetTextureBack.
        /// </summary>
        public IEnumerator _CaptureBackView()
        {
            yield return new WaitForEndOfFrame();
            RenderTexture tmp = RenderTexture.active;

            RenderTexture.active = Vs_Editor.Instance.Back_RT;
            _BackTex2d.ReadPixels(new Rect(0, 0, Vs_Editor.Instance.Back_RT.width, Vs_Editor.Instance.Back_RT.height), 0, 0);
            _BackTex2d.Apply();

            SetTextureBack();
            RenderTexture.active = tmp;
        }

        /// <summary>
        /// Puts texture2D on the current item's materials. cupMaterial and the custom material list
        /// get it for any item, the other materials only for their own item number.
        /// </summary>
        private void SetTexturefront()
        {
            int[] blackSetArray = { 38, 37, 36, 35, 18, 30 };
            // For these items a missing image falls back to a full black texture. For other items
            // a missing image triggers an editor reset, and the materials get null.
            if (blackSetArray.Contains(cupIndex) && texture2D == null)
            {
                texture2D = FullBlack;
            }

            if (texture2D == null)
            {
                ResetImage();
            }

            cupMaterial.SetTexture("_MainTex", texture2D);


            if (cupIndex == 4 || cupIndex == 7)
            {
                movieMaterial.SetTexture("_MainTex", texture2D);
            }
            if (cupIndex == 9)
            {
                last.SetTexture("_MainTex", texture2D);
            }

            if (cupIndex == 8)
            {
                mug8.SetTexture("_MainTex", texture2D);
            }

            if (cupIndex == 16)
            {

                cooler.SetTexture("_MainTex", texture2D);
            }
            //--------------

            if (cupIndex == 17)
            {
                TshirtMaterial1.SetTexture("_MainTex", texture2D);

            }

            // Check if its Pillow..
            if (cupIndex == 19)
            {
                vs_Pillow_Material.SetTexture("_MainTex", texture2D);
            }

            // If its MOuse Pad
            if (cupIndex == 21)
            {
                vs_MousePad_Material.SetTexture("_MainTex", texture2D);
            }


            vs_set_Texture_CustomMaterials(texture2D);

        }


        //*************************************************************************
        // Redraw Second...
        //*************************************************************************
        public void RedrawTexture1(float x, float y, bool reset = false)
        {
            // Back-side counterpart of RedrawTexture: reset puts a new blank 2048x860 _BackTex2d
            // on the shirt back material and the back list, and otherwise the back view is
            // captured.
            if (reset)
            {
                _BackTex2d = new Texture2D(2048, 860, TextureFormat.RGBA32, false);


                Tsirt2Material.SetTexture("_MainTex", _BackTex2d);

                // Temporary
                vs_set_Texture_CustomMaterials_back(_BackTex2d);

                return;
            }
            StartCoroutine(_CaptureBackView());
        }



        /// <summary>
        /// Puts _BackTex2d on the shirt back material and on each material in the back list,
        /// whatever the current item is.
        /// </summary>
        private void SetTextureBack()
        {
            Tsirt2Material.SetTexture("_MainTex", _BackTex2d);

            // Temporary
            vs_set_Texture_CustomMaterials_back(_BackTex2d);
        }

        /// <summary>
        /// Front image import. It asks for a file, loads it within the size limits, and hands the
        /// editor a sprite with a display size scaled to the preview area. It then captures the
        /// front view and lets the editor run its resize and move actions with -1. It sets the
        /// proportional mode (0 when the editor canvas panel is open, 1 otherwise), refreshes the
        /// polo side and captures again. A cancelled dialog returns an empty array and nothing
        /// happens.
        /// </summary>
        public void OpenFile()
        {
            var paths = StandaloneFileBrowser.OpenFilePanel("Open File", "", "", true);


            if (paths.Length >= 1)
            {

                if (Vs_Editor.Instance.Can_Editor_Panel.activeInHierarchy)
                {
                    Vs_Editor.Instance.AddImageLayer();
                }

                if (Application.platform == RuntimePlatform.OSXPlayer)
                {
                    // On macOS the first seven characters are dropped and URL escapes are decoded
                    // before the path is read from disk.
                    paths[0] = paths[0].Substring(7);
                    paths[0] = WWW.UnEscapeURL(paths[0]);
                }
                Debug.Log(paths[0]);


                // Preview Image PArent
                int sizeX = (int)Vs_Editor.Instance.Preview_Image_Parent.GetComponent<RectTransform>().sizeDelta.x;
                int sizeY = (int)Vs_Editor.Instance.Preview_Image_Parent.GetComponent<RectTransform>().sizeDelta.y;

                Debug.Log("WB size: " + sizeX + " " + sizeY);
                // Scale from the original canvas to the preview area: a preview 1024 wide over a
                // canvas 2048 wide gives 0.5, so a 2000x800 image is shown at 1000x400.
                float pro_x = sizeX / Vs_Editor.Instance.Canvas_Size_Orignal.x;
                float pro_y = sizeY / Vs_Editor.Instance.Canvas_Size_Orignal.y;

                myTex = LoadPNG(paths[0]);
                myTex.wrapMode = TextureWrapMode.Repeat;
                OrignalH = myTex.height;
                OrignalW = myTex.width;
                Rect rec = new Rect(0, 0, myTex.width, myTex.height);
                int finalW = (int)(myTex.width * pro_x);
                int finalH = (int)(myTex.height * pro_y);

                // The sprite is built from a second load of the same file, using the rect of the
                // first load, and the original size is passed along with it.
                Vs_Editor.Instance.SetImage(Sprite.Create(LoadPNG(paths[0]), rec, Vector2.zero), new Vector3(finalW, finalH), new Vector2(OrignalW, OrignalH));

                RedrawTexture(0, 0, false);

                Vs_Editor.Instance.Action_Resize(-1);
                Vs_Editor.Instance.Action_Move(-1);

                Debug.Log("Image set, cup index: " + cupIndex);

                if (Vs_Editor.Instance.Can_Editor_Panel.activeInHierarchy)
                {
                    Vs_Editor.Instance.SetMaxPropotional(0);
                }
                else
                {
                    Vs_Editor.Instance.SetMaxPropotional(1);
                }

                PoloShirtInit();
                RedrawTexture(0, 0, false);
            }
        }

        /// <summary>
        /// Back image import: it works like OpenFile but stores the image in myTex2, passes true to
        /// SetImage, adds no image layer, and refreshes both the front and the back capture.
        /// </summary>
        public void OpenFile1()
        {
            var paths = StandaloneFileBrowser.OpenFilePanel("Open File", "", "", true);

            if (paths.Length >= 1)
            {
                if (Application.platform == RuntimePlatform.OSXPlayer)
                {
                    paths[0] = paths[0].Substring(7);
                    paths[0] = WWW.UnEscapeURL(paths[0]);
                }
                Debug.Log(paths[0]);

                int sizeX = (int)Vs_Editor.Instance.Preview_Image_Parent.GetComponent<RectTransform>().sizeDelta.x;
                int sizeY = (int)Vs_Editor.Instance.Preview_Image_Parent.GetComponent<RectTransform>().sizeDelta.y;

                Debug.Log("WB size: " + sizeX + " " + sizeY);
                float pro_x = sizeX / Vs_Editor.Instance.Canvas_Size_Orignal.x;
                float pro_y = sizeY / Vs_Editor.Instance.Canvas_Size_Orignal.y;

                myTex2 = LoadPNG(paths[0]);
                myTex2.wrapMode = TextureWrapMode.Repeat;

                Rect rec = new Rect(0, 0, myTex2.width, myTex2.height);
                int finalW = (int)(myTex2.width * pro_x);
                int finalH = (int)(myTex2.height * pro_y);

                Debug.Log("Image set, cup index: " + cupIndex);

                Vs_Editor.Instance.SetImage(Sprite.Create(LoadPNG(paths[0]), rec, Vector2.zero), new Vector3(finalW, finalH), true);

                RedrawTexture(0, 0, false);
                Vs_Editor.Instance.Action_Resize(-1);
                Vs_Editor.Instance.Action_Move(-1);

                //****************************************
                // PoloShirt set Up...
                //****************************************
                PoloShirtInit();
                //****************************************

                RedrawTexture1(0, 0, false);
                if (Vs_Editor.Instance.Can_Editor_Panel.activeInHierarchy)
                {
                    Vs_Editor.Instance.SetMaxPropotional(0);
                }
                else
                {
                    Vs_Editor.Instance.SetMaxPropotional(1);
                }
            }
        }

        /// <summary>
        /// Loads a picked image as the background material's texture; if the file does not exist
        /// the material gets null.
        /// </summary>
        public void OpenFileForBackground()
        {
            var paths = StandaloneFileBrowser.OpenFilePanel("Open File", "", "", true);
            if (paths.Length >= 1)
            {
                if (Application.platform == RuntimePlatform.OSXPlayer)
                {
                    paths[0] = paths[0].Substring(7);
                    paths[0] = WWW.UnEscapeURL(paths[0]);
                }
                Debug.Log(paths[0]);

                vs_BackGroundImage_Material.mainTexture = LoadPNG(paths[0]);
            }
        }

        /// <summary>
        /// Turns this object toward the mouse on the horizontal plane. The screen point is
        /// projected at a depth equal to the camera's height above the object, and the angle is
        /// taken in the XZ plane and negated. Slerp eases toward it by slider value times frame
        /// time: at 28 frames per second and a slider of 45 that factor is about 1.6, which Slerp
        /// clamps to 1, so the target is reached in one frame.
        /// </summary>
        public void RotateByMouse()
        {
            Vector3 mousePos = Input.mousePosition;
            mousePos.z = Camera.main.transform.position.y - this.transform.position.y;
            Vector3 target = Camera.main.ScreenToWorldPoint(mousePos);
            float angle = Mathf.Atan2(this.transform.position.z - target.z, this.transform.position.x - target.x) * Mathf.Rad2Deg;
            angle = -angle;
            this.transform.localRotation = Quaternion.Slerp(this.transform.localRotation, Quaternion.Euler(0f, angle, 0f), speedSlider.value * Time.deltaTime);
        }

        // Change rotation when clicked - only for the spinning toggle
        public void ChangeRotation()
        {
            // Flips spinning and stops or plays the item's video to match; Update swaps the play
            // button sprite on the next frame.
            bRotate = !bRotate;
            if (bRotate == false)
            {
                if (mugObject.GetComponentInChildren<VideoPlayer>() != null)
                {
                    mugObject.GetComponentInChildren<VideoPlayer>().Stop();
                }
            }
            else
            {
                if (mugObject.GetComponentInChildren<VideoPlayer>() != null)
                {
                    mugObject.GetComponentInChildren<VideoPlayer>().Play();
                }
            }
        }

        // Update is called once per frame
        void Update()
        {



            // Escape requests a quit on every press, and OnApplicationQuit turns that into the
            // exit box unless AllowQuit is set.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }

            if (bRotate)
            {
                if (playButton.image.sprite != playSprite)
                {
                    playButton.image.sprite = playSprite;
                }
            }
            else
            {
                if (playButton.image.sprite != stopSprite)
                {
                    playButton.image.sprite = stopSprite;
                }
            }

            // Rotates by speed times frame time around the item's axis, so the speed does not
            // depend on frame rate; Freeze overrides bRotate.
            if (bRotate == true && !Freeze)
            {
                if (Rotation_x == ObjectRotator.RotaionAxis.X)
                {
                    Rotation_me = Vector3.zero;
                    Rotation_me.x = speedSlider.value * Time.deltaTime;
                }
                else if (Rotation_x == ObjectRotator.RotaionAxis.Z)
                {
                    Rotation_me = Vector3.zero;
                    Rotation_me.z = speedSlider.value * Time.deltaTime;
                }
                else
                {
                    Rotation_me = Vector3.zero;
                    Rotation_me.y = speedSlider.value * Time.deltaTime;
                }


                mugObject.transform.Rotate(Rotation_me);


            }
            if (splashPanel.gameObject.activeSelf)
            {
                // The splash text is cleared on every frame while the panel is active.
                adText.text = string.Empty;
            }


            if (m_IsSaving)
            {
                progressBar.text = "Processing: " + m_Progress.ToString("0.0") + "%";
            }

            // Escape during an export forces the panels back. It does not stop the recorder,
            // though WaitForMovieCamera watches the same key and ends its own loop.
            if (progressPanel.activeSelf && Input.GetKeyDown(KeyCode.Escape))
            {
                switchBack = true;
                m_IsSaving = false;
            }

            // Runs once per signal. It restores the options and side ad panels, then hides the ad
            // panels again when ads are off, so switching back never shows ads to registered
            // users.
            if (switchBack)
            {
                progressPanel.gameObject.SetActive(false);
                optionsPanel.gameObject.SetActive(true);
                sideAdPanel.gameObject.SetActive(true);
               
                switchBack = false;
                MoveCamera(true);

                if (!ads)
                {
                    splashPanel.SetActive(false);
                    mainAd.gameObject.SetActive(false);
                    sideAdPanel.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Hides the splash, the main ad and the side ad panel when myInstance has ads disabled.
        /// </summary>
        public void DisableAllAds()
        {
            if (!myInstance.ads)
            {
                splashPanel.SetActive(false);
                mainAd.gameObject.SetActive(false);
                sideAdPanel.gameObject.SetActive(false);
            }
        }

        void MoveCamera(bool back)
        {
            if (back)
            {
                Color rgb;

                ColorUtility.TryParseHtmlString("#D9D9D9FF", out rgb);
            }
        }


        //******************************************************************************************************************
        IEnumerator WaitForMovieCamera()
        {
            // The recording lasts one extra second per turn: at a slider of 45 with spin 2 that is
            // (8 + 1) * 2 = 18 seconds. The half-second wait counts toward it, since timeStart is
            // taken before it.
            RecordTime = (getRotationTime() + 1) * spin;



            Debug.Log("CStart");
            movieRecord = true;


            progressBar.text = "Recording...";

            progressPanel.gameObject.SetActive(true);

            if (mugObject.GetComponentInChildren<VideoPlayer>() != null)
            {
                mugObject.GetComponentInChildren<VideoPlayer>().Stop();
                mugObject.GetComponentInChildren<VideoPlayer>().Play();
            }
            MoveCamera(false);

            float timeStart = Time.realtimeSinceStartup;
            yield return new WaitForSeconds(0.5f); // spin video...

            VRCapture.VRCapture.Instance.StartCapture();


            

            // Records until the time is up or Escape is pressed on a frame. Progress is elapsed
            // time as a percentage of RecordTime, so 9 s of 18 reads 50.0%.
            while (Time.realtimeSinceStartup <= RecordTime + timeStart && !Input.GetKeyDown(KeyCode.Escape))
            {
                float process = Time.realtimeSinceStartup - timeStart;
                process = (process * 100) / RecordTime;

                progressBar.text = "Recording.." + process.ToString("0.0") + "%";
                yield return null;
            }

            // movieDirectory is set here again, without the trailing separator that smr added.
            movieDirectory = new FileInfo(saveGifFile).Directory.FullName;
            Debug.Log("CStop");
            
            VRCapture.VRCapture.Instance.StopCapture();
            switchBack = true;
            movieRecord = false;
            progressPanel.gameObject.SetActive(false);
            yield return new WaitForSeconds(2f);

            // RecordTime returns to the three-second default used by WaitForGIF, and the capture
            // rig created in smr is destroyed.
            RecordTime = 3f;
            Destroy(Mcinstance.gameObject);
            // The capture library writes to its own file name. A file chosen in the save dialog
            // that already exists is replaced, since File.Move would throw on it.
            File.Delete(saveGifFile);
            File.Move(VRCapture.VRCommonUtils.GIVENFILENAME,saveGifFile);
        }

        public void OpenWebsite()
        {
            Application.OpenURL("http://www.mockup-studio.example");
        }


        /// <summary>
        /// Resumes spinning.
        /// </summary>
        public void ContinueRotation()
        {
            bRotate = true;
        }
         
        // This Function is Used for Starting The Recording Stuffs..
        // And seting the video map to the render object...
        // Add this Function To the Button Click..
        public void StartMovieRecording()
        {

            // Set VR Properties..
            // Limit
            int Limit = PlayerPrefs.GetInt("RunTime", 3);
            // RunTime is the MP4 allowance, 3 by default, and smr spends it. With ads on and
            // outside the editor, a count below 1 clicks the buy button instead of opening the MP4
            // panel.
            if (ads && !Application.isEditor && Limit < 1)
            {
                vs_Control.My_Instance.BuyButton.GetComponent<Button>().onClick.Invoke();
                return;
            }

            Mp4Panel.SetActive(true);
        }


        /// <summary>
        /// Starts an MP4 capture. It creates a new capture rig, picks the frame size and render
        /// texture from the selected quality toggle, asks for a target file, then runs
        /// WaitForMovieCamera and spends one "RunTime" credit. While a recording runs, a new
        /// start is ignored, so the running capture and its rig are left to finish.
        /// </summary>
        public void smr()
        {
            if (movieRecord)
                return;

            int Limit = PlayerPrefs.GetInt("RunTime", 3);

            // Cast The Camera Component...
            Mcinstance = Instantiate(MCapture);
            VrDynac = Mcinstance.GetComponentInChildren<Camera>();

         

           // A toggle in the quality group must be on, since First throws on an empty sequence.
           // Names other than Low, Medium and High leave the frame size and camera target as they
           // were.
           Toggle selected =  VidQuality.ActiveToggles().First();

            // Workaround...
            if(selected.name ==  "Low")
            {
                 VRCapture.VRCapture.Instance.CaptureVideos[0].frameSize = VRCapture.VRCaptureVideo.FrameSizeType._512x512;
                VrDynac.targetTexture = MyRenderes[0];
            }else if( selected.name == "Medium")
            {
                VRCapture.VRCapture.Instance.CaptureVideos[0].frameSize = VRCapture.VRCaptureVideo.FrameSizeType._1024x1024;
                VrDynac.targetTexture = MyRenderes[1];
            }
            else if( selected.name == "High")
            {
                VRCapture.VRCapture.Instance.CaptureVideos[0].frameSize = VRCapture.VRCaptureVideo.FrameSizeType._2048x2048;
                VrDynac.targetTexture = MyRenderes[2];
            }

            movieRecord = true;
            bRotate = true;
            // If the dialog is cancelled the path is empty: the capture rig is removed and
            // nothing is recorded.
            saveGifFile = StandaloneFileBrowser.SaveFilePanel("Save Folder", "", "Animation", "mp4");
            if (saveGifFile == string.Empty)
            {
                Destroy(Mcinstance.gameObject);
                movieRecord = false;
                return;
            }

            movieFilename = Path.GetFileNameWithoutExtension(saveGifFile);
            movieDirectory = new FileInfo(saveGifFile).Directory.FullName;
            // The folder path gets a trailing backslash before it is handed to the capture
            // library.
            movieDirectory += "\\";

            // You Can Use this For Recording Movies
            // Record Time : Stop Recording after X second...

            VRCapture.VRCommonUtils.sFileName = movieFilename;
            VRCapture.VRCommonUtils.MY_DOCUMENTS_PATH = movieDirectory;

            Debug.Log("Mp4 recording: " + movieDirectory + " " + movieFilename);
            StopCoroutine(WaitForMovieCamera());
            StartCoroutine(WaitForMovieCamera());
            // The allowance is spent once the recording starts, whether or not ads are on; only
            // StartMovieRecording enforces it.
            Limit -= 1;
            PlayerPrefs.SetInt("RunTime", Limit);
        }



        // Handles the In Between...
        public void selectSide(bool Side)
        {
            // true selects the right polo side and false the left; the visibility and list
            // membership are then applied again.
            polo_side_selection = Side;
            PoloShirtInit();
        }


        /// <summary>
        /// Makes one polo side visible and the other invisible by copying material properties. Only
        /// the visible side is kept in vs_All_Materials, so front images reach just that side.
        /// ChangeCup and the open-file methods call this, so the side choice survives item changes.
        /// </summary>
        public void PoloShirtInit()
        {
            if (polo_side_selection == true)
            {
                RightSideMaterial.CopyPropertiesFromMaterial(visibleMaterial);
                LeftSideMaterial.CopyPropertiesFromMaterial(InvisibleMaterial);

                // Remove the Material From List....
                if (vs_All_Materials.Contains(LeftSideMaterial))
                { vs_All_Materials.Remove(LeftSideMaterial); }

                if (!vs_All_Materials.Contains(RightSideMaterial))
                { vs_All_Materials.Add(RightSideMaterial); }
            }
            else
            {
                RightSideMaterial.CopyPropertiesFromMaterial(InvisibleMaterial);
                LeftSideMaterial.CopyPropertiesFromMaterial(visibleMaterial);

                // Remove the Material From List....
                if (vs_All_Materials.Contains(RightSideMaterial))
                { vs_All_Materials.Remove(RightSideMaterial); }

                if (!vs_All_Materials.Contains(LeftSideMaterial))
                { vs_All_Materials.Add(LeftSideMaterial); }
            }
        }

        // WorkBench Modification...

        public Sprite OpenWM()
        {
            // Lets the user pick an image and returns it as a sprite with a bottom-left pivot, or
            // null when the dialog is cancelled. As in OpenFile, the sprite comes from a second
            // load with the rect of the first.
            var paths = StandaloneFileBrowser.OpenFilePanel("Open File", "", "", true);


            if (paths.Length >= 1)
            {

                if (Application.platform == RuntimePlatform.OSXPlayer)
                {
                    paths[0] = paths[0].Substring(7);
                    paths[0] = WWW.UnEscapeURL(paths[0]);
                }

                Texture2D textures = LoadPNG(paths[0]);
                textures.wrapMode = TextureWrapMode.Repeat;
                Rect rec = new Rect(0, 0, textures.width, textures.height);
                return Sprite.Create(LoadPNG(paths[0]), rec, Vector2.zero);
            }
            return null;

        }

        /// <summary>
        /// Builds a form-style query string from a fixed user_id of 1, an app_type of free or paid
        /// by registration, and the MAC address from vs_Control. A registered copy gives
        /// user_id=1&amp;app_type=paid&amp;mac_address= followed by the address.
        /// </summary>
        public string UserInfoString()
        {
            string info = "user_id=" + 1 + "&";

            if (vs_Control.My_Instance.RetriveData() != vs_Control.ApplicationState.Registered)
            {
                info += "app_type=" + "free";
            }
            else
            {
                info += "app_type=" + "paid";
            }

            info += "&mac_address=" + vs_Control.My_Instance.GetMACAddress();
            return info;
        }

        /// <summary>
        /// Forwards the variant choice for the current item to ItemLauncher.
        /// </summary>
        public void ChangeVarient(int Varient)
        {
            ItemLauncher.Instance.ChangeVarient(cupIndex, Varient);
        }

    }
}
