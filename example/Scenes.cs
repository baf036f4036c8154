/*
 * Builds each scene's objects in code and registers the builders with Engine under the names that
 * SceneManager.LoadScene uses: MainMenu, LevelMenu, and one scene per level named by its number,
 * from 1 to PlayerData.NumberOfLevels. Every builder starts with Common, which makes the camera,
 * particle controller and event system. The rest wires components to each other and to the Prefabs
 * fields, so Prefabs.Register must have run before any scene loads. All levels share one layout,
 * and Shape turns flat x, y lists into a ShapeBehaviour's nodes and edges.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    // The scenes' content, as Unity would load it from the scene files.
    public static class Scenes
    {
        public static void Register()
        {
            Engine.RegisterScene("MainMenu", MainMenuScene);
            Engine.RegisterScene("LevelMenu", LevelMenuScene);
            for (int i = 1; i <= PlayerData.NumberOfLevels; i++)
            {
                // Takes a copy per pass: C# shares one i across a for loop's iterations, so
                // lambdas capturing i would all build level NumberOfLevels + 1.
                int n = i;
                Engine.RegisterScene(n.ToString(), () => LevelScene(n));
            }
        }

        static void MainMenuScene()
        {
            Common();
            var menu = Obj("MainMenu", 0f, 0f).AddComponent<MainMenu>();
            menu.firstTutorial = Prefabs.Child("FirstTutorial", menu.transform, 0f, -2f);
            Obj("FireManager", 0f, 0f).AddComponent<FireManager>().explotionSoundEffectPrefab = Prefabs.soundEffect;
            // A closed, flammable square of side 2 around the origin.
            Shape("MenuShape", 0f, 0f, false, true, -1f, -1f, 1f, -1f, 1f, 1f, -1f, 1f);
            var canvas = Prefabs.Canvas("Canvas");
            // The empty label gives SoundButton a child Text; RemoveAdsButton gets none.
            Prefabs.Button("SoundButton", canvas, "").gameObject.AddComponent<SoundButton>();
            Prefabs.Button("RemoveAdsButton", canvas).gameObject.AddComponent<RemoveAdsButton>();
            Prefabs.Ui<Text>("SoundLabel", canvas).gameObject.AddComponent<TextLocalizer>().textId = "ID_SOUND_AND_MUSIC";
            // Resources.Load returns the prefab that Prefabs.Register named SoundManager, and a
            // new copy is made every time MainMenu loads.
            Object.Instantiate(Resources.Load("SoundManager"));
        }

        // Buttons in three columns, 1.5 apart, level 1 at the bottom.
        static void LevelMenuScene()
        {
            var camera = Common();
            var scroll = camera.gameObject.AddComponent<ScrollCamera>();
            // The scroll range runs from 2 below the first row to 2 above the last: with 10
            // levels, the last row is at 4.5 and the upper bound is 6.5.
            scroll.lowerYBound = -2f;
            scroll.upperYBound = ButtonY(PlayerData.NumberOfLevels) + 2f;
            // Both materials are made once per load and shared by every button.
            var active = new Material { color = Color.white };
            var locked = new Material { color = new Color(0.5f, 0.5f, 0.5f, 1f) };
            for (int i = 1; i <= PlayerData.NumberOfLevels; i++)
            {
                var button = Obj(i.ToString(), ButtonX(i), ButtonY(i)).AddComponent<LevelButton>();
                button.levelNo = i;
                button.activeMaterial = active;
                button.deactiveMaterial = locked;
                button.spriteRenderer = button.gameObject.AddComponent<SpriteRenderer>();
                button.textMeshPro = button.gameObject.AddComponent<TextMeshPro>();
                button.textMeshPro.text = i.ToString();
            }
            var lines = Obj("LevelMenuLines", 0f, 0f).AddComponent<LevelMenuLines>();
            lines.lockedLevelLines = Prefabs.Child("Locked", lines.transform).AddComponent<LineRenderer>();
            lines.unlockedLevelLines = Prefabs.Child("Unlocked", lines.transform).AddComponent<LineRenderer>();
            var levelNo = Obj("LevelMenuLevelNo", 0f, 0f);
            levelNo.AddComponent<TextMeshPro>();
            levelNo.AddComponent<LevelMenuLevelNo>().camera = camera;
        }

        /// <summary>
        /// Takes the column from the remainder: levels 1, 2 and 3 give -1.5, 0 and 1.5, and level 5
        /// gives (4 % 3 - 1) * 1.5 = 0.
        /// </summary>
        public static float ButtonX(int level)
        {
            return ((level - 1) % 3 - 1) * 1.5f;
        }

        public static float ButtonY(int level)
        {
            // (level - 1) / 3 is integer division done before the float multiply, so levels 1 to 3
            // sit at 0, 4 to 6 at 1.5, and 7 at 3.
            return (level - 1) / 3 * 1.5f;
        }

        // Every level: a square where two fires meet, a non-flammable bar above it that the meeting
        // explosion lights, a pulsing line above the bar lit by the bar's end explosions, and a
        // line moving up and down at the left for the second fire.
        static void LevelScene(int n)
        {
            // n only picks a tutorial; everything else is the same in every level scene.
            Common();
            var fires = Obj("FireManager", 0f, 0f).AddComponent<FireManager>();
            fires.numberOfFires = 2;
            fires.explotionSoundEffectPrefab = Prefabs.soundEffect;
            Obj("Level", 0f, 0f).AddComponent<Level>();
            // At z 10 the background lies behind the shapes at z 0, as seen from the camera at z
            // -10.
            Obj("Background", 0f, 0f, 10f).AddComponent<Background>().backgroundMaterial = new Material();
            Shape("Square", 0f, 0f, false, true, -1f, -1f, 1f, -1f, 1f, 1f, -1f, 1f);
            // An open segment 1.2 long at y 1.7, the only non-flammable shape.
            Shape("Bar", 0f, 1.7f, true, false, -0.6f, 0f, 0.6f, 0f);
            var pulse = Shape("Pulse", 0f, 2.5f, false, false, -0.6f, 0f, 0.6f, 0f).AddComponent<ScaleMovement>();
            pulse.scale = 1.2f;
            pulse.time = 0.5f;
            // A vertical segment from y -1 to 1 at x -2.2.
            var mover = Shape("Mover", -2.2f, 0f, false, false, 0f, -1f, 0f, 1f);
            mover.AddComponent<PingPongMovement>().distance = 0.4f;

            var canvas = Prefabs.Canvas("Canvas");
            var hintButton = Prefabs.Button("HintButton", canvas);
            hintButton.gameObject.AddComponent<HintButtonShake>();
            var hints = Obj("HintManager", 0f, 0f).AddComponent<HintManager>();
            hints.hintPrefab = Prefabs.hint;
            hints.hintMenuPrefab = Prefabs.hintMenu;
            hints.showHintButton = hintButton;
            // The first hint has no referenceShape; the second names the mover.
            hints.hintData = new[]
            {
                new HintManager.HintData { center = new Vector2(0f, -1f), size = new Vector2(1f, 0.5f) },
                new HintManager.HintData { center = Vector2.zero, size = new Vector2(0.5f, 2f), referenceShape = mover }
            };
            Prefabs.Button("PauseButton", canvas).gameObject.AddComponent<PauseButton>().pauseMenuPrefab = Prefabs.pauseMenu;
            Prefabs.Button("RestartButton", canvas).gameObject.AddComponent<RestartButton>();
            var fireNumber = Prefabs.Ui<Text>("NumberOfFire", canvas);
            fireNumber.gameObject.AddComponent<NumberOfFire>().fireNumberText = fireNumber;
            Prefabs.Ui<Text>("LevelNoUI", canvas).gameObject.AddComponent<LevelNoUI>();
            var levelNo = Obj("LevelNoGame", 0f, 0f).AddComponent<LevelNoGame>();
            levelNo.currentLevelNo = Prefabs.Child("Current", levelNo.transform).AddComponent<TextMeshPro>();
            levelNo.nextLevelNo = Prefabs.Child("Next", levelNo.transform).AddComponent<TextMeshPro>();
            if (n == 1)
            {
                var tutorial = Obj("Tutorial", 0f, 0f).AddComponent<Tutorial>();
                tutorial.finger = Prefabs.Child("Finger", tutorial.transform, 0f, -1.5f);
                tutorial.text = Prefabs.Child("Text", tutorial.transform, 0f, -3f);
            }
            else if (n == 2)
            {
                var tutorial = Obj("Tutorial2", 0f, 0f).AddComponent<Tutorial2>();
                tutorial.finger1 = Prefabs.Child("Finger1", tutorial.transform, 0f, -1.5f);
                // Finger2 starts at the mover's x, -2.2.
                tutorial.finger2 = Prefabs.Child("Finger2", tutorial.transform, -2.2f, -0.5f);
                tutorial.text = Prefabs.Child("Text", tutorial.transform, 0f, -3f);
            }
        }

        // Camera, particles and event system: in every scene.
        public static Camera Common()
        {
            var camera = Obj("Main Camera", 0f, 0f, -10f).AddComponent<Camera>();
            camera.orthographicSize = 5f;
            camera.gameObject.AddComponent<SlideCamera>();
            var particles = Obj("ParticleController", 0f, 0f);
            particles.AddComponent<ParticleSystem>();
            particles.AddComponent<ParticleController>();
            Obj("EventSystem", 0f, 0f).AddComponent<EventSystem>();
            return camera;
        }

        static GameObject Obj(string name, float x, float y, float z = 0f)
        {
            var go = new GameObject(name);
            go.transform.position = new Vector3(x, y, z);
            return go;
        }

        // A line shape: points as x, y pairs in local space, joined in order (closed: last to first).
        public static GameObject Shape(string name, float x, float y, bool nonFlammable, bool closed, params float[] xy)
        {
            var shape = Obj(name, x, y).AddComponent<ShapeBehaviour>();
            shape.theme = Prefabs.theme;
            shape.nonFlammable = nonFlammable;
            // first is set by the first node only, and last trails by one, so each new node is
            // joined to the one before it.
            Node first = null, last = null;
            // xy must hold whole pairs: an odd length reads past its end and throws
            // IndexOutOfRangeException.
            for (int i = 0; i < xy.Length; i += 2)
            {
                var node = shape.shape.AddNode(new Vector2(xy[i], xy[i + 1]));
                if (last != null)
                    shape.shape.AddEdge(last, node);
                first = first ?? node;
                last = node;
            }
            // For the square's four pairs this gives edges 0-1, 1-2 and 2-3, and closing adds 3-0.
            if (closed)
                shape.shape.AddEdge(last, first);
            return shape.gameObject;
        }
    }
}
