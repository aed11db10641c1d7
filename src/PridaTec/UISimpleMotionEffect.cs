/*
 * Displacement interpolators produce, on each Interpolate call, the offset for that time step
 * along a fixed direction, not a running total. RectlinerMotionIntpl integrates constant
 * acceleration, and RectlinerDisplaceIntpl adds a time budget so the motion stops after covering a
 * set distance. Reset puts displacement, speed, acceleration, direction and remaining time back to
 * zero.
 */
using System;
using UnityEngine;

namespace PridaTec
{
	// displace intepolator for simple motion effects
	public abstract class DisplaceIntpl : Interpolator
	{
		protected Vector3 displace = Vector3.zero;
		public Vector3 Displace {get {return displace;}}

		public virtual void Reset(){ displace = Vector3.zero;}
	}

	// basic rectliner motion with no modification to the direction 
	public class RectlinerMotionIntpl : DisplaceIntpl
	{
		// speed & acc along the direction
		protected float speed;
		protected float acc;
		
		protected Vector3 dir;

		protected RectlinerMotionIntpl() {}
		public RectlinerMotionIntpl(float speed, float acc, Vector3 dir){
			this.speed = speed;
			this.acc   = acc;
			this.dir   = dir;
		}
		
		public override void Reset()
		{
			base.Reset();
			speed = acc = 0f;
			dir = Vector3.zero;
		}
		
		public override void Interpolate(float deltaTime)
		{
			if(dir.Equals(Vector3.zero))
				return;
			if(acc != 0f)
			{
				// Example: speed 0, acc 2 and deltaTime 0.5 give acctual_a 1, a displace of
				// 0.25·dir and a new speed of 1, which is the exact constant-acceleration step.
				float acctual_a = deltaTime * acc;
				displace = (speed + 0.5f * acctual_a) * deltaTime * dir;
				speed += acctual_a;
			}
			else if(speed != 0f)
				displace = speed * deltaTime * dir;
		}
	}
	
	public class RectlinerDisplaceIntpl : RectlinerMotionIntpl
	{
		private float time;

		public bool isFinished {get {return time == 0f;}}
		public Vector3 RemainDisplace {get {return dir * (time * speed);}}
		
		public RectlinerDisplaceIntpl() {}
		
		public override void Reset()
		{
			time = 0f;
			base.Reset();
		}
		
		// sets speed or accleration due to uniformness flag
		public void Init(float dist, float time, Vector3 dir, bool uniformSpeed)
		{
			// If any input is zero, all previous state is left unchanged.
			if(dist == 0f || time == 0f || dir == Vector3.zero)
			{
				return;
			}
			this.dir = dir;
			this.time = time;
			if(uniformSpeed)
			{
				speed = dist / time;
				acc = 0f;
			}
			else
			{
				// Starting from rest, dist = acc·time²/2, so dist 4 over time 2 gives acc 2.
				acc = 2f * dist / (time * time);
				speed = 0f;
			}
		}
		
		public void Init(float dist, Vector3 dir, float speed)
		{
			if(dist == 0f || speed == 0f || dir == Vector3.zero)
			{
				return;
			}
			this.dir = dir;
			acc = 0f;
			this.speed = speed;
			this.time = dist / speed;
		}
		
		public override void Interpolate(float deltaTime)
		{
			if(time == 0f)
			{
				displace = Vector3.zero;
				return;
			}
			if(time >= deltaTime)
			{
				time -= deltaTime;
			}
			else
			{
				// The final step is cut to the time that is left. With 0.05 left and deltaTime
				// 0.1, the step runs for 0.05, so the total distance never overshoots.
				deltaTime = time;
				time = 0f;
			}
			base.Interpolate(deltaTime);
		}
	}
}
