using System;
using Microsoft.Xna.Framework;


namespace RenleNex_2_The_Rise_Of_The
{
    /// <summary>
    /// Prevents terminate for a short while
    /// </summary>
    public class ServerReadyStatus
    {
        /// <summary>
        /// After Deactivate, IsReady returns to true only once DeactivationTimer (1) has passed in
        /// dt.
        /// </summary>
        private static float TimeTillDeactivate = 0;
        private static bool IsDeactivating = false;
        private static bool _IsReady = true;
        private const int DeactivationTimer = 1;
        /// <summary>
        /// Indicates if the server is ready for a deactivate
        /// </summary>
        public static bool IsReady { get { return _IsReady; } }

        /// <summary>
        /// Attempts to Activate the status. Will throw a error if try toactivate wen not ready.
        /// </summary>
        public static void Activate()
        {
            // Activating again before the previous hold has run out throws.
            if (!_IsReady)
                 {
               throw new Exception("Error Server Not Ready");            
            }
            _IsReady = false;
        }

        /// <summary>
        /// Each call restarts the countdown.
        /// </summary>
        public static void Deactivate()
        {
            IsDeactivating = true;
            TimeTillDeactivate = DeactivationTimer;
        }

        public static void Update(float dt)
        {
            if (IsDeactivating)
            {
                TimeTillDeactivate -= dt;

                // Strict test, so slightly more than 1 must pass.
                if (TimeTillDeactivate < 0)
                {                   
                    IsDeactivating = false;
                    _IsReady = true;
                }
            }
        }
    }
}
