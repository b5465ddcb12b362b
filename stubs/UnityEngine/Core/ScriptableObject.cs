// Stand-in for UnityEngine.ScriptableObject (Unity engine): a data asset; OnEnable/Awake run when created, as in Unity.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            if (type == null || type.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(type))
            {
                Debug.LogError("Instance of " + type?.Name + " couldn't be created because it is abstract or not a ScriptableObject.");
                return null;
            }
            ScriptableObject so = CreateRaw(type);
            StandIn.Lifecycle.CallPlain(so, "Awake");
            StandIn.Lifecycle.CallPlain(so, "OnEnable");
            return so;
        }

        // Without Awake/OnEnable: for assets whose fields are filled first.
        internal static ScriptableObject CreateRaw(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }
}
