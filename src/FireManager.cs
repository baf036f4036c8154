using UnityEngine;
using Jalsaro;

[UnitySingleton(UnitySingletonAttribute.Type.ExistsInScene, true)]
public class FireManager : UnitySingleton<FireManager>
{
    public class EventFireNumberChange : CustomEvent<EventFireNumberChange, int> { }

    public class EventFireStarted : CustomEvent<EventFireStarted, Vector2> { }

    public int numberOfFires = 3;
    public GameObject explotionSoundEffectPrefab;

    void Start()
    {
        EventFireNumberChange.Fire(numberOfFires);
    }

    void Update()
    {
        if (Application.isMobilePlatform) {
            for (int i = 0; i < Input.touchCount; i++) {
                var touch = Input.GetTouch(i);
                if (touch.phase == TouchPhase.Began && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(touch.fingerId)) {
                    HandleTouch(touch.position);
                }
            }
        } else {
            if (Input.GetMouseButtonDown(0) && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject()) {
                HandleTouch(Input.mousePosition);
            }
        }

    }

    void HandleTouch(Vector2 screenPos) {
        if (numberOfFires <= 0) {
            EventFireNumberChange.Fire(-1);
            return;
        }

        var worldPos = (Vector2)Camera.main.ScreenToWorldPoint(screenPos);
        var closestLine = ShapeManager.GetClosestLine(worldPos, isUserInput:true);

        if (closestLine != null) {
            if ((closestLine.pos - worldPos).magnitude < 0.5f) {
                #if (!UNITY_IOS)
                var go = Instantiate(explotionSoundEffectPrefab);
                go.transform.position = closestLine.pos;
                #endif
                AnalyticsManager.SendTouch(CustomSceneManager.Instance.CurrentLevel, closestLine.pos);
                closestLine.StartFire();
                numberOfFires--;
                EventFireNumberChange.Fire(numberOfFires);
                EventFireStarted.Fire(closestLine.pos);
            }
        }
    }
}
