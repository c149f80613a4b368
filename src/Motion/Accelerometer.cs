using System;
using Microsoft.Devices.Sensors;
using Microsoft.Xna.Framework;

namespace Motion
{
	/// <summary>
	/// Wraps the sensor so the game can poll tilt once per frame; Initialize must run before
	/// GetState, which throws otherwise.
	/// </summary>
	public static class Accelerometer
	{
		private static Microsoft.Devices.Sensors.Accelerometer accelerometer = new Microsoft.Devices.Sensors.Accelerometer();
		private static bool isInitialized = false;
		private static object threadLock = new object();
		private static Vector3 nextValue = new Vector3();
		private static Vector3 lastValue = new Vector3();
		private static bool isActive = false;
		private static float shakethreshhold = 0.5f;
		private static bool HaveAcceleratomitor;

		public static void Initialize()
		{
			// Don't create more than one accelerometer object
			if (isInitialized)
				return;

			HaveAcceleratomitor = true;

			try
			{
				// If Start throws AccelerometerFailedException, the handler stays attached but
				// isActive stays false, so GetState reports zero acceleration.
				accelerometer.CurrentValueChanged += sensor_ReadingChanged;
				accelerometer.Start();
				isActive = true;
			}
			catch (AccelerometerFailedException)
			{
				isActive = false;
			}

			// Set even when the sensor failed, so a failed start is never retried by a later
			// Initialize call.
			isInitialized = true;
		}

		private static void sensor_ReadingChanged(object sender, SensorReadingEventArgs<AccelerometerReading> e)
		{
			// Readings arrive off the game thread; both vectors change under one lock so a reader
			// never sees a half-updated pair.
			lock (threadLock)
			{
				// Keeps the previous reading so HaveShook can compare two consecutive samples.
				lastValue = nextValue;
				nextValue = new Vector3(e.SensorReading.Acceleration.X, e.SensorReading.Acceleration.Y, e.SensorReading.Acceleration.Z);
			}
		}

		public static AccelerometerState GetState()
		{
			if (!isInitialized)
				throw new InvalidOperationException("You must Initialize before you can call GetState");

			// Get a thread-safe copy of the accelerometer data
			Vector3 acceleration = new Vector3();
			if (isActive)
			{
				lock (threadLock)
				{
					// Copied under the lock; when the sensor is inactive the zero vector is
					// returned instead.
					acceleration = nextValue;
				}
			}

			// Return an accelerometer state containing the data.
			return new AccelerometerState(acceleration, isActive);
		}

		public static bool HaveShook()
		{
			if (isActive)
			{
				// A shake is any single axis changing by more than 0.5 between two readings, e.g.
				// X going from 0.1 to 0.7. The pair is read under the lock the sensor writes it under.
				lock (threadLock)
				{
					if ((MathHelper.Distance(nextValue.X, lastValue.X) > shakethreshhold) ||
						(MathHelper.Distance(nextValue.Y, lastValue.Y) > shakethreshhold) ||
						(MathHelper.Distance(nextValue.Z, lastValue.Z) > shakethreshhold))
						return true;
				}
			}
			return false;
		}
	}
}
