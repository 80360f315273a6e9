/*
 * Serializable set of follow-camera tuning values shown in the Inspector, split by Space(5) gaps
 * into placement, damping and velocity-following options.
 */
using UnityEngine;
using System;

namespace EVP 
{
	[System.Serializable]
	public class CameraSmoothFollowSettings 
	{
		public float                distance                = 10;
		public float                height                  = 5;
		public float                viewHeightRatio         = 0.5f;
		
		[Space(5)]
		public float                heightDamping           = 2f;
		public float                rotationDamping         = 3f;
		
		[Space(5)]
		public bool                 followVelocity          = true;
		public float                velocityDamping         = 5f;
	}
}
