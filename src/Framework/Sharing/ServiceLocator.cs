/*
 * Static registry that holds one service per pair of type arguments and hands out a null-object
 * fallback when none was provided.
 */
using UnityEngine;

namespace Framework.Sharing
{
    public class ServiceLocator<ServiceType, NullServiceType> where NullServiceType : ServiceType, new()
    {
        protected static ServiceType service;

        public static ServiceType Get()
        {
            if (service == null)
            {
                Debug.LogWarning("No service provider in scene");
                // The fallback is cached, so the warning appears only once and later Get calls
                // return that same object until Provide replaces it.
                return service = new NullServiceType();
            }
            else
            {
                return service;
            }
        }

        public static void Provide(ServiceType service)
        {
            ServiceLocator<ServiceType, NullServiceType>.service = service;
        }
    }
}
