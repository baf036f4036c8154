using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // A fresh run of the host for each test: its own data folder, and what the game printed.
    public abstract class GameTest : IDisposable
    {
        private readonly TextWriter console = Console.Out;
        protected readonly StringWriter output = new StringWriter();
        protected readonly string dataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            Console.SetOut(output);
            Host.Setup(dataPath);
        }

        public void Dispose()
        {
            Console.SetOut(console);
            if (Directory.Exists(dataPath))
                Directory.Delete(dataPath, true);
        }

        // Opens the main menu, then the level as a level button does.
        protected void StartLevel(int level)
        {
            Host.Start();
            CustomSceneManager.Instance.LevelMenuToGame(level);
            Host.Wait(1.2f);
        }

        protected string SaveFile
        {
            get { return System.IO.Path.Combine(dataPath, DataManager.FILE_NAME); }
        }

        protected void WriteSave(string json)
        {
            Directory.CreateDirectory(dataPath);
            File.WriteAllText(SaveFile, json);
        }

        protected bool Printed(string text)
        {
            return output.ToString().Contains(text);
        }

        // How many times the game printed text.
        protected int Count(string text)
        {
            return output.ToString().Split(text).Length - 1;
        }

        protected static string Scene
        {
            get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
        }

        protected static T Find<T>(string name)
        {
            return GameObject.Find(name).GetComponent<T>();
        }
    }
}
