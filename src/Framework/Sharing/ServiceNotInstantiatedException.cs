/*
 * Exception type that carries only a message, which it passes to the base Exception.
 */
using UnityEngine;
using System;

namespace Framework.Sharing
{
    public class ServiceNotInstantiatedException : Exception
    {
        public ServiceNotInstantiatedException(string str) : base(str)
        {

        }
    }
}
