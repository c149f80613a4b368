// Stand-in for Microsoft.Devices.Sensors: there is no accelerometer here, so Start fails and no reading ever arrives.
using System;
using Microsoft.Xna.Framework;

namespace Microsoft.Devices.Sensors
{
    /// <summary>The sensor; Start always throws AccelerometerFailedException, which src/Motion/Accelerometer.cs catches.</summary>
    public class Accelerometer
    {
        /// <summary>Never raised: there are no readings.</summary>
        public event EventHandler<SensorReadingEventArgs<AccelerometerReading>> CurrentValueChanged { add { } remove { } }

        public void Start()
        {
            throw new AccelerometerFailedException("No accelerometer is present.");
        }
    }

    public struct AccelerometerReading
    {
        public Vector3 Acceleration { get; }
    }

    public class SensorReadingEventArgs<T> : EventArgs
    {
        public T SensorReading { get; }
    }

    public class AccelerometerFailedException : Exception
    {
        public AccelerometerFailedException(string message) : base(message) { }
    }
}
