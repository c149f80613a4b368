/*
 * Defines the upgrade catalogue. UpgradeHandler.CreateUpgrades fills a static list with seven
 * UpgradeTier entries, and each UpgradeTier.AddTier appends an Upgrade numbered from tier 1. An
 * UpgradeTier loads its icon from Gloable.parent's content manager when built, so that must exist
 * first, and it hands the same texture to every Upgrade it creates. Each Upgrade fixes its Cost
 * from UpgradeHandler.BaseCost when it is constructed.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Content;

namespace RenleNex_2_The_Rise_Of_The
{
    public class Upgrade
    {
     public  Texture2D Sprite;
        public int Tier;
        public int Cost;
        bool Owen;
        public UpgradeType Type;
        public float Value1;
        public float Value2;
        public float tmp;
        public int LvlRequired;

        public Upgrade(UpgradeType type, int tier, float value1, float value2, int lvlreq, Texture2D sprite)
        {
            LvlRequired = lvlreq;
            Type = type;
            Tier = tier;
            // With BaseCost 100, tiers 1, 2 and 3 cost 100, 400 and 900. Changing BaseCost later
            // does not reprice upgrades already built.
            Cost = UpgradeHandler.BaseCost * tier*tier;
            Owen = false;
            Value1 = value1;
            Value2 = value2;
            tmp = 0f;
            Sprite = sprite;
        }
    }

    public class UpgradeTier
    {
        public UpgradeType type;
        int tmptier;
        public List<Upgrade> Tiers = new List<Upgrade>();
        public String Desription;

        Texture2D sprite;

        public UpgradeTier(UpgradeType _type, string description)
        {
            Desription = description;
            type = _type;
            tmptier = 1;
            // A type without a case here leaves sprite null, and every tier added afterwards gets
            // that null texture.
            switch (_type)
            {

                case UpgradeType.Brakes:
                    sprite = Gloable.parent.Content.Load<Texture2D>("imgs\\gui\\menu\\upgrades\\_0000_BRAKE");
                    break;
                case UpgradeType.Tyres:
                    sprite = Gloable.parent.Content.Load<Texture2D>("imgs\\gui\\menu\\upgrades\\_0001_TIRE");
                    break;
                case UpgradeType.Boost:
                    sprite = Gloable.parent.Content.Load<Texture2D>("imgs\\gui\\menu\\upgrades\\_0002_BOOST");
                    break;
                case UpgradeType.Gravity:
                    sprite = Gloable.parent.Content.Load<Texture2D>("imgs\\gui\\menu\\upgrades\\_0003_Gravity");
                    break;
                case UpgradeType.Speed:
                    sprite = Gloable.parent.Content.Load<Texture2D>("imgs\\gui\\menu\\upgrades\\_0004_Speed");
                    break;
                case UpgradeType.Acceleration:
                    sprite = Gloable.parent.Content.Load<Texture2D>("imgs\\gui\\menu\\upgrades\\_0005_ACCELERATION");
                    break;
                case UpgradeType.Steering:
                    sprite = Gloable.parent.Content.Load<Texture2D>("imgs\\gui\\menu\\upgrades\\_0006_STEERING");
                    break;

            }
        }
        public void LoadContent()
        {

        }

        public void AddTier(float val1, float val2, int lvlreq)
        {
            // tmptier starts at 1 and rises by one per call, so tier numbers follow call order.
            Tiers.Add(new Upgrade(type, tmptier, val1, val2, lvlreq, sprite));
            tmptier++;
        }
 
    }
       
    public  class UpgradeHandler
    {
        /// <summary>
        /// This is null until CreateUpgrades runs.
        /// </summary>
        public static List<UpgradeTier> Upgrades;
        public static int BaseCost = 100; //New Value = Base Cost * tier * tier
        public static void CreateUpgrades()
        {
            // A new list replaces the old one, so calling this again rebuilds every tier and loads
            // the icons again.
            Upgrades = new List<UpgradeTier>();
            // The indices used in the AddTier calls below follow this insertion order: 0 Brakes, 1
            // Tyres, 2 Steering, 3 Acceleration, 4 Speed, 5 Gravity, 6 Boost.
            Upgrades.Add(new UpgradeTier(UpgradeType.Brakes, "Incress the breaking ability\nof the vehicle."));
            // The arguments are Value1, Value2 and LvlRequired. Each tier's Cost comes from its
            // position, not from these.
            Upgrades[0].AddTier(8, 0, 0);
            Upgrades[0].AddTier(12, 0, 1);
            Upgrades[0].AddTier(18, 0, 3);


            Upgrades.Add(new UpgradeTier(UpgradeType.Tyres, "Incress the overall grip of\nthe vehicle."));
            Upgrades[1].AddTier(8, 0, 1);
            Upgrades[1].AddTier(11, 0, 2);
            Upgrades[1].AddTier(15, 0, 4);


            Upgrades.Add(new UpgradeTier(UpgradeType.Steering, "Incress the overall steering\nthe vehicle."));
            Upgrades[2].AddTier(1.04f, 0, 1);
            Upgrades[2].AddTier(1.08f, 0, 2);
            Upgrades[2].AddTier(1.1f, 0, 4);

            Upgrades.Add(new UpgradeTier(UpgradeType.Acceleration, "Incress the overall acceleration\nthe vehicle."));
            Upgrades[3].AddTier(1.04f, 0, 2);
            Upgrades[3].AddTier(1.06f, 0, 4);
            Upgrades[3].AddTier(1.08f, 0, 6);

            Upgrades.Add(new UpgradeTier(UpgradeType.Speed, "Incress the overall top speed\nthe vehicle."));
            Upgrades[4].AddTier(1.01f, 0, 2);
            Upgrades[4].AddTier(1.02f, 0, 4);
            Upgrades[4].AddTier(1.03f, 0, 6);

            Upgrades.Add(new UpgradeTier(UpgradeType.Gravity, "This generator pushes the\nvehicle to the ground when\nthe rider leans forward."));
            Upgrades[5].AddTier(4, 0, 3);
            Upgrades[5].AddTier(7, 0, 6);
            Upgrades[5].AddTier(10, 0, 9);

            Upgrades.Add(new UpgradeTier(UpgradeType.Boost, "Boost the engine power for\na limited amout of time."));
            // Boost is the only type here given a non-zero Value2.
            Upgrades[6].AddTier(1.1f, 3,4);
            Upgrades[6].AddTier(1.1f, 5,7);
            Upgrades[6].AddTier(1.1f, 8,10);

        }
    }
}
