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
        private void StartLevel(int level)
        {
            Host.Start();
            CustomSceneManager.Instance.LevelMenuToGame(level);
            Host.Wait(1.2f);
        }

        private static ShapeBehaviour ShapeOf(string name)
        {
            return Find<ShapeBehaviour>(name);
        }

        [Fact]
        public void OpenTheGame()
        {
            WriteSave("{\"firstOpen\":false,\"lastLevel\":3,\"musicOn\":true}");
            Host.Start();

            Assert.Equal(3, DataManager.Data.lastLevel);
            Assert.Null(GameObject.Find("FirstTutorial"));
            foreach (var line in new[] { "Facebook: activate app", "Ads: initialized", "Store: initialized", "AppsFlyer: init",
                "Firebase: user property last_level=3", "Firebase: main_menu", "Analytics: main_menu", "Facebook: main_menu" })
                Assert.True(Printed(line), line);
            Assert.True(Object.FindObjectOfType<SoundManager>().GetComponent<AudioSource>().isPlaying);
        }

        [Fact]
        public void LightAFire()
        {
            StartLevel(1);
            var square = ShapeOf("Square");

            Host.Tap(0f, -1f);
            Assert.Equal(2, square.NumberOfBurningPoints);
            Assert.Equal(5, square.path.lines.Count);
            Assert.Equal(1, FireManager.Instance.numberOfFires);
            Assert.True(Printed("Facebook: touch level_index=1 pos=0,-10"));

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
            for (int i = 0; i < 150; i++)
            {
                Host.Frame();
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
            Assert.True(ShapeOf("Square") == null && bar == null && pulse == null);
            Assert.True(pitches.Count >= 4);
            Assert.Equal(pitches.OrderBy(p => p), pitches);
        }
    }
}
