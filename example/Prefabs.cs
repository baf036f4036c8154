/*
 * Builds every asset in code. Register fills one shared LineTheme and the prefab fields that scene
 * builders hand to components, then registers four more prefabs under names that Resources.Load
 * looks up. Each prefab is a builder function given to Engine.Prefab. The builders use Child, Ui,
 * Button, Menu and Canvas to make named objects under parents, and GameObject.Find later matches
 * those names. soundEffect is assigned before the Explotion builder that reads it is created.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // The assets: Resources and the prefabs that scene fields hold, with inspector values.
    public static class Prefabs
    {
        /// <summary>
        /// One theme object is shared by every shape that Scenes.Shape builds, so a change to it
        /// shows in all of them.
        /// </summary>
        public static LineTheme theme;
        public static GameObject soundEffect, hint, hintMenu, pauseMenu;

        public static void Register()
        {
            theme = ScriptableObject.CreateInstance<LineTheme>();
            theme.lineWidth = 0.1f;
            theme.lineMaterial = new Material();
            theme.pointMaterial = new Material();
            theme.circleMesh = new Mesh();
            theme.quad = new Mesh();

            soundEffect = Engine.Prefab(() =>
            {
                var go = new GameObject("ExplotionSoundEffect");
                go.AddComponent<AudioSource>();
                go.AddComponent<ExplotionSoundEffect>();
                return go;
            });
            hint = Engine.Prefab(() =>
            {
                var go = new GameObject("Hint");
                go.AddComponent<Hint>();
                Child("Particles", go.transform).AddComponent<ParticleSystem>();
                return go;
            });
            hintMenu = Engine.Prefab(() =>
            {
                var menu = Menu<HintMenu>("HintMenu", out var bg, out var container);
                menu.backgroundImage = bg;
                menu.container = container;
                menu.numberOfHintText = Ui<Text>("NumberOfHints", container);
                menu.resumeButton = Button("HintResumeButton", container);
                menu.useHintButton = Button("UseHintButton", container);
                // Button names use the enum's numeric value, not its name.
                foreach (var type in new[] { BuyHintButton.Type.BUY_5, BuyHintButton.Type.BUY_10, BuyHintButton.Type.BUY_20 })
                    Button("Buy" + (int)type, container, "").gameObject.AddComponent<BuyHintButton>().type = type;
                return menu.gameObject;
            });
            pauseMenu = Engine.Prefab(() =>
            {
                var menu = Menu<PauseMenu>("PauseMenu", out var bg, out var container);
                menu.backgroundImage = bg;
                menu.container = container;
                menu.resumeButton = Button("ResumeButton", container);
                menu.levelMenuButton = Button("LevelMenuButton", container);
                return menu.gameObject;
            });

            Engine.RegisterResource("Explotion", Engine.Prefab(() =>
            {
                var go = new GameObject("Explotion");
                go.AddComponent<LineRenderer>();
                var explotion = go.AddComponent<Explotion>();
                explotion.soundEffectPrefab = soundEffect;
                explotion.lastParticleEffect = Child("LastParticleEffect", go.transform);
                explotion.lastParticleEffect.AddComponent<ParticleSystem>();
                explotion.lastParticleEffect.SetActive(false);
                return go;
            }));
            Engine.RegisterResource("DevWindow", Engine.Prefab(() =>
            {
                // The canvas has no parent, and the five buttons hang directly on it rather than
                // in a container.
                var dev = Ui<Canvas>("DevWindow", null).gameObject.AddComponent<DevWindow>();
                dev.toggleDevModeButton = Button("ToggleDevMode", dev.transform);
                dev.resetDataButton = Button("ResetData", dev.transform);
                dev.unlockAllHintsButton = Button("UnlockAllHints", dev.transform);
                dev.unlockAllLevelsButton = Button("UnlockAllLevels", dev.transform);
                dev.removeAddButton = Button("RemoveAds", dev.transform);
                return dev.gameObject;
            }));
            Engine.RegisterResource("Localizer", Engine.Prefab(() =>
            {
                var go = new GameObject("Localizer");
                // The file sits next to the program, not under the data path given to Setup; it is
                // read each time the builder runs, and File.ReadAllText throws if it is missing.
                string csv = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", "Localizer.csv");
                go.AddComponent<Localizer>().textAsset = new TextAsset(System.IO.File.ReadAllText(csv));
                return go;
            }));
            Engine.RegisterResource("SoundManager", Engine.Prefab(() =>
            {
                var go = new GameObject("SoundManager");
                go.AddComponent<AudioSource>();
                go.AddComponent<SoundManager>();
                return go;
            }));
        }

        /// <summary>
        /// localPosition is set after SetParent, so x and y are relative to the parent; with a null
        /// parent they are world coordinates.
        /// </summary>
        public static GameObject Child(string name, Transform parent, float x = 0f, float y = 0f)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            go.transform.localPosition = new Vector3(x, y, 0f);
            return go;
        }

        // A UI object: the component is added first, so the object gets its RectTransform.
        public static T Ui<T>(string name, Transform parent) where T : Component
        {
            var go = new GameObject(name);
            // With T as RectTransform, as for Menu's container, the new component replaces the
            // Transform, so the check below finds it and adds nothing.
            var c = go.AddComponent<T>();
            if (!(go.transform is RectTransform))
                go.AddComponent<RectTransform>();
            // A null parent leaves the object at the scene root.
            go.transform.SetParent(parent);
            return c;
        }

        // A button with its Image; label != null adds a child Text.
        public static Button Button(string name, Transform parent, string label = null)
        {
            var button = Ui<Button>(name, parent);
            button.gameObject.AddComponent<Image>();
            // Only null skips the label: an empty string still makes a child Text with empty text.
            if (label != null)
                Ui<Text>("Text", button.transform).text = label;
            return button;
        }

        // A full-screen menu canvas with a background image and a container.
        static T Menu<T>(string name, out Image background, out RectTransform container) where T : Component
        {
            // Background is made before Container, so it comes first among the canvas children
            // and, in Unity UI order, is drawn beneath it.
            var canvas = Canvas(name);
            background = Ui<Image>("Background", canvas);
            container = Ui<RectTransform>("Container", canvas);
            // The menu component sits on the canvas root, so menu.gameObject, which the builders
            // return, is the whole canvas.
            return canvas.gameObject.AddComponent<T>();
        }

        // A screen-sized canvas.
        public static Transform Canvas(string name)
        {
            var canvas = Ui<Canvas>(name, null);
            ((RectTransform)canvas.transform).sizeDelta = new Vector2(1080f, 1920f);
            return canvas.transform;
        }
    }
}
