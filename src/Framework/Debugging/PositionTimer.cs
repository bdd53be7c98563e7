/*
 * Times how long target takes to get from start to finish. Timing starts when target comes within
 * 2 units of start and stops, logging the elapsed wall-clock time, when it comes within 2 units of
 * finish. Because it uses DateTime, Time.timeScale does not affect the result.
 */
using System;
using UnityEngine;
using Framework.Debugging;

namespace Framework.Debugging
{
	public class PositionTimer : CoreBehaviour
	{

		public Transform target;

		public Vector3 start;
		public Vector3 finish;

		public bool timeRunning;
		private DateTime startTime;
		private DateTime finishTime;

		protected override void CoreUpdate ()
		{
			if(target == null){
				return;			
			}

			if(!timeRunning && Vector3.Distance (target.position, start) < 2){
				timeRunning = true;
				startTime = DateTime.Now;
			}

			// If start and finish are within 4 units of each other, both checks can pass in the
			// same frame and log a time near zero.
			if(timeRunning && Vector3.Distance (target.position, finish) < 2){
				timeRunning = false;
				finishTime = DateTime.Now;
				Debug.Log ("Time taken: " + (finishTime - startTime));
			}

			Draw.Axis (start, Color.red);
			Draw.Axis (finish, Color.red);

			Draw.Line (start, finish, Color.red);
		}
	}
}
