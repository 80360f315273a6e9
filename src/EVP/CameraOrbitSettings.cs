/*
 * Serializable set of orbit-camera tuning values that Unity exposes in the Inspector, where each
 * Space(5) inserts a 5-pixel gap between groups.
 */
using UnityEngine;
using System;

namespace EVP 
{
	[System.Serializable]
	public class CameraOrbitSettings 
	{
		public float                distance            = 10;
		
		[Space(5)]
		public float                horizontalSpeed     = 5;
		public float                verticalSpeed       = 2.5f;

		public float                distanceSpeed       = 10;
		
		[Space(5)]
		public float                minVerticalAngle    = -20;
		public float                maxVerticalAngle    = 80;

		/// <summary>
		/// The defaults keep the starting distance of 10 inside the 5 to 50 range set by these two
		/// limits.
		/// </summary>
		public float                minDistance         = 5;
		public float                maxDistance         = 50;
		
		[Space(5)]
		public float                orbitDamping        = 4f;
		public float                distanceDamping     = 4f;
	}
}
