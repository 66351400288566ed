/*
 * Drives the scene through the typed-command path of SceneTest: each test calls Start to build a
 * scene, then Type to feed commands and file-dialog answers to Program.Run with one engine frame
 * after each line, and Wait to advance engine time before checking Manager fields, PlayerPrefs,
 * console output or the files written to the test folder. A dialog answer is typed as its own line
 * right after the command that opens the dialog, as in "Manager.OpenFile" followed by an art path.
 * Each test starts its own scene in its own folder.
 */
namespace VelsaTra.Tests
{
    using System.IO;
    using System.Linq;
    using SixLabors.ImageSharp.PixelFormats;
    using UnityEngine;
    using Image = UnityEngine.UI.Image;
    using Picture = SixLabors.ImageSharp.Image;
    using Xunit;

    // One test a job of VelsaTra, each from a typed command to its result.
    public class JobTests : SceneTest
    {
        [Fact]
        public void StartUpCapsTheFramesSetsTheLimitsShowsProductZeroAndCountsTheSplashDown()
        {
            // A fresh start uses the defaults: 28 frames a second, ads on, 15 GIF exports and 10
            // editor uses for the day, product 0 as the only active item, English texts and the
            // splash countdown at 5 with Skip disabled.
            Start();
            Assert.Equal(28, Application.targetFrameRate);
            Assert.True(M.ads);
            Assert.Equal(15, PlayerPrefs.GetInt("MLT"));
            Assert.Equal(10, M.EditorLimit);
            Assert.Same(M.ITEM_COLLECTION[0], M.mugObject);
            Assert.Single(M.ITEM_COLLECTION, item => item.activeSelf);
            Assert.Equal("Save GIF", M.LangData[0].DataHolder.text);
            Assert.Equal("V 14", Scene.VersionLabel.text);
            Assert.True(M.splashPanel.activeSelf);
            Assert.Equal("5", M.coutDown.text);
            Assert.False(M.skip.interactable);
            // Six seconds covers the five-second countdown with a second of margin, after which
            // the label reads Skip and the button is enabled.
            Wait(6);
            Assert.Equal("Skip", M.coutDown.text);
            Assert.True(M.skip.interactable);
        }

        [Fact]
        public void LanguageSwitchesTheTextsAndIsKept()
        {
            Start();
            Type("language 1");
            Assert.Equal("GIF speichern", M.LangData[0].DataHolder.text);
            Assert.Equal("Zurücksetzen", M.ResetText.text);
            Assert.Equal("Bild", M.ImageText.text);
            Assert.Same(M.langSprite[1], M.LangImage.sprite);
            // A second Start rebuilds the scene, and the dropdown reading back 1 shows the
            // language choice outlives the rebuild.
            Start();
            Assert.Equal(1, M.langDropDown.value);
            Assert.Equal("GIF speichern", M.LangData[0].DataHolder.text);
        }

        [Fact]
        public void ChoosingAProductShowsItsPanelsAxisColoursWorkAreasAndVariant()
        {
            Start();
            // Each product index chooses its panels, rotation axis, shirt mode and workbench
            // alpha: 41 shows the tag panel, rotates about X, uses the with-shirt view and dims
            // the workbench to 0.5.
            Type("Manager.ChangeCup 41");
            Assert.True(M.Tag_Panel.activeSelf);
            Assert.Equal(RalreZaTools.ObjectRotator.RotaionAxis.X, M.Rotation_x);
            Assert.True(M.withTshirt.activeSelf);
            Assert.False(M.withoutTshirt.activeSelf);
            Assert.Equal(0.5f, M.workbench.GetComponent<Image>().color.a);
            Assert.True(Scene.Panels.Single(p => p.name == "BackSide").activeSelf);

            // Product 51 hides the tag panel again and shows the second colour panel and the Socks
            // panel, so panels from the previous product are not left on.
            Type("Manager.ChangeCup 51");
            Assert.False(M.Tag_Panel.activeSelf);
            Assert.True(M.cup2ColorPanel.activeSelf);
            Assert.True(Scene.Panels.Single(p => p.name == "Socks").activeSelf);
            Assert.True(M.withTshirt.activeSelf);

            // Variant 1 of product 66 shows the item's second child and hides its first, and this
            // product switches to the without-shirt view, full workbench alpha and the Y axis.
            Type("Manager.ChangeCup 66", "Manager.ChangeVarient 1");
            Assert.False(Scene.Panels.Single(p => p.name == "Socks").activeSelf);
            Assert.True(M.Mug_Wine_Choose_Panel.activeSelf);
            Assert.False(M.ITEM_COLLECTION[66].transform.GetChild(0).gameObject.activeSelf);
            Assert.True(M.ITEM_COLLECTION[66].transform.GetChild(1).gameObject.activeSelf);
            Assert.True(M.withoutTshirt.activeSelf);
            Assert.Equal(1f, M.workbench.GetComponent<Image>().color.a);
            Assert.Equal(RalreZaTools.ObjectRotator.RotaionAxis.Y, M.Rotation_x);
        }

        [Fact]
        public void ProductColoursGoToTheItemsMaterials()
        {
            Start();
            Type("Manager.ChangeCup 3");
            // Product 3 starts with the colour 0x249fed, written here as three bytes over 255.
            Assert.Equal(new Color(0x24 / 255f, 0x9f / 255f, 0xed / 255f), M.cupMaterial.color);
            // The colour is typed as a hex string; #ff0000 reaches the cup, its side and the first
            // of the colour-affected materials.
            Type("Manager.ChangeColorCup2 #ff0000");
            Assert.Equal(new Color(1, 0, 0), M.cupMaterial.color);
            Assert.Equal(new Color(1, 0, 0), M.cupSideMaterial.color);
            Assert.Equal(new Color(1, 0, 0), M.Vs_Coller_affected_materials[0].color);
            // For product 18 the colour goes to the cap body, and the cup material goes back to
            // white.
            Type("Manager.ChangeCup 18", "Manager.ChangeColorCup2 #00ff00");
            Assert.Equal(new Color(0, 1, 0), M.capBody.color);
            Assert.Equal(Color.white, M.cupMaterial.color);
        }

        [Fact]
        public void FrontBackAndWatermarkArtworkReachTheEditorAndTheMaterials()
        {
            Start();
            string art = Art();
            var editor = VelsaTra.Vs_Editor.Instance;
            // The path after OpenFile answers its file dialog; product 17 then receives the 300 x
            // 200 art as its front image.
            Type("Manager.ChangeCup 17", "Manager.OpenFile", art);
            Assert.Equal(300, M.myTex.width);
            Assert.Equal(200, editor.FrontImage.sprite.texture.height);
            // Fitted proportionally into the 1024 x 430 work area.
            Assert.InRange(editor.FrontImage.rectTransform.sizeDelta.x, 644.9f, 645.1f);
            // Worked fit: the scale is min(1024 / 300, 430 / 200) = min(3.41, 2.15) = 2.15, giving
            // 645 x 430, so height fills the area and width is checked to a tenth.
            Assert.InRange(editor.FrontImage.rectTransform.sizeDelta.y, 429.9f, 430.1f);
            // The same front texture object is shared by the shirt material and the first of the
            // front materials.
            Assert.Same(M.texture2D, M.TshirtMaterial1.mainTexture);
            Assert.Same(M.texture2D, M.vs_All_Materials[0].mainTexture);

            // OpenFile1 loads the back side into the back image, the second shirt material and the
            // first back material.
            Type("Manager.OpenFile1", art);
            Assert.Equal(300, editor.BackImage.sprite.texture.width);
            Assert.Same(M._BackTex2d, M.Tsirt2Material.mainTexture);
            Assert.Same(M._BackTex2d, M.Vs_All_Materials_Back[0].mainTexture);

            Type("Manager.OpenWM", art);
            // The watermark load is only visible through the console line with the sprite's size.
            Assert.Contains("Sprite  300x200", Output.ToString());
        }

        [Fact]
        public void BackgroundIsWhiteBlackOrACustomImage()
        {
            Start();
            // The boolean picks white for true and black for false on the recording camera's
            // background.
            Type("Manager.vs_Set_BG_Color true");
            Assert.Equal(Color.white, M.Camera_Recorder_ScrenTaker.backgroundColor);
            Type("Manager.vs_Set_BG_Color false");
            Assert.Equal(Color.black, M.Camera_Recorder_ScrenTaker.backgroundColor);
            // Mode 1 with an image path turns on the wallpaper object and puts the loaded
            // 300-pixel-wide texture on its material.
            Type("Manager.vs_SetBackgroundImage 1", Art());
            Assert.True(M.vs_Wallpaper_object.activeSelf);
            Assert.Equal(300, M.vs_BackGroundImage_Material.mainTexture.width);
        }

        [Fact]
        public void PillowBackMousePadThicknessAndPoloSide()
        {
            Start();
            // Pillow texture 0 puts the linen texture on the back, and texture 1 clears it to
            // null.
            Type("Manager.ChangeCup 19", "Manager.ChangeTexturePillow 0");
            Assert.True(M.vs_Pillow_Panel.activeSelf);
            Assert.Same(M.vs_Pillow_linen_Texture, M.vs_Pillow_back_Material.mainTexture);
            Type("Manager.ChangeTexturePillow 1");
            Assert.Null(M.vs_Pillow_back_Material.mainTexture);

            // Mouse pad choice 2 shows the 5 mm pad and hides the 3 mm one.
            Type("Manager.ChangeCup 21", "Manager.vs_MousePadChange 2");
            Assert.True(M.vs_ui_MosePadSelection_Panel.activeSelf);
            Assert.True(M.vs_MousePad_5mm.activeSelf);
            Assert.False(M.vs_MousePad_3mm.activeSelf);

            // Choosing the right side of the polo keeps only the right material among the printed
            // materials and makes the left one fully transparent.
            Type("Manager.ChangeCup 29", "Manager.selectSide true");
            Assert.True(M.PoloSelection.activeSelf);
            Assert.Contains(M.RightSideMaterial, M.vs_All_Materials);
            Assert.DoesNotContain(M.LeftSideMaterial, M.vs_All_Materials);
            Assert.Equal(Color.clear, M.LeftSideMaterial.color);
        }

        [Fact]
        public void TheProductSpinsAtTheSpeedStopsAndTurnsWithTheMouse()
        {
            Start();
            Type("speed 90");
            // The speed command sets 90 degrees a second, so one second of engine time should turn
            // the product about 90 degrees.
            float before = M.mugObject.transform.eulerAngles.y;
            Wait(1);
            // Adding 360 before the modulo keeps the angle difference in 0 to 360 across
            // wrap-around: before 300 and after 30 gives (30 - 300 + 360) % 360 = 90.
            Assert.InRange((M.mugObject.transform.eulerAngles.y - before + 360) % 360, 75, 110);

            // ChangeRotation stops the spin and swaps the button sprite, after which the angle
            // must not move over 0.3 seconds.
            Type("Manager.ChangeRotation");
            Assert.Same(M.stopSprite, M.playButton.image.sprite);
            before = M.mugObject.transform.eulerAngles.y;
            Wait(0.3f);
            Assert.Equal(before, M.mugObject.transform.eulerAngles.y);

            // A drag of -100 lands the wrapped difference at 50, and leaves the freeze flag off.
            Type("drag -100");
            Assert.InRange((M.mugObject.transform.eulerAngles.y - before + 360) % 360, 49, 51);
            Assert.False(Manager.Freeze);
        }

        [Fact]
        public void GifExportRecordsOneTurnAtTheChosenQuality()
        {
            Start();
            // Opening the GIF export spends one of the day's 15 exports at once, before a quality
            // is chosen.
            Type("speed 120", "Manager.SaveGif");
            Assert.True(M.qualityPanel.activeSelf);
            Assert.Equal(14, PlayerPrefs.GetInt("MLT"));
            Type("Manager.SaveGifWithQuality 3", File("spin"));
            Assert.True(M.progressPanel.activeSelf);
            // Polls at most 60 one-second steps until the progress panel closes, so a stuck export
            // fails the assertion instead of hanging.
            for (int i = 0; i < 60 && M.progressPanel.activeSelf; i++) Wait(1);
            Assert.False(M.progressPanel.activeSelf);
            using (var gif = Picture.Load<Rgba32>(File("spin.gif")))
            {
                Assert.Equal(574, gif.Width);
                // At 120 degrees a second one turn lasts 3 seconds, so 72 frames is 24 frames for
                // each second.
                Assert.Equal(72, gif.Frames.Count);
            }
        }

        [Fact]
        public void StillsAreSavedWithTheChosenBackgroundAndAsFourAngleSets()
        {
            Start();
            // With the transparent background the corner pixel has alpha 0, and the camera
            // background is left black afterwards.
            Type("toggle Transparent", "Manager.SaveScreenshot 0", File("clear"));
            Wait(3);
            using (var png = Picture.Load<Rgba32>(File("clear.png"))) Assert.Equal(0, png[5, 5].A);
            Assert.Equal(Color.black, M.Camera_Recorder_ScrenTaker.backgroundColor);

            // In multi mode the typed name set.png becomes four files, set_Front, set_Right,
            // set_Back and set_Left, each with a white corner pixel here.
            Type("toggle White", "toggle Multi", "Manager.SaveScreenshot 0", File("set.png"));
            Wait(9);
            foreach (string side in new[] { "Front", "Right", "Back", "Left" })
                using (var png = Picture.Load<Rgba32>(File("set_" + side + ".png"))) Assert.Equal(new Rgba32(255, 255, 255, 255), png[5, 5]);
            // The multi-angle save leaves the product rotating.
            Assert.True(M.bRotate);

            // The 4D camera writes S1 to S4 as PNG files into the test folder.
            Type("Manager.Start4Dcamera");
            Wait(9);
            Assert.All(new[] { "S1", "S2", "S3", "S4" }, s => Assert.True(System.IO.File.Exists(File(s + ".png"))));
        }

        [Fact]
        public void Mp4ExportRecordsTheSpinsAtTheChosenQualityToTheChosenFile()
        {
            Start();
            // At 360 degrees a second each spin lasts one second, and opening the MP4 export shows
            // its panel.
            Type("speed 360", "Manager.StartMovieRecording");
            Assert.True(M.Mp4Panel.activeSelf);
            Type("toggle Medium", "Manager.SetSpin 1", File("movie"));
            // Starting a recording spends a run: the count drops from 3, the default also read in
            // RuleTests, to 2.
            Assert.Equal(2, PlayerPrefs.GetInt("RunTime"));
            Wait(7);
            // Medium quality gives a 1024-pixel-wide video; the second export below reuses the
            // file name, so its 512 width comes from Low quality.
            Assert.Equal("1024", Width(File("movie.mp4")));

            Type("Manager.StartMovieRecording", "toggle Low", "Manager.SetSpin 1", File("movie"));
            Wait(7);
            Assert.Equal("512", Width(File("movie.mp4")));
        }

        static string Width(string video)
        {
            // Asks ffprobe, which must be on the path, for each stream's width as bare CSV, so a
            // one-stream video prints just a number such as 1024.
            var probe = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("ffprobe", "-v error -show_entries stream=width -of csv=p=0 \"" + video + "\"") { RedirectStandardOutput = true, UseShellExecute = false });
            // Output is read to its end before the trim, so the call returns once ffprobe has
            // closed its output.
            return probe.StandardOutput.ReadToEnd().Trim();
        }

        [Fact]
        public void AdsCountDownAreSkippedPlayTheirGifsAndOpenTheirAddressOnClick()
        {
            Start();
            // Half a second is enough here for all three ad images to load.
            Wait(0.5f);
            Assert.NotNull(M.sideAd.texture);
            Assert.NotNull(M.mainAd.texture);
            Assert.NotNull(M.bannerad.texture);
            Assert.True(AdsInformation.Instance.Started);
            // A click on the side ad only logs its OpenURL line to the console, which is what the
            // assertion reads.
            Type("click sideAd");
            Assert.Contains("OpenURL: http://ads.invalid/side-en", Output.ToString());
            Wait(5);
            // Closing the ads hides the splash and turns on the canvas box collider.
            Type("Manager.CloseAds");
            Assert.False(M.splashPanel.activeSelf);
            Assert.True(M.Camera_Canvas_Box_Collider.activeSelf);
        }

        [Fact]
        public void WebsiteNewVersionAndQuickPanel()
        {
            Start();
            Type("Manager.OpenWebsite", "Manager.DownloadNewVersion");
            Assert.Contains("OpenURL: http://www.mockup-studio.example", Output.ToString());
            // The download link is the host URL with download/14, the same number the version
            // label shows.
            Assert.Contains("OpenURL: " + M.hostUrl + "download/14", Output.ToString());
            Type("Manager.OpenUpPanel");
            Assert.True(M.quickPanel.activeSelf);
            Type("Manager.HideQuickPanel");
            Assert.False(M.quickPanel.activeSelf);
        }

        [Fact]
        public void EscapeShowsTheExitBoxAndExitAppQuits()
        {
            Start();
            // The wait line is typed as a command, letting the exit box appear before the check;
            // quitting only follows ExitApp.
            Type("escape", "wait 0.1");
            Assert.True(M.ExitBox.activeSelf);
            Assert.False(EngineLoop.QuitRequested);
            Type("Manager.ExitApp");
            Assert.True(EngineLoop.QuitRequested);
        }

        [Fact]
        public void LightingPresetFollowsTheSwitch()
        {
            Start();
            // Off sets black ground ambient, reflection intensity 0.3 and turns the first light
            // off; on restores two reflection bounces and the light.
            Type("vs_lights.Switch false");
            Assert.Equal(Color.black, RenderSettings.ambientGroundColor);
            Assert.Equal(0.3f, RenderSettings.reflectionIntensity);
            Assert.False(Scene.Lights.Lights[0].activeSelf);
            Type("vs_lights.Switch true");
            Assert.Equal(2, RenderSettings.reflectionBounces);
            Assert.True(Scene.Lights.Lights[0].activeSelf);
        }

        [Fact]
        public void UserInfoStringGivesTheFreeStateAndTheMacAddress()
        {
            Start();
            Type("Manager.UserInfoString");
            // The query string reports user 1, the free app type and the MAC address taken from
            // vs_Control.
            Assert.Contains("user_id=1&app_type=free&mac_address=" + VelsaTra.vs_Control.My_Instance.GetMACAddress(), Output.ToString());
        }

        [Fact]
        public void EditorRedrawGivesFreshTexturesAndResetClearsTheImages()
        {
            Start();
            Type("Manager.OpenFile", Art());
            Texture2D old = M.texture2D;
            // Redrawing makes a new front texture object and puts it on the cup material, and the
            // back redraw does the same for the second shirt material.
            Type("Manager.RedrawTexture 0 0 true", "Manager.RedrawTexture1 0 0 true");
            Assert.NotSame(old, M.texture2D);
            Assert.Same(M.texture2D, M.cupMaterial.mainTexture);
            Assert.Same(M._BackTex2d, M.Tsirt2Material.mainTexture);
            Type("Manager.ResetImage");
            // ResetImage leaves the front editor image with no sprite.
            Assert.Null(VelsaTra.Vs_Editor.Instance.FrontImage.sprite);
        }
    }
}
