/*
 * Holds one vehicle's tuning values and builds a three-gear table from its type, top speed and
 * acceleration. Both constructors set downforce by type (400 for MotorBike, 500 for QuadBike, 300
 * otherwise), then multiply it by five. They then split the TopSpeed range into three gear bands,
 * and derive the reverse gear from the first gear's power. InstalledUpgrades always starts as an
 * empty list.
 */
using System.Collections.Generic;
using RenleNex_2_The_Rise_Of_The;

namespace NorbeDor
{
    public struct VehicleStats
    {

        public VehicleType Type;
        public bool Is4WheelDrive;
        public float Acceleration;
        public float TopSpeed;
        /// <summary>
        /// Top speed only used for the mash3r sound.
        /// </summary>
        public float AudioTopSpd;
        public float Grip;
        public float Handling;
        public float Breaking;
        public float downforce;
        /// <summary>
        /// Three forward gears whose bands meet end to end: each gear's Max equals the next gear's
        /// Min, and the last gear runs to ten times TopSpeed.
        /// </summary>
        public Gear[] Gears;
        /// <summary>
        /// The range is always 0 to 100 whatever TopSpeed is; only its Power follows the first
        /// gear.
        /// </summary>
        public Gear ReversGear;
        public List<Upgrade> InstalledUpgrades;

        /// <summary>
        /// Initializes a new instance of the <see cref="NorbeDor.VehicleStats"/> struct.
        /// </summary>
        /// <param name="i">This parameter is not used. Only to tell the compiler to get CarStats(). This is the deaput constructor.</param>
        public VehicleStats(int i)
        {
            // With these defaults the bands are 0-30, 30-60 and 60-1000.
            Gears = new Gear[3];
            Is4WheelDrive = false;
            Acceleration = 1000;
            TopSpeed = 100;
            Grip = 6;
            Handling = 20000;
            Breaking = 0;
            Type = VehicleType.MotorBike;
            downforce = 300;

            // Type was set to MotorBike just above, so downforce becomes 400 here and 2000 after
            // the scaling.
            if (Type == VehicleType.MotorBike) 
                downforce = 400;
            else if (Type == VehicleType.QuadBike)
                downforce = 500;

            downforce *= 5f;

            switch (Type)
            {
                case VehicleType.MotorBike:
                    // The first gear's power is 1000 * 1500 * 3 = 4,500,000 with the default
                    // Acceleration.
                    Gears[0] = new Gear(0, TopSpeed * 0.3f, Acceleration * 1500 * 3f);
                    Gears[1] = new Gear(TopSpeed * 0.3f, TopSpeed * 0.6f, Acceleration * 2);
                    Gears[2] = new Gear(TopSpeed * 0.6f, TopSpeed * 10f, Acceleration);
                    break;
                case VehicleType.QuadBike:
                    Gears[0] = new Gear(0, TopSpeed * 0.4f, Acceleration * 4);
                    Gears[1] = new Gear(TopSpeed * 0.4f, TopSpeed * 0.8f, Acceleration * 2);
                    Gears[2] = new Gear(TopSpeed * 0.8f, TopSpeed * 10f, Acceleration);
                    break;
                case VehicleType.Buggie:
                    Gears[0] = new Gear(0, TopSpeed * 0.4f, Acceleration * 4);
                    Gears[1] = new Gear(TopSpeed * 0.4f, TopSpeed * 0.6f, Acceleration * 2);
                    Gears[2] = new Gear(TopSpeed * 0.6f, TopSpeed * 10f, Acceleration);
                    break;
            }
            // Reverse takes the first gear's full power unchanged.
            ReversGear = new Gear(0, 100, Gears[0].Power);

            // InstalledUpgrades must be a fresh list so that each struct built here holds its own
            // list.
            InstalledUpgrades = new List<Upgrade>();
            AudioTopSpd = 0;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="NorbeDor.VehicleStats"/> struct.
        /// </summary>
        /// <param name="T">T.</param>
        /// <param name="FourWheel">If set to <c>true</c> four wheel.</param>
        /// <param name="acc">Acc.</param>
        /// <param name="topspd">Topspd.</param>
        /// <param name="grip">Grip.</param>
        /// <param name="controle">Controle.</param>
        /// <param name="atop">The audio top speed.</param>
        public VehicleStats(VehicleType T, bool FourWheel, int acc, float topspd, int grip, int controle, float atop)
        {
            ReversGear = new Gear(0, 100, 0.5f);

            Gears = new Gear[3];
            Type = T;
            Is4WheelDrive = FourWheel;
            Acceleration = acc;
            TopSpeed = topspd;
            Grip = grip;
            Handling = controle;
            Breaking = 10;
            // A Buggie keeps 300, which becomes 1500 after the scaling below.
            downforce = 300;

            if (Type == VehicleType.MotorBike)
                downforce = 400;
            else if (Type == VehicleType.QuadBike)
                downforce = 500;
            
            downforce *= 5f;

            // A type not listed here leaves every gear at its default of all zeros, so reverse
            // power is also 0.
            switch (Type)
            {
                case VehicleType.MotorBike:
                    // For example, topspd 100 and acc 10 give 0-30 at 35, 30-60 at 25 and 60-1000
                    // at 15.
                    Gears[0] = new Gear(0, TopSpeed * 0.3f, Acceleration * 3.5f);
                    Gears[1] = new Gear(TopSpeed * 0.3f, TopSpeed * 0.6f, Acceleration * 2.5f);
                    Gears[2] = new Gear(TopSpeed * 0.6f, TopSpeed * 10f, Acceleration * 1.5f);
                    break;
                case VehicleType.QuadBike:
                    // A QuadBike holds first gear longer, up to 60% of top speed, and gets the
                    // strongest launch at 4.5 times Acceleration.
                    Gears[0] = new Gear(0, TopSpeed * 0.6f, Acceleration * 4.5f);
                    Gears[1] = new Gear(TopSpeed * 0.6f, TopSpeed * 0.9f, Acceleration * 2.5f);
                    Gears[2] = new Gear(TopSpeed * 0.9f, TopSpeed * 10f, Acceleration);
                    break;
                case VehicleType.Buggie:
                    // Unlike the other types, a Buggie's power rises with each gear: 1.5, then
                    // 2.5, then 3 times Acceleration.
                    Gears[0] = new Gear(0, TopSpeed * 0.5f, Acceleration * 1.5f);
                    Gears[1] = new Gear(TopSpeed * 0.5f, TopSpeed * 0.7f, Acceleration * 2.5f);
                    Gears[2] = new Gear(TopSpeed * 0.7f, TopSpeed * 10f, Acceleration * 3);
                    break;
            }
            // Reverse gets half the first gear's power, for example 17.5 for the bike example
            // above.
            ReversGear = new Gear(0, 100, Gears[0].Power * 0.5f);

            InstalledUpgrades = new List<Upgrade>();
            // Only this constructor sets the audio top speed; the parameterless path leaves it at
            // 0.
            AudioTopSpd = atop;
        }
    }
    public struct Gear
    {
        /// <summary>
        /// Min and Max bound a gear's band on the TopSpeed scale, and Power is the drive value
        /// scaled from Acceleration.
        /// </summary>
        public float Min, Max, Power;

        public Gear(float min, float max, float power)
        {
            Max = max;
            Min = min;
            Power = power;
        }
    }
}
