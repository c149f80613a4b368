/*
 * An immutable snapshot pairing an acceleration vector with whether the sensor was running; the
 * private setters mean only the constructor fills it.
 */
using System;
using Microsoft.Xna.Framework;

namespace Motion
{
	public struct AccelerometerState
	{
		public Vector3 Acceleration
		{
			get;
			private set;
		}

		public bool IsActive
		{
			get;
			private set;
		}

		public AccelerometerState(Vector3 acceleration, bool isActive)
			: this()
		{
			Acceleration = acceleration;
			IsActive = isActive;
		}

		public override string ToString()
		{
			return String.Format("Acceleration: {0}, IsActive: {1}", this.Acceleration, this.IsActive);
		}
	}
}
