namespace SylaVio
{
    using UnityEngine;

    /// <summary>
    /// Base of a behaviour that the scene holds once; Instance gives that one.
    /// </summary>
    public class FRSingleton<T> : MonoBehaviour where T : FRSingleton<T>
    {
        public static T Instance
        {
            get { return FindObjectOfType<T>(); }
        }
    }
}
