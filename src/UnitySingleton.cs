/*
 * Gives each MonoBehaviour subclass T one shared instance, made the way T's
 * UnitySingletonAttribute names. Instance creates or finds it on demand. Awake caches whichever
 * copy Unity wakes and, unless destroyOnLoad is set, keeps it across scene loads and destroys
 * later copies before their OnAwake runs. T must carry the attribute; otherwise reading it gives
 * null, and both Instance and Awake throw NullReferenceException.
 */
using System.Reflection;
using UnityEngine;

namespace Jalsaro
{
    public class UnitySingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        private static UnitySingletonAttribute Attribute
        {
            get { return typeof(T).GetCustomAttribute<UnitySingletonAttribute>(true); }
        }

        /// <summary>
        /// Looked up again whenever the last instance was destroyed, e.g. with its scene.
        /// </summary>
        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    switch (Attribute.type)
                    {
                        case UnitySingletonAttribute.Type.ExistsInScene:
                            // FindObjectOfType gives null when no active T exists, so instance
                            // stays null and the next access searches again.
                            instance = FindObjectOfType<T>();
                            break;
                        case UnitySingletonAttribute.Type.LoadedFromResources:
                            // On an active object, Unity runs Awake inside Instantiate, as it does
                            // inside AddComponent below, so Awake has already cached the component
                            // that this line stores.
                            instance = ((GameObject)Instantiate(Resources.Load(Attribute.resourcesLoadPath))).GetComponent<T>();
                            break;
                        case UnitySingletonAttribute.Type.CreateOnNewGameObject:
                            instance = new GameObject(typeof(T).Name).AddComponent<T>();
                            break;
                    }
                }
                return instance;
            }
        }

        private void Awake()
        {
            bool destroyOnLoad = Attribute.destroyOnLoad;
            // A surviving instance wins over the copy that a newly loaded scene brings again.
            if (instance != null && instance != this && !destroyOnLoad)
            {
                Destroy(gameObject);
                return;
            }
            instance = this as T;
            if (!destroyOnLoad)
                DontDestroyOnLoad(gameObject);
            OnAwake();
        }

        protected virtual void OnAwake()
        {
        }
    }
}
