/*
 * Runs the reflection-based test suite when test is set. It takes each class in this assembly that
 * derives from Tests and has a non-null namespace, and creates one instance of it. For each public
 * method whose name contains Test, it runs Setup if present, then the method, then Shutdown if
 * present. It finally logs the instance's GetAssertionStatus.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.Linq;
using Framework;

namespace Testing.Root
{
    public class Tester : MonoBehaviour
    {
        public bool test;

        protected void Awake()
        {
            if (!test)
            {
                return;
            }
            Debug.LogWarning("Testing...");
            Type[] types = Assembly.GetExecutingAssembly().GetTypes();
            types = types.Where(i => i.Namespace != null && i.IsSubclassOf(typeof(Tests))).ToArray();
            for (int i = 0; i < types.Length; i++)
            {
                // One instance per class, so fields persist from test to test within that class.
                object instance = Activator.CreateInstance(types[i]);
                MethodInfo[] methodInfos = types[i].GetMethods();
                MethodInfo setup = types[i].GetMethod("Setup");
                MethodInfo shutdown = types[i].GetMethod("Shutdown");

                // The match is case-sensitive and includes inherited public methods.
                methodInfos = methodInfos.Where(m => m.Name != null && m.Name.Contains("Test")).ToArray();
                for (int j = 0; j < methodInfos.Length; j++)
                {
                    if (setup != null)
                    {
                        setup.Invoke(instance, null);
                    }
                    try
                    {
                        methodInfos[j].Invoke(instance, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        // Invoke wraps what the test threw, so the inner exception is logged and
                        // the remaining tests still run.
                        Debug.LogError(types[i].Name + ", " + methodInfos[j].Name + " threw: " + e.InnerException);
                    }
                    if (shutdown != null)
                    {
                        shutdown.Invoke(instance, null);
                    }
                }
                MethodInfo assertionStatus = types[i].GetMethod("GetAssertionStatus");
                Debug.LogWarning(types[i].Name + " assertions " + assertionStatus.Invoke(instance, null) + " passed.");
            }
        }
    }
}
