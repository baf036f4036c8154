/*
 * Drives whole player journeys through the game host. Each test seeds the save file or starts from
 * none, starts the game or a level, and feeds taps, clicks, keys and drags. It then advances
 * frames or seconds and checks scene names, object state, the saved JSON and the lines the game
 * printed for its analytics, ads and store calls. The waits are sized to let fades, camera slides
 * and scene loads finish before an assertion, so changing the length of one of these animations
 * may require the matching wait to change. Tests that change static state, such as event listeners
 * or store approval, restore it in finally blocks so that later tests are unaffected.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // One test a job of shared/jobs.md, run through the host as a player would.
    public class JobTests : GameTest
    {
        private static ShapeBehaviour ShapeOf(string name)
        {
            return Find<ShapeBehaviour>(name);
        }

        [Fact]
        public void OpenTheGame()
        {
            // firstOpen false skips the first-run tutorial checked below, and lastLevel 3 must
            // come back out of the save as the level reported at start.
            WriteSave("{\"firstOpen\":false,\"lastLevel\":3,\"musicOn\":true}");
            Host.Start();

            Assert.Equal(3, DataManager.Data.lastLevel);
            Assert.Null(GameObject.Find("FirstTutorial"));
            // Printed only asks whether each line appeared, not in which order; the line is passed
            // as the assertion message so a failure names the missing one.
            foreach (var line in new[] { "Facebook: activate app", "Ads: initialized", "Store: initialized", "AppsFlyer: init",
                "Firebase: user property last_level=3", "Firebase: main_menu", "Analytics: main_menu", "Facebook: main_menu" })
                Assert.True(Printed(line), line);
            // Music plays at start because the save has musicOn true.
            Assert.True(Object.FindObjectOfType<SoundManager>().GetComponent<AudioSource>().isPlaying);
        }

        [Fact]
        public void LightAFire()
        {
            StartLevel(1);
            var square = ShapeOf("Square");

            // Tapping the square's bottom edge at (0,-1) splits that line, so its 4 lines become 5
            // and the fire starts as two burning points, one on each half.
            Host.Tap(0f, -1f);
            Assert.Equal(2, square.NumberOfBurningPoints);
            Assert.Equal(5, square.path.lines.Count);
            Assert.Equal(1, FireManager.Instance.numberOfFires);
            // The touch event logs the tap position times ten with the fraction dropped, so (0,-1)
            // reads 0,-10.
            Assert.True(Printed("Facebook: touch level_index=1 pos=0,-10"));

            // A tap at (2.5,-4) leaves numberOfFires at 1.
            Host.Tap(2.5f, -4f);
            Assert.Equal(1, FireManager.Instance.numberOfFires);
            Host.Tap(-2.2f, 0f);
            Host.Tap(0f, 2.5f);
            Assert.Equal(0, ShapeOf("Pulse").NumberOfBurningPoints);
            Host.Wait(0.7f);
            Assert.Equal("0", Find<Text>("NumberOfFire").text);
        }

        [Fact]
        public void FireSpreads()
        {
            StartLevel(1);
            var bar = ShapeOf("Bar");
            var pulse = ShapeOf("Pulse");
            var pitches = new List<float>();
            bool barBurned = false, particles = false;

            Host.Tap(0f, -1f);
            // 150 frames give the single fire time to cross from the square to the bar and the
            // pulse. The flags accumulate with |= because each shape is destroyed once burned and
            // can no longer be checked at the end.
            for (int i = 0; i < 150; i++)
            {
                Host.Frame();
                // bar != null uses Unity's null comparison, which treats a destroyed object as
                // null, so the check stops counting once the bar is gone.
                barBurned |= bar != null && bar.NumberOfBurningPoints > 0;
                particles |= Object.FindObjectOfType<ParticleController>().GetComponent<ParticleSystem>().particleCount > 0;
                foreach (var sound in Object.FindObjectsOfType<ExplotionSoundEffect>())
                {
                    float pitch = sound.GetComponent<AudioSource>().pitch;
                    if (!pitches.Contains(pitch))
                        pitches.Add(pitch);
                }
            }

            Assert.True(barBurned);
            Assert.True(particles);
            // All three shapes must have burned out and been destroyed.
            Assert.True(ShapeOf("Square") == null && bar == null && pulse == null);
            Assert.True(pitches.Count >= 4);
            // pitches holds each distinct pitch in first-heard order; being equal to its sorted
            // copy means every new explosion played higher than the ones before it.
            Assert.Equal(pitches.OrderBy(p => p), pitches);
        }

        [Fact]
        public void ClearTheMainMenu()
        {
            Host.Start();
            // With no save, this first tap on the main menu goes straight into level 1.
            Host.Tap(0f, -1f);
            Host.Wait(3f);
            Assert.Equal("1", Scene);

            // Two back presses, each given 1.5 s for the transition, lead from the level through
            // the level menu to the main menu.
            Host.Key(KeyCode.Escape);
            Host.Wait(1.5f);
            Host.Key(KeyCode.Escape);
            Host.Wait(1.5f);
            Assert.Equal("MainMenu", Scene);
            // Now the same tap opens the level menu instead, so the direct path into level 1 is
            // taken only the first time.
            Host.Tap(0f, -1f);
            Host.Wait(3f);
            Assert.Equal("LevelMenu", Scene);
        }

        [Fact]
        public void CompleteALevel()
        {
            // winAdCounter 1 in the save puts this win on an interstitial turn, unlike a fresh
            // counter, whose first win query in RuleTests gives false.
            WriteSave("{\"firstOpen\":false,\"lastLevel\":6,\"winAdCounter\":1}");
            StartLevel(6);

            // The two taps burn the whole of level 6; 4 s covers the burn, the interstitial and
            // the move to the next level.
            Host.Tap(0f, -1f);
            Host.Tap(-2.2f, 0f);
            Host.Wait(4f);

            Assert.True(Printed("Firebase: level_complete level_index=6"));
            Assert.True(Printed("Ads: interstitial closed"));
            Assert.True(Printed("Firebase: inter_win level_index=6"));
            // Winning raises lastLevel to 7 in the file and loads scene "7".
            Assert.Contains("\"lastLevel\":7", File.ReadAllText(SaveFile));
            Assert.Equal("7", Scene);
        }

        [Fact]
        public void GameOverAndRestart()
        {
            StartLevel(1);
            int gameOvers = 0;
            // EventGameOver is static, so the listener is removed in finally; otherwise it would
            // keep counting in later tests.
            System.Action onGameOver = () => gameOvers++;
            Level.EventGameOver.Register(onGameOver);
            try
            {
                // These two taps lead to game over. The game over reloads the level, so "Scene: 1"
                // appears twice and numberOfFires is back to 2.
                Host.Tap(-2.2f, 0f);
                Host.Tap(-2.2f, 0.5f);
                Host.Wait(3f);
                Assert.Equal(1, gameOvers);
                Assert.Equal(2, Count("Scene: 1"));
                Assert.Equal(2, FireManager.Instance.numberOfFires);

                Host.Tap(-2.2f, 0f);
                // The label is taken before the restart because its scale is checked while the
                // restart animation runs.
                var label = Find<Text>("NumberOfFire").rectTransform;
                Host.Click("RestartButton");
                Host.Wait(0.45f);
                // 0.45 s into the restart the fire counter has shrunk to zero scale; by 1.5 s the
                // restart is logged and the level has loaded a third time.
                Assert.Equal(Vector3.zero, label.localScale);
                Host.Wait(1.05f);
                Assert.True(Printed("Firebase: restart level_index=1"));
                Assert.Equal(3, Count("Scene: 1"));
            }
            finally
            {
                Level.EventGameOver.Unregister(onGameOver);
            }
        }

        [Fact]
        public void Pause()
        {
            StartLevel(2);
            Host.Click("PauseButton");
            Assert.True(Printed("Firebase: pause level_index=2"));
            // Half a second lets the pause background fade in to alpha 0.8, which is compared to 3
            // decimals.
            Host.Wait(0.5f);
            var background = GameObject.Find("PauseMenu(Clone)").GetComponentInChildren<Image>();
            Assert.Equal(0.8f, background.color.a, 3);

            Host.Click("ResumeButton");
            Host.Wait(0.5f);
            Assert.Null(GameObject.Find("PauseMenu(Clone)"));

            Host.Click("PauseButton");
            Host.Wait(0.5f);
            // Escape closes the pause menu as Resume does. The Image is fetched right away because
            // the object is gone once the 0.42 s fade-out ends.
            Host.Key(KeyCode.Escape);
            background = GameObject.Find("PauseMenu(Clone)").GetComponentInChildren<Image>();
            Host.Wait(0.42f);
            Assert.Equal(0f, background.color.a, 3);
            Assert.Null(GameObject.Find("PauseMenu(Clone)"));

            Host.Wait(1f);
            StartLevel(3);
            Host.Click("PauseButton");
            Host.Wait(0.5f);
            // LevelMenuButton in the pause menu leaves for the level menu within 1.5 s.
            Host.Click("LevelMenuButton");
            Host.Wait(1.5f);
            Assert.Equal("LevelMenu", Scene);
        }

        [Fact]
        public void BackKey()
        {
            StartLevel(2);
            // Escape in a level goes to the level menu, then to the main menu, and at the main
            // menu it asks to quit.
            Host.Key(KeyCode.Escape);
            Host.Wait(1.5f);
            Assert.Equal("LevelMenu", Scene);
            Host.Key(KeyCode.Escape);
            Host.Wait(1.5f);
            Assert.Equal("MainMenu", Scene);
            // The hint count is set only in memory; finding 7 in the file after Engine.Quit shows
            // that quitting writes the save.
            DataManager.Data.numberOfHints = 7;
            Host.Key(KeyCode.Escape);
            Assert.True(Engine.QuitRequested);
            Engine.Quit();
            Assert.Contains("\"numberOfHints\":7", File.ReadAllText(SaveFile));
        }

        [Fact]
        public void LevelMenu()
        {
            // lastLevel 13 unlocks levels up to 13, so 14 is the first locked button.
            WriteSave("{\"firstOpen\":false,\"lastLevel\":13,\"lastPlayedLevel\":13}");
            Host.Start();
            Host.Tap(0f, -1f);
            Host.Wait(3f);
            Assert.Equal("LevelMenu", Scene);
            var camera = Camera.main.transform;
            // The menu opens scrolled to y 6, around the last played level 13.
            Assert.Equal(6f, camera.position.y, 3);
            Assert.Same(Find<LevelButton>("14").deactiveMaterial, Find<SpriteRenderer>("14").material);
            Assert.Same(Find<LevelButton>("13").activeMaterial, Find<SpriteRenderer>("13").material);
            // The unlocked-levels line has 13 points, one for each unlocked level.
            Assert.Equal(13, Find<LevelMenuLines>("LevelMenuLines").unlockedLevelLines.positionCount);
            Assert.Equal("13", Find<TMPro.TextMeshPro>("LevelMenuLevelNo").text);

            // A tap on locked button 14 leaves the scene unchanged.
            Host.Tap(Scenes.ButtonX(14), Scenes.ButtonY(14));
            Host.Wait(1f);
            Assert.Equal("LevelMenu", Scene);

            // Dragging moves the camera from 6 to 3. A drag the other way is then released, and
            // the camera keeps moving up after release but stays at or below upperYBound − 5.
            Host.Drag(0f, -2f, 2f);
            Assert.Equal(3f, camera.position.y, 3);
            Host.Drag(0f, 1f, -1f);
            float released = camera.position.y;
            Host.Wait(3f);
            var scroll = camera.GetComponent<ScrollCamera>();
            Assert.True(camera.position.y > released && camera.position.y <= scroll.upperYBound - 5f);

            float y = camera.position.y;
            // A drag of only 0.05 over button 12's column still counts as a drag and opens
            // nothing. A plain tap then sets the level label at once and loads level 12 after 1.5
            // s.
            Host.Drag(Scenes.ButtonX(12), y, y - 0.05f);
            Host.Wait(1f);
            Assert.Equal("LevelMenu", Scene);
            Host.Tap(Scenes.ButtonX(12), Scenes.ButtonY(12));
            Assert.Equal("12", Find<TMPro.TextMeshPro>("LevelMenuLevelNo").text);
            Host.Wait(1.5f);
            Assert.Equal("12", Scene);
        }

        [Fact]
        public void LevelLabelsAndCameraSlides()
        {
            Host.Start();
            // LevelMenuToGame is called directly, skipping the menu taps.
            CustomSceneManager.Instance.LevelMenuToGame(4);
            var xs = new List<float>();
            // Over 60 frames the camera x reaches at most the camera width, crosses to −width and
            // settles at 0, which is the path of the slide into the level.
            for (int i = 0; i < 60; i++)
            {
                Host.Frame();
                xs.Add(Camera.main.transform.position.x);
            }
            float width = SlideCamera.Instance.CameraWidth;
            Assert.InRange(xs.Max(), width * 0.9f, width);
            Assert.Equal(-width, xs.Min(), 1);
            Assert.Equal(0f, xs.Last(), 3);

            Assert.Equal("#4", Find<Text>("LevelNoUI").text);
            Assert.Equal("4", Find<TMPro.TextMeshPro>("Current").text);
            Assert.Equal("5", Find<TMPro.TextMeshPro>("Next").text);
            // The "Current" label sits one camera width to the left, where the slide starts, and
            // the background is stretched to four widths across and 10 high.
            Assert.Equal(-width, GameObject.Find("Current").transform.position.x, 3);
            Assert.Equal(new Vector3(width * 4f, 10f, 1f), GameObject.Find("Background").transform.localScale);

            // Restart slides vertically instead: y goes up to 10, down to between −10 and −9
            // within the sampled frames, and ends at 0.
            Host.Click("RestartButton");
            var ys = new List<float>();
            for (int i = 0; i < 60; i++)
            {
                Host.Frame();
                ys.Add(Camera.main.transform.position.y);
            }
            Assert.InRange(ys.Min(), -10f, -9f);
            Assert.Equal(10f, ys.Max(), 3);
            Assert.Equal(0f, ys.Last(), 3);
        }

        [Fact]
        public void Hints()
        {
            // The save holds one hint; using it on level 3 spends it and records 3 in
            // hintUnlockedLevels.
            WriteSave("{\"firstOpen\":false,\"numberOfHints\":1}");
            StartLevel(3);
            var hints = Object.FindObjectOfType<HintManager>().hints;
            // Before the hint is used, none of the hint markers has particles.
            Assert.All(hints, h => Assert.Null(h.GetComponentInChildren<ParticleSystem>()));

            Host.Click("HintButton");
            Assert.True(Printed("Firebase: show_hint_clicked level_index=3"));
            Host.Wait(0.5f);
            Host.Click("UseHintButton");
            Assert.Equal(0, DataManager.Data.numberOfHints);
            Assert.Contains("\"hintUnlockedLevels\":[3]", File.ReadAllText(SaveFile));
            Host.Wait(0.5f);
            Assert.Null(GameObject.Find("HintMenu(Clone)"));
            Assert.All(hints, h => Assert.NotNull(h.GetComponentInChildren<ParticleSystem>()));
            Host.Wait(0.3f);
            // After 0.3 s the Mover stands at the second hint marker; the Vector2 casts compare x
            // and y only, not z.
            Assert.Equal((Vector2)GameObject.Find("Mover").transform.position, (Vector2)hints[1].transform.position);

            // After a restart the hint stays shown without spending another, since level 3 is
            // recorded as unlocked.
            Host.Click("RestartButton");
            Host.Wait(1.5f);
            hints = Object.FindObjectOfType<HintManager>().hints;
            Assert.All(hints, h => Assert.NotNull(h.GetComponentInChildren<ParticleSystem>()));
            Assert.Equal(0, DataManager.Data.numberOfHints);
        }

        [Fact]
        public void Buy()
        {
            Host.Start();
            // Without ApproveForTest the store declines, so the failure path runs and ads stay on.
            Host.Click("RemoveAdsButton");
            Assert.True(Printed("Store: purchase remove_ads declined"));
            Assert.True(Printed("OnPurchaseFailed: FAIL. Product: 'remove_ads'"));
            Assert.False(DataManager.Data.adsRemoved);
            IAPManager.Instance.RestorePurchases();
            // Restore answers that it is not supported on this platform.
            Assert.True(Printed("RestorePurchases FAIL. Not supported on this platform"));

            // Approval is static store state, so it is switched off again in finally.
            UnityPurchasing.ApproveForTest(true);
            try
            {
                Host.Click("RemoveAdsButton");
            }
            finally
            {
                UnityPurchasing.ApproveForTest(false);
            }
            Assert.True(DataManager.Data.adsRemoved);
            Assert.Contains("\"adsRemoved\":true", File.ReadAllText(SaveFile));
            Assert.True(Printed("Ads: banner hidden"));
            Assert.Null(GameObject.Find("RemoveAdsButton"));
            // The revenue events take 2.49 USD from the product's metadata; level_index is −1
            // because no level is being played.
            Assert.True(Printed("Firebase: remove_ads currency=USD price=2.49 level_index=-1"));
            Assert.True(Printed("AppsFlyer: remove_ads af_currency=USD af_revenue=2.49 af_quantity=1"));
        }

        [Fact]
        public void Ads()
        {
            Host.Start();
            // One frame is enough for the banner to load and be logged.
            Host.Frame();
            Assert.True(Printed("Ads: banner loaded"));
            Assert.True(Printed("Firebase: banner"));
            var admob = Admob.Instance;
            Assert.True(admob.HasInterstitial());

            int closed = 0, rewarded = 0;
            // The close and reward callbacks run only after time passes, not inside the Show call,
            // and a fresh ad is ready again afterwards.
            admob.ShowInterstitial(() => closed++);
            Assert.Equal(0, closed);
            Host.Wait(0.1f);
            Assert.Equal(1, closed);
            Assert.True(admob.HasInterstitial());

            Assert.True(admob.HasRewardedVideo());
            admob.ShowRewardedVideo(() => rewarded++);
            Assert.Equal(0, rewarded);
            Host.Wait(0.1f);
            Assert.Equal(1, rewarded);
            Assert.True(admob.HasRewardedVideo());
        }

        [Fact]
        public void Analytics()
        {
            Host.Start();
            AnalyticsManager.SendLevelStart(3);
            foreach (var service in new[] { "Firebase", "Analytics", "Facebook" })
                Assert.True(Printed(service + ": level_start level_index=3"), service);
            // The game-over interstitial event is checked in the AppsFlyer log as inter_go.
            AnalyticsManager.SendInterstitialGameOver(7);
            Assert.True(Printed("AppsFlyer: inter_go level_index=7"));
            // (1.27, −0.35) becomes 12,−3, that is times ten with the fraction dropped toward
            // zero; the touch event goes to one log only.
            AnalyticsManager.SendTouch(2, new Vector2(1.27f, -0.35f));
            Assert.True(Printed("Facebook: touch level_index=2 pos=12,-3"));
            Assert.False(Printed("Firebase: touch"));
            // The first log repeats the currency and price passed in, while the second reports the
            // store product's own USD 1.99 and ignores the arguments.
            AnalyticsManager.SendHint10Purchased("EUR", "1.5");
            Assert.True(Printed("Firebase: hint_10 currency=EUR price=1.5 level_index=-1"));
            Assert.True(Printed("AppsFlyer: hint_10 af_currency=USD af_revenue=1.99 af_quantity=1"));
        }

        [Fact]
        public void SoundSettings()
        {
            Host.Start();
            var text = GameObject.Find("SoundButton").GetComponentInChildren<Text>();
            var music = Object.FindObjectOfType<SoundManager>().GetComponent<AudioSource>();
            Assert.Equal("Sound and music on", text.text);
            Assert.True(music.isPlaying);

            // Each click advances the cycle on → sound only → music only → off → on; each tuple is
            // the label, soundOn and musicOn after that click.
            var expected = new[] { ("Sound only", true, false), ("Music only", false, true), ("Sound and music off", false, false), ("Sound and music on", true, true) };
            foreach (var (label, sound, musicOn) in expected)
            {
                Host.Click("SoundButton");
                Assert.Equal(label, text.text);
                Assert.Equal((sound, musicOn), (DataManager.Data.soundOn, DataManager.Data.musicOn));
                Assert.Equal(musicOn, music.isPlaying);
                // With sound off, the explosion sound effects of a fire must stay silent.
                if (!sound)
                {
                    Host.Tap(0f, -1f);
                    Assert.All(Object.FindObjectsOfType<ExplotionSoundEffect>(), e => Assert.False(e.GetComponent<AudioSource>().isPlaying));
                }
            }
        }

        [Fact]
        public void Localization()
        {
            WriteSave("{\"firstOpen\":false,\"languageCode\":\"tr\"}");
            Host.Start();
            Assert.Equal("Ses ve müzik açık", GameObject.Find("SoundButton").GetComponentInChildren<Text>().text);
            // An unknown id comes back as itself with a [W] prefix.
            Assert.Equal("[W]ID_MISSING", Localizer.GetText("ID_MISSING"));

            CustomSceneManager.Instance.LevelMenuToGame(2);
            Host.Wait(1.2f);
            Host.Click("HintButton");
            // The count shows the two hints a save starts with when it sets none.
            Assert.Equal("2 tane ipucun kaldı", Find<Text>("NumberOfHints").text);
            Assert.Equal("5 ipucu al ", GameObject.Find("Buy5").GetComponentInChildren<Text>().text);
        }

        [Fact]
        public void SaveData()
        {
            Host.Start();
            // Values changed in memory reach the file only through DataManager.Save.
            DataManager.Data.lastLevel = 9;
            DataManager.Data.UnlockHint(4);
            DataManager.Save();
            Assert.Contains("\"lastLevel\":9", File.ReadAllText(SaveFile));

            // Setting up the host again on the same dataPath and starting it reloads the game from
            // that file.
            Host.Setup(dataPath);
            Host.Start();
            Assert.Equal(9, DataManager.Data.lastLevel);
            Assert.True(DataManager.Data.WasHintUnlocked(4));

            // Reset deletes the file and puts lastLevel back to 1.
            DataManager.Reset();
            Assert.False(File.Exists(SaveFile));
            Assert.Equal(1, DataManager.Data.lastLevel);
        }

        [Fact]
        public void DeveloperMode()
        {
            Host.Start();
            // Five taps at y 4 alternating left and right in this order open the dev window and
            // turn devMode on.
            foreach (var x in new[] { -2f, 2f, -2f, -2f, 2f })
                Host.Tap(x, 4f);
            Assert.NotNull(GameObject.Find("DevWindow(Clone)"));
            Assert.True(DataManager.Data.devMode);

            Host.Click("UnlockAllLevels");
            Assert.Contains("\"lastLevel\":999", File.ReadAllText(SaveFile));
            Host.Click("UnlockAllHints");
            Assert.True(DataManager.Data.WasHintUnlocked(499));
            Host.Click("RemoveAds");
            Assert.True(DataManager.Data.adsRemoved);
            Host.Click("ToggleDevMode");
            Assert.False(DataManager.Data.devMode);
            Assert.Equal(Color.white, Find<Image>("ToggleDevMode").color);
            Host.Click("ResetData");
            // The trailing comma makes the match exact, so a lastLevel of 10 or 199 would not
            // pass.
            Assert.Contains("\"lastLevel\":1,", File.ReadAllText(SaveFile));
            Assert.False(DataManager.Data.adsRemoved);
        }

        [Fact]
        public void MovingShapesAndTutorials()
        {
            StartLevel(1);
            var mover = GameObject.Find("Mover").transform;
            var pulse = GameObject.Find("Pulse").transform;
            var ys = new List<float>();
            var scales = new List<float>();
            // 60 frames cover the Mover rising to 0.4 and the Pulse growing to 1.2, and both are
            // on their way back by the last frame.
            for (int i = 0; i < 60; i++)
            {
                Host.Frame();
                ys.Add(mover.position.y);
                scales.Add(pulse.localScale.x);
            }
            Assert.Equal(0.4f, ys.Max(), 2);
            Assert.True(ys.Last() < 0.3f);
            Assert.Equal(1.2f, scales.Max(), 2);
            Assert.True(scales.Last() < 1.15f);

            // The first tap shows the tutorial; the second tap hides it within 0.6 s.
            Host.Tap(0f, -1f);
            Assert.NotNull(GameObject.Find("Tutorial"));
            Host.Tap(-2.2f, 0f);
            Host.Wait(0.6f);
            Assert.Null(GameObject.Find("Tutorial"));

            CustomSceneManager.Instance.GameToLevelMenu();
            Host.Wait(1.2f);
            CustomSceneManager.Instance.LevelMenuToGame(2);
            Host.Wait(1.2f);
            var finger1 = GameObject.Find("Finger1").transform;
            var finger2 = GameObject.Find("Finger2").transform;
            var text = GameObject.Find("Text").transform;
            // Only one finger is visible at a time, so whichever has zero x scale must be fully
            // hidden.
            Assert.Equal(Vector3.zero, finger1.localScale.x == 0f ? finger1.localScale : finger2.localScale);
            var tutorial = GameObject.Find("Tutorial2");
            // Turning the tutorial off and on again must leave its finger sequence working.
            tutorial.SetActive(false);
            tutorial.SetActive(true);
            Host.Tap(0f, -1f);
            Host.Wait(0.6f);
            // After the first tap finger1 hides and finger2 shows; after the second tap both
            // finger2 and the text are gone.
            Assert.Equal((Vector3.zero, Vector3.one), (finger1.localScale, finger2.localScale));
            Host.Tap(-2.2f, 0f);
            Host.Wait(0.6f);
            Assert.Equal(Vector3.zero, finger2.localScale);
            Assert.Equal(Vector3.zero, text.localScale);
        }

        [Fact]
        public void DeveloperTestScriptsAndBlur()
        {
            // The scene built here holds the developer components: a blur on the common object, a
            // shape with Test, a curve with PathTest and a Mover with TestMovement.
            Engine.RegisterScene("Dev", () =>
            {
                Scenes.Common().gameObject.AddComponent<PostProcessingBlur>().blurMat = new Material();
                Scenes.Shape("Drift", 0f, 0f, false, false, 0f, 0f, 1f, 0f).AddComponent<Test>();
                var curve = new GameObject("Curve").AddComponent<PathTest>();
                curve.curve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));
                new GameObject("Mover").AddComponent<TestMovement>();
            });
            UnityEngine.SceneManagement.SceneManager.LoadScene("Dev");
            Host.Frame();
            var points = Find<ShapeBehaviour>("Drift").path.points;
            var before = points.Select(p => p.Pos).ToList();
            // Holding Space for 0.5 s shifts the first point by 0.5·(sin 1, cos 1), checked within
            // 1e-4.
            Engine.KeyDown(KeyCode.Space);
            Host.Wait(0.5f);
            Engine.KeyUp(KeyCode.Space);
            var moved = points.Select(p => p.Pos).ToList();
            Assert.True((before[0] + new Vector2(Mathf.Sin(1f), Mathf.Cos(1f)) * 0.5f - moved[0]).magnitude < 1e-4f);

            // G rescales every curve key into 0..0.5, although both keys start at 1.
            Host.Key(KeyCode.G);
            Assert.All(Find<PathTest>("Curve").curve.keys, k => Assert.InRange(k.value, 0f, 0.5f));

            var mover = GameObject.Find("Mover").transform;
            float leftmost = 0f;
            // Over 300 frames the Mover reaches x −2 and then turns back more than 0.5 to the
            // right.
            for (int i = 0; i < 300; i++)
            {
                Host.Frame();
                leftmost = Mathf.Min(leftmost, mover.position.x);
            }
            Assert.Equal(-2f, leftmost, 3);
            Assert.True(mover.position.x > leftmost + 0.5f);
            // None of these scripts may have printed an exception.
            Assert.False(Printed("Exception"));
        }
    }
}
