/*
 * Builds the catalogue of purchasable vehicles. Each Vehicle holds shop data, three upgrade slots
 * and content paths chosen by its id. It also turns its raw handling numbers into a VehicleStats
 * using type-dependent multipliers. VehicleHandler.CreateVehicles fills a static list with nine
 * vehicles in three tiers of bike, quad and buggy, so each id equals its list index. The textures
 * are static, so LoadContent on one vehicle replaces the textures used for every vehicle.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using NorbeDor;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;

namespace RenleNex_2_The_Rise_Of_The
{
    public class Vehicle
    {
        //MISC variables
        public VehicleStats Stats;
        /// <summary>
        /// Three upgrade slots, with InstalledUpgradesId holding one id per slot alongside them.
        /// </summary>
        public Upgrade[] InstalledUpgrades;
        public int[] InstalledUpgradesId;
        public bool Bought = false;
        public int Cost;
        public string Name;
        public string Description;
        public int LvlRequired;

        //OBJEC texture varibles

        public static Texture2D T_Body;
        /// <summary>
        /// These texture fields are shared by all vehicles; whichever vehicle last ran LoadContent
        /// supplies them.
        /// </summary>
        public static Texture2D T_Engine;
        public static Texture2D T_Tire;
        public static Texture2D T_Rear;
        public static Texture2D T_OutLine;

        /// <summary>
        /// Content paths come from the constructor's switch; an id outside 0 to 8 leaves them null.
        /// </summary>
        public String P_Body;
        public String P_Engine;
        public String P_Tire;
        public String P_Rear;
        public String P_OutLine;

        public String Audio_Engine_Path = null;
        /// <summary>
        /// Assigned only for id 0, so every other vehicle passes 0 for this value into
        /// VehicleStats.
        /// </summary>
        public float audiospd;

        /// <summary>
        /// Must run after construction, since it loads the paths set there. A null P_Rear is
        /// skipped, which leaves T_Rear as whatever was loaded before.
        /// </summary>
        public void LoadContent(ContentManager content)
        {
            T_Body = content.Load<Texture2D>(P_Body);
            T_Engine = content.Load<Texture2D>(P_Engine);
            T_Tire = content.Load<Texture2D>(P_Tire);
            if (P_Rear != null)
            {
                T_Rear = content.Load<Texture2D>(P_Rear);
            }
            T_OutLine = content.Load<Texture2D>(P_OutLine);
        }

        /// <summary>
        /// acc and controle are raw tuning numbers that are scaled below. cost and lvlreq are
        /// stored as Cost and LvlRequired, and id picks the art and sound.
        /// </summary>
        public Vehicle(int cost,string name,  string dsc, VehicleType T, int acc,float topspd, int grip, int controle, int lvlreq, int id)
        {
            LvlRequired = lvlreq;
            Cost = cost;
            Name = name;
            Description = dsc;

            InstalledUpgrades = new Upgrade[3];
            InstalledUpgradesId = new int[3];
            // Every slot id starts at -1 rather than the default 0.
            for (int a = 0; a < InstalledUpgradesId.Length; a++)
            {
                InstalledUpgradesId[a] = -1;
            }

            // Lean is true for any type except Buggie, that is, for bikes and quads.
            bool Lean = false;
	        if(T != VehicleType.Buggie)
	        {
		        Lean = true;
	        }

            // All nine cases share one engine texture. Each type reuses its first tier's tire
            // texture. Quads and buggies reuse the first bike's rear texture, while bikes 2 and 3
            // have their own.
            switch (id)
            { 
                case 0:
                    {
                        //Arid Bike
                        P_Body = "imgs\\Vehicles\\Bikes\\bike1\\bike_01_no_engine";
                        P_Engine = "imgs\\Vehicles\\Bikes\\bike1\\engine_bike_01";
                        P_Tire = "imgs\\Vehicles\\Bikes\\bike1\\tire_01";
                        P_Rear = "imgs\\Vehicles\\Bikes\\bike1\\bike_01_rear";
                        P_OutLine = "imgs\\Vehicles\\Bikes\\bike1\\frame_01";
                        Audio_Engine_Path = "Audio\\Effects\\Engine\\bike 1";
                        audiospd = 310f;
                    }
                    break;
                case 1:
                    {
                       //Arid quad
                        P_Body = "imgs\\Vehicles\\Quads\\quad1\\quad_test";
                        P_Engine = "imgs\\Vehicles\\Bikes\\bike1\\engine_bike_01";
                        P_Tire = "imgs\\Vehicles\\Quads\\quad1\\wheel_q_test";
                        P_Rear = "imgs\\Vehicles\\Bikes\\bike1\\bike_01_rear";
                        P_OutLine = "imgs\\Vehicles\\Quads\\quad1\\quad_outline";
                        Audio_Engine_Path = "Audio\\Effects\\Engine\\quad 1";
                    }
                    break;
                case 2:
                    {
                        // arid buggy
                        P_Body = "imgs\\Vehicles\\Buggy\\Buggy1\\buggy";
                        P_Engine = "imgs\\Vehicles\\Bikes\\bike1\\engine_bike_01";
                        P_Tire = "imgs\\Vehicles\\Buggy\\Buggy1\\tire";
                        P_Rear = "imgs\\Vehicles\\Bikes\\bike1\\bike_01_rear";
                        P_OutLine = "imgs\\Vehicles\\Buggy\\Buggy1\\buggyoutline";
                        Audio_Engine_Path = "Audio\\Effects\\Engine\\buggy 1 deep";
                    }
                    break;
                case 3:
                    {
                        //Cahird bike
                        P_Body = "imgs\\Vehicles\\Bikes\\bike2\\bike";
                        P_Engine = "imgs\\Vehicles\\Bikes\\bike1\\engine_bike_01";
                        P_Tire = "imgs\\Vehicles\\Bikes\\bike1\\tire_01";
                        P_Rear = "imgs\\Vehicles\\Bikes\\bike2\\back";
                        P_OutLine = "imgs\\Vehicles\\Bikes\\bike2\\bike02outline";
                        Audio_Engine_Path = "Audio\\Effects\\Engine\\bike 2";
                    }
                    break;
                case 4:
                    {
                        //cahird quad
                        P_Body = "imgs\\Vehicles\\Quads\\quad2\\quad_02";
                        P_Engine = "imgs\\Vehicles\\Bikes\\bike1\\engine_bike_01";
                        P_Tire = "imgs\\Vehicles\\Quads\\quad1\\wheel_q_test";
                        P_Rear = "imgs\\Vehicles\\Bikes\\bike1\\bike_01_rear";
                        P_OutLine = "imgs\\Vehicles\\Quads\\quad2\\outline";
                        Audio_Engine_Path = "Audio\\Effects\\Engine\\quad 2";
                    }
                    break;
                case 5:
                    {
                        //cahird buggy
                        P_Body = "imgs\\Vehicles\\Buggy\\Buggy2\\buggy_02";
                        P_Engine = "imgs\\Vehicles\\Bikes\\bike1\\engine_bike_01";
                        P_Tire = "imgs\\Vehicles\\Buggy\\Buggy1\\tire";
                        P_Rear = "imgs\\Vehicles\\Bikes\\bike1\\bike_01_rear";
                        Audio_Engine_Path = "Audio\\Effects\\Engine\\buggy 2";
                        P_OutLine = "imgs\\Vehicles\\Buggy\\buggy2\\buggy02outline";
                    }
                    break;
                case 6:
                    {
                        //hyarch bike
                        P_Body = "imgs\\Vehicles\\Bikes\\bike3\\bike";
                        P_Engine = "imgs\\Vehicles\\Bikes\\bike1\\engine_bike_01";
                        P_Tire = "imgs\\Vehicles\\Bikes\\bike1\\tire_01";
                        P_Rear = "imgs\\Vehicles\\Bikes\\bike3\\back";
                        P_OutLine = "imgs\\Vehicles\\Bikes\\bike3\\bike03_refoutline";
                        Audio_Engine_Path = "Audio\\Effects\\Engine\\bike 3";
                    }
                    break;
                case 7:
                    {
                        // hyarch quad
                        P_Body = "imgs\\Vehicles\\Quads\\quad3\\quad_03";
                        P_Engine = "imgs\\Vehicles\\Bikes\\bike1\\engine_bike_01";
                        P_Tire = "imgs\\Vehicles\\Quads\\quad1\\wheel_q_test";
                        P_Rear = "imgs\\Vehicles\\Bikes\\bike1\\bike_01_rear";
                        P_OutLine = "imgs\\Vehicles\\Quads\\quad3\\quad_03outline";
                        Audio_Engine_Path = "Audio\\Effects\\Engine\\quad 3";
                    }
                    break;
                case 8:
                    {
                        //hyarch buggy
                        P_Body = "imgs\\Vehicles\\Buggy\\Buggy3\\buggy_03";
                        P_Engine = "imgs\\Vehicles\\Bikes\\bike1\\engine_bike_01";
                        P_Tire = "imgs\\Vehicles\\Buggy\\Buggy1\\tire";
                        P_Rear = "imgs\\Vehicles\\Bikes\\bike1\\bike_01_rear";
                        P_OutLine = "imgs\\Vehicles\\Buggy\\buggy3\\buggy_03outline";
                        Audio_Engine_Path = "Audio\\Effects\\Engine\\buggy 3";
                    }
                    break;
            }

            // Acceleration is always scaled by 1000. Control is scaled by 300 for buggies, 500 for
            // quads and 1000 for bikes. For example, the Arid bike (acc 250, controle 170) gives
            // 250000 and 170000, and the Arid buggy's controle of 100 gives 30000.
            if (T == VehicleType.Buggie)
            {
                Stats = new VehicleStats(T, Lean, acc * 1000, topspd, grip, controle * 300,audiospd);
            }
            else if (T == VehicleType.QuadBike)
            {
                Stats = new VehicleStats(T, Lean, acc * 1000, topspd, grip, controle * 500, audiospd);
            }
            else
            {
                Stats = new VehicleStats(T, Lean, acc * 1000, topspd, grip, controle * 1000, audiospd);
            }
        }  
    }

    public class VehicleHandler
    {

        /// <summary>
        /// Filled in order by CreateVehicles, so a vehicle's index matches the id passed to its
        /// constructor.
        /// </summary>
        public static List<Vehicle> Vehicles = new List<Vehicle>();

        /// <summary>
        /// Appends without clearing, so a second call adds nine duplicate entries after the first
        /// nine.
        /// </summary>
        public static void CreateVehicles()
        {
            // Arguments are cost, name, description, type, acceleration, top speed, grip, control,
            // required level and id. The starting bike costs 0 and needs level 0.
            Vehicles.Add(new Vehicle(0, "Arid", "", VehicleType.MotorBike, 250, 8f, 4, 170, 0,0));
            Vehicles.Add(new Vehicle(10000, "Arid", "", VehicleType.QuadBike, 280, 6.1f, 5, 110, 6,1));
            Vehicles.Add(new Vehicle(15000, "Arid", "", VehicleType.Buggie, 200, 11f, 10, 100, 6,2));

            // Second tier: each type costs 50000 and requires level 25.
            Vehicles.Add(new Vehicle(50000, "Cahird", "", VehicleType.MotorBike, 260, 9f, 4, 195, 25,3));
            Vehicles.Add(new Vehicle(50000, "Cahird", "", VehicleType.QuadBike, 320, 6.1f, 5, 125, 25,4));
            Vehicles.Add(new Vehicle(50000, "Cahird", "", VehicleType.Buggie, 210, 11.25f, 10, 105, 25,5));
            
            // Third tier: each type costs 100000 and requires level 40.
            Vehicles.Add(new Vehicle(100000, "Hyarch", "", VehicleType.MotorBike, 300, 10.5f, 4, 210, 40,6));
            Vehicles.Add(new Vehicle(100000, "Hyarch", "", VehicleType.QuadBike, 350, 7f, 5, 140, 40,7));
            Vehicles.Add(new Vehicle(100000, "Hyarch", "", VehicleType.Buggie, 220, 11.5f, 10, 110, 40, 8));
        }
    } 
}
