using UnityEngine;

namespace calvolor.services
{
    public class ServiceManager
    {
        static ServiceManager _instance;

        public static ServiceManager GetInstance()
        {
            if (_instance == null)
            {
                _instance = new ServiceManager();
            }
            return _instance;
        }

        // The one live service of T; the services keep themselves across scene loads.
        public T GetService<T>() where T : MonoBehaviour
        {
            return Object.FindObjectOfType<T>();
        }
    }
}
