/*
 * Rounds away from zero: 0.2 becomes 1, -0.2 becomes -1, and zero or NaN gives 0.
 */
using System.Xml.Serialization;
using UnityEngine;
using Framework;

namespace Framework{
	public static class FloatExtender{
		public static float BinaryRound(this float input){
			if(input > 0){
				return Mathf.Ceil(input);
			}else if(input < 0){
				return Mathf.Floor (input);
			}
			return 0;
		}
	}
}
