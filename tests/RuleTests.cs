/*
 * Checks single rules of the game in small scenes built in code or in short level runs. These
 * cover how fire splits and explodes on a graph, which shapes user input and explosions can light,
 * and when game over and interstitials come. They also cover how purchases, saves, the sound
 * button, the hint menu and the dev-mode sequence behave at their edges. Scenes are registered and
 * loaded through LoadScene together with the host's common objects. Shapes are built from node
 * lists or coordinate lists, and results are read back from frames advanced one at a time.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The rules, branches and error paths the jobs rest on.
    public class RuleTests : GameTest
    {
        // A scene of the host's camera and particles plus the given content, loaded at once.
        private static void LoadScene(string name, System.Action content)
        {
            Engine.RegisterScene(name, () =>
            {
                Scenes.Common();
                content();
            });
            SceneManager.LoadScene(name);
        }

        /// <summary>
        /// Builds a shape from node positions and index pairs into that list, so edges name nodes
        /// by their order in nodes; the theme comes from the host's prefabs.
        /// </summary>
        private static ShapeBehaviour Graph(string name, Vector2[] nodes, params (int, int)[] edges)
        {
            var shape = new GameObject(name).AddComponent<ShapeBehaviour>();
            shape.theme = Prefabs.theme;
            foreach (var position in nodes)
                shape.shape.AddNode(position);
            foreach (var (a, b) in edges)
                shape.shape.AddEdge(shape.shape.nodes[a], shape.shape.nodes[b]);
            return shape;
        }

        [Fact]
        public void BurnSplitsAtJunctionsAndExplodesAtDeadEndsAndWhereFiresMeet()
        {
            ShapeBehaviour tee = null;
            LoadScene("Burn", () =>
            {
                // A T shape: arms ending at (−2.5,0), (2.5,0) and (0,2.5) meet at the origin.
                tee = Graph("Tee", new[] { new Vector2(-2.5f, 0f), Vector2.zero, new Vector2(2.5f, 0f), new Vector2(0f, 2.5f) }, (0, 1), (1, 2), (1, 3));
                Scenes.Shape("Square", 10f, 0f, false, true, -1f, -1f, 1f, -1f, 1f, 1f, -1f, 1f);
            });
            Host.Frame();
            // Fire at (−2,0) runs left to the dead end at (−2.5,0) and right to the junction,
            // where it splits toward the two other arm ends.
            tee.GetClosestLine(new Vector2(-2f, 0f)).StartFire();
            // On the square the fire starts at the middle of the bottom edge. Its two fronts each
            // travel 4 around the 8-long loop and meet at (10,1), the middle of the top edge.
            ShapeManager.GetClosestLine(new Vector2(10f, -1f)).StartFire();

            var explosions = new HashSet<Vector2>();
            for (int i = 0; i < 120; i++)
            {
                Host.Frame();
                foreach (var e in Object.FindObjectsOfType<Explotion>())
                    explosions.Add(new Vector2((float)System.Math.Round(e.transform.position.x * 10f), (float)System.Math.Round(e.transform.position.y * 10f)) / 10f);
            }

            Assert.Equal(new[] { new Vector2(-2.5f, 0f), new Vector2(0f, 2.5f), new Vector2(2.5f, 0f), new Vector2(10f, 1f) },
                explosions.OrderBy(p => p.x).ThenBy(p => p.y));
            // No point is left anywhere once everything has burned.
            Assert.Equal(0, ShapeManager.NumberOfPoints);
        }

        [Fact]
        public void ExplosionLightsANonFlammableShapeThatATapCannot()
        {
            LoadScene("Wall", () =>
            {
                Scenes.Shape("Fuse", 0f, 0f, false, false, -2f, 0f, 0f, 0f);
                Scenes.Shape("Wall", 0.6f, 0f, true, false, 0f, -1f, 0f, 1f);
            });
            Host.Frame();
            var wall = Find<ShapeBehaviour>("Wall");
            // A tap at the wall's own position picks a line with x ≤ 0, which is the fuse, so user
            // input passes over the non-flammable wall.
            Assert.True(ShapeManager.GetClosestLine(new Vector2(0.6f, 0f), isUserInput: true).pos.x <= 0f);

            // The fuse burns to its end at (0,0). The explosion there, 0.6 from the wall, lights
            // the wall, which later burns out and is destroyed.
            ShapeManager.GetClosestLine(new Vector2(-1.9f, 0f), isUserInput: true).StartFire();
            bool lit = false;
            for (int i = 0; i < 100; i++)
            {
                Host.Frame();
                lit |= wall != null && wall.NumberOfBurningPoints > 0;
            }
            Assert.True(lit);
            Assert.True(wall == null);
        }

        [Fact]
        public void GameOverWhenOnlyNonFlammableShapesRemainButNotWhileAFlammableOneDoes()
        {
            int gameOvers = 0;
            System.Action onGameOver = () => gameOvers++;
            Level.EventGameOver.Register(onGameOver);
            try
            {
                // The listener counts every game over in both scenes; it is removed in finally
                // since the event is static.
                Host.Start();
                LoadScene("Mixed", () =>
                {
                    new GameObject("FireManager").AddComponent<FireManager>();
                    new GameObject("Level").AddComponent<Level>();
                    Scenes.Shape("Fuse", 0f, 0f, false, false, -2f, 0f, 0f, 0f);
                    Scenes.Shape("Wall", 0.6f, 0f, true, false, 0f, -1f, 0f, 1f);
                });
                // While a flammable fuse is still present, a second passes without game over.
                Host.Wait(1f);
                Assert.Equal(0, gameOvers);

                LoadScene("Stuck", () =>
                {
                    new GameObject("FireManager").AddComponent<FireManager>();
                    new GameObject("Level").AddComponent<Level>();
                    Scenes.Shape("Wall", 0.6f, 0f, true, false, 0f, -1f, 0f, 1f);
                });
                Host.Wait(1f);
                // It restarts into the same stuck layout, so game over comes again after each reload.
                Assert.True(gameOvers >= 1);
                Assert.True(Count("Scene: Stuck") >= 2);
            }
            finally
            {
                Level.EventGameOver.Unregister(onGameOver);
            }
        }

        [Fact]
        public void InterstitialsComeEverySecondTimeAfterTheAdFreeLevelsUnlessAdsAreRemoved()
        {
            StartLevel(5);
            var data = DataManager.Data;
            // Level 5 lies among the ad-free levels: none of the four queries gives an
            // interstitial.
            Assert.False(data.IsWinInterTime() || data.IsWinInterTime() || data.IsGameOverInterTime() || data.IsGameOverInterTime());

            CustomSceneManager.Instance.NextLevel();
            Host.Wait(1.2f);
            Assert.Equal("6", SceneManager.GetActiveScene().name);
            // Each call counts itself, so repeated win queries alternate false, true, and
            // game-over queries keep their own alternation.
            Assert.Equal(new[] { false, true, false, true }, new[] { data.IsWinInterTime(), data.IsWinInterTime(), data.IsWinInterTime(), data.IsWinInterTime() });
            Assert.Equal(new[] { false, true }, new[] { data.IsGameOverInterTime(), data.IsGameOverInterTime() });
            // With ads removed, every query is false again.
            data.adsRemoved = true;
            Assert.False(data.IsWinInterTime() || data.IsWinInterTime() || data.IsGameOverInterTime() || data.IsGameOverInterTime());
        }

        [Fact]
        public void ApprovedHintPurchasesAddHintsSaveThemAndSendTheirEvents()
        {
            StartLevel(4);
            Host.Click("HintButton");
            UnityPurchasing.ApproveForTest(true);
            try
            {
                Host.Click("Buy5");
                Host.Click("Buy10");
                Host.Click("Buy20");
            }
            finally
            {
                UnityPurchasing.ApproveForTest(false);
            }
            // 5 + 10 + 20 bought hints plus the 2 a new save starts with make 37.
            Assert.Equal(37, DataManager.Data.numberOfHints);
            Assert.Contains("\"numberOfHints\":37", File.ReadAllText(SaveFile));
            Assert.Equal("37 hints left", Find<Text>("NumberOfHints").text);
            // Each purchase is checked in a different log, each with the product's USD price and
            // level 4.
            Assert.True(Printed("Firebase: hint_5 currency=USD price=0.99 level_index=4"));
            Assert.True(Printed("Facebook: hint_10 currency=USD price=1.99 level_index=4"));
            Assert.True(Printed("AppsFlyer: hint_20 af_currency=USD af_revenue=3.49 af_quantity=1"));
        }

        [Fact]
        public void SaveInsideAnEnvelopeLoadsAndAFileWithoutJsonGivesDefaults()
        {
            // Bytes before and after the JSON are skipped, and keys absent from it keep their
            // defaults, such as languageCode "en".
            WriteSave("\u0001\u0002BURN{\"lastLevel\":5,\"numberOfHints\":9}\u0003");
            Host.Start();
            Assert.Equal((5, 9, "en"), (DataManager.Data.lastLevel, DataManager.Data.numberOfHints, DataManager.Data.languageCode));

            // A file with no JSON at all loads as a new save: lastLevel 1 and the initial hint
            // count.
            WriteSave("\u0001\u0002");
            Host.Setup(dataPath);
            Host.Start();
            Assert.Equal((1, PlayerData.InitHintNumber), (DataManager.Data.lastLevel, DataManager.Data.numberOfHints));
        }

        [Fact]
        public void SoundButtonStartsFromTheSavedSettings()
        {
            // Sound off with music on starts the button at "Music only", and the next click goes
            // to all off and stops the music, following the cycle in JobTests.
            WriteSave("{\"soundOn\":false,\"musicOn\":true}");
            Host.Start();
            var text = GameObject.Find("SoundButton").GetComponentInChildren<Text>();
            Assert.Equal("Music only", text.text);
            Host.Click("SoundButton");
            Assert.Equal("Sound and music off", text.text);
            Assert.False(Object.FindObjectOfType<SoundManager>().GetComponent<AudioSource>().isPlaying);
        }

        [Fact]
        public void HintMenuShakesWithNoHintsLeftAndReshowsAnUnlockedHintFree()
        {
            WriteSave("{\"firstOpen\":false,\"numberOfHints\":0}");
            StartLevel(5);
            Host.Click("HintButton");
            Host.Wait(0.5f);
            var count = Find<Text>("NumberOfHints");
            // With no hints, Use only shakes the count label: it moves more than 1 unit away, is
            // back at rest within 20 frames, and the menu stays open.
            Assert.Equal("No hints left", count.text);
            var rest = count.rectTransform.anchoredPosition;
            Host.Click("UseHintButton");
            var offsets = new List<float>();
            for (int i = 0; i < 20; i++)
            {
                Host.Frame();
                offsets.Add((count.rectTransform.anchoredPosition - rest).magnitude);
            }
            Assert.True(offsets.Max() > 1f);
            Assert.Equal(0f, offsets.Last());
            Assert.NotNull(GameObject.Find("HintMenu(Clone)"));

            // Once level 5's hint is unlocked, Use closes the menu and shows the hints without
            // spending one or sending the hint-used event.
            DataManager.Data.UnlockHint(5);
            Host.Click("UseHintButton");
            Host.Wait(0.5f);
            Assert.Null(GameObject.Find("HintMenu(Clone)"));
            Assert.All(Object.FindObjectOfType<HintManager>().hints, h => Assert.NotNull(h.GetComponentInChildren<ParticleSystem>()));
            Assert.Equal(0, DataManager.Data.numberOfHints);
            Assert.False(Printed("shot_hint_used"));
        }

        [Fact]
        public void HintButtonShakesFromTheFourthGameOverOnALevel()
        {
            StartLevel(8);
            var moved = new List<bool>();
            // Each round's two taps end in game over, and 175 frames cover the reload; the
            // button's anchored offset from zero shows whether it shook.
            for (int round = 0; round < 4; round++)
            {
                Host.Tap(-2.2f, 0f);
                Host.Tap(-2.2f, 0.5f);
                float offset = 0f;
                for (int i = 0; i < 175; i++)
                {
                    Host.Frame();
                    var button = GameObject.Find("HintButton");
                    offset = Mathf.Max(offset, ((RectTransform)button.transform).anchoredPosition.magnitude);
                }
                moved.Add(offset > 0f);
            }
            // Only the fourth game over on the same level shakes the button.
            Assert.Equal(new[] { false, false, false, true }, moved);
        }

        [Fact]
        public void DevModeSequenceEndsAtTheFirstWrongTap()
        {
            Host.Start();
            // Taps 3 to 7 are exactly the opening sequence, yet nothing opens: the wrong second
            // tap ended the sequence, and later taps do not start it again.
            foreach (var x in new[] { -2f, -2f, -2f, 2f, -2f, -2f, 2f })
                Host.Tap(x, 4f);
            Assert.Null(GameObject.Find("DevWindow(Clone)"));
            Assert.False(DataManager.Data.devMode);
        }

        [Fact]
        public void WinningTheLastLevelOpensTheLevelMenu()
        {
            WriteSave("{\"firstOpen\":false,\"lastLevel\":201}");
            // Winning the final level loads the level menu instead of a next level, while
            // lastLevel still goes up from 201 to 202.
            StartLevel(PlayerData.NumberOfLevels);
            Host.Tap(0f, -1f);
            Host.Tap(-2.2f, 0f);
            Host.Wait(4f);
            Assert.Equal("LevelMenu", SceneManager.GetActiveScene().name);
            Assert.Contains("\"lastLevel\":202", File.ReadAllText(SaveFile));
        }
    }
}
