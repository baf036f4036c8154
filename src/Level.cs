/*
 * Detects how one level ends and acts on it. Every frame, Update polls counts from ShapeManager,
 * FireManager and Explotion, and starts either the level-complete or the game-over coroutine
 * through a CoroutineTracker. Polling stops once either tracker has been called, so only one
 * ending runs. Both endings may show an interstitial ad and wait for its close callback before
 * they load the next level or restart. A player-triggered Restart reuses the same CRestart
 * routine, guarded by restartTracker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jalsaro;
using UnityEngine;

[UnitySingleton(UnitySingletonAttribute.Type.ExistsInScene, true, "")]
public class Level : UnitySingleton<Level>
{
    public class EventComplete : CustomEvent<EventComplete>
    {
    }

    public class EventGameOver : CustomEvent<EventGameOver>
    {
    }

    public class EventRestart : CustomEvent<EventRestart>
    {
    }

    private int numberOfShapes;


    public CoroutineTracker levelCompleteTracker;
    public CoroutineTracker gameOverTracker;
    public CoroutineTracker restartTracker;

    protected override void OnAwake()
    {
        // Records this level as the last one played as soon as the scene wakes.
        DataManager.Data.lastPlayedLevel = CustomSceneManager.Instance.CurrentLevel;

        // Counted once here and decremented for each ShapeBehaviour.EventClear.
        numberOfShapes = FindObjectsOfType<ShapeBehaviour>().Length;

        levelCompleteTracker = new CoroutineTracker(this);
        gameOverTracker = new CoroutineTracker(this);
        restartTracker = new CoroutineTracker(this);

        ExplotionSoundEffect.ResetExplotionCounter();

        if (!Admob.Instance.HasInterstitial())
        {
            Admob.Instance.RequestInterstitial();
        }
    }


    private void Update()
    {
        // Once either tracker has been called, no ending is checked again.
        if (!(levelCompleteTracker.CalledBefore || gameOverTracker.CalledBefore))
        {
            bool cleared = ShapeManager.NumberOfPoints == 0;
            if (cleared)
            {
                levelCompleteTracker.Start(LevelComplete(), null);
            }

            // outOfFire means nothing is burning, no fires remain and no explosions are running.
            // stuck means nothing is burning or exploding and every remaining shape is
            // non-flammable.
            bool outOfFire = ShapeManager.NumberOfBurningPoints == 0 && FireManager.Instance.numberOfFires == 0 && Explotion.NumberOfExplotion == 0;
            bool stuck = ShapeManager.NumberOfBurningPoints == 0 && Explotion.NumberOfExplotion == 0 && ShapeManager.NumberOfShapes == ShapeManager.NumberOfNonFlammableShapes;
            
            bool gameover = outOfFire || stuck;

            // A level whose last point went is complete, not over.
            if (gameover && !cleared)
            {
                gameOverTracker.Start(GameOver(), null);
            }
        }
    }


    
    IEnumerator GameOver()
    {

        CustomEvent<EventGameOver>.Fire();

        yield return CRestart();
    }


    IEnumerator LevelComplete()
    {
        // Completion is announced only after all running explosions have finished.
        while (Explotion.NumberOfExplotion != 0)
            yield return null;

        CustomEvent<EventComplete>.Fire();
        AnalyticsManager.SendLevelComplete(CustomSceneManager.Instance.CurrentLevel);


        if (Admob.Instance.HasInterstitial() && DataManager.Data.IsWinInterTime())
        {
            bool adClosed = false;
            // The callback sets adClosed, and the loop below yields one frame at a time until it
            // does.
            Admob.Instance.ShowInterstitial(() => { adClosed = true; });
            AnalyticsManager.SendInterstitialWin(CustomSceneManager.Instance.CurrentLevel);

            while (!adClosed)
            {
                yield return null;
            }
        }

        CustomSceneManager.Instance.NextLevel();


        yield break;
    }

    private void OnShapeCleared(ShapeBehaviour shape)
    {
        numberOfShapes--;
    }

    private void OnEnable()
    {
        CustomEvent<ShapeBehaviour.EventClear, ShapeBehaviour>.Register(OnShapeCleared);
    }

    private void OnDisable()
    {
        CustomEvent<ShapeBehaviour.EventClear,ShapeBehaviour>.Unregister(OnShapeCleared);
    }

    public void Restart()
    {
        if (!restartTracker.Executing)
        {
            AnalyticsManager.SendRestart(CustomSceneManager.Instance.CurrentLevel);
            restartTracker.Start(CRestart(), null);
        }
    }

    IEnumerator CRestart()
    {
        if (Admob.Instance.HasInterstitial() && DataManager.Data.IsGameOverInterTime()) { 
            bool adClosed = false;
            Admob.Instance.ShowInterstitial(() => { adClosed = true; });
            AnalyticsManager.SendInterstitialGameOver(CustomSceneManager.Instance.CurrentLevel);

            while (!adClosed)
            {
                yield return null;
            }
        }

        CustomEvent<EventRestart>.Fire();
        CustomSceneManager.Instance.RestartLevel();

        // Yielding forever keeps restartTracker executing after the reload request, so Restart's
        // Executing check rejects a second restart while the scene changes.
        while (true)
            yield return null;
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        // Draws a 4.25 by 6.25 outline at the origin in the editor.
        Gizmos.DrawWireCube(Vector3.zero, new Vector3(4.25f, 6.25f, 1f));
    }
}
