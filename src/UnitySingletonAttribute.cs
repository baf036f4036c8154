using System;

namespace Jalsaro
{
    /// <summary>
    /// Tells UnitySingleton where its instance comes from and whether it survives scene loads.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class UnitySingletonAttribute : Attribute
    {
        public enum Type
        {
            ExistsInScene,
            LoadedFromResources,
            CreateOnNewGameObject
        }

        public readonly Type type;
        public readonly bool destroyOnLoad;
        public readonly string resourcesLoadPath;

        public UnitySingletonAttribute(Type type, bool destroyOnLoad = false, string resourcesLoadPath = "")
        {
            this.type = type;
            this.destroyOnLoad = destroyOnLoad;
            this.resourcesLoadPath = resourcesLoadPath;
        }
    }
}
