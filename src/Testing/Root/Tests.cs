/*
 * Base class for test suites; it tallies assertions run and passed, and logs each failure with the
 * suite type and the name of the calling method.
 */
using UnityEngine;
using System;
using System.Diagnostics;
using System.Reflection;
using Debug = UnityEngine.Debug;

namespace Testing.Root {
public abstract class Tests {
	public int assertionsRun;
	public int assertionsPassed;

	protected Tests (){}

	public void Assert (bool condition) {
		++assertionsRun;
		if (condition)
			++assertionsPassed;
		else
			Debug.LogError(GetType().Name + ", " + GetCallingMethod() + " failed.");
	}

	public void Assert (bool condition, string message) {
		++assertionsRun;
		if (condition)
			++assertionsPassed;
		else
			Debug.LogError(GetType().Name + ", " + GetCallingMethod() + " failed: "+message);
	}

	/// <summary>
	/// Compares with a.Equals(b) on boxed values, so both must share a type: int 1 does not equal
	/// float 1f.
	/// </summary>
	public void Assert (object a, object b, string message) {
		++assertionsRun;
		if (a.Equals(b))
			++assertionsPassed;
		else
			Debug.LogError(
				GetType().Name + ", " + GetCallingMethod() +
				" failed, " + a + " != " + b + ": " + message);
	}

	public string GetAssertionStatus () {
		return assertionsPassed + "/" + assertionsRun;
	}

	string GetCallingMethod () {
		StackTrace stackTrace = new StackTrace();
		// Frame 0 is this method and frame 1 is the Assert overload, so frame 2 is the test that
		// called Assert.
		StackFrame stackFrame = stackTrace.GetFrame(2);
		return stackFrame.GetMethod().Name;
	}
}
}
